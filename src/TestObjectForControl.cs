/*
 * Moves the object across the XZ plane from joystick input each frame, and turns it to face along
 * the input once its magnitude passes 0.1.
 */
using UnityEngine;

public class TestObjectForControl : MonoBehaviour {
	public Joystick Joystick;
	public float speed = 5;
	
	void Start ()
	{
		
	}

	void Update ()
	{
		Vector3 moveVec = new Vector3(Joystick.horizontal, 0f, Joystick.vertical);

		transform.position += moveVec * speed * Time.deltaTime;

		if (moveVec.magnitude > 0.1f) 
		{
			transform.forward = moveVec.normalized;
		}

	}
}
