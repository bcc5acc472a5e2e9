using UnityEngine;

/// <summary>
/// Loads the player's profile ship and fitting, then steers, thrusts and tracks experience every
/// physics step.
/// </summary>
public class Player : MonoBehaviour {

	//===============player enabled/disabled===========================
	public bool playerHasMoveControl = true;
	public bool playerHasFireControl = true;
	public bool targetingEnabled = true;
	
	private float lerpSpeed = 50f; //the current lerp speed
	private float targetLerpSpeed = 50f; //the target for the current lerp speed
	public float normalLerpSpeed = 50f;
	public float targetingLerpSpeed = 10f;

    public bool inWave = false;

	//================player leveling variables=========================
	int level1exp = 100;
	float expScaling = 1.35f;
	
	public int experience = 100;
	public int lastLevelExp = 100;
	//================end player leveling=========================

    public float currentSpeed;

	public float shipSlowDown = 0.98f;

	public bool thrusterForward = false;
	public bool thrusterBackward = false;

	public AudioSource shipSource;
	public AudioClip shipThrust;

	public Vector3 rotatePos; //lerps ship relative to this pos
	private Vector3 lastRotatePos;

	public GlobalObjects globalObjects;

	public float lerpSwapTimer;
	private bool lerpTimerStarted = false;

	public Ship ship;
	public bool dead = false;

	//track/target vars
	public Vector3 trackPos;
	public GameObject target;

	public bool targetMode = false;

	public int expneeded;
	public bool god = false;
	public LevelTransition leveltransition;
	public WaveManager waveMan;

	public GameObject mainCanvas;

	private int currentSlot;
	public int currentShip;
	public int level;
	public int fittedWeap;
	public int fittedShield;
	public int fittedMod1;
	public int fittedMod2;

	private void Awake()
	{
		// Requires a scene object named "_SCENE_Databases" holding GlobalObjects; Find returns
		// null otherwise.
		globalObjects = GameObject.Find("_SCENE_Databases").GetComponent<GlobalObjects>();
	}

	private void Start ()
	{
		LoadProfileData();
		if(ship == null)
		{
			GetShip();
		}
		leveltransition.gameObject.SetActive(true);

		waveMan.enabled = true;
	}

