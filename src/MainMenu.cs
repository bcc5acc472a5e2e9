/*
 * Drives the main menu canvases and, after a play session, shows a results screen. It adds that
 * session's saved kills and experience to the per-slot, per-ship records in PlayerPrefs. Start
 * creates a default profile when the current slot has no stored name, then reads the temporary
 * session keys. Any positive total calls FinishScreen, which applies those keys and resets them.
 * The button handlers swap which canvas is active and set the Fitting component's inMain flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	
	public int currentSlot = 1;
	public string[] gameNames = new string[10];
	public GameObject canvasFitting;
	public GameObject canvasMain;
	public GameObject canvasOptions;
	public GameObject canvasFinish;
	public WorldUIAnchor workd;
	public Fitting fit;
	public Text menuTitleText;
	
	private int tempExp;
	private int tempKill;
	private int tempPlayed;
	private string tempKiller;
	private int tempLastWave;
	public Text textExp;
	public Text textKills;
	public Text textDesc;
	public LevelTransition Ltmenu;

	// Use this for initialization
	
	void Start () {
		Application.targetFrameRate = 60;
		if(PlayerPrefs.GetString(currentSlot + "ProfileName") == "") {
			SaveNewProfile("Gerald");
		}
		
		tempExp		= PlayerPrefs.GetInt("TempExp");
		tempKill	= PlayerPrefs.GetInt("TempKills");
		tempPlayed	= PlayerPrefs.GetInt("FinishScreen");
		tempKiller 	= PlayerPrefs.GetString("Killer", "none");
		tempLastWave= PlayerPrefs.GetInt("LastWave");
		
		// Example: TempExp 0, TempKills 3 and FinishScreen 0 add up to 3, so the results screen
		// opens.
		if(tempExp + tempKill + tempPlayed > 0) {
			FinishScreen();
		}
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	
	public void StartPressed(){
		canvasMain.SetActive(false);
		canvasFitting.SetActive(true);
		fit.enabled = true;
		fit.inMain = false;
		workd.Reset();
	}
	
	public void FinishScreen() {
		// Keys start with the saved slot. For example slot 2 reads "2CurrentShip" and, for ship 1,
		// kills go to "21Kills".
		int slot = PlayerPrefs.GetInt("CurrentSlot",1);
		int shipnum = PlayerPrefs.GetInt(slot + "CurrentShip",1);
		Camera.main.transform.position = fit.cameraPos1.position;
		Camera.main.transform.rotation = fit.cameraPos1.rotation;
		
		canvasMain.SetActive(false);
		canvasFitting.SetActive(false);
		canvasFinish.SetActive(true);
		fit.enabled = true;
		fit.inMain = false;
		workd.Reset();
		Ltmenu.beenEnabled = true;
		
		textExp.text = "New Exp " + tempExp;
		textKills.text = "New Kills " + tempKill;
		// "themselves", "none" (the default when the key is missing) and "Finished" get fixed
		// texts. Any other value is shown as the name of what destroyed the player.
		if(tempKiller == "themselves") {
			textDesc.text = "Self-destructed in wave " + tempLastWave;
		}else if(tempKiller == "none") {
			textDesc.text = "Exited";
		}else if(tempKiller == "Finished") {
			textDesc.text = "Demo Completed!";
		}else {
			textDesc.text = "Destroyed by a " + tempKiller + " in wave " + tempLastWave;
		}
		
		int currKills = PlayerPrefs.GetInt(slot + "" + shipnum + "Kills");
		PlayerPrefs.SetInt(slot + "" + shipnum + "Kills", currKills + tempKill);
		// Zeroing these keys stops Start from showing the results again on the next menu load.
		PlayerPrefs.SetInt("TempExp",0);
		PlayerPrefs.SetInt("TempKills",0);
		PlayerPrefs.SetInt("FinishScreen",0);
		
		int currLevel = PlayerPrefs.GetInt(slot + "" + shipnum + "Level");
		// Raises the level while the total stays at or above the threshold. For example, if
		// ExperienceNeeded gave 100 for level 0, 250 for level 1 and more than 300 for level 2, a
		// total of 300 would end at level 2.
		int currExp = PlayerPrefs.GetInt(slot + "" + shipnum + "Experience") + tempExp;
		while(currExp >= fit.leveling.ExperienceNeeded(currLevel)) currLevel++;
		PlayerPrefs.SetInt(slot + "" + shipnum + "Level", currLevel);
		PlayerPrefs.SetInt(slot + "" + shipnum + "Experience", currExp);
	}
	
	public void FinishFinishScreen() {
		canvasFinish.SetActive(false);
		StartPressed();
		// Set after StartPressed, so the Reset call on workd inside it runs first.
		workd.closeEnough = true;
	}
	
	public void OptionsPressed(){
		canvasMain.SetActive(false);
		canvasOptions.SetActive(true);
	}
	public void BackPressed(){
		canvasMain.SetActive(true);
		canvasOptions.SetActive(false);
		canvasFitting.SetActive(false);
		fit.inMain = true;
	}
	public void ClearData() {
		// Clears every PlayerPrefs key, including the temporary session keys, then writes a
		// default profile again.
		PlayerPrefs.DeleteAll();
		SaveNewProfile("Gerald");
	}
	public void SaveNewProfile(string pname) {
		PlayerPrefs.SetString(currentSlot + "ProfileName", pname);				//profile name
		PlayerPrefs.SetInt(currentSlot + "CurrentShip", 1);						//current ship is 1
		PlayerPrefs.SetInt("CurrentSlot",1);									//current slot is 1
		currentSlot = 1;
		// Covers ships 1 to 3, with keys such as "12Kills" for slot 1, ship 2.
		for(int i=1; i<4; i++) {
			PlayerPrefs.SetInt(currentSlot + "" + i + "Level",0);
			PlayerPrefs.SetInt(currentSlot + "" + i + "Experience",0);
			PlayerPrefs.SetInt(currentSlot + "" + i + "Kills",0);
			PlayerPrefs.SetInt(currentSlot + "" + i + "HighestWave",0);
			
			PlayerPrefs.SetInt(currentSlot + "" + i + "TempExp",0);
			PlayerPrefs.SetInt(currentSlot + "" + i + "TempKills",0);
			
			PlayerPrefs.SetInt(currentSlot + "" + i + "EquippedWeapon",0);
			PlayerPrefs.SetInt(currentSlot + "" + i + "EquippedShield",0);
			PlayerPrefs.SetInt(currentSlot + "" + i + "EquippedModule1",1);
			PlayerPrefs.SetInt(currentSlot + "" + i + "EquippedModule2",4);
		}
	}
	
}
