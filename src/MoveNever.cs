using UnityEngine;

/// <summary>
/// Stays where it spawned.
/// </summary>
public class MoveNever : Movement {

}
