using UnityEngine;

/// <summary>
/// A ship's database record; shipID is the key passed to GetShip.
/// </summary>
[System.Serializable]
public class ShipType
{
	public int shipID;							// ID that identifies this ship in the database. This is used to fetch this ship.
	public string shipName;						// This ships NAME
	public GameObject shipPrefab;				// The prefab that is to be instancied when this ship is fitted to the player.
	public int factionID;						// The faction ID that this ship belongs to.
	public string description;					// A short description about the ship that will appear on the acquire-page.
	public int price;							// cost for purchasing this ship
	public int level;
	public int exp;
	public float health;						// health value
	public int defaultFittingWeap;				// what weapon this ship is created with when you first examine it in the shop
	public int defaultFittingMod;				// what module this ship is created with when you first examine it in the shop
	public int defaultFittingShield;			// what shield this ship is created with when you first examine it in the shop
	public int defaultFittingEngine;			// what engine this ship is created with when you first examine it in the shop

	/// <summary>
	/// Arguments are not in field order: exp comes last, and price is never set here, so it stays
	/// 0.
	/// </summary>
	public ShipType(int newID, string newName, GameObject newPrefab, int newFaction, string newDescr, int newLevel, float newhealth, int newDefWeap, int newDefMod, int newDefShd, int newDefEng, int newExp)
	{
		shipID = newID;
		shipName = newName;
		shipPrefab = newPrefab;
		factionID = newFaction;
		description = newDescr;
		level = newLevel;
		exp = newExp;
		health = newhealth;
		defaultFittingWeap = newDefWeap;
		defaultFittingMod = newDefMod;
		defaultFittingShield = newDefShd;
		defaultFittingEngine = newDefEng;
	}

}
