using UnityEngine;

public class GenericProjectile : MonoBehaviour {
	
	protected GameControllerScript theController;
	
	//For Direction: At which angle and length is the projectile launched
	protected float directionX;
	protected float directionY;
	protected Transform me;
	/// <summary>
	/// 3 is the fallback for out-of-range levels; only 0 and 1 have effect in the collision
	/// handler.
	/// </summary>
	protected int isFriendly = 3;
	
	// Value to adapt the diffrening perspectivity (important: turning in the right direction)
	public float spriteCorrection;
	
	//Delay between two shots for the shooting smponsor 
	public float fireDelay;
	
	//Speed of the Bullet / Missile (exp: Standard: 0.08; Missile: 0.032)
	public float speed;
	
	//damage
	public int damage;
	
	
	// Use this for initialization
	public virtual void Start () {
		me = GetComponent<Transform>();
		theController = GameObject.FindWithTag ("GameController").GetComponent<GameControllerScript> ();
	}
	
	protected void OutOfBounds(){
		
		// The playable area is x 0 to 16 and y 0 to 10; projectiles leaving it are destroyed.
		if (me.position.x < 0 || me.position.x > 16 || me.position.y < 0 || me.position.y > 10) {
			Destroy (gameObject);
		}
	}
	
	public void SetFriendly(int friendlyLVL){
		// Accepts 0 to 4, anything else becomes 3.
		if ( friendlyLVL < 5 && friendlyLVL > -1) {
			isFriendly = friendlyLVL;
		} else {
			isFriendly = 3;
		}
		
	}
	public int GetFriendly(){
		return isFriendly;
	}
	
	public void SetDirection(float dirX, float dirY){
		
		//Correction, if the input is too high
		directionX = dirX / (Mathf.Abs (dirX) + Mathf.Abs(dirY));
		directionY = dirY / (Mathf.Abs (dirX) + Mathf.Abs(dirY));
		
		
		//erase last rotation
		GetComponent<Transform> ().rotation = new Quaternion ();
		
		//Calculation of current Angle
		float angle = Mathf.Atan2 (directionX, -directionY) * Mathf.Rad2Deg;
		
		//now apply it
		GetComponent<Transform> ().rotation = Quaternion.AngleAxis (angle + spriteCorrection + 90, Vector3.forward);
	}
	public void TurnAround(){
		SetDirection (-directionX, -directionY);
		
	}
	
	public float GetFireDelay(){
		return fireDelay;
	}
	
	public int GetDamage(){
		return damage;
	}
	
	protected void Move () {
		
		float x;
		float y;
		x = GetComponent<Transform> ().position.x;
		y = GetComponent<Transform> ().position.y;
		
		
		// Moves speed units per call along the direction, so diagonal shots travel the same
		// distance per call as straight ones.
		GetComponent<Transform>().position = new Vector3 (x + speed * directionX,y + speed * directionY, 0);	
		
	}
}
