/*
 * Spins an object around the world axes at random rates chosen once at start.
 */
using UnityEngine;

public class RandSpin : MonoBehaviour {

	public Vector3 spinDir;

	public float spinMin = -10f;
	public float spinMax = 10f;
	void Start ()
	{
		// Each component falls between spinMin and spinMax, in degrees per second.
		spinDir = new Vector3(Random.Range(spinMin, spinMax), Random.Range(spinMin, spinMax), Random.Range(spinMin, spinMax));
	}
	void Update ()
	{
		transform.Rotate(spinDir * Time.deltaTime, Space.World);
	}
}
