/*
 * Drives the player ship from the keyboard each physics step. W, A, S and D move it. D and A
 * together start a roll granting 1.1 seconds of invincibility on a 3-second cooldown, and Space
 * fires through Shoot. Tab switches weapons and K crashes the ship. After StopMe, input is ignored
 * and the ship only sinks, because its forward 0.01 cancels the drift.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	
	
	
	private bool stopped;
	private float speedOfMovement;
	Shoot weaponsSystem;
	private float invincibleTime;
	public bool invincible;
	private float rollCooldown;

	GameControllerScript theController;

	// Use this for initialization
	void Start () {
		theController = GameObject.FindWithTag ("GameController").GetComponent<GameControllerScript> ();

		speedOfMovement = 0.08f;
		weaponsSystem = GetComponent<Shoot> ();
	}
	
	void FixedUpdate () {

		float time = Time.time;

		float movementX = 0;
		float movementY = 0;

		// Recomputed every step; CrashProjectile reads it to deflect enemy shots instead of taking
		// damage.
		if (invincibleTime > time) {
			invincible = true;
		}
		else{
			invincible = false;
		}

		if (!stopped) {

			if (Input.GetKey (KeyCode.D)) {
				if (Input.GetKey (KeyCode.A)) {
					if (rollCooldown < time){
						GetComponent<Animator>().Play("Rot");
						invincibleTime = time + 1.1f;
						rollCooldown = time + 3.0f;
					}
				} else {
					movementX = movementX + speedOfMovement;
				}
			} else if (Input.GetKey (KeyCode.A)) {
				movementX = movementX - speedOfMovement;
			}
			if (Input.GetKey (KeyCode.W)) {
				movementY = movementY + speedOfMovement;
			} else if (Input.GetKey (KeyCode.S)) {
				movementY = movementY - speedOfMovement;
				
			}

			Move (movementX, movementY);

			if (Input.GetKey (KeyCode.Space)) {
				weaponsSystem.PlayerFireLaser();
				
			} 
		} else {
			Move (0.01f, -0.01f); //speed down and wait for center
		}

	}

	// One-shot keys are read once a frame here; the physics step may miss a press or see it twice.
	void Update () {
		if (!stopped) {
			if (Input.GetKeyDown(KeyCode.Tab)){
				weaponsSystem.SwitchWeapon ();
			}

			if (Input.GetKeyDown(KeyCode.K)){
				theController.ThePlayerDamage(true, 0);
			}
		}
	}

	void Move(float forward, float up){
		
		float x;
		float y;
		x = GetComponent<Transform> ().position.x;
		y = GetComponent<Transform> ().position.y;
		
		// Near the edges the requested motion is overridden, pushing the ship back inside roughly
		// x 0.7 to 15.5 and y 0.3 to 9.7.
		if (x < 0.7){
			forward = 0.02f;
		}
		
		if (x > 15.5){
			forward = 0;
		}
		
		if (y < 0.3) {
			up = 0.01f;
		}
		if (y > 9.7) {
			up = -0.01f;
		}
		
		
		// A constant 0.01 leftward drift applies every step, so an idle ship slides back; holding
		// D nets 0.07 forward.
		GetComponent<Transform>().position = new Vector3 (x - 0.01f + forward, y + up);
		
	}

	public void StopMe(){
		stopped = true;
	}
}
