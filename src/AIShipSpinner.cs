/*
 * Drives a hostile ship that strafes its target and, when the target comes inside spinDistance
 * while retreating, switches to a spin attack. UpdateMove arms the spin by resetting both
 * countdowns and returning Special. UpdateSpecial then spins for spinChargeTime seconds, fires for
 * fireTime seconds and returns to Move; with the defaults that is two seconds of spinning, then
 * one of firing.
 */
using UnityEngine;

public class AIShipSpinner : AIShipHostile {
	
	public float spinDistance = 10;
	public float spinChargeTime = 2;
	private float currentSpinChargeTime;
	bool spanUp = false;
	
	public WeaponPoint wp;
	public FirePoint fp;
	public float fireTime = 1;
	private float currentFiretime;
	
	public Rigidbody RB;
	
	public override AIState UpdateAttack() {
		// Move if the player gets too close (for sentries and other future units)
		if (targetObjectDistance < minFollow) return AIState.STATE_Move;
		
		if (targetObjectDistance < fireDistance) {
			// Rotate towards player
			if(targetObject != null){
				// Aims ahead by the difference of the two velocities, about one second of closing
				// motion; the target needs a Rigidbody.
				ship.RotateTowards(targetObjectPos + (targetObject.GetComponent<Rigidbody>().velocity - RB.velocity));
			}
			ship.ThrustForward(ship.GetSpeed()/2);
			ship.CheckSimpleFiringArc(targetObjectPos);
		} else return AIState.STATE_Follow;
		
		return AIState.STATE_Attack;
	}
	
	public override AIState UpdateMove() {
		// Checked before minFollow, so a close target starts the spin rather than the retreat.
		if(targetObjectDistance < spinDistance){
			spanUp = false;
			currentSpinChargeTime = spinChargeTime;
			currentFiretime = fireTime;
			return AIState.STATE_Special;
		} else if (targetObjectDistance > minFollow) return AIState.STATE_Attack;
		
		Quaternion tempQ = ship.RotateAway(targetObjectPos);
		// If angle to target is less than the threshhold, thrust forward
		if (Quaternion.Angle(ship.transform.rotation, tempQ) < thrustAngle) {
				ship.ThrustForward(ship.engine.maxAcceleration);
		}
		
		return AIState.STATE_Move;
	}
	
	public override AIState UpdateSpecial() {
		if(spanUp == false){
			currentSpinChargeTime -= Time.deltaTime;
			if(currentSpinChargeTime <= 0){
				spanUp = true;
			}
			RB.AddTorque(transform.up * 30000);
			RB.AddForce(-RB.velocity);
			ship.enabled = false;
			return AIState.STATE_Special;
		} else {
			if(currentFiretime > 0){
				currentFiretime -= Time.deltaTime;
				RB.AddTorque(transform.up * 30000);
				RB.AddForce(-RB.velocity);
				wp.fittedWeapon.Fire(fp.transform.rotation, wp, ship.gameObject, true);
				return AIState.STATE_Special;
			} else {
				ship.enabled = true;
				return AIState.STATE_Move;
			}
		}
	}
}
