/*
 * Serializable movement limits for one engine: an ID and name plus top speed, acceleration and
 * rotation speed, all filled by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class Engine 
{
	public int engineID;
	public string engineName;

	public float maxVelocity = 25.0f;
	public float maxAcceleration = 55.0f;
	public float rotationSpeed = 200.0f;

	//Constructor
	public Engine (int nengineid, string newName, float newMaxVel , float newMaxAccel , float newRotSpeed)
	{
	engineID = nengineid;
	engineName = newName;
	maxVelocity = newMaxVel;
	maxAcceleration = newMaxAccel;
	rotationSpeed = newRotSpeed;
	}

}
