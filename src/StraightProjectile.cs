/*
 * Each physics step destroys the projectile once out of bounds, then moves it straight.
 */
using UnityEngine;

public class StraightProjectile : GenericProjectile {
	
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	void FixedUpdate () {
		
		OutOfBounds();
		Move();
		
		
	}
}
