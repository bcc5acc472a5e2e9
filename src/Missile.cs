/*
 * Homing missile that steers each frame toward where its target will be one second later, is
 * pushed forward by physics, and explodes on contact, when deathTimer runs out, or once its
 * spawner is gone. Init has to be called after instantiation: collisions are ignored until then,
 * and Update relies on the globalObjects that Init sets.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	
	GameObject target;
	public Rigidbody RB;
	Rigidbody targetRB;
	
	bool destroyed = false;
	
	public float missileSpeed = 20;
	public float missileAccel = 20;
	Ship spawner;
	
	public int damage = 30;
	public float rotationSpeed = 200.0f;
	
	float collideDelay = 1;
	float deathTimer = 5;
	
	bool initted = false;
	
	GlobalObjects globalObjects;
	
	public void Init(GameObject targetgo, Ship inship){
		target = targetgo;
		spawner = inship;
		initted = true;
		targetRB = targetgo.GetComponent<Rigidbody>();
		
		globalObjects = spawner.globalObjects;
	}
	
	void Update () {
		if(target != null){
			RotateTowards(target.transform.position + targetRB.velocity);
		}
		// Both timers run whether or not the target still exists.
		collideDelay -= Time.deltaTime;
		
		deathTimer -= Time.deltaTime;
		if(deathTimer <= 0){
			Instantiate(globalObjects.ExplosionMedium, gameObject.transform.position, gameObject.transform.rotation);
			Destroy(gameObject);
		}
		
		if(spawner == null){
			Instantiate(globalObjects.ExplosionMedium, gameObject.transform.position, gameObject.transform.rotation);
			Destroy(gameObject);
		}
	}
	
	void FixedUpdate () {
		
		RB.AddRelativeForce(Vector3.forward * missileAccel);
		CheckLimits();		
	}
	
	public virtual void CheckLimits(){
		if(RB != null){
			Vector3 velocity = RB.velocity;
			
			// The x and z components are clamped separately, so a diagonal run can exceed
			// missileSpeed: (30, 0, -25) becomes (20, 0, -20), about 28 in magnitude with the
			// default of 20.
			if(velocity.x > missileSpeed)velocity.x = missileSpeed;
			if(velocity.x < -missileSpeed)velocity.x = -missileSpeed;
			if(velocity.z > missileSpeed)velocity.z = missileSpeed;
			if(velocity.z < -missileSpeed)velocity.z = -missileSpeed;
			RB.velocity = velocity;
			// With spin zeroed, the heading is changed only by RotateTowards.
			RB.angularVelocity = Vector3.zero;
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
		if(!destroyed && RB != null && initted == true && spawner != null && collision.gameObject.GetComponent<Rigidbody>() != null){
			
			if(collision.gameObject.tag == "Projectile" && collision.gameObject.GetComponent<Projectile>().owner.faction == 0){
				Instantiate(globalObjects.ExplosionMedium, gameObject.transform.position, gameObject.transform.rotation);
				Destroy(gameObject);
			}
		
			if(collision.gameObject.tag == "Ship" || collision.gameObject.tag == "Player"){
				// For its first second the missile can pass out of the ship that launched it
				// without hitting it.
				if (collision.gameObject == spawner.gameObject && collideDelay > 0) return;
				
				Instantiate(globalObjects.ExplosionMedium, gameObject.transform.position, gameObject.transform.rotation);
				Destroy(gameObject);
				
				// Destroy takes effect at the end of the frame, so this hit still lands; against
				// faction 1 the player's ship is passed as the source instead of the spawner.
				if(collision.gameObject.GetComponent<Ship>().faction == 1)collision.gameObject.GetComponent<Ship>().TakeHit(damage, damage, gameObject.transform.position, spawner.globalObjects.playerControls.playerScript.ship);
				else {
					
					collision.gameObject.GetComponent<Ship>().TakeHit(damage, damage, gameObject.transform.position, spawner);
				}
			}
		}
	}
	
	public virtual Quaternion RotateTowards(Vector3 rotTarget) {
		Quaternion tempQ = Quaternion.LookRotation(rotTarget - transform.position);
		// Dropping the x and z parts keeps the turn about the vertical axis, at most rotationSpeed
		// degrees per second.
		tempQ.z = 0;
		tempQ.x = 0;
		transform.rotation = Quaternion.RotateTowards(transform.rotation, tempQ, Time.deltaTime * rotationSpeed);
		return tempQ;
	}
	
}
