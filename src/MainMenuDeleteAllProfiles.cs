/*
 * On press, erases all PlayerPrefs data and refreshes the three profile buttons.
 */
using UnityEngine;

public class MainMenuDeleteAllProfiles : MonoBehaviour {
	
	public MainMenuProfileButton button1;
	public MainMenuProfileButton button2;
	public MainMenuProfileButton button3;
	
	void OnPress(bool pressed) {
		if(pressed) {
			PlayerPrefs.DeleteAll();
			button1.Refresh();
			button2.Refresh();
			button3.Refresh();
		}
	}
}
