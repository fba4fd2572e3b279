using UnityEngine;

/// <summary>
/// Goes up and down between y 1 and 9.
/// </summary>
public class MoveUpDown : Movement {

	protected float forward = 0;
	private float up = 0.04f;

	void FixedUpdate () {
		Vector3 position = GetComponent<Transform> ().position;
		if ((position.y >= 9 && up > 0) || (position.y <= 1 && up < 0)) {
			up = -up;
		}
		GetComponent<Transform> ().position = new Vector3 (position.x + forward, position.y + up);
	}
}