	public void LoadProfileData()
	{
		/*
		 *	Load profile data from saved playerprefs
		 *	
		 *  Playerprefs:
		 *	"CurrentSlot", save profile slot
		 *	(slot)"CurrentShip", current player ship in profile
		 *	(slot)(ship)"Level", player level for ship
		 *	(slot)(ship)"EquippedWeapon", equipped weapon id for ship
		 *	(slot)(ship)"EquippedShield", equipped shield id for ship
		 *	(slot)(ship)"EquippedModule1", equipped module 1 id for ship
		 *	(slot)(ship)"EquippedModule2", equipped module 2 id for ship
		 */

		currentSlot = PlayerPrefs.GetInt("CurrentSlot",0);
		// Keys are built by string concatenation, so slot 0 with ship 1 reads "01Level". Ship
		// defaults to 1.
		currentShip = PlayerPrefs.GetInt(currentSlot + "CurrentShip",1);
		level = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "Level",0);
		fittedWeap = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "EquippedWeapon",0);
		fittedShield = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "EquippedShield",0);
		fittedMod1 = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "EquippedModule1",0);
		fittedMod2 = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "EquippedModule2",0);
		
		// An unknown ship id gives FindShipFromId a null prefab, and instantiating null fails
		// here.
		GameObject loadedPlayerModel = Instantiate(FindShipFromId(currentShip), Vector3.zero, Quaternion.identity) as GameObject;
		loadedPlayerModel.transform.parent = transform;

		GetShip ();
		// This dereferences ship before the null check below, so it relies on GetShip finding a
		// Ship child.
		ship.playerOwned = true;
		ship.autoFire = false;

		if(ship != null)
		{
			ship.FitShield(fittedShield);
			
			foreach(WeaponPoint w in ship.weaponPoints)
			{
				w.FitWeapon(fittedWeap);
			}
			
			ship.modulePoints[0].FitModule(fittedMod1);
			if(fittedMod2 != fittedMod1) //cannot fit same mod twice
			{
				ship.modulePoints[1].FitModule(fittedMod2);
			}
			else
			{
				ship.modulePoints[1].FitModule(0);  //fit nothing if same mod fitted
			}
			
			// Engine indices are zero-based while ship ids start at 1.
			ship.FitEngine(currentShip - 1);
		}
	}

	public void SaveProfileData()
	{
		PlayerPrefs.SetInt("CurrentSlot", currentSlot);
		PlayerPrefs.SetInt(currentSlot + "CurrentShip", currentShip);
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "Level", level);
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "EquippedWeapon", fittedWeap);
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "EquippedShield", fittedShield);
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "EquippedModule1", fittedMod1);
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "EquippedModule2", fittedMod2);
	}

	private void SetExp(string s)
	{
		// Expects "level,experience,lastLevelExp"; malformed input throws from int.Parse or the
		// array index.
		string[] es = s.Split(',');
		level = int.Parse(es[0]);
		experience = int.Parse(es[1]);
		lastLevelExp = int.Parse(es[2]);
	}

	private void GetShip()
	{
		//fitting new ship
		for (int i = 0; i < transform.childCount; i++)
		{
			ship = transform.GetChild(i).gameObject.GetComponent<Ship>();
		}
		if(ship != null)
		{
			ship.tag = "Player";
		}
	}

	/// <summary>
	/// Finds the ship reference.
	/// </summary>
	/// <returns>The ship from identifier. null if no id found</returns>
	/// <param name="sId">S identifier. 1-3</param>
	public GameObject FindShipFromId(int sId)
	{ 
		switch (sId)
		{
		case 1:
			return globalObjects.SHIP_Shade;
		case 2:
			return globalObjects.SHIP_Firefly;
        case 3:
            return globalObjects.SHIP_Vanguard;
		
		default:
			Debug.Log ("No ship with that id");
			return null;
		}
	}

	public virtual int ExperienceNeeded ()
	{
		float levelTemp = level;
		// Same curve as Leveling.ExperienceNeeded; the result is also cached in expneeded for
		// display.
		float e = (level1exp * Mathf.Pow(expScaling, (levelTemp))) + (level1exp * Mathf.Pow(expScaling, (levelTemp - 1))/2);
		expneeded = Mathf.FloorToInt(e);
		return Mathf.FloorToInt(e);
	}

	public virtual void GainExperience(int enemyLevel, Vector3 deathPos)
	{
		// Kill experience collects in PlayerPrefs "TempExp" and "TempKills" rather than in
		// experience, at 10 per enemy level (level 3 gives 30).
		int exp = PlayerPrefs.GetInt("TempExp");
		exp += (enemyLevel * 10);
		PlayerPrefs.SetInt("TempExp",exp);

		int kills = PlayerPrefs.GetInt("TempKills");
		kills++;
		PlayerPrefs.SetInt("TempKills",kills);

		PopupText("+" + (enemyLevel * 10) + " exp", Color.black, deathPos, null);
	}

	public virtual void CheckExp ()
	{
		// Levels up at most once per physics step, even when experience covers several levels.
		if (experience >= ExperienceNeeded())
		{
			lastLevelExp = ExperienceNeeded();
			level ++;
		}
	}

	private void FixedUpdate()
	{
		//check if ship is null, cause bugs
		if(ship == null)
		{
			GetShip();
		}

		CheckExp();
		LerpSpeedUpdate();
		TargetLerpTimer();
		UpdateVelocity();
	
	}

	/// <summary>
	/// provides smooth transitions between states of ship control
	/// (non targeting and targeting)
	/// </summary>
	private void LerpSpeedUpdate()
	{
		// While targeting, turning is pinned to the slower targeting speed.
		if(target != null)
		{
			lerpSpeed = targetingLerpSpeed;

			if(targetLerpSpeed > targetingLerpSpeed)
			{
				targetLerpSpeed = targetingLerpSpeed;
			}
		}
		else 
		{
			// After the target is lost, a 0.5 s timer holds the slow speed before TargetLerpTimer
			// restores normal speed.
			if(lerpSpeed <= targetingLerpSpeed + 1f && !lerpTimerStarted)
			{
				lerpSwapTimer = 0.5f;
				lerpTimerStarted = true;
			}
		}

		// Smooths toward the target speed at a rate of 5 per second.
		lerpSpeed = Mathf.Lerp(lerpSpeed, targetLerpSpeed, Time.deltaTime * 5f);
	}

	/// <summary>
	/// after not targeting, small timer to provide smooth transitions between states
	/// </summary>
	private void TargetLerpTimer()
	{
		if(lerpSwapTimer > 0f)
		{
			lerpSwapTimer -= Time.deltaTime;
			if(lerpSwapTimer < 0f)
			{
				targetLerpSpeed = normalLerpSpeed;
				lerpTimerStarted = false;
			}
		}
	}

	/// <summary>
	/// handles applying velocity & rotation to the player model
	/// </summary>
	private void UpdateVelocity()
	{
		if(ship != null)
		{
			// Rotates only when a target exists or rotatePos has moved, which avoids re-lerping
			// toward an unchanged point.
			if(target != null || rotatePos != lastRotatePos)
			{
				// LookRotation with a zero vector is invalid, so equal positions are skipped.
				if(rotatePos != ship.transform.position)
				{
					Quaternion rotation;
					rotation = Quaternion.LookRotation(rotatePos - ship.transform.position); //rotaion towards rotate pos

					//cancel rotations
					rotatePos.y = 0;
					rotation.z = 0;
					rotation.x = 0;
					
					ship.transform.rotation = Quaternion.Lerp(ship.transform.rotation, rotation, lerpSpeed * Time.deltaTime);
				}

				lastRotatePos = rotatePos;
			}

			Vector3 localAngularVelocity = ship.transform.InverseTransformDirection(ship.GetComponent<Rigidbody>().angularVelocity);
			ship.GetComponent<Rigidbody>().angularVelocity = ship.transform.TransformDirection(localAngularVelocity);

			if(thrusterForward)
			{
				ship.ThrustForward(ship.GetAcceleration());
				
				shipSource.clip = shipThrust;
				if(shipSource.enabled && !shipSource.isPlaying)
					shipSource.Play();
			}
			if(thrusterBackward)
			{
				ship.ThrustBackward(ship.GetAcceleration());
			}

			// Damping by 0.98 is applied per physics step, so the decay depends on the fixed
			// timestep.
			ship.GetComponent<Rigidbody>().velocity *= shipSlowDown;
		}
	}

	/// <summary>
	/// Instantiates a popup prefab at a given locatio and assigns properties
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="colour">Colour.</param>
	/// <param name="inVect">In vect.</param>
	/// <param name="optTarget">Opt target.</param>
	public void PopupText(string text, Color colour, Vector3 inVect, GameObject optTarget)
	{
		GameObject newPopup = Instantiate(globalObjects.GUI_PopupText) as GameObject;
		newPopup.transform.SetParent(mainCanvas.transform);
		newPopup.GetComponent<HUDPopUp>().Init(text, colour, inVect, 
		     		1.5f, this, mainCanvas.GetComponent<Canvas>(),Camera.main, optTarget);
	}

	/// <summary>
	/// Toggles the player hull damage (only for death FX).
	/// </summary>
	public void ToggleGod()
	{
		god = !god;
	}

	/// <summary>
	/// Self destructs the player, shield and hull, only used for death FX
	/// </summary>
	public void SelfDestruct()
	{
		if(ship != null)
		{		
			// Emptying the shield and leaving 1 hull means a 100 hull hit destroys the ship.
			ship.shield.shieldHealth = 0f;
			ship.shield.chargeDelay = 1f;
			ship.health = 1f;
			ship.TakeHit(100f,100f, transform.position, null);
		}
		
		globalObjects.playerControls.PausedPressed();
	}
}
