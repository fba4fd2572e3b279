using UnityEngine;

public class Spin : MonoBehaviour {

	public float speed;

	void FixedUpdate () {
		// Turns about z by speed degrees each physics step.
		GetComponent<Transform> ().Rotate (new Vector3 (0, 0, 1), speed);
	}
}
