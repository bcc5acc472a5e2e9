using UnityEngine;

/// <summary>
/// Holds the thrust and fire button objects and the last chosen control option for a scheme.
/// </summary>
public class ControlSchemes : SpaceObject
{
	public GameObject thrustButton;
	public GameObject fireButton;
	public string lastOption = "AutoFire";

	// Update is called once per frame
	void Update () 
	{
	
	}
}
