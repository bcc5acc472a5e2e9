/*
 * Passes a press (not a release) of this HUD button to the player controls' pause handler.
 */
using UnityEngine;

public class HUDButtonPause : SpaceObject
{
	void OnPress (bool pressed)
	{
		if(pressed){
			globalObjects.playerControls.PausedPressed();
		}
	}
}
