using UnityEngine;

public class SpaceObject : MonoBehaviour
{
	public float maxHealth = 100.0f;                // A generic container for stuff that exists in space.
	public float health = 100.0f;                   // May be a station, dead ship, asteroid etc
	public string objectName = "";
	public float minimapSize = 5.0f;               // Different size icons on minimap
	public MinimapShape minimapShape;               // Enum declared below, different shape icons on minimap
	public bool touchable = false;                  // Does this object contain codes that allow it to return the SpaceObject class, ie player click, shooting
	public int faction = 0;                         // Faction this space object belongs too
	public Shield shield;                           // If this spaceobject has shields, they are controlled through this script
	[HideInInspector]
	public GlobalObjects globalObjects;             // Reference to all SO, not all are used
	[HideInInspector]
	public DatabaseWeapons databaseWeapons;
	[HideInInspector]
	public DatabaseShields databaseShields;
	[HideInInspector]
	public DatabaseEngines databaseEngines;
	[HideInInspector]
	public DatabaseModules databaseModules;
	public Player player;

	public bool customColour = false;				// Can override minimap shape colour, to allow planets and other objects
	public Color minimapColour;
	[HideInInspector]
	private GameObject minimapObject;               //Minimap generic objects, created optionally
	public bool shouldShowMinimap = false;			//Set in editor if should show on minimap

	public enum MinimapShape { Circle, Square }     //Used to create shapes on minimap

	public virtual void Awake()
	{
		// If "_SCENE_Databases" is missing, every reference stays null; when it exists, an object
		// named "Player" must exist too.
		GameObject go = GameObject.Find("_SCENE_Databases");    //Referencing all common SO for ease of getting stats from player or enemies
		if (go != null)
		{
			globalObjects = go.GetComponent<GlobalObjects>();
			databaseWeapons = go.GetComponent<DatabaseWeapons>();
			databaseShields = go.GetComponent<DatabaseShields>();
			databaseEngines = go.GetComponent<DatabaseEngines>();
			databaseModules = go.GetComponent<DatabaseModules>();
			player = GameObject.Find("Player").GetComponent<Player>();
		}
	}

	public virtual void Start()						//Creates the minimap object only if set to show on minimap
	{
		if (shouldShowMinimap)
		{
			CreateMinimapObject();
		}
	}

	public GameObject GetMinimapObject()
	{
		return minimapObject;
	}

	public virtual void CreateMinimapObject()				//creates the minimap objects, some on player and some not
	{
		if (minimapShape == MinimapShape.Circle)
		{
			minimapObject = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		}
		else
		{
			minimapObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
		}

		// Touchable icons get a trigger collider so clicks and hits can find them; otherwise the
		// collider is turned off.
		if (touchable)
		{
			minimapObject.GetComponent<Collider>().enabled = true;
			minimapObject.GetComponent<Collider>().isTrigger = true;
		}
		else if (minimapObject.GetComponent<Collider>() != null)
		{
			minimapObject.GetComponent<Collider>().enabled = false;
		}
		minimapObject.transform.position = this.gameObject.transform.position;      //Creates a simple shape with collider and gives it colours and positions based on faction
		// Icons are flat in Y and scaled by minimapSize on X and Z.
		minimapObject.transform.localScale = new Vector3(minimapSize, 1f, minimapSize);
		minimapObject.transform.parent = this.gameObject.transform;
		// Layer 8 keeps icons apart for the minimap camera.
		minimapObject.layer = 8;
		Material minimapMat = new Material(Shader.Find("Diffuse"));
		// Faction 0 is shown green and every other faction red, unless customColour is set.
		if (customColour)
		{
			minimapMat.color = minimapColour;
		}
		else
		{
			if (faction == 0)
			{
				minimapMat.color = Color.green;
			}
			else
			{
				minimapMat.color = Color.red;
			}
		}
		minimapObject.GetComponent<Renderer>().material = minimapMat;
	}
}
