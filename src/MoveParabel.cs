using UnityEngine;

/// <summary>
/// Flies left along a parabola that bends to y 5 four units on and back to its start's y at eight.
/// </summary>
public class MoveParabel : Movement {

	private Vector3 start;

	void Start () {
		start = GetComponent<Transform> ().position;
	}

	void FixedUpdate () {
		float x = GetComponent<Transform> ().position.x - 0.03f;
		float covered = start.x - x;
		GetComponent<Transform> ().position = new Vector3 (x, start.y + (5 - start.y) * covered * (8 - covered) / 16);
	}
}
