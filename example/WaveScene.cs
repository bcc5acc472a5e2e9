// The battle scenes 001_Wave01 .. 005_Wave05. BuildBattle builds the shared base (databases, player, camera, HUD,
// AI nodes, level edges, prefabs); the wave number picks the enemies and spawn waves (0: none).
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Maps a point on the play plane to world space at height 0: At(25, 15) is (25, 0, 15).
	/// </summary>
	static Vector3 At(float x, float z) { return new Vector3(x, 0f, z); }

	/// <summary>
	/// Wave 0 builds the base with no enemies or spawn waves; the returned WaveManager lets a
	/// caller such as the dev area adjust it.
	/// </summary>
	public static WaveManager BuildBattle(int wave)
	{
		// The databases and everything they hand out.
		var g = Databases();
		g.ExplosionSmall = WaveEffect("ExplosionSmall", true);
		g.ExplosionMedium = WaveEffect("ExplosionMedium", true);
		g.ShockwaveSmall = WaveEffect("ShockwaveSmall", false);
		g.Proj_RookieLaser = WaveProjectile("RookieLaser");
		g.Proj_Drone = WaveProjectile("DroneLaser");
		g.Proj_Swarmer = WaveProjectile("SwarmerLaser");
		g.Proj_Spinner = WaveProjectile("SpinnerLaser");
		g.Proj_PiDroid = WaveProjectile("PiDroidLaser");
		g.laser1 = Clip("Laser1");
		g.laser2 = Clip("Laser2");
		g.laser3 = Clip("Laser3");
		g.ModuleIconShBoost = Sprite("IconShieldBoost");
		g.ModuleIconEngBoost = Sprite("IconEngineBoost");
		g.ModuleAudShBoost = Clip("ShieldBoost");
		g.ModuleAudEngBoost = Clip("EngineBoost");
		g.AudShieldOffline = Clip("ShieldOffline");
		HUDPopUp pop = Ui<HUDPopUp>("PopupText", null);
		pop.rect = (RectTransform)pop.transform;
		pop.text1 = pop.gameObject.AddComponent<Text>();
		g.GUI_PopupText = EngineHost.MarkPrefab(pop.gameObject);
		// Player hulls: Shade 100 health and 2 guns, Firefly 80 and 2, Vanguard 150 and 3.
		g.SHIP_Shade = WavePlayerShip("Shade", 100f, 2);
		g.SHIP_Firefly = WavePlayerShip("Firefly", 80f, 2);
		g.SHIP_Vanguard = WavePlayerShip("Vanguard", 150f, 3);
		var foes = new GameObject[6];
		// Each enemy kind is built and marked a prefab the first time it is asked for, then
		// reused; slot 0 stays unused, and SHIP_Drone fills slot 1 here.
		Func<int, GameObject> foe = k => foes[k] ?? (foes[k] = EngineHost.MarkPrefab(WaveFoe(k)));
		g.SHIP_Drone = foe(1);

		Player p = Add<Player>("Player");
		p.shipSource = p.gameObject.AddComponent<AudioSource>();
		p.shipThrust = Clip("Thrust");

		// High above the play plane, looking down; the Controls preference picks the input.
		GameObject cam = Obj("MainCamera", null, typeof(Camera), typeof(Controls), typeof(CameraShake));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 80f, 0f);
		// At 80 above the origin and turned 90 degrees about x, the camera looks straight down
		// onto the plane.
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Controls c = g.playerControls = cam.GetComponent<Controls>();
		c.usingWeb = false;
		c.minimapCamera = Add<Camera>("MinimapCamera").gameObject;

		Transform hud = Ui<Canvas>("HUD", null).transform;
		((RectTransform)hud).sizeDelta = new Vector2(1280f, 720f);
		p.mainCanvas = hud.gameObject;
		Bars bars = Ui<Bars>("Bars", hud);
		// Both bars are Filled images, which the host's show command reports.
		bars.barHealth = WaveFilled("BarHealth", bars.transform);
		bars.barShield = WaveFilled("BarShield", bars.transform);
		HUDTargetReticule reticule = Ui<HUDTargetReticule>("Reticule", hud);
		reticule.mainCam = cam.GetComponent<Camera>();
		reticule.guiCam = Add<Camera>("HUDCamera");
		reticule.player = p;
		reticule.deco = Hidden("ReticuleDeco", reticule.transform);
		c.UIPauseButton = Ui<HUDButtonPause>("PauseButton", hud).gameObject;
		c.UIPausePanel = Hidden("PausePanel", hud);
		c.UIJoyButtons = Obj("ModuleButtons", hud, typeof(RectTransform));
		c.buttonMod1 = WaveFilled("ButtonMod1", c.UIJoyButtons.transform);
		c.mod1Button = c.buttonMod1.gameObject.AddComponent<Button>();
		c.buttonMod2 = WaveFilled("ButtonMod2", c.UIJoyButtons.transform);
		c.mod2Button = c.buttonMod2.gameObject.AddComponent<Button>();
		c.UIButtonFire = Obj("ButtonFire", hud, typeof(RectTransform));
		// A 160 px joystick centred at (150, 150) px, with its knob as a child.
		c.joyStick = Ui<Joystick>("Joystick", hud);
		c.UIJoystick = c.joyStick.gameObject;
		((RectTransform)c.joyStick.transform).sizeDelta = new Vector2(160f, 160f);
		c.joyStick.transform.position = new Vector3(150f, 150f, 0f);
		c.joyStick.stick = Obj("Stick", c.joyStick.transform, typeof(RectTransform)).transform;
		c.UIMinimap = Obj("Minimap", hud, typeof(RectTransform));
		c.UIWaves = Obj("Waves", hud, typeof(RectTransform));

		WaveManager wm = p.waveMan = Add<WaveManager>("_SCENE_WaveManager");
		// The wave manager starts disabled, holding the wave number it was built for.
		wm.enabled = false;
		wm.currentWave = wave;
		// The wave-start banner and its label start hidden, as do the slider, info text and drop
		// ship below.
		wm.waveStartLabel = Hidden("WaveStart", hud);
		wm.waveLabel = Label("WaveLabel", wm.waveStartLabel.transform);
		wm.numRemaining = Label("EnemyCount", c.UIWaves.transform);
		wm.enemySlider = Ui<Slider>("EnemySlider", c.UIWaves.transform);
		wm.enemySlider.gameObject.SetActive(false);
		wm.textInfo = Label("Info", hud);
		wm.textInfo.gameObject.SetActive(false);
		wm.DropShip = Obj("DropShip");
		wm.DropShip.SetActive(false);
		wm.voice = wm.gameObject.AddComponent<AudioSource>();
		wm.voiceCompleted = Clip("WaveCompleted");
		wm.voiceFailed = Clip("WaveFailed");
		wm.warpEffect = Add<ParticleSystem>("Warp", wm.transform);
		// One transition is shared by the player and the wave manager; it starts inactive with its
		// loading screen hidden.
		LevelTransition fade = p.leveltransition = wm.leveltransition = Ui<LevelTransition>("LevelTransition", hud);
		fade.background = fade.gameObject.AddComponent<Image>();
		fade.loadingScreen = Hidden("Loading", fade.transform);
		fade.gameObject.SetActive(false);

		// Empty containers; only the ships and static ones are kept in locals, for the boss and
		// the level edges.
		GameObject ships = Obj("_SCENE_Ships");
		Obj("_SCENE_Effects");
		Obj("_SCENE_Debris");
		Obj("_SCENE_ObjectsDynamic");
		Transform statics = Obj("_SCENE_ObjectsStatic").transform;
		LevelBounds bounds = statics.gameObject.AddComponent<LevelBounds>();
		// Each barrier's push points back toward the centre, so the field is 300 wide in x and 200
		// deep in z: the top barrier at z 100 pushes toward -z, the right one at x 150 toward -x.
		bounds.topBarrier = WaveEdge("BarrierTop", statics, At(0f, 100f), At(0f, -1f));
		bounds.bottomBarrier = WaveEdge("BarrierBottom", statics, At(0f, -100f), At(0f, 1f));
		bounds.leftBarrier = WaveEdge("BarrierLeft", statics, At(-150f, 0f), At(1f, 0f));
		bounds.rightBarrier = WaveEdge("BarrierRight", statics, At(150f, 0f), At(-1f, 0f));
		BoxCollider hit = Add<BoxCollider>("HitBox");
		hit.tag = "HitBox";
		hit.isTrigger = true;
		// A flat trigger 1000 by 1000 and 0.2 thick, centred on the plane.
		hit.size = new Vector3(1000f, 0.2f, 1000f);

		// Six nodes on a ring 45 apart (linked within 50); a layer-15 rock blocks Node1 - Node2; Node0 spawns.
		Transform nodes = Obj("_SCENE_AINodes", null, typeof(AIPaths)).transform;
		for (int i = 0; i < 6; i++)
		{
			AINode n = Add<AINode>("Node" + i, nodes);
			n.tag = "node";
			// Node i sits at 60·i degrees on a ring of radius 45: Node0 at (45, 0, 0), Node1 at
			// about (22.5, 0, 39), Node2 at about (-22.5, 0, 39); neighbours are 45 apart.
			n.transform.position = At(45f * Mathf.Cos(i * Mathf.PI / 3f), 45f * Mathf.Sin(i * Mathf.PI / 3f));
			if (i == 0) n.nodeType = AINode.NodeType.NODE_SPAWN;
			// In a battle wave the spawn node holds one ship of the wave's kind, or a Drone in
			// wave 5.
			if (i == 0 && wave > 0) n.spawnShips.Add(new AISpawnShip { shipPrefab = foe(wave < 5 ? wave : 1), spawnCount = 1 });
		}
		BoxCollider rock = Add<BoxCollider>("Asteroid", statics);
		rock.gameObject.layer = 15;
		rock.size = new Vector3(4f, 4f, 4f);
		// (0, 0, 39) lies on the segment between Node1 and Node2.
		rock.transform.position = At(0f, 39f);

		if (wave > 0)
		{
			// Two ships at once, one more 3 s later (a kill cuts the delay short), one after two kills.
			int kind = wave < 5 ? wave : 1;
			// Waves 1 to 4 use their own kind, wave 5 uses Drones; the first spawn wave has two
			// points, so it spawns two ships at once.
			wm.spawnWaves.Add(new AISpawnShipWave());
			wm.spawnWaves[0].ships.Add(WaveSpawn(foe(kind), wm.transform, At(40f, 25f), At(-40f, 25f)));
			wm.spawnWaves.Add(new AISpawnShipWave { waveDelay = 3f, currentWaveDelay = 3f });
			wm.spawnWaves[1].ships.Add(WaveSpawn(foe(kind), wm.transform, At(0f, -35f)));
			wm.spawnWaves.Add(new AISpawnShipWave { requiredKills = 2 });
			// The third wave's ship is the wave's kind too, except in wave 5, where it is a
			// Swarmer.
			wm.spawnWaves[2].ships.Add(WaveSpawn(foe(wave < 5 ? wave : 2), wm.transform, At(-60f, -20f)));
		}
		if (wave == 5)
		{
			// The Sentry boss is a fresh object under _SCENE_Ships rather than a prefab, and it is
			// linked to the wave manager.
			GameObject boss = WaveFoe(5);
			boss.transform.SetParent(ships.transform);
			boss.transform.position = At(0f, 60f);
			boss.GetComponent<Ship>().waveManager = wm;
			wm.bossWave = wm.noEnemies = true;
			wm.enemiesMax = 1;
		}
		return wm;
	}

	static GameObject WaveEffect(string name, bool toEffects)
	{
		GameObject go = Obj(name, null, typeof(ParticleSystem));
		go.AddComponent<Explosion>().AddtoEffects = toEffects;
		// Effects are marked prefabs for GlobalObjects to hand out.
		return EngineHost.MarkPrefab(go);
	}

	static GameObject WaveProjectile(string name)
	{
		GameObject go = Obj(name, null, typeof(Rigidbody), typeof(SphereCollider), typeof(TrailRenderer));
		go.tag = "Projectile";
		Rigidbody rb = go.GetComponent<Rigidbody>();
		rb.useGravity = false;
		rb.mass = 0.1f;
		return EngineHost.MarkPrefab(go);
	}

	static Image WaveFilled(string name, Transform parent)
	{
		Image i = Ui<Image>(name, parent);
		i.type = Image.Type.Filled;
		return i;
	}

	// A barrier that turns opaque when hit, with a WorldsEnd trigger beyond it pushing back along push.
	static GameObject WaveEdge(string name, Transform parent, Vector3 at, Vector3 push)
	{
		// A push with no x part means a top or bottom edge; those run 300 along x and the side
		// edges 200 along z, each 2 thick and 10 high.
		bool across = push.x == 0f;
		GameObject b = Obj(name, parent, typeof(BoxCollider), typeof(MeshRenderer), typeof(LevelBoundary));
		b.transform.position = at;
		b.GetComponent<BoxCollider>().size = across ? new Vector3(300f, 10f, 2f) : new Vector3(2f, 10f, 200f);
		WorldsEnd end = Add<WorldsEnd>("WorldsEnd", parent);
		// The WorldsEnd trigger sits 30 beyond the barrier, against push: the top barrier at z 100
		// with push (0, 0, -1) gets its trigger at z 130, 400 by 40.
		end.transform.position = at - push * 30f;
		end.pushDir = push;
		BoxCollider t = end.gameObject.AddComponent<BoxCollider>();
		t.isTrigger = true;
		t.size = across ? new Vector3(400f, 10f, 40f) : new Vector3(40f, 10f, 300f);
		return b;
	}

	static AISpawnShip WaveSpawn(GameObject prefab, Transform parent, params Vector3[] at)
	{
		// spawnCount equals the number of points, and each point becomes a SpawnPoint object under
		// parent.
		var s = new AISpawnShip { shipPrefab = prefab, spawnCount = at.Length };
		foreach (Vector3 p in at)
		{
			GameObject loc = Obj("SpawnPoint", parent);
			loc.transform.position = p;
			s.spawnLocations.Add(loc);
		}
		return s;
	}

	// A ship body: no gravity, kept on the plane, a shield mesh, weapon points and a hull segment.
	static Ship WaveShip(string name, float health, int guns)
	{
		GameObject go = Obj(name, null, typeof(Rigidbody), typeof(SphereCollider), typeof(AudioSource));
		Rigidbody rb = go.GetComponent<Rigidbody>();
		rb.useGravity = false;
		// Frozen in y so the body stays on the plane; hull radius 1.5, shield 2.5.
		rb.constraints = RigidbodyConstraints.FreezePositionY;
		go.GetComponent<SphereCollider>().radius = 1.5f;
		Ship s = go.AddComponent<Ship>();
		s.objectName = name;
		s.maxHealth = s.health = health;
		s.shieldMesh = Obj("ShieldMesh", go.transform, typeof(SphereCollider), typeof(MeshRenderer));
		s.shieldMesh.GetComponent<SphereCollider>().radius = 2.5f;
		s.weaponPoints = new WeaponPoint[guns];
		for (int i = 0; i < guns; i++)
		{
			WeaponPoint w = s.weaponPoints[i] = Obj("WeaponPoint", go.transform, typeof(MeshRenderer)).AddComponent<WeaponPoint>();
			w.ship = s;
			// Guns are spaced 2 apart across x, centred, 3 ahead: 2 guns sit at x -1 and 1, 3 guns
			// at -2, 0 and 2.
			w.transform.localPosition = new Vector3(2f * i - guns + 1f, 0f, 3f);
		}
		// Enemies keep no module points; WavePlayerShip replaces this with two.
		s.modulePoints = new ModulePoint[0];
		s.hullSegments.Add(new HullSegment { meshObject = Obj("Hull", go.transform, typeof(MeshRenderer)) });
		return s;
	}

	static GameObject WavePlayerShip(string name, float health, int guns)
	{
		Ship s = WaveShip(name, health, guns);
		// Two module points; only the second sets modulePointID, to 1.
		s.modulePoints = new[] { new ModulePoint { ship = s }, new ModulePoint { ship = s, modulePointID = 1 } };
		s.thrusterFront = Add<ParticleSystem>("ThrusterFront", s.transform);
		s.thrusterLeft = Add<ParticleSystem>("ThrusterLeft", s.transform);
		s.thrusterRight = Add<ParticleSystem>("ThrusterRight", s.transform);
		s.thrusterParticles.Add(Add<ParticleSystem>("Thruster", s.transform));
		GameObject engine = Obj("EngineHull", s.transform, typeof(MeshRenderer));
		Add<ParticleSystem>("Flame", engine.transform);
		// The engine hull is a second segment, flagged isEngine, with a Flame particle child.
		s.hullSegments.Add(new HullSegment { meshObject = engine, isEngine = true });
		return EngineHost.MarkPrefab(s.gameObject);
	}

	// Enemy kind 1 Drone, 2 Swarmer, 3 Spinner, 4 Razorback, 5 Sentry (not yet marked a prefab).
	public static GameObject WaveFoe(int kind)
	{
		// The kind indexes the name table and the AI table below; kind 5 gets 60 health, kinds 1
		// to 4 get 30, and each has one gun.
		Ship s = WaveShip(new[] { "", "Drone", "Swarmer", "Spinner", "Razorback", "Sentry" }[kind], kind == 5 ? 60f : 30f, 1);
		s.tag = "Ship";
		s.faction = 1;
		s.touchable = s.spawnReplacement = true;
		s.shipID = new[] { 0, 3, 4, 5, 7, 6 }[kind];
		s.scanRange = 100f;
		s.shield = new Shield(0, 0, 0, "", "", 20f, 20f, 0.1f, 3f, 0f, null);
		s.engine = new Engine(0, "", 10f, 20f, 200f);
		Type[] ai = { null, typeof(AIShipHostile), typeof(AIShipSwarmer), typeof(AIShipSpinner), typeof(AIShipRazorback), typeof(AISentry) };
		// The AI component type comes from the table by kind and is used through AIBase for the
		// shared follow and fire distances.
		var brain = (AIBase)s.gameObject.AddComponent(ai[kind]);
		brain.maxFollow = 60f;
		brain.fireDistance = 30f;
		brain.minFollow = 10f;
		Rigidbody rb = s.GetComponent<Rigidbody>();
		if (brain is AIShipSpinner spinner)
		{
			// The spinner takes the body, the only weapon point and a new FirePoint child.
			spinner.RB = rb;
			spinner.wp = s.weaponPoints[0];
			spinner.fp = Obj("FirePoint", s.transform, typeof(MeshRenderer)).AddComponent<FirePoint>();
		}
		if (brain is AIShipRazorback razor)
		{
			razor.RB = rb;
			// The razorback uses its one weapon point for both wp and fp and gets its own Missile
			// prefab; through foe's cache this happens once per battle build.
			razor.wp = razor.fp = s.weaponPoints[0].gameObject;
			GameObject missile = Obj("Missile", null, typeof(Rigidbody), typeof(SphereCollider));
			missile.GetComponent<Rigidbody>().useGravity = false;
			missile.AddComponent<Missile>().RB = missile.GetComponent<Rigidbody>();
			razor.missilePrefab = EngineHost.MarkPrefab(missile);
		}
		if (brain is AISentry sentry) sentry.State = AIBase.AIState.STATE_Idle;
		return s.gameObject;
	}
}
