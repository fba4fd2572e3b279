/*
 * A homing projectile that targets the object tagged Player. It re-aims every 0.25 seconds and
 * destroys itself after 2.5 to 3.5 seconds.
 */
using UnityEngine;

public class TargetProjectile : GenericProjectile {

	private Transform target;
	private float nextCorrection;

	// Use this for initialization
	public override void Start () {
		base.Start ();
		nextCorrection = Time.time;
		Invoke ("OutOfFuel", (Random.Range(0f, 1f) + 2.5f));
		SetTarget(GameObject.FindWithTag("Player"));
	}
	public void SetTarget(GameObject theTarget){
		target = theTarget.GetComponent<Transform>();

	}
	void FixedUpdate () {

		// Once the target is gone, the projectile stops moving until it runs out of fuel.
		if (target) {

			if (Time.time > nextCorrection){
				CorrectDirection();
				nextCorrection = Time.time + 0.25f;
			}

			Move();
		}
	}

	void CorrectDirection() {
		SetDirection (target.position.x - me.position.x, target.position.y - me.position.y);
	}

	void OutOfFuel(){
		Destroy (gameObject);
	}

}
