/*
 * Runs a combat ship built on SpaceObject. Start wires up the shield and rigidbody, and for
 * non-player ships it fits the database default weapon to every weapon point. Each frame, Update
 * cools weapons and modules, ends engine boosts, auto-fires for the player, fades the firing glow,
 * recharges the shield and switches off the main thruster particles every fourth frame.
 * FixedUpdate applies player dodge thrust and clamps velocity. The Get methods derive effective
 * stats from base values and the per-ship modifier fields, and TakeHit drains the shield before
 * the hull; at zero health it turns hull segments into debris, notifies the spawn node and wave
 * manager, and destroys the ship.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ship : SpaceObject
{
	public WeaponPoint[] weaponPoints;                      //Array of this ships weapon points
	public ModulePoint[] modulePoints;                      //Array of this ships module points
	public Rigidbody RB;                                    //This ships rigidbody, used to add engine forces to ship
	public ParticleSystem thrusterFront;                    //Particle system used to directional thrusters (not permanent)
	public ParticleSystem thrusterRight;
	public ParticleSystem thrusterLeft;
	public List<ParticleSystem> thrusterParticles = new List<ParticleSystem>();            //Main engine thruster particle sustems added to this list
	public List<HullSegment> hullSegments = new List<HullSegment>();                       //Hull segments added to this list when found through drilldown
	/// <summary>
	/// Only Fired sets this, to 0.1 seconds. While fired is true, Update counts it down and then
	/// restores the low glow.
	/// </summary>
	private float emissiveTime;                                                            //Emissive material values for when ship gets hit or fired
	private bool fired;
	public List<GameObject> firePoints = new List<GameObject>();                           //List of AI firepoints if ship is not player
	public Engine engine;                                                                  //Instance of this ships engine
	private bool engineOn = true;                                                          //Is the engine active and usable, else the ship will slowly drift
	public bool destroyed;                                                                 //If ship is destroyed already, prevents creation of multiple debris parts
	public bool spawnReplacement;                                                          //When destroyed should the ship spawn a replacement ship?
	public AINode spawnNode;                                                               //Node that this ship is part of to spawn a replacement from
	public int spawnNodeShipID;                                                            //ID of ship to referenced from the node to spawn a replacement for
	public WaveManager waveManager;                                                        //If this ship is part of a spawn/area defend mission, so the wavemanager is updated when ship dies
	public GameObject shieldMesh;                                                          //The glass mesh of the shield, used to animate the shield taking hits
	/// <summary>
	/// Set when a dodge impulse lights side thrusters, so the first frame without dodge input
	/// clears the particles once instead of on every frame.
	/// </summary>
	private bool thrustersDirty;                                                           //used to control dodge maneuvers easily
	public bool thrusting;                                                                 //Is the ship thurstering (ai will not thrust during a dogfight)
	public Vector3 dodgeThrust = Vector3.zero;                                             //Dodge manouver values
	public bool playerOwned;                                                               //Is this ship a player or an enemy

	/// <summary>
	/// engineTempAccel holds the saved pre-boost acceleration and also acts as a flag: nonzero
	/// means a boost is active, and Update restores it when engineBoostDelay runs out.
	/// </summary>
	private Color engineStartColor;         //Engine bost logic controls
	public Color engineBoostColor;
	private float engineBoostDelay;
	private float engineTempAccel;

	public bool shieldOfflinePopup;               //Popup for siulating loss of shields

	public bool autoFire = true;                 //Should an enemy fire always when you are within arc
	public float scanRange = 50f;				 //Used by ai to spot and engage the player
	public int shipID;

	/// <summary>
	/// Counts Update calls. At 3 the main thruster particles are switched off and the counter
	/// resets, so flames show only while ThrustForward keeps re-enabling them.
	/// </summary>
	private int thrusterFrames;

	public int level = 1;                 // --- level does not relay to shop upgrades, these modify mainly the shields and health ---
	/// <summary>
	/// Each modifier is a fraction that the matching Get method adds on top of the base value, so 0
	/// leaves the stat unchanged and 0.25 adds a quarter.
	/// </summary>
	public float modifierAcceleration;
	public float modifierSpeed;
	public float modifierProjHullDamage;
	public float modifierProjShieldDamage;
	public float modifierFireDelay;
	public float modifierProjspeed;
	public float modifierShieldHealth;
	public float modifierShieldChargeRate;
	public float modifierShieldChargeDelay;
	public float modifierHullHealth;
	public float maxThrustParticleSize = 2f;

	public override void Start()
	{
		base.Start();
		CreateMinimapObject();
		shield.owner = this;
		shield.SetCollider();
		RB = GetComponent<Rigidbody>();
		if (playerOwned)
		{
			// Only the player caches the first main thruster colour, because EngineBoost recolours
			// that particle and Update restores it; this needs at least one entry in
			// thrusterParticles.
			engineStartColor = thrusterParticles[0].startColor;
		}
		if (playerOwned == false)
		{
			// Enemies take their weapon from the ship database entry matching shipID; player ships
			// are not fitted here.
			FitWeapon(globalObjects.databaseShips.GetShip(this.shipID).defaultFittingWeap);
		}
	}

	public virtual void FitWeapon(int id)		//fits all weapon hardpoints, changes stats 
	{												//of ship to those specified by weapon (fire rate, dmg, etc…)
		foreach (WeaponPoint weapon in weaponPoints)
		{
			// Each weapon point is given this ship as owner before its weapon is fitted.
			weapon.ship = this;
			weapon.FitWeapon(id);
		}
	}

	public virtual void FitShield(int id)
	{
		shield = databaseShields.GetShield(id, this);
	}

	public virtual void FitEngine(int id)
	{
		engine = databaseEngines.GetEngine(id);
	}

	public virtual void FixedUpdate()
	{
		// Only player ships apply dodge impulses here, but every ship has its velocity clamped on
		// each physics step.
		if (playerOwned) DodgeThrusters(dodgeThrust);
		CheckLimits();
	}

	public void Update()
	{
		CoolWeapons();
		ModuleCooldown();
		if (playerOwned)
		{
			// The boost lasts while the delay counts down. Once the delay is spent, a nonzero
			// engineTempAccel means a boost is still applied, so the saved acceleration and
			// thruster colour are restored and the saved value is cleared.
			if (engineBoostDelay > 0)
			{
				engineBoostDelay -= Time.deltaTime;
			}
			else if (engineTempAccel != 0)
			{
				engine.maxAcceleration = engineTempAccel;
				engineTempAccel = 0;
				thrusterParticles[0].startColor = engineStartColor;
			}
		}

		// Auto-fire here applies only to player ships that currently hold fire control.
		if (playerOwned && autoFire && globalObjects.playerControls.playerScript.playerHasFireControl)
		{
			CheckFiringArc();
		}

		// After Fired the hull glows for 0.1 seconds; the fired flag keeps EmissiveOff from
		// running on every frame.
		if (fired)
		{
			if (emissiveTime > 0f)
			{
				emissiveTime -= Time.deltaTime;
			}
			else
			{
				EmissiveOff();
				fired = false;
			}
		}

		if (shield != null)
		{
			shield.ChargeShields();
		}

		// ThrustForward re-enables the flames on each call, and this turns them off on every
		// fourth Update (counter 0, 1, 2, 3), so they go out shortly after thrust stops.
		if (thrusterFrames == 3)
		{
			toggleParticleThrusters(false, 0);
			thrusterFrames = 0;
		}
		else
		{
			thrusterFrames++;
		}

	}

	public void Fired()
	{
		EmissiveOn();
		fired = true;
		emissiveTime = 0.1f;
	}

	public void CheckFiringArc()
	{
		// Scans every object tagged "Ship" and fires at the first one of another faction that is
		// closer than 60 units and within 20 degrees of this ship's forward direction; the break
		// limits this to one Fire per call.
		foreach (GameObject otherShip in GameObject.FindGameObjectsWithTag("Ship"))
		{
			if (otherShip.GetComponent<Ship>() != null)
			{
				if (otherShip.GetComponent<Ship>().faction != faction)
				{
					if (Vector3.Distance(otherShip.transform.position, transform.position) < 60)
					{
						if (Quaternion.Angle(Quaternion.LookRotation(otherShip.transform.position - transform.position), transform.rotation) < 20f)
						{
							Fire();
							break;
						}
					}
				}
			}
		}
	}

	public void CheckSimpleFiringArc(Vector3 target)
	{
		// Uses the same 20 degree cone test as CheckFiringArc, but against a given point and with
		// no range or faction check.
		if (Quaternion.Angle(Quaternion.LookRotation(target - transform.position), transform.rotation) < 20f)
		{
			Fire();
		}

	}

	//Modifier functions, always return the current modified values of this ship for accurate displaying of ship values

	public float GetAcceleration()
	{
		// Every Get method has the form base + base × modifier; for example, maxAcceleration 10
		// with modifierAcceleration 0.2 gives 12.
		return engine.maxAcceleration + (engine.maxAcceleration * modifierAcceleration);
	}

	public float GetSpeed()
	{
		return engine.maxVelocity + (engine.maxVelocity * modifierSpeed);
	}

	public float GetProjHullDamage(Weapon weap)
	{
		return weap.projectileHullDamage + (weap.projectileHullDamage * modifierProjHullDamage);
	}

	public float GetProjShieldDamage(Weapon weap)
	{
		return weap.projectileShieldDamage + (weap.projectileShieldDamage * modifierProjShieldDamage);
	}

	public float GetFireDelay(Weapon weap)
	{
		return weap.fireDelay + (weap.fireDelay * modifierFireDelay);
	}

	public float GetProjSpeed(Weapon weap)
	{
		return weap.projectileSpeed + (weap.projectileSpeed * modifierProjspeed);
	}

	public float GetShieldHealth()
	{
		return shield.maxShieldHealth + (shield.maxShieldHealth * modifierShieldHealth);
	}

	public float GetShieldChargeRate()
	{
		return shield.chargeRate + (shield.chargeRate * modifierShieldChargeRate);
	}

	public float GetShieldChargeDelay()
	{
		// Unlike the other getters this one subtracts, so a positive modifier shortens the
		// recharge wait: chargeDelay 2 with modifier 0.25 gives 1.5.
		return shield.chargeDelay - (shield.chargeDelay * modifierShieldChargeDelay);
	}

	public float GetHullHealth()
	{
		return maxHealth + (maxHealth * modifierHullHealth);
	}

	public void EmissiveOn()
	{
		// Segments that are null, or have no mesh or no renderer, are skipped. Accessing .material
		// gives each renderer its own material instance, so the change affects only this ship.
		foreach (HullSegment segment in hullSegments)
		{
			if (segment == null)
			{
				continue;
			}
			if (segment.meshObject == null)
			{
				continue;
			}
			if (segment.meshObject.GetComponent<Renderer>() == null)
			{
				continue;
			}

			segment.meshObject.GetComponent<Renderer>().material.SetFloat("_EmissiveIntensity", 10.0f);
		}
	}

	public void EmissiveOff()
	{
		foreach (HullSegment segment in hullSegments)
		{
			if (segment == null)
			{
				continue;
			}
			if (segment.meshObject == null)
			{
				continue;
			}
			if (segment.meshObject.GetComponent<Renderer>() == null)
			{
				continue;
			}
			// 0.6 is the resting glow restored after the 0.1 second flash.
			segment.meshObject.GetComponent<Renderer>().material.SetFloat("_EmissiveIntensity", 0.6f);
		}
	}

	public virtual void CoolWeapons()
	{
		foreach (WeaponPoint weapon in weaponPoints)
		{
			// Only fitted weapons are touched, and their currentFireDelay keeps decreasing below
			// zero while they are idle.
			if (weapon != null)
			{
				if (weapon.fittedWeapon != null)
				{
					weapon.fittedWeapon.currentFireDelay -= Time.deltaTime;
				}
			}
		}
	}

	public virtual Quaternion RotateTowards(Vector3 rotTarget)
	{
		// Zeroing the x and z components leaves a rotation about the y axis only, so the ship
		// turns in the horizontal plane at most rotationSpeed degrees per second. The returned
		// value is the full target heading, not the new rotation.
		Quaternion targetDirection = Quaternion.LookRotation(rotTarget - transform.position);
		targetDirection.z = 0;
		targetDirection.x = 0;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, targetDirection, Time.deltaTime * engine.rotationSpeed);
		return targetDirection;
	}

	public virtual Quaternion RotateAway(Vector3 rotTarget)
	{
		// Works like RotateTowards with the direction reversed, turning the nose away from
		// rotTarget.
		Quaternion targetDirection = Quaternion.LookRotation(transform.position - rotTarget);
		targetDirection.z = 0;
		targetDirection.x = 0;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, targetDirection, Time.deltaTime * engine.rotationSpeed);
		return targetDirection;
	}

	public virtual Quaternion RotateRetrograde()
	{
		// position - velocity - position reduces to -velocity, so this faces opposite the current
		// motion.
		Quaternion targetDirection = Quaternion.LookRotation(transform.position - RB.velocity - transform.position);
		targetDirection.z = 0;
		targetDirection.x = 0;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, targetDirection, Time.deltaTime * engine.rotationSpeed);
		return targetDirection;
	}

	public void TurnEngineOff()
	{
		engineOn = false;
	}

	public void TurnEngineOn()
	{
		engineOn = true;
	}

	public virtual void ThrustForward(float acceleration)
	{
		if (RB != null)
		{
			// With the engine off, neither thrust method adds force, and the ship drifts.
			if (engineOn == true)
			{
				RB.AddRelativeForce(Vector3.forward * acceleration);
				// The acceleration is passed as the particle size, which toggleParticleThrusters
				// caps.
				toggleParticleThrusters(true, acceleration);
			}
		}
	}

	public virtual void ThrustBackward(float acceleration)
	{
		if (RB != null)
		{
			if (engineOn == true)
			{
				RB.AddRelativeForce(Vector3.back * acceleration);
			}
		}
	}

	public void DodgeThrusters(Vector3 dodgeVel)
	{
		if (dodgeVel != Vector3.zero)
		{
			// Dodges stay in the horizontal plane. The force is ten times the input, and
			// dodgeThrust is cleared, so each value that is set gives a single physics-step
			// impulse.
			dodgeVel.y = 0;
			DodgeThrustParticles(dodgeVel);
			thrustersDirty = true;
			RB.AddForce(dodgeVel * 10f);
			dodgeThrust = Vector3.zero;
		}
		else
		{
			// The first frame without dodge input switches the dodge particles off once.
			if (thrustersDirty)
			{
				DodgeThrustParticles(Vector3.zero);
				thrustersDirty = false;
			}
		}
	}

	public void DodgeThrustParticles(Vector3 dodgeVel)
	{
		// Converting to local space means the signs of x and z tell which side of the ship the
		// push is on. A push toward local +x lights the left thruster with size x/5, so x = 10
		// gives size 2.
		dodgeVel = transform.InverseTransformDirection(dodgeVel);                                //gets the correct thruster particles for direction turning, ie, left, right, back, fwd
		if (dodgeVel.x > 0f)
		{
			thrusterLeft.enableEmission = true;
			thrusterLeft.startSize = dodgeVel.x / 5;
			thrusterRight.enableEmission = false;
		}
		else if (dodgeVel.x < 0f)
		{
			thrusterLeft.enableEmission = false;
			thrusterRight.enableEmission = true;
			thrusterRight.startSize = -dodgeVel.x / 5;
		}
		else
		{
			thrusterLeft.enableEmission = false;
			thrusterRight.enableEmission = false;
		}

		// Forward pushes use the main engine particles and backward pushes use the front thruster;
		// main particle sizes are reset to 0.4 or 1 when not pushing forward.
		if (dodgeVel.z > 0f)
		{
			thrusterFront.enableEmission = false;
			foreach (ParticleSystem particle in thrusterParticles)
			{
				particle.enableEmission = true;
				particle.startSize = dodgeVel.z / 5;
			}
		}
		else if (dodgeVel.z < 0f)
		{
			thrusterFront.enableEmission = true;
			thrusterFront.startSize = -dodgeVel.z / 5;
			foreach (ParticleSystem particle in thrusterParticles)
			{
				particle.enableEmission = false;
				particle.startSize = 0.4f;
			}
		}
		else
		{
			thrusterFront.enableEmission = false;
			foreach (ParticleSystem particle in thrusterParticles)
			{
				particle.enableEmission = false;
				particle.startSize = 1f;
			}
		}
	}

	public virtual void toggleParticleThrusters(bool toggle, float size)
	{
		// Size is capped at maxThrustParticleSize, so with the default 2 an acceleration of 50
		// gives size 2 while 1.5 stays 1.5. An engine with engineID 0 always uses 20% of the cap,
		// which is 0.4 by default.
		float startSize = size;
		if (startSize > maxThrustParticleSize)
		{
			startSize = maxThrustParticleSize;
		}
		if (engine.engineID == 0)
		{
			startSize = maxThrustParticleSize * 0.2f;
		}

		if (toggle == true)
		{
			// thrusting mirrors whether the main flames are on.
			thrusting = true;
			foreach (ParticleSystem particle in thrusterParticles)
			{
				particle.enableEmission = true;
				particle.startSize = startSize;
			}
		}
		else
		{
			thrusting = false;
			foreach (ParticleSystem particle in thrusterParticles)
			{
				particle.enableEmission = false;
				particle.startSize = startSize;
			}
		}
	}

	public virtual void TakeHit(float hulldamage, float shielddmg, Vector3 hitLocation, Ship attacker)
	{
		// God mode and hits from another ship of the same faction deal no damage at all.
		if (playerOwned && globalObjects.playerControls.playerScript.god == true)
		{
			return;
		}

		// A ship's own hits still count, because attacker != this keeps it out of the same-faction
		// rule.
		if (attacker != null)
		{
			if (attacker.faction == faction && attacker != this)
			{
				return;
			}
		}

		float damageTaken = 0;
		// While any shield remains, only shielddmg is applied and the hull is untouched, even when
		// the hit overshoots: a shield of 5 hit for 20 ends at -15 with the hull intact. Hull
		// damage applies only once shieldHealth is zero or below.
		if (shield.shieldHealth > 0)
		{
			shield.shieldHealth -= shielddmg;
			damageTaken = shielddmg;
			shield.Hit();
		}
		else
		{
			if (playerOwned)
			{
				// The shield-offline sound plays only once per ship, since this class never resets
				// shieldOfflinePopup.
				if (shieldOfflinePopup == false)
				{
					GetComponent<AudioSource>().PlayOneShot(player.globalObjects.AudShieldOffline);
					shieldOfflinePopup = true;
				}
				globalObjects.playerControls.cameraShake.shake = 0.3f;
			}
			health -= hulldamage;
			damageTaken = hulldamage;
		}

		if (health <= 0)
		{
			// destroyed keeps a second lethal hit from repeating the death handling, because
			// Destroy removes the object only at the end of the frame.
			if (!destroyed)
			{
				// Experience goes to the player only when the attacker's parent object is named
				// "Player", and it is based on this ship's level.
				if (attacker != null && attacker.transform.parent != null)
				{
					if (attacker.transform.parent.gameObject.name == "Player")
					{
						globalObjects.playerControls.playerScript.GainExperience(level, transform.position);
					}
				}

				if (spawnReplacement)
				{
					SpawnReplacement();
				}

				if (waveManager != null && !playerOwned)
				{
					waveManager.ShipDied();
				}

				if (waveManager != null && playerOwned)
				{
					// A null attacker, or one with the same objectName, is reported as a self
					// kill.
					if (attacker == null)
					{
						waveManager.PlayerDied("themselves");
					}
					else if (attacker.objectName == this.objectName)
					{
						waveManager.PlayerDied("themselves");
					}
					else
					{
						waveManager.PlayerDied(attacker.objectName);
					}
				}

				destroyed = true;
				foreach (HullSegment segment in hullSegments)
				{
					// Each segment is detached and given a gravity-free rigidbody locked to its
					// current height. It is pushed outward from the hit point with force
					// damageTaken × 40 within radius 3 (a 10-damage kill gives 400), then moved
					// under the debris container and retagged.
					segment.meshObject.transform.parent = null;
					segment.meshObject.AddComponent<Rigidbody>();
					segment.meshObject.GetComponent<Rigidbody>().useGravity = false;
					segment.meshObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
					segment.meshObject.GetComponent<Rigidbody>().AddExplosionForce(damageTaken * 40, hitLocation, 3f);
					segment.meshObject.transform.parent = globalObjects.SCENE_Debris.transform;
					segment.meshObject.tag = "Debris";
					DebrisHull debris;
					// Random.Range with ints excludes the upper bound, giving 0, 1 or 2. On 2 (one
					// in three) the engine piece becomes plain hull debris with its flame off;
					// otherwise it becomes engine debris with the flame on. The first child must
					// hold a ParticleSystem.
					if (segment.isEngine == true)
					{
						if (Random.Range(0, 3) > 1)
						{
							segment.meshObject.transform.GetChild(0).GetComponent<ParticleSystem>().enableEmission = false;
							debris = segment.meshObject.AddComponent<DebrisHull>();
						}
						else
						{
							segment.meshObject.transform.GetChild(0).GetComponent<ParticleSystem>().enableEmission = true;
							debris = segment.meshObject.AddComponent<DebrisEngine>();
						}
					}
					else
					{
						debris = segment.meshObject.AddComponent<DebrisHull>();
					}
					debris.health = segment.debrisHealth;
				}

				GameObject particle = Instantiate(globalObjects.ExplosionMedium, transform.position, Quaternion.identity) as GameObject;
				globalObjects.playerControls.cameraShake.shake = 0.3f;
				Destroy(GetMinimapObject());
				Destroy(this.gameObject);
			}
		}
	}

	public void SpawnReplacement()
	{
		// Player-tagged ships never ask for a replacement; other ships report their ID to the node
		// that spawned them.
		if (this.tag != "Player")
		{
			if (spawnNode != null)
			{
				spawnNode.ChildShipDied(spawnNodeShipID);
			}
		}
	}

	public Vector3 GetSpawnLoc()
	{
		// Level bounds are read as w..z for x and x..y for z, giving a random point on the y = 0
		// plane. This needs an object named "_SCENE_ObjectsStatic" that has a LevelBounds
		// component.
		Vector4 bounds = GameObject.Find("_SCENE_ObjectsStatic").GetComponent<LevelBounds>().GetLevelBounds();
		Vector3 returnLoc = Vector3.zero;
		returnLoc.x = Random.Range(bounds.w, bounds.z);
		returnLoc.z = Random.Range(bounds.x, bounds.y);
		return returnLoc;
	}

	public virtual void Fire()		//fires each fitted weapon at each hard point
	{
		// Player ships without fire control do nothing, not even the glow. Otherwise the hull glow
		// starts and every weapon point fires along its own rotation.
		if (playerOwned)
		{
			if (globalObjects.playerControls.playerScript.playerHasFireControl == false)
			{
				return;
			}
		}
		Fired();
		foreach (WeaponPoint weapon in weaponPoints)
		{
			if (weapon != null)
			{
				// Every non-null weapon point must have a fitted weapon at this point.
				weapon.fittedWeapon.Fire(weapon.transform.rotation, weapon, this.gameObject, false);
			}
		}
	}

	public virtual void Fire(Vector3 firePos, Quaternion fireRot)
	{
		if (playerOwned)
		{
			if (globalObjects.playerControls.playerScript.playerHasFireControl == false)
			{
				return;
			}
		}
		Fired();
		foreach (WeaponPoint weapon in weaponPoints)
		{
			if (weapon != null)
			{
				// Every weapon fires along fireRot instead of its own rotation.
				weapon.fittedWeapon.Fire(fireRot, weapon, this.gameObject, false);
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (destroyed == false)
		{
			if (RB != null)
			{
				if (collision.gameObject.GetComponent<Rigidbody>() != null)
				{
					string tag = collision.gameObject.tag;
					if (tag != "Projectile" && tag != "cargo")
					{
						Vector3 relativeVel = RB.velocity - collision.gameObject.GetComponent<Rigidbody>().velocity;
						if (relativeVel.magnitude > 10)
						{
						}
					}
				}
			}
		}
	}

	public virtual void CheckLimits()
	{
		if (RB != null)
		{
			// x and z are clamped separately, so diagonal speed can exceed the limit: with
			// GetSpeed 10, a velocity of (15, 0, 15) becomes (10, 0, 10), about 14.1 overall. y is
			// left unchanged.
			Vector3 clampedVelocity = RB.velocity;
			if (clampedVelocity.x > GetSpeed())
			{
				clampedVelocity.x = GetSpeed();
			}
			if (clampedVelocity.x < -GetSpeed())
			{
				clampedVelocity.x = -GetSpeed();
			}
			if (clampedVelocity.z > GetSpeed())
			{
				clampedVelocity.z = GetSpeed();
			}
			if (clampedVelocity.z < -GetSpeed())
			{
				clampedVelocity.z = -GetSpeed();
			}
			RB.velocity = clampedVelocity;
			// Angular velocity is zeroed on every physics step, so collisions cannot spin the
			// ship; it turns only through the Rotate methods setting transform.rotation.
			RB.angularVelocity = Vector3.zero;
		}
	}

	public void ModuleCooldown()
	{
		foreach (ModulePoint modPoint in modulePoints)
		{
			// Modules with moduleID 0 are skipped, and a cooldown stops being reduced once it is
			// at or below zero.
			if (modPoint.fittedModule != null)
			{
				if (modPoint.fittedModule.moduleID != 0)
				{
					if (modPoint.currentCooldown > 0)
					{
						modPoint.currentCooldown -= Time.deltaTime;
					}
				}
			}
		}
	}

	public void ModuleAbility(ModulePoint modulePoint)
	{
		// The cooldown starts before the ability runs, and the ability is picked by exact module
		// name. A name outside the three cases still shows the popup and starts the cooldown, but
		// has no effect.
		if (modulePoint.currentCooldown <= 0)
		{
			player.PopupText("" + modulePoint.fittedModule.moduleName + "!", Color.black, Vector3.zero, this.gameObject);
			modulePoint.currentCooldown = modulePoint.fittedModule.abilityCooldown;	// Start cooldown timer

			switch (modulePoint.fittedModule.moduleName)
			{
				case "Shield Boost":
					ShieldBoost();
					break;

				case "Engine Boost":
					EngineBoost();
					break;

				case "Pulse Wave":
					PulseWave();
					break;
			}
		}
	}

	public void ShieldBoost()
	{
		// Refills the shield to its modified maximum and clears its recharge wait.
		shield.shieldHealth = GetShieldHealth();
		shield.currentDelay = 0;
		shield.ShieldFlash(Color.blue);		
		GetComponent<AudioSource>().PlayOneShot(player.globalObjects.ModuleAudShBoost);
	}

	public void EngineBoost()
	{
		// Saves the base acceleration and adds three times that amount, quadrupling it: 10 becomes
		// 40 for 5 seconds, and then Update restores 10.
		engineTempAccel = engine.maxAcceleration;
		engine.maxAcceleration += (engineTempAccel * 3);
		engineBoostDelay = +5;
		thrusterParticles[0].startColor = engineBoostColor;   // Change thruster color when boosting
		GetComponent<AudioSource>().PlayOneShot(player.globalObjects.ModuleAudEngBoost);
	}

	public void PulseWave()
	{
		GameObject wave = Instantiate(globalObjects.ShockwaveSmall, transform.position, Quaternion.identity) as GameObject;
		wave.transform.parent = transform;
		// Pushes every collider's rigidbody within 20 units with a force of 5000 that falls off
		// over that radius.
		Collider[] cols = Physics.OverlapSphere(transform.position, 20);
		for (int i = 0; i < cols.Length; i++)
		{
			if (cols[i].GetComponent<Rigidbody>() != null)
			{
				cols[i].GetComponent<Rigidbody>().AddExplosionForce(5000, transform.position, 20);
			}
		}
	}

	public void PulseWaveBig()
	{
		GameObject wave = Instantiate(globalObjects.ShockwaveSmall, transform.position, Quaternion.identity) as GameObject;
		wave.transform.parent = transform;
		// The larger version uses radius 50 and force 40000 with the same small shockwave effect.
		Collider[] cols = Physics.OverlapSphere(transform.position, 50);
		for (int i = 0; i < cols.Length; i++)
		{
			if (cols[i].GetComponent<Rigidbody>() != null)
			{
				cols[i].GetComponent<Rigidbody>().AddExplosionForce(40000, transform.position, 50);
			}
		}
	}

}
