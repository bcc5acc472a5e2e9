/*
 * Builds the shield table in Awake, keyed by ID. GetShield returns a new Shield copied from the
 * stored entry, with the given ship (null by default) passed as its last argument.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseShields : MonoBehaviour
{
	public GlobalObjects globalObjects;
	public Dictionary<int,Shield> shieldList = new Dictionary<int, Shield>();
	
	void Awake(){
		globalObjects = this.GetComponent<GlobalObjects>();
		
		shieldList [0] = new Shield (0,1,0,"Rookie Shield","It's made of recycled tesco carrier bags",100.0f,100.0f,0.1f,3.0f,3.0f, null);
		shieldList [1] = new Shield (1,1,2,"Super Shield","",300.0f,300.0f,0.3f,1.0f,1.0f, null);
		shieldList [2] = new Shield (2,1,7,"Charging shield","",200.0f,200.0f,0.5f,1.0f,1.0f, null);
	}
	
	/// <summary>
	/// The copy carries over the stored current health and current delay as well as the maximums.
	/// The stored entries are built with current health equal to max, so for example shield 1
	/// starts at 300 of 300.
	/// </summary>
	public Shield GetShield(int id, Ship ship = null){
		Shield tempShield = shieldList [id];
		
		return new Shield (tempShield.shieldID, tempShield.shipId, tempShield.level, tempShield.shieldName, tempShield.shieldDesc, tempShield.maxShieldHealth, tempShield.shieldHealth, tempShield.chargeRate, tempShield.chargeDelay, tempShield.currentDelay, ship);
	}
}
