/*
 * Moves the game camera and turns player input into commands on the Player script. Start chooses
 * PC, touch or gamepad mode from the saved Controls preference and the platform. FixedUpdate
 * slides the camera over the ship and leans it toward any locked target. Update eases the viewport
 * offset and zoom, refreshes the two module ability buttons, and routes input to KeyControl and
 * MouseControl or to JoyControl. Input reaches the game by writing Player fields such as
 * rotatePos, thrusterForward and target, and the ship's dodgeThrust. Pause stops game time through
 * Time.timeScale and hides the joystick and minimap.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controls : MonoBehaviour 
{
	public Player playerScript;

	public Joystick joyStick;

	public bool forceControls;
	public bool usePC;
	public bool useMobile;

	public int touchCount;
	/// <summary>
	/// Set by ButtonFire and cleared by ButtonReleased; while it is true, Update fires every frame.
	/// </summary>
	private bool fireButtonHeld;

	public CameraShake cameraShake;

	public bool droppingIn;

	/// <summary>
	/// Camera position stored on the last frame the ship existed, so the camera holds there once
	/// the ship is gone.
	/// </summary>
	public Vector3 lastPlayerPosition = Vector3.zero;

	public Quaternion startrot;

	public GameObject minimapCamera;

	public bool inShipMenu;

	public GameObject cameraTarget;

	public Vector3 cameraVectorTarget;

	public float camMoveSpeed = 17.0f;

	public float camHeightSpeed = 3.0f;
	public float targetCamHeight = 80.0f;
	public float camTriggerDist = 50.0f;

	public float dodgeThrust = 5.0f;

	public bool camTrigger;

	public float camSlideSpeed = 2.0f;
	public float targetCamOffset;

	public float camZoomSpeed = 3.0f;
	public float targetCamZoom = 60.0f;

	public float camHeightMax = 60.0f;
	public float camHeightMin = 10.0f;

	public bool isPaused;

	public bool playerDied;

	public bool deadzoning;

	public bool hideGUI;

	public bool usingWeb = true;

	//UI
	public GameObject UIButtonFire;
	public GameObject UIJoystick;
	public GameObject UIJoyButtons;
	public GameObject UIWaves;
	public GameObject UIMinimap;
	public GameObject UIPausePanel;
	public GameObject UIPauseButton;
	public Image buttonMod1;
	public Image buttonMod2;
	public Button mod1Button;
	public Button mod2Button;

	/// <summary>
	/// Fetched lazily from the ship's first two module slots by UpdateModButtons.
	/// </summary>
	private ModulePoint MP1;
	private ModulePoint MP2;

	/// <summary>
	/// Set once a slot holds module ID 0; that button then stays empty and is no longer updated.
	/// </summary>
	private bool MP1off;
	private bool MP2off;

	private bool playMP1Ready;
	private bool playMP2Ready;

	public bool usingPad;

	// Use this for initialization
	protected void Start ()
	{
				Application.targetFrameRate = 60;		
				startrot = transform.rotation;
				cameraShake = GetComponent<CameraShake>();
				playerScript = GameObject.Find("Player").GetComponent<Player>();

				if (playerScript.ship != null)
				{
					cameraTarget = playerScript.ship.gameObject;
				}

				if(!forceControls)
				{
					// A saved Controls value of 0 means choose by platform; any other value
					// selects gamepad mode, which uses the mobile code paths without the on-screen
					// joystick and fire button.
					if(PlayerPrefs.GetInt("Controls", 0) == 0)
					{
						if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
						{
							useMobile = true;
							usePC = false;
						}
						else
						{
							usePC = true;
							useMobile = false;
						}
					}
					else
					{
						usingPad = true;
						useMobile = true;
						usePC = false;

						UIButtonFire.SetActive(false);
						UIJoystick.gameObject.SetActive(false);
					}
				}

				// Runs after the choice above and overrides it: with usingWeb true, which is its
				// field default, PC controls are used whatever was saved.
				if(Application.platform == RuntimePlatform.WindowsWebPlayer || usingWeb)
				{
					UIButtonFire.SetActive(false);
					UIJoystick.gameObject.SetActive(false);
					usePC = true;
					useMobile = false;
				}

	}


	public void OnPress(bool pressed)
	{

	}

	void OnDrag(Vector2 delta)
	{

	}

	void OnClick()
	{

	}

	/// <summary>
	/// CameraControl eases the height first; the later y assignments keep that height while x and z
	/// follow the ship.
	/// </summary>
	void FixedUpdate()
	{				

				CameraControl();

				Vector3 camPosition = lastPlayerPosition;

				Vector3 targetNormalised;

				if(cameraTarget)
				{
					cameraVectorTarget = cameraTarget.transform.position;

					// Shifts the aim point a tenth of the way toward the locked target: a ship at
					// (0,0,0) and a target at (0,0,50) give an aim point of (0,0,5).
					if(playerScript.target != null)
					{
						targetNormalised = (playerScript.target.transform.position - cameraVectorTarget).normalized;
						cameraVectorTarget += Vector3.Distance(playerScript.target.transform.position, cameraVectorTarget) * 0.1f * targetNormalised;
					}

					// Offsets the view by 5 units on x while the ship menu is open.
					if (inShipMenu)
						cameraVectorTarget.x -= 5.0f;
				}
	
				if (playerScript.ship != null)
				{  
						if (cameraTarget != null)
						{
								Vector3 lerpTarget = cameraVectorTarget;

								// Only x and z are chased here; the height belongs to
								// CameraControl.
								lerpTarget.y = transform.position.y;
								camPosition = Vector3.Lerp(transform.position, lerpTarget, Time.deltaTime * camMoveSpeed);
						} else
						{
								// A ship exists but no camera target was set, so the ship is taken
								// as the target for the next frame.
								cameraTarget = playerScript.ship.gameObject;
						}
						lastPlayerPosition = camPosition;
				} else
				{
						// No ship means the player died: the flag is set and the joystick hidden,
						// while camPosition keeps the last stored position.
						playerDied = true;
						joyStick.gameObject.SetActive (false);
				}

				camPosition.y = transform.position.y;

				transform.position = camPosition;


	}

	/// <summary>
	/// Triggers the first module's ability only when its cooldown has run out and a ship exists;
	/// MP1 must already have been set by UpdateModButtons.
	/// </summary>
	public void ButtonMod1Pressed()
	{
		if (MP1.currentCooldown <= 0 && playerScript.ship != null)
		{
			playerScript.ship.ModuleAbility (MP1);
			playMP1Ready = true;
		}
	}

	public void ButtonMod2Pressed()
	{
		if (MP2.currentCooldown <= 0 && playerScript.ship != null)
		{
			playerScript.ship.ModuleAbility (MP2);
			playMP2Ready = true;
		}
	}

	/// <summary>
	/// Called every Update. Until a module point is known, it looks the point up and sets the icon;
	/// after that, it shows cooldown progress as the fill and dims the button while the module is
	/// cooling down.
	/// </summary>
	private void UpdateModButtons()
	{
			if (!MP1off)
			{
			if (MP1 != null)
				{
					// Fill is 1 minus current/abilityCooldown: with a cooldown of 10 and 4 left, 1
					// - (100 / 10 * 4) * 0.01 = 0.6.
					buttonMod1.fillAmount = (1 - ((100 / MP1.fittedModule.abilityCooldown) * MP1.currentCooldown) * 0.01f);
				
					ColorBlock colblock = mod1Button.colors;
					Color ccolor = colblock.normalColor;

					// Full opacity when ready, 0.3 while cooling down. ColorBlock is a struct, so
					// the edited copy has to be assigned back to the button.
					if (MP1.currentCooldown <= 0)
					{
						ccolor.a = 1.0f;
					
						// Clears the flag set by a button press once the ability is ready again.
						if (playMP1Ready)
						{
							playMP1Ready = false;
						}
					}
					else
					{ 
						ccolor.a = 0.3f;
					}
					colblock.normalColor = ccolor;
					mod1Button.colors = colblock;
				}
				else if (playerScript != null && playerScript.ship != null)
				{
					// Slot 0 of the ship's modulePoints feeds button 1, and slot 1 feeds button 2.
					MP1 = playerScript.ship.modulePoints[0];
					SetModuleButtonIcon(1, MP1.fittedModule.moduleName);
				
					// Module ID 0 is treated as an empty slot.
					if (MP1.fittedModule.moduleID == 0)
					{
						buttonMod1.fillAmount = 0;
						MP1off = true;
					}
				}
			}
				
			if (!MP2off)
			{
			if (MP2 != null)
				{
					buttonMod2.fillAmount = (1 - ((100 / MP2.fittedModule.abilityCooldown) * MP2.currentCooldown) * 0.01f);

				ColorBlock colblock = mod2Button.colors;
				Color ccolor = colblock.normalColor;
				
				if (MP2.currentCooldown <= 0)
				{
					ccolor.a = 1.0f;
					
					if (playMP2Ready)
					{
						playMP2Ready = false;
					}
				}
				else
				{ 
					ccolor.a = 0.3f;
				}
				
				colblock.normalColor = ccolor;
				mod2Button.colors = colblock;
				}
				else if (playerScript != null && playerScript.ship != null)
				{
					MP2 = playerScript.ship.modulePoints[1];
					SetModuleButtonIcon(2, MP2.fittedModule.moduleName);
				
					if (MP2.fittedModule.moduleID == 0)
					{
						buttonMod2.fillAmount = 0;
						MP2off = true;
					}

				}
			}
			

	}

	/// <summary>
	/// Picks an icon from the Player's globalObjects by module name; names other than the two
	/// listed leave the sprite unchanged. Any button number other than 1 targets the second button.
	/// </summary>
	private void SetModuleButtonIcon(int button, string name)
	{

		Image setImage;

		if (button == 1){ setImage = buttonMod1; }
		else { setImage = buttonMod2; }
	
		switch (name)
		{
		case "Shield Boost":
			setImage.sprite = playerScript.globalObjects.ModuleIconShBoost;
			break;
		case "Engine Boost":
			setImage.sprite = playerScript.globalObjects.ModuleIconEngBoost;
			break;

		}

	}

	// Update is called once per frame
	void Update () 
	{
				Rect cameraRect;

				cameraRect = GetComponent<Camera>().rect;

				UpdateModButtons();
			
				// Each frame the viewport's left edge moves a fraction of the remaining distance
				// toward targetCamOffset.
				if (cameraRect.x != targetCamOffset)
				{
						cameraRect.x = Mathf.Lerp(cameraRect.x, targetCamOffset, Time.deltaTime * camSlideSpeed);
				}
		
				GetComponent<Camera>().rect = cameraRect;
		
				// Field of view eases toward targetCamZoom the same way; SetCameraZoom changes the
				// goal and the speed.
				if (GetComponent<Camera>().fieldOfView != targetCamZoom)
				{
						GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, targetCamZoom, Time.deltaTime * camZoomSpeed);
				}

		// With a target locked, the ship's aim point is set to the target's position every frame.
		if(playerScript.target != null)
		{
			ShipAutoTrack();
		}

			// PC input runs only while the ship exists and the player has move control.
			if (usePC && playerScript != null && playerScript.playerHasMoveControl)
			{
					if (playerScript.ship != null)
					{
							KeyControl();
							MouseControl();
					}
			}
				
			if (useMobile && playerScript != null && playerScript.playerHasMoveControl)
			{
					JoyControl();
			}
					
			// Fire runs whenever the on-screen fire button is held or the pad trigger axis is
			// non-zero, while the ship exists.
			if ((fireButtonHeld || Input.GetAxis ("Joy3") != 0) && playerScript.ship != null)
			{
					playerScript.ship.Fire();
			}

		// Gamepad button 1 and the D key trigger module 1; button 0 and A trigger module 2. With a
		// target locked, A and D also set the dodge vector in KeyControl in the same frame.
		if (Input.GetKeyDown(KeyCode.JoystickButton1))
		{
			ButtonMod1Pressed();
		}

		if (Input.GetKeyDown(KeyCode.JoystickButton0))
		{
			ButtonMod2Pressed();
		}

		if (Input.GetKeyDown(KeyCode.A))
		{
			ButtonMod2Pressed();
		}

		if (Input.GetKeyDown(KeyCode.D))
		{
			ButtonMod1Pressed();
		}

	}


	/// <summary>
	/// Adding the stick vector to the ship's position gives a point for the ship to turn toward.
	/// </summary>
	void JoyControl()
	{
				if (playerScript.ship != null)
				{
						Vector3 newPos = playerScript.ship.gameObject.transform.position;

						// Gamepad: aims at the ship position plus the Horizontal and Vertical
						// axes, and thrusts while either axis is non-zero.
						if(usingPad)
						{
							Vector2 axisTilt = Vector2.zero;
							axisTilt.x = Input.GetAxis("Horizontal");
							axisTilt.y = Input.GetAxis("Vertical");
							newPos.x += Input.GetAxis("Horizontal");
							newPos.z += Input.GetAxis("Vertical");
							
							if (axisTilt != Vector2.zero)
							{
								playerScript.rotatePos = newPos;
								playerScript.thrusterForward = true;
							}
							else
							{
								playerScript.thrusterForward = false;
							}
						}

						if(!usingPad)
						{
							newPos.x += joyStick.joystickData.x;
							newPos.z += joyStick.joystickData.y;
							
							if (joyStick.joystickData != Vector2.zero)
							{
								// With a target, the stick dodges instead of steering: (0.5, 0)
								// with dodgeThrust 5 gives x = 2.5. The y value keeps the ship's
								// height because newPos started as the ship's position.
								if (playerScript.target != null)
								{
									newPos.x = joyStick.joystickData.x * dodgeThrust;
									newPos.z = joyStick.joystickData.y * dodgeThrust;
							
									playerScript.ship.dodgeThrust = newPos;
								}
								else
								{
									playerScript.rotatePos = newPos;

									// Stick distance from centre; with deadzoning on, thrust
									// starts above 0.5. Without deadzoning, thrusterForward is
									// left as it was.
									var move = Vector2.Distance(joyStick.joystickData, Vector2.zero);
					
									if (deadzoning)
									{
										if (move > 0.5f)
										{
											playerScript.thrusterForward = true;
										}
										else
										{
											playerScript.thrusterForward = false;
										}
									}
								}
							}
							else
							{
								// A released stick stops thrust only when deadzoning is on.
								if (deadzoning)
								{
									playerScript.thrusterForward = false;
								}
							}
						}
				}
	}

	public void ButtonFitting()
	{
			// Loads the fitting scene by name.
			Application.LoadLevel("000_Fitting");
	}

	public void ButtonFire()
	{
			fireButtonHeld = true;
	}

	public void ButtonReleased()
	{
			fireButtonHeld = false;
	}

	public void ShipAutoTrack()
	{
			playerScript.rotatePos = playerScript.target.transform.position;
	}

	/// <summary>
	/// Pauses without opening the pause panel, and only while the ship menu is open.
	/// </summary>
	public void ShipMenuPause()
	{
			if (inShipMenu)
					Pause();
	}

	/// <summary>
	/// Toggles pause; only the pausing path shows the panel, and UnPause hides it.
	/// </summary>
	public void PausedPressed()
	{
			if (isPaused)
			{
				UnPause();
			} else
			{
				Pause();
				UIPausePanel.SetActive(true);	
			}
	}

	public void Pause()
	{
				isPaused = true;
				// A time scale of 0 stops FixedUpdate and makes Time.deltaTime 0, so every lerp in
				// this class holds still while paused.
				Time.timeScale = 0.0f;
				UIPauseButton.SetActive(false);
				UIJoystick.SetActive(false);
				HideHUD();
	}

	public void UnPause()
	{
				isPaused = false;
				Time.timeScale = 1.0f;
				UIPausePanel.SetActive(false);
				UIPauseButton.SetActive(true);
				// The on-screen joystick comes back only in touch mode, not with a gamepad.
				UIJoystick.SetActive(useMobile && !usingPad);
				ShowHUD();
	}

	public void ShowJoy()
	{
				joyStick.gameObject.SetActive(useMobile && !usingPad);
	}

	public void ShowMinimap()
	{
				minimapCamera.SetActive(true);
	}

	public void ShowHUD()
	{
				ShowJoy();
				ShowMinimap();
	}

	public void HideHUD()
	{
				joyStick.gameObject.SetActive(false);
				minimapCamera.SetActive(false);
	}

	/// <summary>
	/// Stores a new field-of-view goal and easing speed, which Update consumes.
	/// </summary>
	public void SetCameraZoom(float target, float speed)
	{
			camZoomSpeed = speed;
			targetCamZoom = target;
	}

	/// <summary>
	/// CameraControl consumes these on every FixedUpdate.
	/// </summary>
	public void SetCameraHeight(float target, float speed)
	{
			camHeightSpeed = speed;
			targetCamHeight = target;
	}

	public void SetCameraOffset(float target, float speed)
	{
			// Consumed by the viewport rect easing in Update.
			camSlideSpeed = speed;
			targetCamOffset = target;
	}

	/// <summary>
	/// Eases only the camera's y toward targetCamHeight; x and z are left to FixedUpdate.
	/// </summary>
	void CameraControl()
	{
			Vector3 newHeight = transform.position;
			newHeight.y = targetCamHeight;
			transform.position = Vector3.Lerp(transform.position, newHeight, Time.deltaTime * camHeightSpeed);
	}

	/// <summary>
	/// Casts a ray of up to 10000 units from a screen point and locks the first touchable Ship or
	/// Dummy as the target. It acts only when targeting is enabled and no IMGUI control is active
	/// (hotControl 0).
	/// </summary>
	void PointSelect(Vector2 inPos)
	{
	
				RaycastHit[] hits;

				var ray = GetComponent<Camera>().ScreenPointToRay(inPos);

				hits = Physics.RaycastAll (ray, 10000);

				if (playerScript.targetingEnabled && hits.Length > 0 && GUIUtility.hotControl == 0)
				{
				
					// Hits come in RaycastAll's unsorted order. The first hit that is on layer 10,
					// a touchable Ship or a touchable Dummy ends the loop, and a layer 10 hit
					// cancels selection.
					for (int i = 0; i < hits.Length; i++) {

							if (hits [i].transform.gameObject.layer == 10)
							{
								Debug.Log("Hit an NGUI!");
								return;
							}

							if (hits [i].transform.gameObject.tag == "Ship") {

									var go = hits [i].transform.gameObject;

									if (go.GetComponent<Ship> ().touchable) {

											// Locking a target also stops forward thrust.
											playerScript.thrusterForward = false;
											playerScript.target = go;
										
											return;
									}
							}

							if (hits[i].transform.gameObject.tag == "Dummy")
							{

								var go = hits [i].transform.gameObject;
								
								// Dummies are read through SpaceObject rather than Ship.
								if (go.GetComponent<SpaceObject> ().touchable) {
									
									playerScript.thrusterForward = false;
									playerScript.target = go;
									
									return;
								}
							}
					}
				}
	}

	void MouseControl() 
	{
				// Holding the left button fires every frame; releasing it tries to select a target
				// under the cursor unless the ship menu is open.
				if (Input.GetMouseButton(0))
				{
						if (playerScript != null && playerScript.playerHasFireControl)
						{
								playerScript.ship.Fire();
						}
				}

				if (Input.GetMouseButtonDown(1))
				{

				}

				if (Input.GetMouseButtonUp(0))
				{
						if (!inShipMenu)
						{
								if (playerScript != null)
								{
									PointSelect(Input.mousePosition);
								}
						}
			
				}


				// Hover aiming: with no target and not paused, the ship turns toward the point
				// where the cursor ray meets a HitBox collider. The loop does not stop at the
				// first match, so the last HitBox hit in the array wins.
				if (GUIUtility.hotControl == 0)
				{
						RaycastHit[] hits;

						var ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

						hits = Physics.RaycastAll (ray, 1000);

						if (hits.Length > 0)
						{
							foreach(RaycastHit hit in hits) {

								if (hit.collider.gameObject != null && hit.collider.gameObject.tag == "HitBox" && playerScript != null && playerScript.target == null && !isPaused)
								{
									playerScript.rotatePos = hit.point;
								}
											
							}
						}
				}


	}

	void KeyControl()
	{
				if (playerScript != null)
				{
						// With a target, WASD sets a dodge vector every frame, and no keys gives
						// zero. When opposite keys are both held, S beats W and D beats A because
						// they are assigned later.
						if (playerScript.target != null)
						{

						
							Vector3 dodgeVector = Vector3.zero;
						
							if (Input.GetKey (KeyCode.W)) {
									dodgeVector.z = dodgeThrust;
							}
							if (Input.GetKey (KeyCode.S)) {
									dodgeVector.z = -dodgeThrust;
							}
						
							if (Input.GetKey (KeyCode.A)) {
									dodgeVector.x = -dodgeThrust;
							}
						
							if (Input.GetKey (KeyCode.D)) {
									dodgeVector.x = dodgeThrust;
							}
						
						
							playerScript.ship.dodgeThrust = dodgeVector;
						}
						else
						{
								// Without a target, W and S thrust only while held.
								if (Input.GetKeyDown (KeyCode.W)) {
										playerScript.thrusterForward = true;
								} else if (Input.GetKeyUp (KeyCode.W)) {
										playerScript.thrusterForward = false;
								}
						
								// Because these checks react to key edges, a press or release that
								// happens while KeyControl is not running is missed, and the
								// thruster flag keeps its old value.
								if (Input.GetKeyDown (KeyCode.S)) {
										playerScript.thrusterBackward = true;
								} else if (Input.GetKeyUp (KeyCode.S)) {
										playerScript.thrusterBackward = false;
								}
						}

				}
	}


}
