using UnityEngine;

public class MainMenuNewProfileOpen : MonoBehaviour {

	public MainMenuCamera menuCam;
	
	void OnPress(bool pressed) {
		if(pressed) {
			// Sets the flag to false, which sends the camera target back to startPos.
			menuCam.newProfileOpen = false;
		}
	}
}
