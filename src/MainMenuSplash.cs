using UnityEngine;

//splash screen with logo and loading
public class MainMenuSplash : MonoBehaviour {
	
	bool played;
	public GameObject loadingPanel;
	public GameObject logoPanel;
	
	/// <summary>
	/// Ignores the first tween end and loads the menu on the second.
	/// </summary>
	void TweenFinished() {
		if(!played) {
			played = true;
		}else {
			loadMenu();
		}
	}
	
	/// <summary>
	/// The menu loads when the press is released, so tapping skips the splash.
	/// </summary>
	void OnPress(bool pressed) {
		if(!pressed) {
			loadMenu();
		}
	}
	
	/// <summary>
	/// The loading panel is shown before the synchronous scene load starts.
	/// </summary>
	void loadMenu(){
		loadingPanel.SetActive(true);
		logoPanel.SetActive(false);
		
		Application.LoadLevel("000_MainMenu");
	}
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
