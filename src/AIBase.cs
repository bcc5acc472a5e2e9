using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State-machine AI: each physics step refreshes the target on a timer, then the handler for State
/// returns the next state.
/// </summary>
public class AIBase: MonoBehaviour{
	public enum AIState {STATE_Travel, STATE_Idle, STATE_Follow, STATE_Attack,STATE_Flee,STATE_Move, STATE_Special};				//List of states to be used by the state machine
	public List<AINode> moveList = new List<AINode>();
	public Vector3 targetObjectPos = new Vector3 ();											//Position of this AI object's target. Updates when an object is set
	public Vector3 travelDestination = Vector3.zero;
	public float targetObjectDistance = 0.0f;													//Distance between this object and the object's target	
	public float maxFollow = 30f;																//How far away until this object starts moving towards its target
	public float fireDistance = 20f;															//How far away until this object starts stopping its movement and prepares to fire at its target
	public float minFollow = 15f;																//Even if on target this object will try to keep its distance form its target
	public float thrustAngle = 45f;																//Angle this object turns to so that it fires its thrusters using the ships foward face as a reference
	public SpaceObject targetObject;															//Object that this object will move towards
	public Vector3 currentDestination;															//The current destination where this object will fly to
	public Ship ship;
	public float targetUpdateTime = 1f;
	float updateTime;
	public GameObject playerShip;
	public Player player;
	public bool showDebug = false;
	public AIBase.AIState State = AIState.STATE_Travel;											//Current AI behaviour state

	// Use this for initialization
	public virtual void Start () {
		// Random first delay staggers target scans so ships don't all scan on the same step.
		updateTime = Random.Range (0.0f, targetUpdateTime);
		if (ship == null)
			ship = GetComponent<Ship>();
		// Needs a scene object named "Player" with a Player component.
		player = GameObject.Find ("Player").GetComponent<Player> ();
	}

	//Set the destination that the ship will fly to
	public void SetCurrentDest(Vector3 dest)
	{
		currentDestination = new Vector3 (dest.x, 0f, dest.z);
	}

	/// <summary>
	/// Returns the nearest Ship- or Player-tagged object of another faction within scanRange, or
	/// null when none.
	/// </summary>
	public SpaceObject UpdateTarget()
	{
		Collider[] nearbyObjects;
		float closest = 1000000.0f;
		float objectDist;
		SpaceObject closestObject = null;
		int i = 0;

		nearbyObjects = Physics.OverlapSphere(ship.transform.position, ship.scanRange);							//Finds objects within this ships scan range
		while (i < nearbyObjects.Length){																		//For every object in range, find if its hostile and pick the closest
			if (nearbyObjects[i].gameObject.tag == "Ship" || nearbyObjects[i].gameObject.tag == "Player") {		//If it's a ship or player
				SpaceObject objectScript = nearbyObjects[i].gameObject.GetComponent<Ship> ();
				if (objectScript.faction != ship.faction) {	//and the faction is not the same, it's an enemy
					objectDist = Vector3.Distance (nearbyObjects [i].gameObject.transform.position, ship.transform.position);
					if (objectDist < closest) {
						closestObject = objectScript;
						closest = objectDist;
					}
				}
			}
			i++;
		}

		return closestObject;
	}

	//Called every frame, depending on the current AI state, a different function is called to update this ship's behaviour
	public virtual void FixedUpdate () {
		
		// Rescans every targetUpdateTime seconds; in FixedUpdate Time.deltaTime is the fixed step.
		if (updateTime <= 0) {
			targetObject = UpdateTarget();
			updateTime = targetUpdateTime;
		} else {
			updateTime -= Time.deltaTime;
		}

		// With no target, the last position and distance stay as they were.
		if (targetObject != null) {							//if it has a target
			targetObjectPos = targetObject.transform.position;	//Get target's position
			targetObjectDistance = UpdateTargetDistance ();		//calculate distance to target
		}

		// Runs before the state handler, so subclasses can change State this step.
		AllStateUpdate ();
		
		switch (State) {
		case(AIState.STATE_Travel): 
			State = UpdateTravel(); 
			break;
		case(AIState.STATE_Idle): 
			State = UpdateIdle();
			break;
		case(AIState.STATE_Follow):
			State = UpdateFollow();
			break;
		case(AIState.STATE_Attack):
			State = UpdateAttack();
			break;
		case(AIState.STATE_Flee): 
			State = UpdateFlee();
			break;
		case(AIState.STATE_Move): 
			State = UpdateMove();
			break;
		case(AIState.STATE_Special):
			State = UpdateSpecial();
			break;
		}
	}

