/*
 * Plays waves of the first scenes through host commands for keys, mouse, pad axes and sent
 * messages, then checks ships, shots, HUD text and the saved progress. Most tests begin from Wave,
 * which sets prefs on a fresh engine, loads the scene and runs 800 frames until the player can
 * fly. Enemies are the ships of faction 1. Helpers aim the mouse by turning world points into
 * screen points, click to target, and hold fire until the wave manager counts zero. With no
 * profile prefs written, progress keys use slot 0 and ship 1, so they start with "01".
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A wave (jobs 9-16, 18) through the host's commands and the loop.
public class WaveTests : GameTest
{
	// Loads the wave and runs until the drop ship has released the player's ship and its drift has died down.
	internal static Player Wave(string scene = "001_Wave01", params (string key, int value)[] prefs)
	{
		// Prefs are written after the engine reset and before the load, so the scene reads them on
		// load.
		Host.Start();
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		Do("load " + scene, "run 800");
		return Find("Player").GetComponent<Player>();
	}

	/// <summary>
	/// Enemy ships are the live Ship components whose faction is 1.
	/// </summary>
	static Ship[] Foes() { return Object.FindObjectsOfType(typeof(Ship)).Cast<Ship>().Where(s => s.faction == 1).ToArray(); }
	/// <summary>
	/// Shots are counted by the name the engine gives clones of the laser prefab.
	/// </summary>
	static GameObject[] Shots() { return EngineHost.SceneObjects.Where(g => g.name == "RookieLaser(Clone)").ToArray(); }
	/// <summary>
	/// Destroy takes effect at the end of a frame, so one frame is run before the scene is used.
	/// </summary>
	static void Calm() { foreach (Ship f in Foes()) Object.Destroy(f.gameObject); Run(1); }
	/// <summary>
	/// Two hits are needed: while the shield is above zero it soaks a whole hit, so the first hit
	/// drains it and the second reaches the hull.
	/// </summary>
	static void Kill(Ship s, Ship by) { s.TakeHit(500f, 500f, s.transform.position, by); s.TakeHit(500f, 500f, s.transform.position, by); }
	static Vector3 Velocity(Ship s) { return s.GetComponent<Rigidbody>().velocity; }

	static void Point(Vector3 at)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(at);
		// Invariant culture keeps a dot as the decimal separator in the command text.
		Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", s.x, s.y));
	}

	// A click (the button's release) over the enemy targets it.
	static void Target(Ship foe) { Point(foe.transform.position); Do("button 0 down", "run 1", "button 0 up", "run 1"); }

	// Targets each enemy in turn and holds the fire button until the count is zero.
	static void ShootAll(Player p)
	{
		// Gives up after 4000 frames in 10-frame steps. It retargets the first enemy whenever the
		// target has died.
		for (int f = 0; f < 4000 && p.waveMan.enemiesRemaining > 0; f += 10)
		{
			if (p.target == null) Target(Foes()[0]);
			Do("button 0 down", "run 10");
		}
	}

	[Theory]
	[InlineData(1, 4, 4)]
	[InlineData(3, 3, 0)]
	public void LoadoutFitsTheProfileShip(int mod1, int mod2, int fitted2)
	{
		// Slot 2's ship 3 (Vanguard) is fitted from the "23" keys. Module 4 may fill both module
		// points, but asking for module 3 twice leaves the second point with module 0.
		Player p = Wave("001_Wave01", ("CurrentSlot", 2), ("2CurrentShip", 3), ("23EquippedWeapon", 2), ("23EquippedShield", 1), ("23EquippedModule1", mod1), ("23EquippedModule2", mod2));
		Ship s = p.ship;
		Assert.Equal(("Vanguard(Clone)", "Player", p.transform), (s.name, s.tag, s.transform.parent));
		Assert.Equal((1, 2), (s.shield.shieldID, s.engine.engineID));
		// Each of Vanguard's three weapon points carries weapon 2.
		Assert.Equal(new[] { 2, 2, 2 }, s.weaponPoints.Select(w => w.fittedWeapon.weaponID));
		Assert.Equal(new[] { mod1, fitted2 }, s.modulePoints.Select(m => m.fittedModule.moduleID));
	}

	[Fact]
	public void KeysMouseAndButtonFlyAndFire()
	{
		Player p = Wave();
		Ship s = p.ship;
		// Aiming 20 to the right turns the ship to face +x within 30 frames.
		Point(s.transform.position + new Vector3(20f, 0f, 0f));
		Run(30);
		Assert.True(s.transform.forward.x > 0.99f);
		// W thrusts along the facing and plays the engine sound once. The camera follows within 3
		// units on x.
		Do("key W down", "run 30");
		Assert.True(Velocity(s).x > 20f);
		Assert.Single(p.shipSource.played);
		Assert.InRange(Camera.main.transform.position.x - s.transform.position.x, -3f, 3f);
		Do("key W up", "key S down", "run 60");
		Assert.True(Velocity(s).x < -10f);
		// One frame of fire spawns two shots from the default ship.
		Do("key S up", "button 0 down", "run 1");
		Assert.Equal(2, Shots().Length);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PadAxesOrTouchStickSteer(bool pad)
	{
		Host.Start();
		// Pad mode comes from the Controls pref. Otherwise the Android platform switches on the
		// touch joystick.
		if (pad) PlayerPrefs.SetInt("Controls", 1);
		else Application.platform = RuntimePlatform.Android;
		// Both modes turn the ship toward +x. Only the pad axes give thrust and fire, so the touch
		// case expects no speed and no shots.
		Do("load 001_Wave01", "run 800", pad ? "axis Horizontal 1" : "pointer Joystick down 230 150", "run 40", pad ? "axis Joy3 1" : "#", "run 1");
		Ship s = Find("Player").GetComponent<Player>().ship;
		Assert.True(s.transform.forward.x > 0.9f);
		Assert.Equal(pad, Velocity(s).x > 5f);
		Assert.Equal(pad, Shots().Length > 0);
	}

	[Fact]
	public void SpeedIsCappedPerAxisAndDamped()
	{
		Ship s = Wave().ship;
		Rigidbody rb = s.GetComponent<Rigidbody>();
		// 100 on two axes is cut to at most 30 on each axis separately. That leaves a magnitude of
		// about 42, which shows there is no overall speed cap.
		rb.velocity = new Vector3(100f, 0f, -100f);
		Run(2);
		Assert.True(rb.velocity.x <= 30f && rb.velocity.z >= -30f && rb.velocity.magnitude > 40f);
		rb.velocity = new Vector3(10f, 0f, 0f);
		// Damping brings 10 down into 3.5-3.8 after 60 frames.
		Run(60);
		Assert.InRange(rb.velocity.x, 3.5f, 3.8f);
	}

	[Fact]
	public void ClickTargetsAnEnemyUntilItDies()
	{
		Player p = Wave();
		Calm();
		Ship foe = ((GameObject)Object.Instantiate(p.globalObjects.SHIP_Drone)).GetComponent<Ship>();
		// A lone drone is placed 25 ahead on z with the other enemies cleared, so the click can
		// only hit it.
		foe.transform.position = p.ship.transform.position + new Vector3(0f, 0f, 25f);
		Run(1);
		Target(foe);
		Assert.Same(foe.gameObject, p.target);
		Run(30);
		// While a target is held the ship turns to within 10 degrees of it, and the camera target
		// leans toward it.
		Assert.True(Vector3.Angle(p.ship.transform.forward, foe.transform.position - p.ship.transform.position) < 10f);
		Assert.True(Vector3.Dot(Find("MainCamera").GetComponent<Controls>().cameraVectorTarget - p.ship.transform.position, foe.transform.position - p.ship.transform.position) > 0f);
		Assert.NotNull(Find("ReticuleDeco"));
		// Holding D for 30 frames still moves the ship sideways while it stays locked on.
		Do("key D down", "run 30", "key D up");
		Assert.True(Velocity(p.ship).x > 5f);
		Do("button 0 down");
		// Fires for up to 600 frames. When the foe dies, the target and its reticule are cleared.
		for (int i = 0; i < 60 && foe; i++) Run(10);
		Assert.True(foe == null && p.target == null);
		Assert.Null(Find("ReticuleDeco"));
	}

	[Fact]
	public void FireSpawnsAShotPerWeaponPointAtItsRate()
	{
		Ship s = Wave().ship;
		Point(s.transform.position + new Vector3(0f, 0f, 20f));
		Run(30);
		// The ship is given 10 on x, so the shots must inherit more than 5 of that velocity.
		s.GetComponent<Rigidbody>().velocity = new Vector3(10f, 0f, 0f);
		Do("button 0 down", "run 2");
		Assert.Equal(2, Shots().Length);
		Assert.All(Shots(), g => Assert.True(g.GetComponent<Rigidbody>().velocity.x > 5f));
		// The first pair is still alive and no new pair has appeared 22 frames in. The second pair
		// spawns by frame 28.
		Run(20);
		Assert.Equal(2, Shots().Length);
		Run(6);
		Assert.Equal(4, Shots().Length);
	}

	[Fact]
	public void HitsTakeShieldFirstAndSpareFriendsAndGods()
	{
		Player p = Wave();
		Ship foe = Foes()[0], friend = Foes()[1];
		// The foe starts with 30 health and a 20 shield. 15 shield damage leaves 5, and the next
		// 15 sends it to -10 without touching health. Only then does the 10 hull damage reach
		// health, giving 20.
		foe.TakeHit(10f, 15f, Vector3.zero, p.ship);
		Assert.Equal((30f, 5f), (foe.health, foe.shield.shieldHealth));
		foe.TakeHit(10f, 15f, Vector3.zero, p.ship);
		Assert.Equal((30f, -10f), (foe.health, foe.shield.shieldHealth));
		foe.TakeHit(10f, 15f, Vector3.zero, p.ship);
		// A hit from a same-faction ship does nothing.
		foe.TakeHit(10f, 15f, Vector3.zero, friend);
		Assert.Equal(20f, foe.health);
		var before = (p.ship.health, p.ship.shield.shieldHealth);
		// In god mode the player's ship ignores hits entirely.
		p.god = true;
		p.ship.TakeHit(10f, 15f, Vector3.zero, foe);
		Assert.Equal(before, (p.ship.health, p.ship.shield.shieldHealth));
	}

	[Fact]
	public void ShieldGoesOfflineThenRechargesAfterItsDelay()
	{
		Ship s = Wave().ship;
		Calm();
		float health = s.health;
		// A shield hit larger than the shield leaves health untouched and the shield at exactly 0.
		// The "Shield Offline!" popup appears.
		s.TakeHit(5f, 150f, Vector3.zero, null);
		Run(2);
		Assert.True(Shows("text PopupText(Clone): Shield Offline!"));
		Assert.Equal((health, 0f), (s.health, s.shield.shieldHealth));
		// The shield stays at 0 for 170 frames and the popup is gone. It begins recharging within
		// 20 more frames.
		Run(170);
		Assert.Equal(0f, s.shield.shieldHealth);
		Assert.False(Shows("Shield Offline!"));
		Run(20);
		Assert.True(s.shield.shieldHealth > 0f);
	}

	[Fact]
	public void DestroyedShipBreaksIntoDebrisThatExplodes()
	{
		// God mode keeps the player alive while the test runs long.
		Wave().god = true;
		Ship foe = Foes()[0];
		Kill(foe, null);
		Run(1);
		Assert.True(foe == null);
		Assert.NotNull(Find("ExplosionMedium(Clone)"));
		// The wreck leaves one hull of debris. Within 1210 frames it is gone and has spawned a
		// small explosion.
		Assert.Single(Find("_SCENE_Debris").GetComponentsInChildren<DebrisHull>());
		Run(1210);
		Assert.Empty(Find("_SCENE_Debris").GetComponentsInChildren<DebrisHull>());
		Assert.NotNull(Find("ExplosionSmall(Clone)"));
	}

	[Fact]
	public void OnlyThePlayersKillsEarnExperience()
	{
		Player p = Wave();
		// A kill with no attacker credits nothing. A kill by the player's ship earns 10 exp and 1
		// kill, and shows a popup.
		Kill(Foes()[0], null);
		Assert.Equal(0, PlayerPrefs.GetInt("TempKills"));
		Kill(Foes()[1], p.ship);
		Run(1);
		Assert.Equal((10, 1), (PlayerPrefs.GetInt("TempExp"), PlayerPrefs.GetInt("TempKills")));
		Assert.True(Shows("+10 exp"));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	[InlineData(4)]
	public void ModuleKeyFiresItsAbility(int module)
	{
		// Module point 1 is fired with D. The foe sits 10 units to the right, at rest, and the
		// shield starts at 10.
		Player p = Wave("001_Wave01", ("01EquippedModule1", module));
		p.god = true;
		Ship s = p.ship, foe = Foes()[0];
		s.shield.shieldHealth = 10f;
		foe.transform.position = s.transform.position + new Vector3(10f, 0f, 0f);
		foe.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Do("key D down", "key D up", "run 2");
		// Module 1 refills the shield above 90, module 3 pushes the foe away on +x, and module 4
		// raises maxAcceleration from 120 to 480.
		Assert.Equal(module == 1, s.shield.shieldHealth > 90f);
		Assert.Equal(module == 3, Velocity(foe).x > 5f);
		Assert.Equal(module == 4 ? 480f : 120f, s.engine.maxAcceleration);
	}

	[Fact]
	public void ModuleCoolsDownOnItsButton()
	{
		// Module point 2 is fired with A, and its button shows the cooldown through fillAmount.
		Player p = Wave("001_Wave01", ("01EquippedModule2", 4));
		p.god = true;
		Image button = Find("ButtonMod2").GetComponent<Image>();
		Do("key A down", "key A up", "run 2");
		Assert.Equal(480f, p.ship.engine.maxAcceleration);
		Assert.True(button.fillAmount < 0.01f);
		// The boost ends within 310 frames, with the button about a third refilled. A press before
		// it is full does nothing. Once it is ready, the sent button message fires it just like
		// the key.
		Run(310);
		Assert.Equal(120f, p.ship.engine.maxAcceleration);
		Assert.InRange(button.fillAmount, 0.33f, 0.35f);
		Do("key A down", "key A up", "run 1");
		Assert.Equal(120f, p.ship.engine.maxAcceleration);
		Do("run 600", "send MainCamera ButtonMod2Pressed", "run 1");
		Assert.Equal(480f, p.ship.engine.maxAcceleration);
	}

	[Fact]
	public void HudBarsPauseFittingAndSelfDestruct()
	{
		Player p = Wave();
		Calm();
		// A shield of 50 shows as 0.25 on its bar.
		p.ship.shield.shieldHealth = 50f;
		Run(1);
		Assert.True(Shows("image BarHealth: 0.50") && Shows("image BarShield: 0.25"));
		// Pausing stops time and swaps the HUD controls for the pause panel. The second
		// PausedPressed resumes.
		Do("send PauseButton OnPress true", "run 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Find("PausePanel") && !Find("PauseButton") && !Find("Joystick") && !Find("MinimapCamera"));
		Do("send MainCamera PausedPressed", "run 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!Find("PausePanel") && Find("PauseButton") && !Find("Joystick"));
		// Pauses again and then self-destructs. The failure restores time to 1 and shows the
		// failed banner, and the fitting button loads the hangar.
		Do("send MainCamera PausedPressed", "send Player SelfDestruct", "run 1");
		Assert.True(p.ship == null && Time.timeScale == 1f && Shows("Wave 1 Failed!"));
		Do("send MainCamera ButtonFitting", "run 1");
		Assert.Equal("000_Fitting", Application.loadedLevelName);
	}

	[Fact]
	public void WaveWonFliesThePlayerOutToTheNextWave()
	{
		// Loading a wave directly shows the drop ship holding the player's ship inactive, with no
		// HUD count until release.
		Start("001_Wave01");
		Player p = Find("Player").GetComponent<Player>();
		Assert.True(Find("DropShip") && !p.ship.gameObject.activeSelf && !Shows("EnemyCount"));
		Run(800);
		Assert.True(p.ship.gameObject.activeSelf);
		Assert.True(Shows("text WaveLabel: Wave 1") && Shows("text EnemyCount: 5 Ships") && Shows("slider EnemySlider: 0 of 5"));
		ShootAll(p);
		Assert.True(Shows("text Info: Wave 1 Completed!") && Find("DropShip"));
		// About 1300 frames after the win the next wave loads, and the highest wave is saved as 1.
		Run(1300);
		Assert.Equal(("002_Wave02", 1), (Application.loadedLevelName, PlayerPrefs.GetInt("01HighestWave")));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void RunInSlotTwoIsCreditedToThatSlotAndShownInTheHangar()
	{
		Start("000_MainMenu");
		// Profile slot 2 picks ship 2 while slot 1 keeps ship 1. Its 100 seeded exp plus 5 kills
		// at 10 each gives 150, recorded under the "22" keys.
		Do("send NewProfile SaveName 2 Bob", "send ProfileButton2 OnClick", "send MainMenu StartPressed", "run 200", "send MainCamera Next", "run 300");
		Assert.Equal((2, 1), (PlayerPrefs.GetInt("2CurrentShip"), PlayerPrefs.GetInt("1CurrentShip")));
		PlayerPrefs.SetInt("22Experience", 100);
		Do("send MainCamera Launch", "run 920");
		ShootAll(Find("Player").GetComponent<Player>());
		Do("run 2100", "send Player SelfDestruct", "run 1", "send MainCamera ButtonFitting", "run 5");
		Assert.Equal(new[] { 150, 1, 5, 1 }, new[] { "22Experience", "22Level", "22Kills", "22HighestWave" }.Select(k => PlayerPrefs.GetInt(k)));
		Do("send MainMenu FinishFinishScreen", "run 1");
		Assert.True(Shows("ShipName: FireFly") && Shows("ShipExp: 150 / 185") && Shows("ShipLevel: 1") && Shows("ShipKills: 5") && Shows("ShipBestWave: 1"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void SpawnWavesWaitForTheirDelayAndKillQuota()
	{
		Start("001_Wave01");
		// Three enemies are out by frame 700 and a fourth by 800. The HUD count and slider track
		// kills out of 5.
		Run(700);
		Assert.Same(Find("_SCENE_WaveManager").GetComponent<WaveManager>(), Find("Node0").GetComponent<AINode>().waveManager);
		Assert.Equal(3, Foes().Length);
		Run(100);
		Assert.Equal(4, Foes().Length);
		Kill(Foes()[0], null);
		Run(1);
		Assert.True(Foes().Length == 3 && Shows("text EnemyCount: 4 Ships") && Shows("slider EnemySlider: 1 of 5"));
		// The second kill lets another enemy in, so the live count stays at 3.
		Kill(Foes()[0], null);
		Run(1);
		Assert.True(Foes().Length == 3 && Shows("text EnemyCount: 3 Ships"));
	}

	[Fact]
	public void WinningTheBossWaveFinishesTheGame()
	{
		// The boss wave has 6 ships. Winning it records wave 5, and 70 frames later the hangar
		// loads with the run marked "Finished".
		Player p = Wave("005_Wave05");
		p.god = true;
		Assert.True(Shows("text WaveLabel: Wave 5 BOSS") && Shows("text EnemyCount: 6 Ships"));
		ShootAll(p);
		Run(1230);
		Assert.Equal(5, PlayerPrefs.GetInt("01HighestWave"));
		Run(70);
		Assert.Equal(("000_Fitting", "Finished"), (Application.loadedLevelName, PlayerPrefs.GetString("Killer")));
	}

	[Fact]
	public void LosingReturnsToTheHangarFinishScreen()
	{
		Player p = Wave();
		// Waits up to 3600 frames for the enemies to destroy the player's ship.
		for (int i = 0; i < 60 && p.ship; i++) Run(60);
		Assert.True(Shows("text Info: Wave 1 Failed!"));
		// The loss records wave 1, the Drone killer and the finish-screen flag. The hangar then
		// shows this text.
		Assert.Equal((1, "Drone", 1), (PlayerPrefs.GetInt("LastWave"), PlayerPrefs.GetString("Killer"), PlayerPrefs.GetInt("FinishScreen")));
		Run(1300);
		Assert.Equal("000_Fitting", Application.loadedLevelName);
		Assert.True(Shows("Destroyed by a Drone in wave 1"));
	}

	[Fact]
	public void LevelEdgesFlashAndPushBack()
	{
		Player p = Wave();
		Calm();
		Ship s = p.ship;
		Renderer barrier = Find("BarrierTop").GetComponent<Renderer>();
		Point(s.transform.position + new Vector3(0f, 0f, 30f));
		Do("key W down");
		// Flies +z until the top barrier starts to show, which happens between 96 and 99 on z.
		for (int i = 0; i < 600 && barrier.material.color.a <= 0f; i++) Run(1);
		Assert.InRange(s.transform.position.z, 96f, 99f);
		// The "Leaving Area!" warning comes between 108.5 and 110. After the thrust is released
		// the ship is pushed back inside and the barrier fades out.
		for (int i = 0; i < 600 && !Shows("Leaving Area!"); i++) Run(1);
		Assert.InRange(s.transform.position.z, 108.5f, 110f);
		Do("key W up", "run 120");
		Assert.True(s.transform.position.z < 110f);
		Assert.True(barrier.material.color.a <= 0f);
		// Five spawn locations all fall within 150 on x and 100 on z.
		Assert.All(Enumerable.Range(0, 5).Select(i => s.GetSpawnLoc()), l => Assert.True(Mathf.Abs(l.x) <= 150f && Mathf.Abs(l.z) <= 100f));
	}
}
