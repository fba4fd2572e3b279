/*
 * Zeroes both stored scores, then loads the main menu scene.
 */
using UnityEngine;

public class InitializeGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("highscore", 0);
		PlayerPrefs.SetInt ("newScore", 0);
		Application.LoadLevel ("MainMenu");
	}
	

}
