using UnityEngine;

public class MainMenuNewProfileOpen : MonoBehaviour {

	public MainMenuCamera menuCam;
	
	void OnPress(bool pressed) {
		if(pressed) {
			// Sets the flag, which turns the camera target to the ship.
			menuCam.newProfileOpen = true;
		}
	}
}
