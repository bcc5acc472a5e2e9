/*
 * Drifts the object by Slerp toward a random point offset 0.1 to 1 unit along each axis from its
 * start, picking a new point every 1 to 3 seconds.
 */
using UnityEngine;

public class IdleCameraMove : MonoBehaviour {

	public float speed;
	public Vector3 randPos;
	public float timeDelay;
	
	private Vector3 startPos;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
		RandomiseTime();
		RandPos();
	}

	void RandomiseTime () {
		// The integer overload excludes the maximum, so the result is 1, 2 or 3.
		timeDelay = Random.Range(1, 4);
	}
	
	void RandPos () {
		randPos = startPos + new Vector3(Random.Range(0.1f, 1f), Random.Range(0.1f, 1f),  Random.Range(0.1f, 1f));
	}
	
	// Update is called once per frame
	void Update () {
		if (timeDelay <= 0f) {
			RandPos();
			RandomiseTime();
		} else {
			timeDelay -= Time.deltaTime;
		}
		transform.position = Vector3.Slerp(transform.position, randPos, Time.deltaTime * speed);
	}
}
