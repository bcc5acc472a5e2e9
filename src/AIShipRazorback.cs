using UnityEngine;

public class AIShipRazorback : AIShipHostile {
	
	public float missileDistance = 10;
	public float missileChargeTime = 10;
	private float currentMissileChargeTime;
	
	public GameObject wp;
	public GameObject fp;
	
	public float fireTime = 1;
	private float currentFiretime;
	
	public Rigidbody RB;
	
	bool missilePhase = false;
	
	public GameObject missilePrefab;
	private Missile missileScript;
	
	public void FireMissile(){
		// No missile is launched once the target is gone.
		if(targetObject != null){
			GameObject go = Instantiate(missilePrefab, wp.transform.position, wp.transform.rotation) as GameObject;
			go.GetComponent<Missile>().Init(targetObject.gameObject, ship);
		}
	}
	
	public override AIState UpdateAttack() {
		// The pulse wave runs every update within 25 units, before any state check.
		if(targetObjectDistance < 25){
			ship.PulseWaveBig();
		}
		// Move if the player gets too close (for sentries and other future units)
		if (targetObjectDistance < minFollow) return AIState.STATE_Move;
		
		if (targetObjectDistance < fireDistance) {
			if(!missilePhase){
				// currentMissileChargeTime starts at 0, so the first missile fires on the first
				// update within fireDistance. After that, each missile follows a full charge.
				if(currentMissileChargeTime <= 0){
					missilePhase = true;
					FireMissile();
					currentMissileChargeTime = missileChargeTime;
				} else {
					// Rotate towards player
					ship.CheckSimpleFiringArc(targetObjectPos);
					ship.RotateTowards(targetObjectPos);
					ship.ThrustForward(ship.engine.maxAcceleration);
					currentMissileChargeTime -= Time.deltaTime;
				}
			} else {
				// currentFiretime also starts at 0, so the first hold ends at once. Later holds
				// last fireTime seconds.
				if(currentFiretime <= 0){
					missilePhase = false;
					currentFiretime = fireTime;
				} else {
					// Rotate towards player
					ship.RotateTowards(targetObjectPos);
					// Braking force scales with velocity. For example, velocity 4 gives force -40,
					// holding the ship nearly still while it faces the target.
					RB.AddForce(-RB.velocity * 10);
					currentFiretime -= Time.deltaTime;
				}
			}
		} else return AIState.STATE_Follow;
		
		return AIState.STATE_Attack;
	}
	
	public override AIState UpdateMove() {
		// On the update that returns Attack the ship steers and thrusts towards the target.
		if (targetObjectDistance > minFollow) {
			ship.RotateTowards(targetObjectPos);
			ship.ThrustForward(ship.GetSpeed());
			return AIState.STATE_Attack;
		}
		
		Quaternion tempQ = ship.RotateAway(targetObjectPos);
		// If angle to target is less than the threshhold, thrust forward
		if (Quaternion.Angle(ship.transform.rotation, tempQ) < thrustAngle) {
				ship.ThrustForward(ship.engine.maxAcceleration);
		}
		
		return AIState.STATE_Move;
	}

}
