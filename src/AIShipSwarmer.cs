using UnityEngine;

public class AIShipSwarmer : AIBase {
	
	public Vector3 startPos;
	
	public override void Start () {
		base.Start();
		// Recorded after base.Start() so ship is available.
		startPos = ship.gameObject.transform.position;
	}
	
	public override void FixedUpdate () {
		base.FixedUpdate();
	}
	
	public override AIState UpdateFollow() {
		// If the target is outside firing distance, rotate towards it and move towards the target
		if (targetObjectDistance > fireDistance) {
			Quaternion tempQ = ship.RotateTowards(targetObjectPos);
			
			// If angle to target is less than the threshhold, thrust forward
			if (Quaternion.Angle(ship.transform.rotation, tempQ) < thrustAngle) {
				ship.ThrustForward(ship.engine.maxAcceleration);
			}
		} else return AIState.STATE_Attack;
		
		return AIState.STATE_Follow;
	}
	
	public override AIState UpdateAttack() {
		// Move if the player gets too close (for sentries and other future units)
		if (targetObjectDistance < minFollow) return AIState.STATE_Move;
		
		if (targetObjectDistance < fireDistance) {
			// Rotate towards the target
			ship.RotateTowards(targetObjectPos);
			// Fire
			ship.Fire ();
		} else return AIState.STATE_Follow;
		
		return AIState.STATE_Attack;
	}
	
	public override AIState UpdateTravel() {
		// Move towards player if close enough
		if (targetObjectDistance < maxFollow) return AIState.STATE_Follow;
		
		// Rotate towards the destination and thrust towards it
		Quaternion tempQ = ship.RotateTowards(travelDestination);
		if (Quaternion.Angle(ship.transform.rotation, tempQ) < thrustAngle) {
			ship.ThrustForward(ship.engine.maxAcceleration);
		}
		
		return AIState.STATE_Travel;
	}
	
	/// <summary>
	/// Left empty, so this class picks no new travel destination.
	/// </summary>
	public override void FindNewTravelDestination() {
	}
	
	public override AIState UpdateMove() {
		if (targetObjectDistance > minFollow) return AIState.STATE_Attack;
		Quaternion tempQ;
		// Brakes only above 1 unit/s. Slower than that it drifts and stays in Move until the
		// target is beyond minFollow.
		if (ship.gameObject.GetComponent<Rigidbody>().velocity.magnitude > 1) {
			// Faces against its velocity, so forward thrust slows it down.
			tempQ = ship.RotateRetrograde();
			if (Quaternion.Angle(ship.transform.rotation, tempQ) < thrustAngle) {
				ship.ThrustForward(ship.engine.maxAcceleration);
			}
		}
		
		return AIState.STATE_Move;
	}
}
