using UnityEngine;

/// <summary>
/// Stationary enemy that periodically launches a homing missile at the player from its start
/// position.
/// </summary>
public class Turret : MonoBehaviour {

	public GameObject MissileType;

	public GameObject Player;

	private float myX;
	private float myY;
	private float playerX;
	private float playerY;

	// Use this for initialization
	void Start () {
		myX = GetComponent<Transform>().position.x;
		myY = GetComponent<Transform>().position.y;
		GetComponent<EnemyLife> ().life = 3;
	
	}
	
	// Update is called once per frame
	void Update () {

		// Fires once per 2000 frames, at frames 100, 2100, 4100 and so on; the missile is hostile
		// (friendly level 0) and is destroyed after 5 seconds.
		if (Time.frameCount % 2000 == 100) {
			Player = GameObject.Find("Player");
			playerX = Player.GetComponent<Transform>().position.x;
			Vector3 position = new Vector3(myX, myY, 0);
			GameObject clone = Instantiate(MissileType, position, GetComponent<Transform>().localRotation) as GameObject;
			clone.GetComponent<TargetProjectile>().SetTarget(Player);
			clone.GetComponent<TargetProjectile>().SetFriendly(0);
			Destroy(clone, 5.0f);
		}

		// Once the player, as last seen on firing, is more than 20 units ahead, the turret jumps
		// 40 units forward.
		if (playerX > myX+20.0f) {
			GetComponent<Transform>().position = new Vector3 (myX+40, myY);
			myX = myX + 40;
			print("blubb");
		}

	}
}
