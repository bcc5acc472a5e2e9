/*
 * Marks a weapon mount whose renderer is hidden at Start. FitWeapon fits a new Weapon copied field
 * by field from the database entry, so each mount keeps its own cooldown state.
 */
using UnityEngine;

public class WeaponPoint : MonoBehaviour
{
	
	public Ship ship;
	public Weapon fittedWeapon;
	public int weaponPointID = 0;
	public GameObject fireMesh;

	public void Start(){
		this.gameObject.GetComponent<Renderer>().enabled = false;
	}

	public void FitWeapon(int newWeapId){
		// The database is reached through ship, so ship must be set before fitting.
		Weapon tempWeap = ship.globalObjects.databaseWeapons.weaponList[newWeapId];
		fittedWeapon = new Weapon(tempWeap.weaponID, tempWeap.shipId, tempWeap.level, tempWeap.weaponName, tempWeap.weaponDesc, tempWeap.fireDelay, tempWeap.usesProjectile, tempWeap.projectile, tempWeap.projectileSpeed, tempWeap.projectileLifetime, tempWeap.projectileHullDamage, tempWeap.projectileShieldDamage, tempWeap.fireSound);
	}
}
