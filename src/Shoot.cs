/*
 * Spawns projectile prefabs at this object's position, toggling between a primary and a secondary
 * prefab. It enforces the current prefab's fire delay through a sleepUntil timestamp.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

	private float sleepUntil;
	
	public GameObject PrimaryWeapon;
	public GameObject SecondaryWeapon;
	
	private GameObject prefab;

	// Use this for initialization
	void Start () {
		prefab = PrimaryWeapon;
		sleepUntil = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void SwitchWeapon(){
		if (prefab.Equals (PrimaryWeapon)) {
			prefab = SecondaryWeapon;
		} else {
			prefab = PrimaryWeapon;
		}
	}

	private float GetFireDelay(){
		return prefab.GetComponent<GenericProjectile> ().GetFireDelay ();
	}
	
	public void PlayerFireLaser(){

		// Only this player path checks the delay; FireLaser always fires and restarts the wait.
		if (sleepUntil <= Time.time) {
			FireLaser(1, 1, 0);
		}
	}

	
	public void FireLaser(int isFriendly, float dirX, float dirY){
		
		
		
		Vector3 position = new Vector3(GetComponent<Transform> ().position.x, GetComponent<Transform> ().position.y, 0);
		GameObject clone = Instantiate(prefab, position, prefab.GetComponent<Transform> ().localRotation) as GameObject;
		
		clone.GetComponent<GenericProjectile>().SetFriendly (isFriendly);
		clone.GetComponent<GenericProjectile>().SetDirection (dirX, dirY);
		
		// Fired at 5.0 with a prefab delay of 0.2, the next player shot is allowed at 5.2.
		sleepUntil = GetFireDelay () + Time.time;
	}
}
