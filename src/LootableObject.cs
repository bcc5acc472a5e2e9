/*
 * A pickup carrying a list of items. After a countdown it turns ready, recolours its flares and
 * then vanishes on contact with a ship or the player. Each frame it also clamps and damps its
 * horizontal velocity.
 */
using UnityEngine;
using System.Collections.Generic;

public class LootableObject : SpaceObject {

	public bool ready = false;
	public Color readyColor;
	public Color notReadyColor;
	public float maxVelocity = 8;
	public List<Item> itemList = new List<Item>();
	public float currentPickupTime = 1.0f;
	public List<LensFlare> flares = new List<LensFlare>();

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (ready) 
		{
			if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Ship") 
			{
				Destroy (gameObject);
			}
		}	
	}

	public void SetNotReady (float time)
	{
		ready = false;
		currentPickupTime = time;
	}

	public void AddItem (Item item, int quant)
	{
		foreach (Item existing in itemList)
		{
			// Items merge by name only, so a second AddItem with the same name just raises the
			// existing entry's quantity.
			if (existing.itemName == item.itemName)
			{
				existing.quantity += quant;
				return;
			}
		}
		// A new entry is a copy with quant as its quantity; the caller's Item is left unchanged.
		Item newItem = new Item(item.itemID, item.itemName, item.linkedObject, item.linkedID, quant, 
			item.size, item.price, item.level, item.itemType, item.customType, item.description);
		itemList.Add(newItem);
	}

	void Update () {
		if (!ready) 
		{
			if (currentPickupTime > 0) {
				currentPickupTime -= Time.deltaTime;
			} else {
			
				foreach (LensFlare flare in flares) 
				{
					flare.color = readyColor;
				}
				ready = true;
			}
		}
		CheckLimits ();
	}

	public virtual void CheckLimits ()
	{
		Vector3 velocityVar = GetComponent<Rigidbody> ().velocity;

		// Each axis is clamped separately to ±maxVelocity, then shrunk by 0.2% per frame; for
		// example, x = 10 with maxVelocity 8 becomes 8 and then 7.984.
		if (velocityVar.x > maxVelocity) {
			velocityVar.x = maxVelocity;
		}
		if (velocityVar.x < -maxVelocity) {
			velocityVar.x = -maxVelocity;
		}
		if (velocityVar.z > maxVelocity) {
			velocityVar.z = maxVelocity;
		}
		if (velocityVar.z < -maxVelocity) {
			velocityVar.z = -maxVelocity;
		}

		velocityVar.x = velocityVar.x * 0.998f;
		velocityVar.z = velocityVar.z * 0.998f;

		GetComponent<Rigidbody> ().velocity = velocityVar;
	}
}
