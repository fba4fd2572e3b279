using UnityEngine;

/// <summary>
/// Crosses the field diagonally to the left, turning at y 1 and 9.
/// </summary>
public class MoveCrossing : MoveUpDown {

	public MoveCrossing () {
		forward = -0.03f;
	}
}
