/*
 * Checks the splash, main menu, options, profile slots, finish screen and hangar by driving the
 * game through host commands and reading back the visible text, the PlayerPrefs and component
 * fields. Each test starts a fresh engine and sends named messages to scene objects. It runs fixed
 * frame counts so tweens, camera moves and scene loads have time to finish before the asserts.
 * Saved keys are built from the profile slot digit and then the ship digit, so slot 1 flying ship
 * 2 stores its progress under "12Experience", "12Level" and the like.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The splash, the main menu and the hangar (jobs 1-8, 20, 21).
public class MenuTests : GameTest
{
	/// <summary>
	/// The hangar's Fitting component sits on the main camera. It is looked up on each use because
	/// every load replaces the scene objects.
	/// </summary>
	static Fitting Fit => Find("MainCamera").GetComponent<Fitting>();
	/// <summary>
	/// Returns -1 for a missing key, so an absent key can never pass for an expected 0.
	/// </summary>
	static int Pref(string key) => PlayerPrefs.GetInt(key, -1);
	/// <summary>
	/// The hangar's item buttons, in the order the engine returns them. Tests index this array as
	/// row positions.
	/// </summary>
	static FittingTreeButton[] Row() => Object.FindObjectsOfType(typeof(FittingTreeButton)).Cast<FittingTreeButton>().ToArray();

	/// <summary>
	/// Goes from the menu to the hangar, waits out the camera flights, then opens the given row of
	/// the fitting tree.
	/// </summary>
	static void OpenTree(string row)
	{
		Start("000_MainMenu");
		Do("send MainMenu StartPressed", "run 150", "send MainCamera GoToFitting", "run 60", "send FittingTree " + row, "run 30");
	}

	[Theory]
	[InlineData("OnPress false", "000_MainMenu")]
	[InlineData("OnPress true", "000_Splash")]
	[InlineData("TweenFinished", "000_Splash")]
	[InlineData("TweenFinished;TweenFinished", "000_MainMenu")]
	public void SplashLoadsMenuOnTapOrSecondTween(string presses, string scene)
	{
		// The splash scene is the engine's start scene, so Start skips the load command for it.
		Start("000_Splash");
		GameObject loading = Find("Splash").GetComponent<MainMenuSplash>().loadingPanel;
		// A release ("OnPress false") or a second finished tween triggers the load. A press or a
		// single tween does not.
		foreach (string p in presses.Split(';')) Do("send Splash " + p);
		// Checked before any frame runs: the loading panel appears at once and the scene switch
		// comes one frame later.
		Assert.Equal(scene == "000_MainMenu", loading.activeSelf);
		Run(1);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void MenuWritesDefaultProfileAndSwitchesCanvases()
	{
		Start("000_MainMenu");
		Assert.True(Shows("ProfileLabel1: Gerald") && Shows("ProfileLabel2: Empty"));
		// These are the defaults for slot 1 and ship 1, plus the starting loadout keys for ship 3
		// under slot 1's prefix.
		Assert.Equal(new[] { 1, 1, 0, 0, 1, 4 }, new[] { "CurrentSlot", "1CurrentShip", "13Level", "13EquippedWeapon", "13EquippedModule1", "13EquippedModule2" }.Select(Pref));
		Do("send MainMenu OptionsPressed");
		Assert.True(Shows("QualityText") && !Shows("Title"));
		Do("send MainMenu BackPressed");
		Assert.True(Shows("Title") && !Shows("QualityText"));
		// StartPressed swaps the title canvas for the hangar readout of the current ship, Shade.
		Do("send MainMenu StartPressed", "run 1");
		Assert.True(Shows("ShipName: Shade") && !Shows("Title"));
		PlayerPrefs.SetInt("12Level", 5);
		PlayerPrefs.SetString("2ProfileName", "Bob");
		// ClearData wipes the planted keys and then writes the defaults again. "12Level" reads 0
		// rather than 5, slot 1 and "Gerald" come back, and slot 2's name stays gone.
		Do("send MainMenu ClearData");
		Assert.Equal(new[] { 0, 1 }, new[] { "12Level", "CurrentSlot" }.Select(Pref));
		Assert.Equal("Gerald", PlayerPrefs.GetString("1ProfileName"));
		Assert.False(PlayerPrefs.HasKey("2ProfileName"));
	}

	/// <summary>
	/// Writes the prefs a finished run leaves behind on a fresh engine. A null killer leaves the
	/// "Killer" key unset.
	/// </summary>
	static void FinishRun(string killer, int exp)
	{
		Host.Start();
		if (killer != null) PlayerPrefs.SetString("Killer", killer);
		PlayerPrefs.SetInt("LastWave", 3);
		PlayerPrefs.SetInt("TempExp", exp);
		PlayerPrefs.SetInt("TempKills", 2);
	}

	[Theory]
	[InlineData("themselves", "Self-destructed in wave 3")]
	[InlineData(null, "Exited")]
	[InlineData("Finished", "Demo Completed!")]
	[InlineData("Drone", "Destroyed by a Drone in wave 3")]
	public void FinishScreenNamesTheKiller(string killer, string line)
	{
		// A null killer reads as "Exited". "themselves" reads as self-destruction, and "Finished"
		// marks the demo as complete.
		FinishRun(killer, 0);
		Do("load 000_Fitting");
		Assert.True(Shows("FinishDesc: " + line) && Shows("FinishExp: New Exp 0") && Shows("FinishKills: New Kills 2"));
		// While the finish screen is up, the hangar readout and the menu title stay hidden.
		Assert.False(Shows("ShipName") || Shows("Title"));
	}

	[Theory]
	[InlineData(0, 136, 0)]
	[InlineData(0, 137, 1)]
	[InlineData(100, 200, 3)]
	public void FinishScreenCreditsTheRunToTheCurrentShip(int had, int exp, int level)
	{
		// The run earns exp points and 2 kills. Both are credited to slot 1's current ship, ship
		// 2, through the "12" keys.
		FinishRun("Drone", exp);
		PlayerPrefs.SetString("1ProfileName", "Ann");
		PlayerPrefs.SetInt("CurrentSlot", 1);
		PlayerPrefs.SetInt("1CurrentShip", 2);
		PlayerPrefs.SetInt("12Experience", had);
		PlayerPrefs.SetInt("12Kills", 4);
		Do("load 000_Fitting");
		// Totals are summed and the level is derived from them: 0+136 stays level 0, 0+137 reaches
		// level 1, and 100+200=300 gives level 3. Kills go from 4+2 to 6. The temp keys and the
		// finish flag are then zeroed so the run can't be counted twice.
		Assert.Equal(new[] { had + exp, level, 6, 0, 0, 0 }, new[] { "12Experience", "12Level", "12Kills", "TempExp", "TempKills", "FinishScreen" }.Select(Pref));
		Do("send MainMenu FinishFinishScreen");
		Assert.True(Shows("ShipLevel: " + level) && Shows("ShipName: FireFly") && !Shows("FinishDesc"));
		// Reloading the menu after the flag is cleared must not bring the finish screen back.
		Do("load 000_MainMenu");
		Assert.False(Shows("FinishDesc"));
	}

	[Fact]
	public void ProfileSlotsCreateSelectDeleteAndTurnTheCamera()
	{
		Start("000_MainMenu");
		// Names slot 2 directly without changing the current slot.
		Do("send NewProfile SaveName 2 Bob");
		Assert.True(Shows("ProfileLabel2: Bob"));
		// Clicking an empty slot starts profile creation and leaves the current slot at 1.
		Do("send ProfileButton3 OnClick");
		Assert.True(Logged("starting new profile in slot3") && Pref("CurrentSlot") == 1);
		Do("send ProfileButton2 OnClick");
		Assert.Equal(2, Pref("CurrentSlot"));
		// Deletes the selected slot, which is now slot 2. Slot 1 is untouched.
		Do("send DeleteProfile OnPress true");
		Assert.True(Shows("ProfileLabel2: Empty") && Shows("ProfileLabel1: Gerald"));
		Do("send DeleteAllProfiles OnPress true");
		// Deleting all profiles removes every PlayerPrefs key, not just the profile keys.
		Assert.True(Shows("ProfileLabel1: Empty") && !PlayerPrefs.All.Any());
		Transform cam = Find("MenuCamera").transform;
		Do("run 30");
		Assert.True(Find("MenuCameraStart").transform.position == cam.position);
		// Opening the new-profile panel moves the menu camera from its start mark to within 0.1 of
		// the ship mark in 200 frames.
		Do("send NewProfileOpen OnPress true", "run 200");
		Assert.True(Vector3.Distance(cam.position, Find("MenuCameraShip").transform.position) < 0.1f);
	}

	[Fact]
	public void OptionsSaveDefaultsAndLoadFpsAppliesThem()
	{
		Start("000_MainMenu");
		Do("send MainMenu OptionsPressed");
		// Opening the options canvas writes the defaults: quality 2 (High), FPS counter 0,
		// controls 0 (On-Screen).
		Assert.True(Shows("Graphics: High") && Shows("FPS Counter: Off") && Shows("Controls: On-Screen"));
		Assert.Equal(new[] { 2, 0, 0 }, new[] { "Quality", "FPS", "Controls" }.Select(Pref));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		PlayerPrefs.SetInt("Quality", 1);
		PlayerPrefs.SetInt("FPS", 1);
		// The hangar scene reads the saved options on load. After 40 frames the FPS label is
		// showing and quality level 1 is applied.
		Do("load 000_Fitting", "run 40");
		Assert.True(Find("_SCENE_Databases").GetComponent<CConsole>().fpsToggled && Shows("label: FPS: "));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void OptionsCycleAndClearDataKeepsQualityAndFps()
	{
		Start("000_MainMenu");
		Do("send MainMenu OptionsPressed");
		// Quality starts at High (2), so each press steps it to 0, 1, 2 and back to 0. That is why
		// the expected level is i % 3.
		string[] names = { "Low", "Medium", "High", "Low" };
		for (int i = 0; i < 4; i++)
		{
			Do("send Options ChangeQuality");
			Assert.True(Shows("Graphics: " + names[i]) && Pref("Quality") == i % 3 && QualitySettings.GetQualityLevel() == i % 3);
		}
		var console = Find("_SCENE_Databases").GetComponent<CConsole>();
		Do("send Options ToggleFPS");
		Assert.True(Shows("FPS Counter: On") && console.fpsToggled && Pref("FPS") == 1);
		Do("send Options ToggleFPS");
		Assert.True(Shows("FPS Counter: Off") && !console.fpsToggled && Pref("FPS") == 0);
		Do("send Options ChangeControls");
		Assert.True(Shows("Controls: External Pad") && Pref("Controls") == 1);
		Do("send Options ChangeControls");
		Assert.True(Shows("Controls: On-Screen") && Pref("Controls") == 0);
		// FPS is switched back on first, so the test can prove ClearData keeps FPS=1 and Quality=0
		// as the only two keys left.
		Do("send Options ToggleFPS", "send Options ClearData");
		Assert.Equal(new[] { "FPS", "Quality" }, PlayerPrefs.All.Select(p => p.Key));
		Assert.Equal(new[] { 1, 0 }, new[] { "FPS", "Quality" }.Select(Pref));
	}

	[Fact]
	public void NextSwapsShipSavesItAndShowsItsRecord()
	{
		Start("000_MainMenu");
		Do("send MainMenu StartPressed", "run 1");
		// The hangar camera is inactive right after the start press. It reaches cameraPos1 within
		// 200 frames.
		Assert.False(Fit.Cam.on);
		Do("run 200");
		Assert.True(Fit.Cam.on && Vector3.Distance(Fit.transform.position, Fit.cameraPos1.position) < 0.2f);
		PlayerPrefs.SetInt("12Experience", 150);
		PlayerPrefs.SetInt("12Level", 1);
		PlayerPrefs.SetInt("12Kills", 7);
		PlayerPrefs.SetInt("12HighestWave", 3);
		// Next saves ship 2 (FireFly) at once and shows its record from the "12" keys. Exp reads
		// 150 of the 185 needed at level 1.
		Do("send MainCamera Next");
		Assert.Equal(2, Pref("1CurrentShip"));
		Assert.True(Shows("ShipName: FireFly") && Shows("ShipDesc: A fast moving") && Shows("ShipExp: 150 / 185") && Shows("ShipLevel: 1") && Shows("ShipKills: 7") && Shows("ShipBestWave: 3"));
		// During a swap the forward button is green and the door has played once. After 400 frames
		// the swap is over: FireFly bobs, Shade is parked at shipPointDown, the door has played
		// twice and the button is blue again.
		Assert.Same(Fit.buttonGreen, Fit.buttonForwards.sprite);
		Assert.Single(Fit.Door1.played);
		Do("run 400");
		Assert.Same(Fit.shipModelFirefly, Fit.currentModel);
		Assert.True(Fit.currentModel.GetComponent<ShipBob>().enabled && !Fit.shipModelShade.GetComponent<ShipBob>().enabled);
		Assert.True(Fit.shipModelFirefly.transform.position.y > -0.3f);
		Assert.Equal(Fit.shipPointDown.position, Fit.shipModelShade.transform.position);
		Assert.Equal(2, Fit.Door1.played.Count);
		Assert.Same(Fit.buttonBlue, Fit.buttonForwards.sprite);
	}

	[Theory]
	[InlineData("Next", "FireFly", "Vanguard", 2)]
	[InlineData("Previous", "Vanguard", "FireFly", 3)]
	public void SwapCyclesAndDropsPressesDuringASwap(string press, string first, string second, int saved)
	{
		Start("000_MainMenu");
		// The second press lands mid-swap and is dropped, so one swap happens. Next goes Shade(1)
		// to FireFly(2) to Vanguard(3) to Shade(1); Previous walks the same three ships backwards.
		Do("send MainMenu StartPressed", "run 1", "send MainCamera " + press, "send MainCamera " + press);
		Assert.Equal(first, Fit.currentShipName);
		Assert.Equal(saved, Pref("1CurrentShip"));
		Do("run 400", "send MainCamera " + press);
		Assert.Equal(second, Fit.currentShipName);
		Do("run 400", "send MainCamera " + press);
		Assert.Equal("Shade", Fit.currentShipName);
		Assert.Equal(1, Pref("1CurrentShip"));
	}

	[Fact]
	public void FittingTreeOpensShowsARowAndGoesBack()
	{
		OpenTree("ShowWeaps");
		// The weapons row has 5 buttons and the shields row has 3. Switching rows rebuilds the
		// buttons and updates the info panel.
		Assert.Equal(5, Row().Length);
		Assert.True(Shows("WeaponsLabel: Weapons") && Shows("InfoName: Rookie Laser") && Shows("InfoDesc: You would only use this"));
		Assert.False(Find("NextButton") || Find("ShipAnchor"));
		Do("send FittingTree ShowShields", "run 30");
		Assert.Equal(3, Row().Length);
		Assert.True(Shows("InfoName: Rookie Shield") && !Shows("WeaponsLabel"));
		Do("send FittingTree Back", "run 30");
		// Back removes the tree and info panel and restores the ship selector. The camera then
		// returns to cameraPos1.
		Assert.True(!Find("FittingTree") && Find("NextButton") && Find("ShipAnchor") && !Find("InfoPanel"));
		Do("run 120");
		Assert.True(Fit.Cam.on && Vector3.Distance(Fit.transform.position, Fit.cameraPos1.position) < 0.2f);
	}

	[Fact]
	public void RowSortsByLevelAndMarksTheFittedItem()
	{
		Start("000_MainMenu");
		// Raising item 0 to level 6 moves it behind items 1-3. The rest stay in ascending order,
		// and item 0 is still the fitted one.
		Find("_SCENE_Databases").GetComponent<DatabaseWeapons>().weaponList[0].level = 6;
		Do("send MainMenu StartPressed", "run 150", "send MainCamera GoToFitting", "run 60", "send FittingTree ShowWeaps", "run 30");
		FittingTreeButton[] row = Row();
		Assert.Equal(new[] { 1, 2, 3, 0, 4 }, row.Select(b => b.itemId));
		// Buttons are centred on 0 and spaced 67 apart: for 5 buttons that gives -134, -67, 0, 67,
		// 134.
		Assert.Equal(new[] { -134f, -67f, 0f, 67f, 134f }, row.Select(b => b.targetPos.x));
		Assert.Equal(new[] { 3 }, row.Where(b => b.equipped).Select(b => System.Array.IndexOf(row, b)));
	}

	[Fact]
	public void OnlyASecondPressOnAnUnlockedItemEquipsIt()
	{
		OpenTree("ShowModules2");
		FittingTreeButton[] row = Row();
		// In the second module row the fitted item sits at index 4, index 3 is above the ship's
		// level, and index 1 is unlocked.
		Assert.True(row[4].equipped && row[3].tooHigh && !row[1].tooHigh);
		// The "#n" suffix addresses the nth clone from 1, matching row[n-1]. Pressing the locked
		// item twice only shows its info and never changes the saved module.
		Do("send FittingButton(Clone)#4 Pressed", "send FittingButton(Clone)#4 Pressed");
		Assert.True(Shows("InfoName: Pulse Wave") && Shows("InfoDesc: Unlocks at level 6") && Pref("11EquippedModule2") == 4);
		// A first press on an unlocked item highlights it with the tick icon. The second press
		// equips it: the pref becomes 1 and the rebuilt row marks index 1 as fitted.
		Do("send FittingButton(Clone)#2 Pressed");
		Assert.True(row[1].isHighlighted && !row[3].isHighlighted && Pref("11EquippedModule2") == 4);
		Assert.Same(Find("FittingTree").GetComponent<FittingTree>().iconTick, row[1].icon.sprite);
		Do("send FittingButton(Clone)#2 Pressed", "run 30");
		Assert.Equal(1, Pref("11EquippedModule2"));
		Assert.True(Row()[1].equipped && !Row()[4].equipped && Shows("InfoName: Shield Boost"));
	}

	[Theory]
	[InlineData("Launch", 120, "001_Wave01")]
	[InlineData("LaunchDev", 60, "000_DevArea")]
	public void LaunchFadesAndLoadsTheLevel(string launch, int frames, string scene)
	{
		Start("000_MainMenu");
		// Runs to two frames short of the fade time, 120 for a launch and 60 for the dev area. The
		// fade is nearly opaque but the menu is still loaded; three more frames load the level.
		Do("send MainMenu StartPressed", "run 150", "send MainCamera " + launch, "run " + (frames - 2));
		Assert.True(Find("Transition").GetComponent<Image>().color.a > 0.9f && Application.loadedLevelName == "000_MainMenu");
		if (launch == "Launch")
		{
			// A normal launch also shakes the camera, hides the back button and moves the warp
			// effect more than 50 along z.
			Assert.True(Fit.camShake.enabled && Fit.camShake.shake < 1f && !Find("BackToMainButton"));
			Assert.True(Find("Warp").transform.position.z > 50f);
		}
		Do("run 3");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void TransitionFadesInAndAutoLoadsAfterItsDelay()
	{
		Start("000_MainMenu");
		Do("send MainMenu StartPressed", "run 1");
		var lt = Find("Transition").GetComponent<LevelTransition>();
		// The transition starts opaque and fades to zero alpha within 60 frames.
		Assert.True(lt.background.color.a > 0.9f);
		Run(60);
		Assert.Equal(0f, lt.background.color.a, 3);
		// After 85 frames the half-second auto-load delay hasn't fired yet. Within 10 more frames
		// it loads the hangar.
		lt.autoLoadLevel = "Fitting";
		lt.autoLoadDelay = 0.5f;
		Run(85);
		Assert.Equal("000_MainMenu", Application.loadedLevelName);
		Run(10);
		Assert.Equal("000_Fitting", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("MainMenu", "000_MainMenu")]
	[InlineData("Fitting", "000_Fitting")]
	[InlineData("Restart", "000_Fitting")]
	[InlineData("Wave06", "000_Fitting")]
	[InlineData("Nowhere", "000_Fitting")]
	[InlineData("Quit", null)]
	public void TransitionLoadsByNameAndResetsTime(string name, string scene)
	{
		Start("000_Fitting");
		Do("send MainMenu StartPressed", "run 1");
		GameObject menu = Find("MainMenu");
		// Time is slowed first, so the test can prove every load resets Time.timeScale to 1.
		Time.timeScale = 0.5f;
		Find("Transition").GetComponent<LevelTransition>().LoadLevel(name);
		Run(1);
		// Restart, Wave06 and unknown names all end in the hangar scene. Quit stays put and only
		// sets the quit request, so the old menu object survives. Only Wave06 records the run as
		// "Finished".
		Assert.Equal(scene ?? "000_Fitting", Application.loadedLevelName);
		Assert.True(scene == null ? EngineHost.QuitRequested && menu : menu == null);
		Assert.Equal(name == "Wave06", PlayerPrefs.GetString("Killer") == "Finished");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MusicIsKeptAcrossLoadsUntilEnd()
	{
		Start("000_MainMenu");
		GameObject music = Find("Music");
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Do("load 000_Fitting");
		// The music object survives the load and is still the same instance.
		Assert.True(music && Find("Music") == music);
		// "End" starts a fade: the volume drops below 1 after a frame, and the object is destroyed
		// within 600 frames.
		Do("send Music End", "run 1");
		Assert.True(music && music.GetComponent<AudioSource>().volume < 1f);
		Do("run 600");
		Assert.True(music == null);
	}
}
