/*
 * A fired shot. Init sets its owner, damage and lifetime, pushes it forward and schedules its
 * destruction. On any collision it damages objects tagged Ship or Player through their Ship
 * component, then stops, plays an optional particle effect and removes itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	private float hullDamage = 10f;
	private float shieldDmg = 10f;
	

	private float lifetime = 1f;

	private Rigidbody rb;
	private ParticleSystem PS;

	public Ship owner;

	private bool setRot = false; //set rotation after first collidewith

	public virtual void Init(Quaternion startRot, float startVelocity, float startHullDamage, float startShieldDamage, float startLifetime, Ship shipowner)
	{
		owner = shipowner;
		rb = GetComponent<Rigidbody>();
		// The force is applied along the local z axis, so the object's current rotation sets the
		// direction of travel.
		rb.AddRelativeForce(new Vector3(0, 0, startVelocity));
		hullDamage = startHullDamage;
		shieldDmg = startShieldDamage;
		lifetime = startLifetime;

		// The timed Destroy removes the shot even if it never hits anything.
		Destroy(gameObject, lifetime);
	}

	public void FixedUpdate ()
	{
		if(setRot)
		{
			transform.LookAt(transform.position + rb.velocity);
			setRot = false;
		}
	}


	public virtual void OnCollisionEnter (Collision collision)
	{
		if(collision.gameObject.tag == "Ship")
		{
			// Both tags lead to the same TakeHit call, which passes the impact position and the
			// owner.
			collision.gameObject.GetComponent<Ship>().TakeHit(hullDamage, shieldDmg, transform.position, owner);
		}
		
		if(collision.gameObject.tag == "Player")
		{
			collision.gameObject.GetComponent<Ship>().TakeHit(hullDamage, shieldDmg, transform.position, owner);
		}

		PS = GetComponent<ParticleSystem>();
		if(PS != null)
		{
			PS.Play();
		}
		rb.velocity = Vector3.zero;
		GetComponent<TrailRenderer>().enabled = false;
		// A short 0.2 second delay keeps the object alive after impact, with its velocity zeroed
		// and its trail hidden.
		Destroy (gameObject, 0.2f);
	}
}
