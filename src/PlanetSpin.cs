using UnityEngine;

public class PlanetSpin : MonoBehaviour {

	public float spinRate = 1f;
	
	// Update is called once per frame
	void Update ()
	{
		// spinRate is in degrees per second about the world Y axis, independent of frame rate.
		transform.Rotate(new Vector3(0f, spinRate, 0f) * Time.deltaTime, Space.World);
	}
}
