/*
 * Runs one wave area. A drop ship flies past the player's start position to release the ship,
 * enemies spawn from spawn nodes and queued waves, and kills are tracked on a slider. On a win or
 * a loss, the drop ship flies back to pick the player up before a fade to the next wave or to the
 * fitting scene. Start hides the ship and HUD and totals enemiesMax. FixedUpdate moves the drop
 * ship left and releases or collects the ship as it crosses startPos.x. Update runs the front
 * queued wave and calls FinishArea once enemiesRemaining reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WaveManager : SpaceObject
{	
	public int dropDist = 500;
	public float dropShipSpeed = 50.0f;
	public GameObject waveStartLabel;
	public GameObject waveEndLabel;
	public GameObject waveHUD;
	public Text waveLabel;
	public int currentWave = 1;
	public List<AISpawnShipWave> spawnWaves = new List<AISpawnShipWave>();
	private List<AINode>spawnNodes = new List<AINode>();
	public GameObject DropShip;
	private Vector3 startPos;
	/// <summary>
	/// Set once the drop ship is 500 units left of startPos, which stops its movement. FinishArea
	/// clears it for the pickup run.
	/// </summary>
	private bool offScreen = false;
	public LevelTransition leveltransition;
	public AudioClip voiceCompleted;
	public AudioClip voiceFailed;
	public AudioSource voice;
	/// <summary>
	/// Makes the release of the player ship happen only once, the first time the drop ship crosses
	/// startPos.x.
	/// </summary>
	public bool dropped = false;
	public bool finalPickup;
	/// <summary>
	/// Set only by a lost FinishArea, so the pickup fades to "Fitting" instead of the next wave.
	/// </summary>
	private bool failed;

	public bool areaStarted;
	public bool bossWave;

	public int enemiesRemaining;
	public int enemiesMax;
	public float sliderVal;
	public float startSize;
	public Text numRemaining;
	public Text textInfo;
	/// <summary>
	/// Latches the win check so FinishArea(true) runs once. StartWave clears it.
	/// </summary>
	public bool newWave;
	public Slider enemySlider;
	/// <summary>
	/// When set, Start keeps the inspector value of enemiesMax and adds the spawn counts to it
	/// instead of starting from zero.
	/// </summary>
	public bool noEnemies;

	public ParticleSystem warpEffect;

	public override void Start ()
	{
		base.Start ();
		DropShip.SetActive (true);

		// Music Control
		if(GameObject.Find("Music")!=null){
			GameObject music = GameObject.Find("Music");
			music.GetComponent<KeepOnLoad>().End();
		}

		// Move Player to Drop Pod
		startPos = globalObjects.playerControls.playerScript.ship.transform.position;
		// The ship is given this manager and hidden until FixedUpdate releases it.
		globalObjects.playerControls.playerScript.ship.waveManager = this;
		globalObjects.playerControls.playerScript.ship.gameObject.SetActive(false);

		Vector3 dropShipPos = startPos;
		// The drop ship starts dropDist units to the right (500 by default) and flies left past
		// the ship.
		dropShipPos.x += dropDist;

		// Wave label display
		if(waveLabel!=null){
			if(bossWave){
				waveLabel.text = "Wave "+currentWave+" BOSS";
			}else{
				waveLabel.text = "Wave "+currentWave;
			}
		}


		globalObjects.playerControls.UIJoyButtons.SetActive(false);
		globalObjects.playerControls.UIMinimap.SetActive(false);
		globalObjects.playerControls.UIWaves.SetActive(false);
		globalObjects.playerControls.UIPauseButton.SetActive(false);
		
		DropShip.transform.position = dropShipPos;
		globalObjects.playerControls.cameraTarget = DropShip;
		globalObjects.playerControls.SetCameraZoom(100.0f,10.0f);

		if(!noEnemies){
		enemiesMax = 0;
		}
		// Only objects tagged "node" whose AINode type is NODE_SPAWN are collected.
		foreach(GameObject node in GameObject.FindGameObjectsWithTag("node")) if(node.GetComponent<AINode>().nodeType == AINode.NodeType.NODE_SPAWN) spawnNodes.Add(node.GetComponent<AINode>());
		// do the maths
		foreach(AINode spawnNode in spawnNodes){
			spawnNode.waveManager = this;
			foreach(AISpawnShip spawnShip in spawnNode.spawnShips){
				// Every ship count from the spawn nodes and the queued waves is added up. For
				// example, nodes with 3 and 4 ships plus a wave of 5 give 12. enemiesRemaining is
				// reset to the running total at each entry, so it only matches enemiesMax if there
				// is at least one entry.
				enemiesMax += spawnShip.spawnCount;
				enemiesRemaining = enemiesMax;
			}
		}
		foreach(AISpawnShipWave wave in spawnWaves){
			foreach(AISpawnShip spawnShip in wave.ships){
				enemiesMax += spawnShip.spawnCount;
				enemiesRemaining = enemiesMax;
			}
		}
	}
	
	void FixedUpdate ()
	{
		if(!offScreen){
			// The drop ship moves dropShipSpeed units per second along -x. At 50 units per second
			// over the default 500 units, it reaches startPos after 10 seconds.
			DropShip.transform.position = DropShip.transform.position + (Vector3.left*Time.deltaTime*dropShipSpeed);

			// The exit distance is a fixed 500 units past startPos, independent of dropDist.
			if(DropShip.transform.position.x<startPos.x-500.0f){
				offScreen = true;
				if(DropShip.activeSelf){
					DropShip.SetActive(false);
				}
				if(finalPickup && !failed){
					int nextWave = currentWave+1;
					string waveValue = string.Empty;
					// Pads the wave number to two digits, so wave 3 leads to "Wave04" and wave 9
					// leads to "Wave10".
					if(nextWave<10){
						waveValue = "0"+nextWave;
					}else waveValue = ""+nextWave;
					// The key is the saved slot + currentShip + "HighestWave"; a missing key reads 0,
					// so the first win always records.
					int currentHighestWave = PlayerPrefs.GetInt(PlayerPrefs.GetInt("CurrentSlot")+""+globalObjects.playerControls.playerScript.currentShip+"HighestWave");
					
					
					// Saves the wave just completed, not the next one, and only when it beats the
					// stored best.
					if(currentWave>currentHighestWave){
						PlayerPrefs.SetInt(PlayerPrefs.GetInt("CurrentSlot")+""+globalObjects.playerControls.playerScript.currentShip+"HighestWave", currentWave);
					}
					
					
					leveltransition.FadeToBlack(true,"Wave"+waveValue,1.0f);
				}else if(finalPickup){
					leveltransition.FadeToBlack(true,"Fitting",1.0f);
				}
			}

		}

		// During pickup, the ship's velocity is zeroed every step. The ship is hidden once the
		// drop ship's x passes startPos.
		if(finalPickup){
			if(globalObjects.playerControls.playerScript.ship!=null){
				globalObjects.playerControls.playerScript.ship.GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
			if(DropShip.transform.position.x<startPos.x){
				if(globalObjects.playerControls.playerScript.ship!=null){
					globalObjects.playerControls.playerScript.ship.gameObject.SetActive(false);
				}
			}
		}

		// On release, the ship, HUD and camera are given back to the player, and the ship gets a
		// push along -x, the drop ship's direction. StartWave then begins spawning.
		if(!dropped){
			if(DropShip.transform.position.x<startPos.x){
				globalObjects.playerControls.playerScript.ship.gameObject.SetActive(true);
				globalObjects.playerControls.UIJoyButtons.SetActive(true);
				globalObjects.playerControls.UIMinimap.SetActive(true);
				globalObjects.playerControls.UIWaves.SetActive(true);
				globalObjects.playerControls.UIPauseButton.SetActive(true);

				globalObjects.playerControls.cameraTarget = globalObjects.playerControls.playerScript.ship.gameObject;
				globalObjects.playerControls.SetCameraZoom(45.0f,1.0f);
				globalObjects.playerControls.playerScript.ship.GetComponent<Rigidbody>().AddForce(new Vector3(-1000.0f,0.0f,0.0f));
				StartWave();
				dropped = true;

				warpEffect.Stop();
				warpEffect.Clear();
			}
		}
	}

	void Update(){
		if(areaStarted==true){
			// Only the front wave runs. It waits until its requiredKills is zero and its
			// currentWaveDelay has run out, then spawns its front ship entry whenever that entry's
			// delay is spent. An entry with a spawnCount of zero is removed, and so is a wave with
			// no entries left, each removal taking one frame.
			if(spawnWaves.Count>0){
				if(spawnWaves[0].ships.Count>0){
					if(spawnWaves[0].currentWaveDelay<=0.0f && spawnWaves[0].requiredKills<=0){
						if(spawnWaves[0].ships[0].spawnCount>0){
							if(spawnWaves[0].ships[0].currentDelay<=0.0f){
								spawnWaves[0].ships[0].SpawnShip(this);
							}else{
								spawnWaves[0].ships[0].currentDelay -= Time.deltaTime;
							}
						}else{
							spawnWaves[0].ships.Remove(spawnWaves[0].ships[0]);
						}
					}else if(spawnWaves[0].requiredKills<=0){
						spawnWaves[0].currentWaveDelay -= Time.deltaTime;
					}
				}else{
					spawnWaves.Remove(spawnWaves[0]);
				}
			}

			//Slider Bar
			if(enemiesRemaining>1){
				numRemaining.text = string.Empty+enemiesRemaining+" Ships";
			}else{
				numRemaining.text = string.Empty+enemiesRemaining+" Ship";
			}
			enemySlider.minValue = 0;
			enemySlider.maxValue = enemiesMax;
			enemySlider.value = enemiesMax-enemiesRemaining;

		}
		// The count can go below zero, so it is clamped; otherwise the exact-zero win check below
		// would never fire.
		if(enemiesRemaining<0){
			enemiesRemaining = 0;
		}
		//Win Check
		if(enemiesRemaining ==0 && !newWave){
			player.god = true;
			newWave =true;
			FinishArea(true);
		}
	}

	public void StartWave(){
		areaStarted = true;
		enemySlider.gameObject.SetActive(true);
		foreach(AINode spawnNode in spawnNodes){
			spawnNode.specialActive = true;
		}
		newWave = false;
		if(waveStartLabel!=null){
			waveStartLabel.SetActive(true);
		}
		if(waveHUD!=null){
			waveHUD.SetActive(true);
		}
	}

	/// <summary>
	/// Each death counts against every queued wave, not only the front one. Any wave that reaches
	/// zero required kills has its delay zeroed, so it spawns as soon as it becomes the front wave.
	/// </summary>
	public void ShipDied(){
		enemiesRemaining --;
		foreach(AISpawnShipWave wave in spawnWaves){
			wave.requiredKills--;
			if(wave.requiredKills<=0){
				wave.currentWaveDelay = 0.0f;
			}
		}
	}
	/// <summary>
	/// Ends the area as a loss, then records the wave and the killer's name in PlayerPrefs.
	/// </summary>
	public void PlayerDied(string killerName){
		FinishArea(false);
		PlayerPrefs.SetInt("LastWave",currentWave);
		PlayerPrefs.SetString("Killer",killerName);
	}
	
	/// <summary>
	/// Starts the pickup run. The ship's current position becomes the new startPos, and the drop
	/// ship is placed 500 units to its right for FixedUpdate to fly back. On a loss it is also
	/// raised 10000 units in y, but the ship is still hidden when the x coordinate passes. Setting
	/// finalPickup and clearing offScreen is what makes FixedUpdate move the drop ship again and
	/// choose the next scene.
	/// </summary>
	public void FinishArea(bool won){
		DropShip.SetActive(true);
		globalObjects.playerControls.UIWaves.SetActive(false);
		textInfo.gameObject.SetActive(true);
		
		globalObjects.playerControls.playerScript.playerHasMoveControl = false;
		globalObjects.playerControls.playerScript.playerHasFireControl = false;
		DropShip.SetActive(true);
		warpEffect.Stop();
		warpEffect.Clear();
		
		startPos = globalObjects.playerControls.playerScript.ship.transform.position;
		
		Vector3 dropShipPos = startPos;
		dropShipPos.x += 500;
		
		if(!won){
			dropShipPos.y+=10000.0f;
		}
		
		DropShip.transform.position = dropShipPos;
		globalObjects.playerControls.SetCameraZoom(100.0f,10.0f);
		
		finalPickup = true;
		offScreen = false;
		if(!won){
			failed = true;
		}
		globalObjects.playerControls.UIJoyButtons.SetActive(false);
		globalObjects.playerControls.UIMinimap.SetActive(false);
		globalObjects.playerControls.UIWaves.SetActive(false);
		globalObjects.playerControls.UIPauseButton.SetActive(false);
		waveLabel.gameObject.SetActive(false);
		if(won){
			textInfo.text = "Wave "+currentWave+" Completed!";
			voice.clip = voiceCompleted;
		}else{
			textInfo.text = "Wave "+currentWave+" Failed!";
			// FinishScreen is written only on a loss.
			PlayerPrefs.SetInt("FinishScreen",1);
			voice.clip = voiceFailed;
		}
		voice.Play();
	
	}
	/// <summary>
	/// Overwrites both counts, which resets the slider and the baseline for the win check.
	/// </summary>
	public void SetEnemies(int enemies){
		enemiesMax = enemies;
		enemiesRemaining = enemies;
	}
}
