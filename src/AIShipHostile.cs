using UnityEngine;

public class AIShipHostile : AIBase {
	
	public override void Start () {
		base.Start();
	}
	
	public override void FixedUpdate () {
		base.FixedUpdate();
	}
	
	public override AIState UpdateTravel() {
		if (targetObject != null) return AIState.STATE_Follow;
		return base.UpdateTravel();
	}
	
	public override AIState UpdateFollow() {
		if (targetObjectDistance > maxFollow) return AIState.STATE_Travel;
		if (targetObjectDistance > fireDistance) {
			Quaternion tempQ = ship.RotateTowards(targetObjectPos);
			// If angle to target is less than the threshhold, thrust forward
			if (Quaternion.Angle(ship.transform.rotation, tempQ) < thrustAngle) {
				ship.ThrustForward(ship.GetSpeed());
			}
			// Fires on the approach only within 1.7 × minFollow. For example, minFollow 10 gives
			// 17 units.
			if (targetObjectDistance < (minFollow * 1.7f)) {
				ship.CheckSimpleFiringArc(targetObjectPos);
			}
		} else return AIState.STATE_Attack;
		return AIState.STATE_Follow;
	}
	
	public override AIState UpdateAttack() {
		// Move if the player gets too close (for sentries and other future units)
		if (targetObjectDistance < minFollow) return AIState.STATE_Move;
		
		if (targetObjectDistance < fireDistance) {
			// Rotate towards player
			ship.RotateTowards(targetObjectPos);
			// Half speed keeps closing in slowly while firing.
			ship.ThrustForward(ship.GetSpeed() / 2);
			ship.CheckSimpleFiringArc(targetObjectPos);
		} else return AIState.STATE_Follow;
		
		return AIState.STATE_Attack;
	}
	
	public override AIState UpdateMove() {
		// Attack hands back to Move below minFollow, so the two states switch at the same
		// distance.
		if (targetObjectDistance > minFollow) return AIState.STATE_Attack;
		
		Quaternion tempQ = ship.RotateAway(targetObjectPos);
		// If angle to target is less than the threshhold, thrust forward
		if (Quaternion.Angle(ship.transform.rotation, tempQ) < thrustAngle) {
				// Flees at full engine acceleration rather than GetSpeed().
				ship.ThrustForward(ship.engine.maxAcceleration);
		}
		
		return AIState.STATE_Move;
	}
	
}
