/*
 * Debris that shows a small grey minimap marker, counts down a lifetime each frame, and explodes
 * when its health or its lifetime runs out.
 */
using UnityEngine;

public class DebrisHull : SpaceObject {

	public float destroyTime = 20f;

	// Use this for initialization
	public override void Start () {
		base.Start();
		shouldShowMinimap = true;
		minimapSize = 2.0f;
		minimapColour = Color.gray;
		CreateMinimapObject();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		destroyTime -= Time.deltaTime;
		if(destroyTime <= 0)
		{
			// Dealing the full remaining health drops it to zero, so expiry takes the same
			// explosion path as a fatal hit.
			TakeHit(health);
		}
	}

	public void TakeHit(float damage)
	{
		health -= damage;
		if(health <= 0)
		{
			Instantiate(globalObjects.ExplosionSmall,GetComponent<Rigidbody>().transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
