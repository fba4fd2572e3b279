/*
 * Resolves a projectile's trigger hits by its friendly level. At level 1 it damages any collider
 * that is neither the player nor a projectile as an enemy, then vanishes. At level 0 it damages
 * the player through the game controller, unless the player is invincible; then it reverses and
 * turns friendly.
 */
using UnityEngine;


public class CrashProjectile : MonoBehaviour {
	GameControllerScript theController;
	GenericProjectile myProjectile;
	
	// Use this for initialization
	void Start () {
		theController = GameObject.FindWithTag ("GameController").GetComponent<GameControllerScript> ();		
		
	}
	
	
	void OnTriggerEnter2D	(Collider2D coll){
		
		
		// Fetched on every hit, so the level read is the current one, including after SetFriendly
		// has made it friendly.
		myProjectile = GetComponent <GenericProjectile> ();
		
		
		if (myProjectile.GetFriendly () == 1) {
			if (!coll.CompareTag ("Player")) {
				if (!coll.GetComponent<GenericProjectile>()) {
					coll.GetComponent<GenericEnemy>().Damage(myProjectile.GetDamage());
					Destroy (gameObject);
				}
			}
		} else if (myProjectile.GetFriendly () == 0) {
			if (coll.CompareTag ("Player")) {
				if (!theController.thePlayer.GetComponent<PlayerMovement>().invincible){
					theController.ThePlayerDamage (false, myProjectile.GetDamage());
					Destroy (gameObject);
				}
				else {
					
					// A TargetProjectile is flipped by negating its body's velocity and spinning
					// its transform 180 degrees about z.
					if (myProjectile is TargetProjectile){
						GetComponent<TargetProjectile>().rigidbody2D.velocity = -1 * GetComponent<TargetProjectile>().rigidbody2D.velocity;
						GetComponent<Transform>().Rotate(new Vector3(0, 0, 1), 180);
					}
					else {
						myProjectile.TurnAround();
					}
					myProjectile.SetFriendly(1);
					print ("myprojectile is now friendly!");
				}
			}
		}

	}
	
}
