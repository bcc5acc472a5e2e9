/*
 * Fills the HUD health and shield bars from the player's ship, caching the ship on the first frame
 * it exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bars : SpaceObject
{
	private Ship playerShip;
	public Image barHealth;
	public Image barShield;

	void Update ()
	{
		if(playerShip == null){
			if(globalObjects.playerControls.playerScript.ship != null){
				playerShip = globalObjects.playerControls.playerScript.ship;
			}
		}else{
			// This computes current/max. With a max of 200 and health of 100: 100/200*100*0.01 =
			// 0.5, and the halving below fills 0.25 of the image.
			float healthBarsize = 100.0f/playerShip.GetHullHealth();
			healthBarsize = healthBarsize*playerShip.health*0.01f;
			float shieldBarSize = 100.0f/playerShip.GetShieldHealth();
			shieldBarSize = shieldBarSize*playerShip.shield.shieldHealth*0.01f;
			
			barHealth.fillAmount = healthBarsize/2.0f;
			barShield.fillAmount = shieldBarSize/2.0f;
		}
	}
}
