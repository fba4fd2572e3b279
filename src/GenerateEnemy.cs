/*
 * Spawns one enemy prefab, picked from an easy pool 70% of the time and a hard pool otherwise. It
 * then replaces the enemy's Movement component with a movement component chosen at random and
 * added by type name.
 */
using UnityEngine;

public class GenerateEnemy : MonoBehaviour {

	public GameObject enemyPassive;
	public GameObject enemyStraight;
	public GameObject enemyBlurry;
	public GameObject enemySuicide;
	public GameObject enemySnipe;
	public GameObject	enemyBurst;

	public void Generate(){

		if (Random.value < 0.7f) {
			GenerateEasy ();
		} else {
			GenerateHard();
		}
	
	}
	public void GenerateEasy(){

		// Range(1,7) yields 1 to 6: straight 3 in 6, passive 1 in 6, blurry 2 in 6.
		switch (Random.Range(1, 7)) {
		case 1: case 2: case 3:
			CreateEnemy (enemyStraight);
			break;
		case 4:
			CreateEnemy (enemyPassive);
			break;
		case 5: case 6:
			CreateEnemy (enemyBlurry);
			break;
		}
	}
	public void GenerateHard(){
		
		// Range(1,9) yields 1 to 8: snipe and burst 3 in 8 each, suicide 2 in 8.
		switch (Random.Range(1, 9)) {
		case 1: case 2: case 3:
			CreateEnemy (enemySnipe);
			break;
		case 4: case 5: case 6:
			CreateEnemy (enemyBurst);
			break;
		case 7: case 8:
			CreateEnemy (enemySuicide);
			break;
		}
	}
	public string ChooseMovement(){

		// Yields 1 to 6.
		switch (Random.Range(1,7)) {
		case 1:
			return "MoveCircle";
		case 2:
			return "MoveCrossing";
		case 3:
			return "MoveFixed";
		case 4:
			return "MoveNever";
		case 5:
			return "MoveUpDown";
		case 6:
			return "MoveParabel";
		default:
			return "MoveNever";
		}
	}

	public void CreateEnemy(GameObject enemyType){

		float positionY = Random.Range (1f, 9f);
		float randomXMovement = Mathf.Pow (Random.value, 3);
		// Cubing a uniform value biases it toward 0, so starts cluster near x 24; e.g. 0.5 cubes
		// to 0.125, giving x = 17 + 0.875 * 7 = 23.125.
		float positionXStart = 17 + (1.0f - randomXMovement) * 7;


		Vector3 position = new Vector3(positionXStart, positionY);
		GameObject clone = Instantiate(enemyType, position, enemyType.GetComponent<Transform> ().localRotation) as GameObject;


		Destroy (clone.GetComponent<Movement> ());
		clone.AddComponent (ChooseMovement ());
	}
}
