/*
 * Spawns one of three boss prefabs, each equally likely, at x 21 and a random height between 1 and
 * 9, keeping the prefab's own rotation.
 */
using UnityEngine;

public class GenerateBoss : MonoBehaviour {

	public GameObject BossWall;
	public GameObject BossCircle;
	public GameObject BossSquad;

	public void Generate(){

		// Random.Range with ints excludes the upper bound, so 1 to 3 come out.
		switch (Random.Range(1, 4)) {
		
		case 1:
			CreateBoss (BossWall);
			break;
		case 2:
			CreateBoss (BossCircle);
			break;
		case 3:
			CreateBoss (BossSquad);
			break;
		}
	
	}
	private void CreateBoss(GameObject bossType){
		float positionY = Random.Range (1f, 9f);
	
		Vector3 position = new Vector3(21, positionY);
		// No reference to the spawned boss is kept here.
		Instantiate(bossType, position, bossType.GetComponent<Transform> ().localRotation);
	}
}
