/*
 * Drives an options menu for graphics quality, the FPS counter and the control scheme, and stores
 * each setting in PlayerPrefs. Start reads the saved values or falls back to defaults, then calls
 * the three label setters. The quality and FPS setters also apply and save their value. The Change
 * and Toggle methods cycle a value and then call its setter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour {

	public int qualityLevel;
	public int toggledFPS;
    public int controlType;
	public Text textQual;
	public Text textFPS;
    public Text textControls;
	public CConsole console;
	// Use this for initialization
	void Start ()
	{
        //set control type
        if (PlayerPrefs.HasKey("Controls"))
        {
            controlType = PlayerPrefs.GetInt("Controls");
        }
        else
        {
            // On first run the key is saved as 0, while controlType keeps its serialized value.
            PlayerPrefs.SetInt("Controls", 0);
        }

        //set graphics
		if(!PlayerPrefs.HasKey("Quality"))
		{
			// First run defaults to High; SetQualText below then saves it.
			qualityLevel = 2;
		}
		else
		{
			qualityLevel = PlayerPrefs.GetInt("Quality");
		}
		if(!PlayerPrefs.HasKey("FPS"))
		{
			toggledFPS = 0;
		}
		else
		{
			toggledFPS = PlayerPrefs.GetInt("FPS");
		}
		SetFPSText();
		SetQualText();
        SetControlText();
	}

	/// <summary>
	/// sets the FPS text, and saves to playerprefs.
	/// </summary>
	void SetFPSText()
	{
		// The value is saved before it is checked, so a value outside 0 and 1 is stored but
		// changes neither the label nor the console flag.
		PlayerPrefs.SetInt("FPS",toggledFPS);
		if (toggledFPS == 0)
		{
			console.fpsToggled = false;
			textFPS.text = "FPS Counter: Off";
		}
		if (toggledFPS == 1)
		{
			console.fpsToggled = true;
			textFPS.text = "FPS Counter: On";
		}
	}

	void SetQualText()
	{
		QualitySettings.SetQualityLevel (qualityLevel);
		PlayerPrefs.SetInt ("Quality", qualityLevel);
		
		// Only levels 0 to 2 get a label, and ChangeQuality keeps the value within that range.
		if(qualityLevel == 0)
		{
			textQual.text = "Graphics: Low";
		}
		if (qualityLevel == 1)
		{
			textQual.text = "Graphics: Medium";
		}
		if (qualityLevel == 2)
		{
			textQual.text = "Graphics: High";
		}
	}

    public void SetControlText()
    {
        if (controlType == 0)
        {
            textControls.text = "Controls: On-Screen";
        }
        else
        {
            textControls.text = "Controls: External Pad";
        }
    }

    public void ChangeControls()
    {
        if (controlType == 0)
        {
            PlayerPrefs.SetInt("Controls", 1);
            controlType = 1;
        }
        else
        {
            PlayerPrefs.SetInt("Controls", 0);
            controlType = 0;
        }

        SetControlText();
    }

	/// <summary>
	/// Changes the quality.
	/// </summary>
	public void ChangeQuality()
	{
		// Cycles through 0, 1 and 2, then wraps back to 0.
		qualityLevel++;
		if(qualityLevel > 2)
		{
			qualityLevel = 0;
		}
		SetQualText();
	}
	/// <summary>
	/// Toggles the FPS.
	/// </summary>
	public void ToggleFPS()
	{
		toggledFPS++;
		if (toggledFPS > 1)
		{
			toggledFPS = 0;
		}
		SetFPSText();
	}

	/// <summary>
	/// deletes all saved data, then saves the current fps and quality settings again.
	/// </summary>
	public void ClearData()
	{
		// DeleteAll also clears the Controls key and the profile keys. Only FPS and quality are
		// written back, from the current fields.
		PlayerPrefs.DeleteAll ();
        SetFPSText();
        SetQualText();
	}
}
