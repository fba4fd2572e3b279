using UnityEngine;

/// <summary>
/// Life of an enemy, a boss or an asteroid; GenericEnemy lowers it on each hit.
/// </summary>
public class EnemyLife : MonoBehaviour {

	public int life;
}
