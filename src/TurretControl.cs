using UnityEngine;

public class TurretControl : MonoBehaviour {

	public Joystick joystick;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 moveVec = new Vector3( joystick.horizontal, 0f, joystick.vertical);
		// Under 0.1 deflection the turret eases back to its parent's facing, a tenth per frame.
		if (moveVec.magnitude > 0.1f) 
			transform.rotation = Quaternion.LookRotation(moveVec);
		else
			transform.rotation = Quaternion.Lerp(transform.rotation, transform.parent.rotation , 0.1f);
	}
}
