using UnityEngine;

/// <summary>
/// Flies left at a fixed pace.
/// </summary>
public class MoveFixed : Movement {

	void FixedUpdate () {
		Vector3 position = GetComponent<Transform> ().position;
		GetComponent<Transform> ().position = new Vector3 (position.x - 0.03f, position.y);
	}
}
