using UnityEngine;

public class MainMenuDeleteProfile : MonoBehaviour {

	public MainMenuProfileButton button;
	public int profile;
	
	void OnPress(bool pressed) {
		if(pressed) {
			dialogYes();
		}
	}
	
	public void dialogYes() {
		// Removes only the name key under "ProfileName". Other keys for that slot stay in place.
		PlayerPrefs.DeleteKey(profile.ToString () + "ProfileName");
		button.Refresh();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
