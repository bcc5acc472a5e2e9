/*
 * Acts as a shared registry of scene nodes, prefabs, audio clips, GUI prefabs and item database
 * components, which other scripts reach through one reference. Most fields come from outside this
 * code. Start fills the scene-node fields by looking up GameObjects by exact name, and fills
 * aiPaths and waveManager only when their objects are found. Because this happens in Start, code
 * that reads these fields earlier sees only the values set before Start.
 */
using UnityEngine;

public class GlobalObjects : MonoBehaviour {
	
	public CConsole console;
	public float screenSize;
	
	//Prefabs
		//Scene nodes
		public GameObject SCENE_Debris;
		public GameObject SCENE_Effects;
		public GameObject SCENE_ObjectsStatic;
		public GameObject SCENE_ObjectsDynamic;
		public GameObject SCENE_Ships;
		public GameObject SCENE_UIRoot;
		
		//Ship Prefabs
		public GameObject SHIP_Dragon;
		public GameObject SHIP_Shade;
		public GameObject SHIP_Vanguard;
		public GameObject SHIP_Drone;
		public GameObject SHIP_Firefly;
		
		//Effects
		public GameObject ExplosionSmall;
		public GameObject ExplosionMedium;
		public GameObject ShockwaveSmall;
		
		//Weapons/Projectiles (Selfdamaging)
		public Controls playerControls;
		public GameObject Proj_Drone;
		public GameObject Proj_Swarmer;
		public GameObject Proj_Spinner;
		public GameObject Proj_PiDroid;
		public GameObject Proj_RookieLaser;
		
		//Loot
		public GameObject Loot_Cargo;
		
		//Audio
		public AudioClip laser1;
		public AudioClip laser2;
		public AudioClip laser3;
		public AudioClip laser4;
		public AudioClip laser5;
		public AudioClip laser6;
		public AudioClip laser7;
		public AudioClip laser8;
		public AudioClip laser9;
		public AudioClip laser10;
		
		public AudioClip explosionMinor;
		public AudioClip explosionSmallShip;
		
		//GUI Inventory buttons
		public GameObject GUI_InvButton;
		public GameObject GUI_InvButtonFitted;
		public GameObject GUI_FittingListButton;
		public GameObject GUI_FittingListButtonFitted;
		public GameObject GUI_FittingTextDummy;
		public GameObject GUI_StorageListButton;
		public GameObject GUI_ShipSwapButton;
		public GameObject GUI_PopupText;
		public GameObject GUI_MapSystemButton;
		
		//ITEM DATABASES
		public DatabaseWeapons databaseWeapons;
		public DatabaseModules databaseModules;
		public DatabaseShields databaseShields;
		public DatabaseEngines databaseEngines;
		public DatabaseShips databaseShips;
		
		//Module icons and sound
		public Sprite ModuleIconShBoost;
		public Sprite ModuleIconEngBoost;
		public AudioClip ModuleAudShBoost;
		public AudioClip ModuleAudEngBoost;
		
		public AudioClip AudShieldOffline;
		
		//General
		public WaveManager waveManager;

	void Start () {
		// GameObject.Find returns null when no active object has this name. In that case the
		// AIPaths lookup is skipped and aiPaths keeps its prior value.
		SCENE_AINodes			= GameObject.Find("_SCENE_AINodes");
		if(SCENE_AINodes != null){
			aiPaths = SCENE_AINodes.GetComponent<AIPaths>();
		}
		
		// These five fields are overwritten without a null check, so a node that is not found
		// leaves its field null.
		SCENE_Debris				= GameObject.Find("_SCENE_Debris");
		SCENE_Effects			= GameObject.Find("_SCENE_Effects");
		SCENE_ObjectsStatic		= GameObject.Find("_SCENE_ObjectsStatic");
		SCENE_ObjectsDynamic	= GameObject.Find("_SCENE_ObjectsDynamic");
		SCENE_Ships				= GameObject.Find("_SCENE_Ships");
		// The component is read only when the named object exists.
		if(GameObject.Find("_SCENE_WaveManager") != null){
			waveManager				= GameObject.Find("_SCENE_WaveManager").GetComponent<WaveManager>();
		}
		
	}

	/// <summary>
	/// Filled in Start from the _SCENE_AINodes object.
	/// </summary>
	public GameObject SCENE_AINodes;
	public AIPaths aiPaths;
}
