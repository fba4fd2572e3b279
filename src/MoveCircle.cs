using UnityEngine;

/// <summary>
/// Circles with radius 1 about a point beside where it spawned, starting from there.
/// </summary>
public class MoveCircle : Movement {

	private Vector3 center;
	private float angle;

	void Start () {
		center = new Vector3 (GetComponent<Transform> ().position.x - 1, GetComponent<Transform> ().position.y);
	}

	void FixedUpdate () {
		angle = angle + 0.03f;
		GetComponent<Transform> ().position = new Vector3 (center.x + Mathf.Cos (angle), center.y + Mathf.Sin (angle));
	}
}
