using UnityEngine;

public class GenericEnemy : MonoBehaviour {
	GameControllerScript theController;

	// Use this for initialization
	void Start () {
		theController = GameObject.FindWithTag ("GameController").GetComponent<GameControllerScript> ();
	}

	/// <summary>
	/// A friendly hit lowers the life; at 0 or below the kill is counted and the enemy destroyed.
	/// </summary>
	public void Damage(int damage){
		GetComponent<EnemyLife> ().life = GetComponent<EnemyLife> ().life - damage;
		if (GetComponent<EnemyLife> ().life <= 0) {
			theController.AddKill (1);
			Destroy (gameObject);
		}
	}
}
