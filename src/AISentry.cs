using UnityEngine;

public class AISentry : AIBase {

	public override AIState UpdateIdle() {
		// Attack starts once the target is within maxFollow and ends beyond it.
		if (targetObjectDistance <= maxFollow) return AIState.STATE_Attack;
		return AIState.STATE_Idle;
	}
	
	public override AIState UpdateAttack() {
		if (targetObjectDistance > maxFollow) return AIState.STATE_Idle;
		if (targetObject != null) {
			// Aims straight at the target and fires on every update while in Attack.
			Quaternion tempQ = Quaternion.LookRotation(targetObjectPos - ship.transform.position);
			ship.Fire(ship.transform.position, tempQ);
			return AIState.STATE_Attack;
		} else return AIState.STATE_Idle;
	}
}
