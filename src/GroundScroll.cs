/*
 * Scrolls the ground left 0.1 each physics step at height 5, and once x reaches -10 places it 48
 * units to the right.
 */
using UnityEngine;

public class GroundScroll : MonoBehaviour {

	public GameObject theBackground;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		
		float x = GetComponent<Transform> ().position.x;
		
		GetComponent<Transform> ().position = new Vector3 (x - 0.1f , 5);
		if (x <= -10) {
			GetComponent<Transform> ().position = new Vector3 (x + 48 , 5);
		}
		
		
		
	}
}
