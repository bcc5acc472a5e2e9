/*
 * Runs the hangar scene where the player picks one of three ships and opens its fitting view.
 * Start loads the save slot and the chosen ship from PlayerPrefs and places that model at the
 * upper ship point. Next and Previous go through SwapToShip and SwapShipModel, which start a swap
 * that Update plays out over many frames: the old model sinks, the doors play and the new model
 * rises. Update also eases the camera toward one of three positions chosen by closeFitting and
 * inMain, and opens the fitting tree once the close position is reached. Launch and LaunchDev fade
 * out to another scene through the LevelTransition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class Fitting : MonoBehaviour {

	public string currentShipName = "Shade";

	public Transform shipPointUp;
	public Transform shipPointDown;

	public GameObject shipModelShade;
	public GameObject shipModelFirefly;
	public GameObject shipModelVanguard;

	public GameObject currentModel;
	public GameObject newModel;

	/// <summary>
	/// Both delays are reset by SwapShipModel before Update counts them down.
	/// </summary>
	private float shipDropDelay = 0.5f;
	private float upDoorsPlayDelay = 0.5f;

	public GameObject infoPanel;

	private bool shipSwapping;
	private bool upDoorsPlaying;

	public Animation Door1;
	public Animation Door2;

	public Transform cameraPos1;
	public Transform cameraPos2;
	public Transform cameraPosMain;

	public HandHeldCam Cam;

	public float speed = 1.0f;
	public float camSpeed = 2.0f;

	public UnityEngine.Sprite buttonGreen;
	public UnityEngine.Sprite buttonBlue;

	public Image buttonForwards;
	public Image buttonBackwards;

	public bool closeFitting;
	public RectTransform closeFittingButton;
	public GameObject closeFittingbuttonLine;
	public GameObject closeFittingButtonOb;
	
	public GameObject[] shipSwapButtons;

	public GameObject backToShips;
	
	public LevelTransition transition;

	public WorldUIAnchor anchorCurrentShip;

	/// <summary>
	/// Save slot index; every PlayerPrefs key in this class is prefixed with it.
	/// </summary>
	private int currentSlot;

	public int currentShip;

	public Text shipName;
	public Text shipDesc;
	public Text shipLevel;
	public Text shipExp;
	public Text shipKills;
	public Text shipBestWave;

	public Slider expSlider;

	public bool inMain;
	
	public GameObject fittingDummy;

	private bool closeEnough;

	public GameObject fittingTree;

	public FittingTree fittingTreeScript;

	public GameObject backToMainButton;

	public CameraShake camShake;

	public GameObject warpPart;
	public SimpleMove warpMove;

	public Leveling leveling = new Leveling();

	// Use this for initialization
	void Start () 
	{
			currentSlot = PlayerPrefs.GetInt ("CurrentSlot", 0);

			// The key is the slot number plus CurrentShip, for example 0CurrentShip; with no saved
			// entry, ship 1, Shade, is used.
			currentShip = PlayerPrefs.GetInt (currentSlot + "CurrentShip", 1);

			Application.targetFrameRate = 60;


			// Ship IDs 1 to 3 map to Shade, FireFly and Vanguard; any other saved value leaves
			// currentModel at its assigned value.
			if (currentShip == 1)
			{
				currentModel = shipModelShade;
				currentShipName = "Shade";
			}

			if (currentShip == 2)
			{
				currentModel = shipModelFirefly;
				currentShipName = "FireFly";
			}

			if (currentShip == 3)
			{
				currentModel = shipModelVanguard;
				currentShipName = "Vanguard";
			}

			anchorCurrentShip.target = currentModel;

			currentModel.transform.position = shipPointUp.position;
			currentModel.GetComponent<ShipBob>().enabled = true;

			transition.gameObject.SetActive(true);

			SetUI();
	}

	void SetUI()
	{
			// string.Empty forces text joining rather than integer addition: slot 1 and ship 2
			// give 12Level, whereas 1 + 2 would give 3Level.
			int Exp = PlayerPrefs.GetInt(currentSlot + string.Empty + currentShip + "Experience", 0);
			int Level = PlayerPrefs.GetInt(currentSlot + string.Empty + currentShip + "Level", 0);

			// The slider runs from the previous level's threshold to the next one, so it shows
			// progress within the current level.
			int expNeeded = leveling.ExperienceNeeded(Level);
			int prevLevelExp = leveling.ExperienceNeeded(Level -1);

			shipExp.text = Exp.ToString() + " / " + expNeeded;
			expSlider.minValue = prevLevelExp;
			expSlider.maxValue = expNeeded;
			expSlider.value = Exp;

			shipLevel.text = Level.ToString();

			shipName.text = currentShipName;
			shipKills.text = string.Empty + PlayerPrefs.GetInt(currentSlot + string.Empty + currentShip + "Kills");
			shipBestWave.text = string.Empty + PlayerPrefs.GetInt(currentSlot + string.Empty + currentShip + "HighestWave");

			if (currentShip == 1)
			{
					shipDesc.text = "A medium sized ship with average firepower and speed. ";
			}
		
			if (currentShip == 2)
			{
					shipDesc.text = "A fast moving, agile fighter. It lacks firepower but has many abilites.";
			}
		
			if (currentShip == 3)
			{
					shipDesc.text = "A slower moving heavy ship with increased hull and shield capacity.";
			}
		
	}

	public void GoToFitting()
	{
			foreach (GameObject b in shipSwapButtons)
			{
				b.SetActive(false);
			}
		
			infoPanel.SetActive(true);
		
			anchorCurrentShip.ToggleOffset(true);

			closeFittingbuttonLine.SetActive(false);
		
			// Update then moves the camera to cameraPos2 and opens the fitting tree when the
			// camera arrives.
			closeFitting = true;
	}

	public void GoToShipSwap()
	{
			foreach (GameObject b in shipSwapButtons)
			{
				b.SetActive(true);
			}
		
			infoPanel.SetActive(false);
			// Reset so the tree opens again on the next visit.
			closeEnough = false;
			closeFittingbuttonLine.SetActive(true);
		
			closeFitting = false;
		
			CloseFittingTree();
		
			anchorCurrentShip.ToggleOffset(false);
	}


	public void LaunchDev()
	{
		transition.FadeToBlack(true, "DevArea", 1.0f);
	}

	public void Launch()
	{
				camShake.enabled = true;

				warpPart.SetActive(true);
				warpMove.enabled = true;

				backToMainButton.SetActive(false);

				transition.FadeToBlack(true, "Wave01", 2.0f);
	}

	
	// Update is called once per frame
	void Update () 
	{
		// The swap plays in phases. First it waits out shipDropDelay, then it eases the old model
		// down until it is within 1 unit of shipPointDown. Next it holds the old model there while
		// the new model eases up, and it ends once the new model is within 0.3 of shipPointUp.
		if (shipSwapping == true)
		{
			if (shipDropDelay <= 0)
			{

				if (currentModel.transform.position.y < shipPointDown.position.y + 1.00f)
				{
					if (newModel.transform.position.y > shipPointUp.position.y - 0.30f)
					{	
						closeFittingButtonOb.SetActive(true);
						shipSwapping = false;
						buttonForwards.sprite = buttonBlue;
						buttonBackwards.sprite = buttonBlue;

						// The new model becomes current and starts bobbing, and the buttons are
						// unlocked.
						currentModel = newModel;
						currentModel.GetComponent<ShipBob>().enabled = true;
					}
					else
					{

						// The doors play a second time after upDoorsPlayDelay, once per swap,
						// guarded by upDoorsPlaying.
						if (upDoorsPlayDelay <= 0)
						{
							if (upDoorsPlaying == false)
							{
								Door1.Play();
								Door2.Play();
			
								upDoorsPlaying = true;
							}
						}	
						else
						{
							upDoorsPlayDelay -= Time.deltaTime;
						}

						currentModel.transform.position = shipPointDown.position;
						newModel.transform.position = Vector3.Lerp(newModel.transform.position, shipPointUp.position, Time.deltaTime * speed);
					}
				}
				else
				{
						currentModel.transform.position = Vector3.Lerp(currentModel.transform.position, shipPointDown.position, Time.deltaTime * speed);
				}
			}
			else
			{
				shipDropDelay -= Time.deltaTime;
			}
		}


		if (closeFitting == true)
		{
			transform.position = Vector3.Lerp(transform.position, cameraPos2.position, Time.deltaTime * camSpeed);	
			var rot = Quaternion.Lerp(transform.rotation, cameraPos2.rotation, Time.deltaTime * camSpeed);	
			transform.rotation = rot;

			Cam.SetTarget(cameraPos2, rot);
			// closeEnough makes the fitting tree open only once per approach, on the first frame
			// the camera is within 3 units.
			if (closeEnough == false && Vector3.Distance(transform.position, cameraPos2.position) < 3.0f)
			{
					closeEnough = true;

					OpenFittingTree();
			}
		}
		else if (inMain == true )
		{
			transform.position = Vector3.Lerp(transform.position, cameraPosMain.position, Time.deltaTime * camSpeed);	
			var rot = Quaternion.Lerp(transform.rotation, cameraPosMain.rotation, Time.deltaTime * camSpeed);	
			transform.rotation = rot;
			
				// The handheld camera effect runs only once the camera has settled within 0.2
				// units.
				if (Vector3.Distance(transform.position, cameraPosMain.position) < 0.2f)
				{
					Cam.SetTarget(cameraPosMain, cameraPosMain.rotation);
					Cam.on = true;
				}
				else
				{
					Cam.on = false;
				}
				
		}
		else
		{
				transform.position = Vector3.Lerp(transform.position, cameraPos1.position, Time.deltaTime * camSpeed);
				var rot = Quaternion.Lerp(transform.rotation, cameraPos1.rotation, Time.deltaTime * camSpeed);	
				transform.rotation = rot;

			if (Vector3.Distance(transform.position, cameraPos1.position) < 0.2f)
			{
					Cam.SetTarget(cameraPos1, cameraPos1.rotation);
					Cam.on = true;
			}
			else
			{
					Cam.on = false;
					Cam.SetTarget(cameraPos1, rot);
			}
		}
	}

	void OpenFittingTree()
	{
		anchorCurrentShip.gameObject.SetActive(false);
		fittingTree.SetActive(true);

		// The tree is restarted both when it is opened and when it is closed.
		fittingTreeScript.RestartTree();

		fittingDummy.SetActive(true);
		// The HandHeldCam on this object is turned off while fitting and turned back on in
		// CloseFittingTree.
		GetComponent<HandHeldCam>().enabled = false;
	}

	void CloseFittingTree()
	{
		anchorCurrentShip.gameObject.SetActive(true);
		fittingTree.SetActive(false);

		fittingTreeScript.RestartTree();
		
		fittingDummy.SetActive(false);
		GetComponent<HandHeldCam>().enabled = true;
	}

	public void Next()
	{
			// The ifs are not chained with else. After the first swap renames currentShipName a
			// later if can match, but SwapToShip then does nothing because shipSwapping is already
			// true. If a swap is already running, none of them has any effect.
			if (currentShipName == "Shade")
			{
					SwapToShip("FireFly", true);
			}

			if (currentShipName == "FireFly")
			{
					SwapToShip("Vanguard", true);
			}

			if (currentShipName == "Vanguard")
			{
					SwapToShip("Shade", true);
			}
	}

	public void Previous()
	{
			if (currentShipName == "Shade")
			{
					SwapToShip("Vanguard", false);
			}
		
			if (currentShipName == "Vanguard")
			{
					SwapToShip("FireFly", false);
			}
		
			if (currentShipName == "FireFly")
			{
					SwapToShip("Shade", false);
			}
	}

	/// <summary>
	/// Ignored if the ship is already current or a swap is running. The choice is saved at once,
	/// before the animation ends, and forwards picks which arrow turns green until Update resets
	/// both arrows.
	/// </summary>
	public void SwapToShip(string ship, bool forwards)
	{
			if (ship != currentShipName)
			{
				if (shipSwapping == false)
				{
					if (ship == "Shade")
					{
						SwapShipModel(shipModelShade);
										currentShip = 1;
					}
				
					if (ship == "FireFly")
					{
						SwapShipModel(shipModelFirefly);
										currentShip = 2;
					}
				
					if (ship == "Vanguard")
					{
						SwapShipModel(shipModelVanguard);
										currentShip = 3;
					}

						PlayerPrefs.SetInt(currentSlot + "CurrentShip", currentShip);

						if (forwards)
						{
							buttonForwards.sprite = buttonGreen;
						}
						else
						{
							buttonBackwards.sprite = buttonGreen;
						}

						currentShipName = ship;
						SetUI();
				}
			}
	}

	private void SwapShipModel(GameObject model)
	{
			// Stops the old model bobbing, points the world UI anchor at the new one, and hides
			// the close button until the swap finishes.
			currentModel.GetComponent<ShipBob>().enabled = false;

			newModel = model;
			anchorCurrentShip.target = model;
			shipSwapping = true;
			upDoorsPlaying = false;

			closeFittingButtonOb.SetActive(false);

			shipDropDelay = 0.3f;
			upDoorsPlayDelay = 0.2f;

			// The doors first play at swap start; Update plays them again before the new model
			// rises.
			Door1.Play();
			Door2.Play();

	}

}
