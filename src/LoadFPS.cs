/*
 * Applies the saved quality level and FPS-counter setting at startup, and saves quality 0 when no
 * quality setting exists.
 */
using UnityEngine;

public class LoadFPS : MonoBehaviour {

	public int toggledFPS;
	public CConsole console;
	public int qualityLevel;

	void Start ()
	{
		if(PlayerPrefs.HasKey("Quality"))
		{
			qualityLevel = PlayerPrefs.GetInt("Quality");
		}
		else
		{
			qualityLevel = 0;
			PlayerPrefs.SetInt("Quality",qualityLevel);
		}
		// A missing FPS key reads as 0 and turns the counter off; any value other than 0 or 1
		// leaves the console flag unchanged.
		toggledFPS = PlayerPrefs.GetInt("FPS");
		if (toggledFPS == 0)
		{
			console.fpsToggled = false;
		}
		if (toggledFPS == 1)
		{
			console.fpsToggled = true;
		}

		QualitySettings.SetQualityLevel(qualityLevel);
	}
}
