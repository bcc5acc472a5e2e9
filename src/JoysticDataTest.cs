using UnityEngine;

public class JoysticDataTest : MonoBehaviour {
	public Joystick joystick;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI () {
		// Shows the stick offset each GUI pass; full deflection reads as length one.
		GUILayout.Label(joystick.joystickData.ToString());
	}
}
