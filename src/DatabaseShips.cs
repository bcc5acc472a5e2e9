/*
 * Keeps a table of ship definitions keyed by integer id and returns copies of them through
 * GetShip. Awake fills the table from prefabs held by the GlobalObjects component on the same
 * GameObject, so those prefab fields must be assigned before this component wakes.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseShips : MonoBehaviour
{
	public GlobalObjects globalObjects;
	public Dictionary<int, ShipType> shipList = new Dictionary<int, ShipType>();
	
	public ShipType GetShip(int id)
	{
		// An id outside 0 to 7 throws KeyNotFoundException. Reassigning fields on the returned
		// ShipType leaves the stored entry unchanged.
		ShipType ship = shipList[id];
		return new ShipType(ship.shipID, ship.shipName, ship.shipPrefab, ship.factionID, ship.description, ship.level, ship.health, ship.defaultFittingWeap, ship.defaultFittingMod, ship.defaultFittingShield, ship.defaultFittingEngine, ship.exp);
	}
	
	// Use this for initialization
	void Awake ()
	{
		globalObjects = this.GetComponent<GlobalObjects>();
		
		shipList[0] = new ShipType(0, "Shade", globalObjects.SHIP_Shade,               0, "The Shade is a medium fighter.", 1, 200, 1, 1, 1, 1, 0);
		shipList[1] = new ShipType(1, "Firefly", globalObjects.SHIP_Firefly,           0, "The Firefly is a light, fast fighter.", 1, 200, 1, 1, 1, 1, 0);
		shipList[2] = new ShipType(2, "Vanguard", globalObjects.SHIP_Vanguard,         0, "The vanguard is a large fighter with an armoured hull. Although it has more weapon fitting points, it lacks speed and manouverability", 1, 300, 1, 1, 1, 1, 0);
		shipList[3] = new ShipType(3, "Drone", globalObjects.SHIP_Drone,        0, "Ship description", 1, 150, 5, 1, 1, 1, 0);
		// Swarmer reuses the Drone prefab.
		shipList[4] = new ShipType(4, "Swarmer", globalObjects.SHIP_Drone,      0, "Ship description", 1, 150, 6, 1, 1, 1, 0);
		// This entry and the two after it have a null prefab.
		shipList[5] = new ShipType(5, "Spinner", null,      0, "Ship description", 1, 150, 7, 1, 1, 1, 0);
		shipList[6] = new ShipType(6, "PiDroid", null,                 0, "Ship description", 1, 150, 8, 1, 1, 1, 0);
		shipList[7] = new ShipType(7, "Razorback", null,                 0, "Ship description", 1, 150, 6, 1, 1, 1, 0);
		
	}
}