	//STATE_Travel, STATE_Idle, STATE_Follow, STATE_Attack,STATE_Flee,STATE_Move, STATE_Special
	public virtual AIState UpdateTravel()
	{
		// Vector3.zero means no destination chosen yet.
		if (travelDestination == Vector3.zero) {
			FindNewTravelDestination();
		}

		//Find the next node to travel to if there are nodes in the way
		if (moveList == null || moveList.Count == 0) {
			currentDestination = travelDestination;
		} else {
			currentDestination = moveList[0].transform.position;
		}

		//Find a new node if close to the current one
		if (Vector3.Distance (ship.transform.position, currentDestination) < 10f) {
			if (currentDestination == travelDestination) {
				FindNewTravelDestination();
			} else {
				if (moveList.Count > 0) {
					moveList.RemoveAt(0);
					if (moveList.Count > 0)
						currentDestination = moveList[0].transform.position;
					else
						currentDestination = travelDestination;
				} else { 
					currentDestination = travelDestination;
				}
			}
		}
		//If not there, go to currentDestination
		if (Vector3.Distance(ship.transform.position + ship.GetComponent<Rigidbody>().velocity, currentDestination) > 10f) { 			//If not close to destination
			// Aiming at the destination minus velocity steers against sideways drift.
			Quaternion lookQuat = ship.RotateTowards (currentDestination - ship.GetComponent<Rigidbody> ().velocity);
			// Thrusts only when facing within thrustAngle, so the ship turns before burning.
			if (Quaternion.Angle (ship.transform.rotation, lookQuat) < thrustAngle) {
				ship.ThrustForward (ship.engine.maxAcceleration);
			}
		}
		return AIState.STATE_Travel;
	}

	//STATE_Travel, STATE_Idle, STATE_Follow, STATE_Attack,STATE_Flee,STATE_Move, STATE_Special
	public virtual AIState UpdateIdle()
	{
		Quaternion lookQuat;
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		// Above speed 1 it turns retrograde and thrusts once facing that way.
		if (velocity.magnitude > 1) {					//if some velocity is still present
			lookQuat = ship.RotateRetrograde();
			if (transform.rotation == lookQuat) {
				ship.ThrustForward (ship.GetComponent<Rigidbody>().velocity.magnitude); //Match velocity by thrusting towards ship's forward
			}
		} else if (targetObject != null) {					//if there is a target, match target rotation
			MatchRotation (targetObject.transform.rotation);
		}
		return AIState.STATE_Idle;
	}

	//STATE_Travel, STATE_Idle, STATE_Follow, STATE_Attack,STATE_Flee,STATE_Move, STATE_Special
	public virtual AIState UpdateFollow()
	{
		// Needs a target with a Rigidbody; leads it by one second of its velocity.
		Quaternion lookQuat = ship.RotateTowards (targetObjectPos + targetObject.GetComponent<Rigidbody> ().velocity);
		if (Quaternion.Angle (transform.rotation, lookQuat) < thrustAngle) {
			ship.ThrustForward (ship.engine.maxAcceleration);
		}
		return AIState.STATE_Follow;
	}

	//STATE_Travel, STATE_Idle, STATE_Follow, STATE_Attack,STATE_Flee,STATE_Move, STATE_Special
	public virtual AIState UpdateAttack()
	{
		// These states hold themselves and do nothing until overridden.
		return AIState.STATE_Attack;
	}

	//STATE_Travel, STATE_Idle, STATE_Follow, STATE_Attack,STATE_Flee,STATE_Move, STATE_Special
	public virtual AIState UpdateFlee()
	{
		return AIState.STATE_Flee;
	}

	//STATE_Travel, STATE_Idle, STATE_Follow, STATE_Attack,STATE_Flee,STATE_Move, STATE_Special
	public virtual AIState UpdateMove()
	{
		return AIState.STATE_Move;
	}

	//STATE_Travel, STATE_Idle, STATE_Follow, STATE_Attack,STATE_Flee,STATE_Move, STATE_Special
	public virtual AIState UpdateSpecial()
	{
		return AIState.STATE_Special;
	}

	//Update every state
	public virtual void AllStateUpdate()
	{

	}
	public virtual float UpdateTargetDistance()
	{
		return Vector3.Distance (ship.transform.position, targetObjectPos);
	}

	public virtual void FindNewTravelDestination()
	{
		// Picks a random node and a path to it; the first path node becomes the next destination.
		travelDestination = ship.globalObjects.aiPaths.GetRandomNode ().transform.position;
		moveList = ship.globalObjects.aiPaths.GetPath (ship.transform.position, travelDestination, showDebug);
		if (moveList != null)
			currentDestination = moveList[0].transform.position;
	}

	//Rotates ship to match another ship rigidbody's velocity
	public virtual void MatchVelocity(Rigidbody matchTarget)
	{
		// Turns toward the offset to the target plus relative velocity, at most rotationSpeed
		// degrees per second.
		Quaternion lookQuat = Quaternion.LookRotation(matchTarget.transform.position - transform.position + (matchTarget.velocity - GetComponent<Rigidbody>().velocity));
		lookQuat.z = 0;
		lookQuat.x = 0;
		transform.rotation = Quaternion.RotateTowards(ship.transform.rotation, lookQuat, Time.deltaTime * ship.engine.rotationSpeed);
	}
		
	//Match target's rotation
	public virtual Quaternion MatchRotation(Quaternion matchRot)
	{
		Quaternion lookQuat = matchRot;
		lookQuat.z = 0;
		lookQuat.x = 0;
		transform.rotation = Quaternion.RotateTowards(ship.transform.rotation, lookQuat, Time.deltaTime * ship.engine.rotationSpeed);
		return lookQuat;
	}
}
