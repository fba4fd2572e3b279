/*
 * Spawns one asteroid at x 30 and a random height between 1 and 9, small with 70% odds and big
 * otherwise, with a random spin speed between -3 and 3.
 */
using UnityEngine;

public class GenerateAsteroid : MonoBehaviour {

	public GameObject smallAsteroid;
	public GameObject bigAsteroid;

	public void Generate(){

		if (Random.value < 0.7f) {
			CreateAsteroid (smallAsteroid);
		} else {
			CreateAsteroid (bigAsteroid);
		}
	
	}
	private void CreateAsteroid(GameObject asteroidType){
		float positionY = Random.Range (1f, 9f);
		float spin = Random.Range (-3f, 3f);
		Vector3 position = new Vector3(30, positionY);
		GameObject clone = Instantiate(asteroidType, position, asteroidType.GetComponent<Transform> ().localRotation) as GameObject;
		clone.GetComponent<Spin> ().speed = spin;
	}
}
