using UnityEngine;


public class MainMenuNewProfile : MonoBehaviour {
	
	public int slot;
	public MainMenuProfileButton editingbutton;
	public DatabaseShips databaseShips;
	
	void OnPress(bool pressed) {
		if(pressed) {
		}
	}
	
	/// <summary>
	/// Builds the starter hangar string from ship 0's defaults. The fields are joined with "/"
	/// after an "s" prefix, for example "s0/200/1/1/1/1/1,100,100".
	/// </summary>
	public void SaveName(int slot, string profileName) {
		//Database
		databaseShips = this.GetComponent<DatabaseShips>();
		ShipType starterShip = databaseShips.GetShip(0);
		
		//whats in the hangar, type of ship, health percentage, four fittings
		string cCargo = "1,100,100"; //Cargo Id, Cargo Quantity, cargo action on ship at last exit
		string starterHangar = "s" + starterShip.shipID + "/" + starterShip.health + "/" + starterShip.defaultFittingWeap + "/" + starterShip.defaultFittingMod + "/" + starterShip.defaultFittingShield + "/" + starterShip.defaultFittingEngine + "/" + cCargo;


		//Create player profile
		PlayerPrefs.SetString(slot + "ProfileName", profileName);
		PlayerPrefs.SetString(slot + "Ships", starterHangar);
		PlayerPrefs.SetInt(slot + "LastShipId", 0);
		PlayerPrefs.SetString(slot + "CargoItemStorage", "");
		PlayerPrefs.SetString(slot + "CargoActiveShip", "");
		
		editingbutton.Refresh();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
