/*
 * Each frame, eases the camera toward its target's pose, then picks the next target: ship1 when
 * newProfileOpen is set, otherwise startPos.
 */
using UnityEngine;

public class MainMenuCamera : MonoBehaviour {

	public GameObject camTarget;
	public float camSpeed = 2;
	public bool newProfileOpen;
	public GameObject startPos;
	public GameObject ship1;
	public GameObject ship2;
	public GameObject ship3;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// With camSpeed 2 at 60 fps, each frame closes about 3% of the remaining gap.
		transform.position = Vector3.Slerp(transform.position, camTarget.transform.position, Time.deltaTime * camSpeed);
		transform.rotation = Quaternion.Slerp(transform.rotation, camTarget.transform.rotation, Time.deltaTime * camSpeed);
		if(newProfileOpen) {
			camTarget = ship1;
		}else {
			camTarget = startPos;
		}
	}
}
