/*
 * Shows main menu buttons to play, quit and reset scores, and displays the stored high score after
 * merging in the last game's score.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	private GUIText highscoreField;

	// Use this for initialization
	void Start () {
		highscoreField = GetComponent<GUIText> ();
		highscoreField.text = "No Highscore jet";
		SetHighscore ();
	}
	
	void OnGUI(){
		if (GUI.Button (new Rect (Screen.width * 0.25f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.1f), "Play Game")) {
				Application.LoadLevel("GameLevel");
			}
		if (GUI.Button (new Rect (Screen.width * 0.25f, Screen.height * 0.6f, Screen.width * 0.5f, Screen.height * 0.1f), "Exit")) {
				Application.Quit();
			}
		if (GUI.Button (new Rect (Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.1f, Screen.height * 0.1f), "Reset")) {
			PlayerPrefs.SetInt("newScore", 0);
			PlayerPrefs.SetInt("highscore", 0);
			SetHighscore();
		}
	}

	public void SetHighscore(){
		int highscore = PlayerPrefs.GetInt("highscore"); 
		int newScore = PlayerPrefs.GetInt("newScore"); 
		
		// The game level stores newScore at game over; a larger one replaces the high score, e.g.
		// highscore 12 and newScore 15 store 15.
		if (newScore > highscore) {
			highscore = newScore;
			PlayerPrefs.SetInt("highscore", highscore);
		}
		// A zero high score shows nothing, replacing the placeholder text set in Start.
		if (highscore > 0) {
			highscoreField.text = "HIGHSCORE\n" + highscore.ToString ();
		} else {
			highscoreField.text = string.Empty;
		}
	}
}
