/*
 * Runs an in-game developer console. OnGUI reads key events and a text field, and on Return (or
 * when pendingConsoleEnd is set) splits the typed line on spaces and passes up to three words to
 * ProcessConsole. ProcessConsole switches on the first word to change time scale, reload levels,
 * act on the Player found at Start, or spawn and remove an orbit camera. Update counts frames for
 * the optional FPS readout that OnGUI draws.
 */
using UnityEngine;

public class CConsole : MonoBehaviour {

	public string consoleString = string.Empty;
	/// <summary>
	/// Up arrow copies this back into the input, so before any command has been run it fills in the
	/// "timescale " prefix.
	/// </summary>
	public string lastInput = "timescale ";
	public bool consoleOpen = false;
	/// <summary>
	/// When true, the next OnGUI call submits consoleString as if Return were pressed, whether or
	/// not the console is open.
	/// </summary>
	public bool pendingConsoleEnd = false;
	private bool isOrbiting = false;
	public GameObject orbCamera;
	private GameObject OrbitCam;

	//Debug
	public bool fpsToggled = false;
	
	private float updatePeriod = 0.5f;
	private float nextUpdate = 0.0f;
	private float frames = 0;
	private string fpsDisplay = string.Empty;
	private float fps = 0;
	

	public Player player;
	public GlobalObjects globalObjects;
	
	void Start () {
		// player stays null when no object named Player exists, and the player commands check for
		// that.
		if(GameObject.Find("Player") != null)
		player = GameObject.Find("Player").GetComponent<Player>();
		globalObjects = GameObject.Find ("_SCENE_Databases").GetComponent<GlobalObjects>();
	}

	bool ToggleBool(bool inBool) {
		if(inBool == true) {
			inBool = false;
		}
		else inBool = true;
		return inBool;
	}

	/// <summary>
	/// Lets the float.Parse calls below run only on text that parses, so a malformed argument goes
	/// to Error instead of throwing.
	/// </summary>
	bool IsANumber(string inString) {
		float myFloat;
		if(float.TryParse(inString, out myFloat))
			return true;
		return false;
	}

	void Update() {
		if(fpsToggled) {
			frames++;
			if(Time.time > nextUpdate) {
				// frames counts Update calls since the last readout, e.g. 30 frames over the 0.5
				// second period gives 60 FPS.
				fps = Mathf.Round(frames / updatePeriod);
				fpsDisplay = "FPS: " + fps;
				nextUpdate = Time.time + updatePeriod;
				frames = 0;
			}
		}
	}
	
	void OnGUI(){
		
		// Each check tests KeyUp, so a key acts once on release; Tab toggles the console whether
		// or not it is open.
		if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Tab) {
			consoleOpen = ToggleBool(consoleOpen);
		}

		if(consoleOpen && Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.UpArrow) {
			consoleString = lastInput;
		}

		if(consoleOpen && Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Escape) {
			consoleOpen = false;
		}

		if((consoleOpen && Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Return) || pendingConsoleEnd == true) {
			// Words past the third are dropped, and a trailing space gives an empty word, e.g.
			// "timescale " yields an empty argument that fails IsANumber.
			string[] words = consoleString.Split(' ');
			
			if(words.Length > 2) {
				ProcessConsole(words[0], words[1], words[2]);
			}
			else if(words.Length > 1) {
				ProcessConsole(words[0], words[1]);
			}
			else {
				ProcessConsole(words[0]);
			}

			// The reset comes after dispatch, so a command submitted through pendingConsoleEnd
			// also closes the console.
			lastInput = consoleString;
			consoleString = string.Empty;
			consoleOpen = false;
			pendingConsoleEnd = false;
		}

		if(consoleOpen) {
			// Input is capped at 25 characters.
			consoleString = GUI.TextField(new Rect(10,Screen.height - 30,200,20), consoleString, 25);
		}

		if(fpsToggled) {
			GUI.Label(new Rect(Screen.width - 100,10,200,20), fpsDisplay);
		}
	}

	public void ProcessConsole(string commandString, string varString = "", string varString2 = "") {
		switch(commandString) {
			case "timescale":
				if(IsANumber(varString)) {
					Time.timeScale = float.Parse(varString);
				}else Error();
				break;
			case "restart":
				Application.LoadLevel(Application.loadedLevel);
				break;
			case "r":
				Application.LoadLevel(Application.loadedLevel);
				break;
			case "pause":
				// Resuming always sets 1, so a custom time scale is not restored.
				if(Time.timeScale <= 0) {
					Time.timeScale = 1;
				}else Time.timeScale = 0;
				break;
			case "killbots":
				Destroy(GameObject.Find("_SCENE_Ships"));
				break;
			case "loadlevel":
				if(IsANumber(varString)) {
					// The int cast truncates, e.g. "loadlevel 2.7" loads level 2.
					Application.LoadLevel((int)float.Parse(varString));
				}else Error();
				break;
			case "addship":
				break;
			case "giveexp":
				if(player != null && IsANumber(varString)) {
					// Integer division by 10 rounds down, e.g. "giveexp 95" grants 9.
					player.GainExperience((int)float.Parse(varString) / 10, Vector3.zero);
				}else Error();
				break;
			case "autofire":
				if(player != null)
					player.ship.autoFire = !player.ship.autoFire;
				break;
			case "give":
				break;
			case "gives":
				break;
			case "save":
				if(player != null)
					player.SaveProfileData();
				break;
			case "load":
				if(player != null)
					player.LoadProfileData();
				break;
			case "delete":
				PlayerPrefs.DeleteAll();
				break;

				//DEBUG
			case "suicide":
				if(player != null && player.ship != null) {
					player.ship.shield.shieldHealth = 0;
					player.ship.TakeHit(500,500, Vector3.zero, player.ship);
				}
				break;
			case "god":
				if(player != null) {
					player.ToggleGod();
				}
				break;
			case "stat":
				switch(varString)
				{
				case("fps"):
					fpsToggled = ToggleBool(fpsToggled);
					break;
				default:
					Error();
					break;
				}
				break;
			case "orbit":
				// The first call spawns the camera prefab and targets the object named by the
				// argument if one is found; the next call disables and destroys it. With no match
				// the camera has no target, and CMouseOrbit then does nothing.
				if(!isOrbiting) {
					OrbitCam = Instantiate(orbCamera, Vector3.zero, Quaternion.identity) as GameObject;
					
					if(OrbitCam != null) {
						OrbitCam.GetComponent<Camera>().enabled = true;
						CMouseOrbit cMouse = OrbitCam.GetComponent<CMouseOrbit>();
						if(GameObject.Find(varString) != null)
							cMouse.target = GameObject.Find(varString).transform;
						isOrbiting = true;
					}else Error();
				}
				else if(isOrbiting) {
					OrbitCam.GetComponent<Camera>().enabled = false;
					Destroy(OrbitCam);
					isOrbiting = false;
				}
				break;
			default:
				Error();
				break;
		}
	}

	private void Error() {
		Debug.Log("Command not reconized");
	}
}
