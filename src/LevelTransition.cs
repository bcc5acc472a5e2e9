using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives full-screen fades and scene loads; a level load waits for pendTime to run out after the
/// fade to black begins.
/// </summary>
public class LevelTransition : MonoBehaviour {

	public Image background;
	public GameObject loadingScreen;
	public bool on = false;
	public bool off = false;

	public float autoLoadDelay = 3f;
	public string autoLoadLevel = string.Empty;
	public bool noIntroFade = false;
	public bool enableOnceOnly = false;
	public bool beenEnabled = false;

	public bool fadeOnly = false;

	private string pendingLevel = string.Empty;
	private float pendTime = 1f;

	private bool alreadyLoading = false;

	private void OnEnable()
	{
		// Re-enabling after the first enable, or in fade-only mode, clears the overlay at once
		// instead of fading it in.
		if((enableOnceOnly && beenEnabled) || fadeOnly)
			background.CrossFadeAlpha(0f, 0f, false);
	}

	// Use this for initialization
	private void Start ()
	{
		if(enableOnceOnly)
		{
			background.enabled = true;
			beenEnabled = true;
		}
		// Start fades from black to clear unless noIntroFade, which clears it instantly.
		if(!noIntroFade)
			FadeToBlack(false, string.Empty, 1f);
		else
			background.CrossFadeAlpha(0f, 0f, false);
	}

	// Update is called once per frame
	private void Update ()
	{
		// An empty autoLoadLevel means no auto load; it is cleared once fired so it triggers only
		// once.
		if(autoLoadLevel != string.Empty)
		{
			autoLoadDelay -= Time.deltaTime;
			if(autoLoadDelay <= 0f)
			{
				pendingLevel = autoLoadLevel;
				FadeToBlack(true, pendingLevel, 1f);
				autoLoadLevel = string.Empty;
			}
		}

		if(on)
		{
			FadeToBlack(true, string.Empty, 1f);
			on = false;
		}

		if(off)
		{
			FadeToBlack(false, string.Empty, 1f);
			off = false;
		}

		// LoadLevel is called every frame after pendTime reaches zero, since pendingLevel is never
		// cleared here.
		if(pendingLevel != string.Empty)
		{	
			pendTime -= Time.deltaTime;
			if(pendTime <= 0f)
			{
				LoadLevel(pendingLevel);
			}
		}
	}

	/// <summary>
	/// Only a fade to black with a level name queues a load; a second load request is ignored while
	/// alreadyLoading is set. A fade to black with no name only darkens the screen.
	/// </summary>
	public void FadeToBlack(bool toBlack, string levelString, float time)
	{
		// pendTime is reset even when the request is ignored, so any call restarts the countdown
		// to a queued load.
		pendTime = time;
		if(toBlack)
		{
			//this fade is to black, so lets load the level
			if(levelString != string.Empty)
			{	
				if(!alreadyLoading)
				{
					alreadyLoading = true;
					pendingLevel = levelString;
					background.CrossFadeAlpha(1f, time, false);
				}
			}
			else background.CrossFadeAlpha(1f, time, false);
		}
		else //this fade is in reverse
		{	
			// The fade back to clear always takes 1 second, whatever time is passed.
			background.CrossFadeAlpha(0f, 1f, false);
		}

	}

	public void LaunchDev()
	{
		FadeToBlack(true, "DevArea", 0.1f);
	}

	public void LoadLevel(string level)
	{	
		// Resets time scale so a scene loaded from a paused state does not start frozen.
		Time.timeScale = 1f;
		
		//load some loading stuff
		if(loadingScreen != null)
			loadingScreen.SetActive(true);
		
		switch(level)
		{
		case "Quit":
			Application.Quit();
			break;
		case "MainMenu":
			Application.LoadLevel("000_MainMenu");
			break;
		case "Fitting":
			Application.LoadLevel("000_Fitting");
			break;
		case "DevArea":
			Application.LoadLevel("000_DevArea");
			break;
		case "Wave01":
			Application.LoadLevel("001_Wave01");
			break;
		case "Wave02":
			Application.LoadLevel("002_Wave02");
			break;
		case "Wave03":
			Application.LoadLevel("003_Wave03");
			break;
		case "Wave04":
			Application.LoadLevel("004_Wave04");
			break;
		case "Wave05":
			Application.LoadLevel("005_Wave05");
			break;
		case "Wave06":
			// Reaching the wave after the last one marks the game as finished, then returns to
			// fitting.
			PlayerPrefs.SetString("Killer","Finished");
			Application.LoadLevel("000_Fitting");
			break;
		case "Restart":
			Application.LoadLevel(Application.loadedLevelName);
			break;
		// Unknown names fall back to the fitting scene.
		default:
			Application.LoadLevel("000_Fitting");
			break;
		}
	}	
}
