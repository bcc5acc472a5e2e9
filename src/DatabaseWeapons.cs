/*
 * Builds a table of weapon definitions keyed by id in Awake, taking projectile prefabs and fire
 * sounds from the GlobalObjects component on the same GameObject. GetWeapon returns a new Weapon
 * built from a stored entry's fields. Ids 0 to 4 carry shipId 1 and ids 5 to 8 carry shipId 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseWeapons : MonoBehaviour {
	
	public GlobalObjects globalObjects;
	public Dictionary<int, Weapon> weaponList = new Dictionary<int, Weapon>();

	public Weapon GetWeapon(int id) {
		// An id outside 0 to 8 throws KeyNotFoundException. Reassigning fields on the copy leaves
		// the table unchanged.
		Weapon wep = weaponList[id];
		return new Weapon(wep.weaponID, wep.shipId, wep.level, wep.weaponName, wep.weaponDesc, wep.fireDelay, wep.usesProjectile, wep.projectile, wep.projectileSpeed, wep.projectileLifetime, wep.projectileHullDamage, wep.projectileShieldDamage, wep.fireSound);
	}

	// Use this for initialization
	void Awake () {
		
		globalObjects = this.GetComponent<GlobalObjects>();
		
		/*  weaponID, shipID, requiredShipLevel, wepName, wepDesc, firedelay, usesProjectile, projectilePrefab, projectileSpeed, projectileLifetime, projectileHullDamage, projectileShieldDamage, fireSound);  */
		weaponList[0] = new Weapon(0, 1, 0, "Rookie Laser", "You would only use this if there was nothing else available...", 0.4f, true, globalObjects.Proj_RookieLaser, 500, 1, 10, 10, globalObjects.laser1);
		// Hull damage divided by fireDelay is 3 / 0.1 = 30 here, against 10 / 0.4 = 25 for id 0.
		weaponList[1] = new Weapon(1, 1, 1, "Gatling Laser", "", 0.1f, true, globalObjects.Proj_RookieLaser, 250, 1, 3, 3, globalObjects.laser1);
		weaponList[2] = new Weapon(2, 1, 4, "Fusion Cannon", "", 0.8f, true, globalObjects.Proj_RookieLaser, 250, 1, 25, 25, globalObjects.laser1);
		weaponList[3] = new Weapon(3, 1, 5, "EMP Laser", "", 0.3f, true, globalObjects.Proj_RookieLaser, 175, 1, 10, 10, globalObjects.laser1);
		weaponList[4] = new Weapon(4, 1, 8, "Force Push", "", 0.5f, true, globalObjects.Proj_RookieLaser, 125, 1, 5, 5, globalObjects.laser2);
		
		weaponList[5] = new Weapon(5, 0, 0, "Drone Laser", "Description", 0.4f, true, globalObjects.Proj_Drone     ,300, 1, 3, 3, globalObjects.laser2);
		// This is the only entry whose hull and shield damage differ, at 2 and 1.
		weaponList[6] = new Weapon(6, 0, 0, "Swarmer Laser", "Description", 0.1f, true, globalObjects.Proj_Swarmer   , 300, 1, 2, 1, globalObjects.laser3);
		weaponList[7] = new Weapon(7, 0, 1, "Spinner Laser", "", 0.6f, true, globalObjects.Proj_Spinner, 500, 1, 5, 5, globalObjects.laser3);
		weaponList[8] = new Weapon(8, 0, 1, "PiDroid Laser", "", 0.6f, true, globalObjects.Proj_PiDroid,  500, 1, 5, 5, globalObjects.laser3);
		
	}
}
