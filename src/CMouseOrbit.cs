/*
 * Orbits a camera around a target transform with the mouse, and the scroll wheel changes the
 * distance. Start seeds yaw and pitch from the current rotation. Each Update adds mouse movement,
 * clamps pitch to the limits and places the camera distance units behind the target along that
 * rotation.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class CMouseOrbit : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;

	float xSpeed = 250.0f;
	float ySpeed = 120.0f;
		
	public float yMinLimit = -20;
	public float yMaxLimit = 80;

	float x = 0.0f;
	float y = 0.0f;

	void Start () {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;

		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}

	void Update () {
		if(target) {
			x += Input.GetAxis("Mouse X") * xSpeed * Time.deltaTime;
			y -= Input.GetAxis("Mouse Y") * ySpeed * Time.deltaTime;
			
			// Each scroll step changes distance by 20 units, and distance has no bounds.
			float myScroll = Input.GetAxis("Mouse ScrollWheel") * 20;
			distance += myScroll;

			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			transform.rotation = rotation;

			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			transform.position = position;
		}
	}

	static float ClampAngle (float angle, float min, float max) {
		// Wraps only once by 360 before clamping, e.g. -370 becomes -10, which stays within the
		// default -20 to 80.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
