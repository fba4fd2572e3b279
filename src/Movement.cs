using UnityEngine;

/// <summary>
/// Base of an enemy's movement pattern; GenerateEnemy replaces the prefab's one by a pattern added
/// by its class name.
/// </summary>
public class Movement : MonoBehaviour {

}
