/*
 * Runs asteroid, enemy and boss spawns as self-rescheduling Invoke loops starting after
 * firstEncounter, twice and five times that. Each waits a multiple of spawnDelay, which
 * FixedUpdate lowers every 7 to 14 seconds until it reaches 2 or less, so spawning speeds up over
 * time. All three generators must sit on this GameObject.
 */
using UnityEngine;

public class GenerateLevel : MonoBehaviour {

	public float firstEncounter;
	private float spawnDelay;
	private float nextLevel;

	private int enemyStrength;

	private GenerateEnemy enemyGenerator;
	private GenerateBoss bossGenerator;
	private GenerateAsteroid asteroidGenerator;

	private float enemyDelay;
	private float bossDelay;
	private float asteroidDelay;

	public GenerateLevel(){
		
	}
	// Use this for initialization
	void Start () {

		enemyGenerator = GetComponent<GenerateEnemy>();
		bossGenerator = GetComponent<GenerateBoss>();
		asteroidGenerator = GetComponent<GenerateAsteroid>();

		spawnDelay = Random.Range (8f, 12f);
		nextLevel = Time.time + firstEncounter + 10;

		Invoke ("ContinualEnemy", firstEncounter * 2);
		Invoke ("ContinualBoss", firstEncounter * 5);
		Invoke ("ContinualAsteroid", firstEncounter);

	}
	
	public void FixedUpdate () {

		if (spawnDelay > 2.0 && Time.time > nextLevel) {
			// For example, a start of 10 needs roughly 12 to 27 steps to reach 2; the last step
			// can land below 2.
			spawnDelay = spawnDelay - Random.Range (0.3f, 0.7f);
			nextLevel = Time.time + Random.Range (7f, 14f);
			print (spawnDelay);
		}
	}


	private void ContinualBoss(){
		bossGenerator.Generate ();
		Invoke ("ContinualBoss", spawnDelay * Random.Range(2.5f, 3.5f));
	}
	private void ContinualEnemy(){

		// enemyStrength cycles 0 to 5: mixed, easy, mixed, hard, mixed, and nothing at 5, so one
		// tick in six spawns no enemy.
		switch (enemyStrength) {
		case 0:
			enemyGenerator.Generate();
			break;
		case 1:
			enemyGenerator.GenerateEasy();
			break;
		case 2:
			enemyGenerator.Generate();
			break;
		case 3:
			enemyGenerator.GenerateHard();
			break;
		case 4:
			enemyGenerator.Generate();
			break;
		}

		if (enemyStrength == 5){
			enemyStrength = 0;
		} else {
			enemyStrength++;
		}

		Invoke ("ContinualEnemy", spawnDelay * Random.Range(0.3f, 0.6f));
	}

	private void ContinualAsteroid(){
		asteroidGenerator.Generate ();
		Invoke ("ContinualAsteroid", spawnDelay * Random.Range(0.9f, 1.1f));
	}

}
