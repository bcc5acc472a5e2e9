/*
 * Holds a weapon's stats and fires it. Fire checks the cooldown and takes the next cooldown from
 * the owning ship. It then spawns the projectile prefab at the weapon point with the parent ship's
 * velocity and plays the fire sound. Finally, it makes the projectile ignore the ship's colliders
 * and initialises a Projectile component on it.
 */
using UnityEngine;

[System.Serializable]
public class Weapon
{

	public int weaponID;
	public string weaponName = "WeaponName";
	public string weaponDesc = string.Empty;
	public int level;
	public float fireDelay = 0.3f;
	/// <summary>
	/// Zero or below means the weapon is ready. Fire sets it from the owner's GetFireDelay.
	/// </summary>
	public float currentFireDelay = 0.0f;
	public float muzzleFlashDelay = 0.0f;
	public bool usesProjectile = true;
	public GameObject projectile = null;
	public float projectileSpeed = 3000.0f;
	public float projectileLifetime = 1.0f;
	public float projectileHullDamage = 10.0f;
	public float projectileShieldDamage = 10.0f;
	public AudioClip fireSound;
	public Ship owner;
	public int shipId;
	
	/// <summary>
	/// currentFireDelay always starts at zero, so a new weapon can fire at once. owner stays unset
	/// until Fire reads it from the weapon point.
	/// </summary>
	public Weapon(int nweapid,int nshipid, int nlevel, string nname, string ndesc, float fdelay, bool useproj, GameObject proj, float projspeed, float projlife, float projdmg, float projshddmg, AudioClip fireSnd){
		weaponID = nweapid;
		shipId = nshipid;
		level = nlevel;
		weaponName = nname;
		weaponDesc = ndesc;
		fireDelay = fdelay;
		currentFireDelay = 0.0f;
		usesProjectile = useproj;
		projectile = proj;
		projectileSpeed = projspeed;
		projectileLifetime = projlife;
		projectileHullDamage = projdmg;
		projectileShieldDamage = projshddmg;
		fireSound = fireSnd;
	}

	/// <summary>
	/// Returns true only when a projectile was spawned. ignoreDelay skips the cooldown check but
	/// still restarts the cooldown. Without a projectile prefab the cooldown is still set, but the
	/// call returns false.
	/// </summary>
	public virtual bool Fire(Quaternion fireRotation, WeaponPoint weapPoint, GameObject parentShip, bool ignoreDelay){
		if (currentFireDelay <= 0.0f || ignoreDelay) {
			owner = weapPoint.ship;
			if(owner != null){
				currentFireDelay = owner.GetFireDelay(this);
			}
			if(projectile != null){
				GameObject newProjectile = GameObject.Instantiate(projectile, weapPoint.transform.position, fireRotation) as GameObject;
				// Copies the ship's velocity onto the projectile, so the projectile prefab needs a
				// Rigidbody.
				if(parentShip.GetComponent<Rigidbody>() != null){
					newProjectile.GetComponent<Rigidbody>().velocity = parentShip.GetComponent<Rigidbody>().velocity;
				}
				// Without an owner, the projectile stays at the scene root.
				if(owner != null)
					newProjectile.transform.parent = owner.globalObjects.SCENE_ObjectsDynamic.transform;
				if(parentShip.GetComponent<AudioSource>() != null && parentShip.GetComponent<AudioSource>().enabled == true){
					parentShip.GetComponent<AudioSource>().PlayOneShot(fireSound);
				}
				// Every enabled collider on the ship and its children is excluded from hitting the
				// projectile, so it cannot collide with the ship that fired it.
				foreach(Collider c in parentShip.GetComponentsInChildren<Collider>()){
					if(c.enabled == true && newProjectile.GetComponent<Collider>().enabled == true){
						Physics.IgnoreCollision(newProjectile.GetComponent<Collider>(), c);
					}
				}
				
				Projectile newProjectileScript = newProjectile.AddComponent<Projectile>();
				// Speed and damage go through the owner so its fitted modules can change them; with
				// no owner the weapon's own values are used.
				if(owner != null)
					newProjectileScript.Init(fireRotation, owner.GetProjSpeed(this), owner.GetProjHullDamage(this), owner.GetProjShieldDamage(this), this.projectileLifetime, owner);
				else
					newProjectileScript.Init(fireRotation, projectileSpeed, projectileHullDamage, projectileShieldDamage, this.projectileLifetime, owner);
				return true;
			}
			return false;
		}else{
			return false;
		}
		
	}
}
