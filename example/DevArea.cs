// The dev area 000_DevArea: the wave scene's base with no spawn waves (the area stays open), a dummy to shoot,
// loot, the touch and test controls, and the scenery scripts.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildDevArea()
	{
		WaveManager wm = BuildBattle(0);
		wm.noEnemies = true;
		wm.enemiesMax = wm.enemiesRemaining = 1;
		var dummy = Obj("Dummy", null, typeof(SphereCollider)).AddComponent<SpaceObject>();
		dummy.tag = "Dummy";
		dummy.touchable = true;
		dummy.transform.position = At(25f, 15f);
		dummy.GetComponent<SphereCollider>().radius = 2f;

		GameObject loot = Obj("Loot", null, typeof(Rigidbody), typeof(SphereCollider));
		loot.transform.position = At(0f, -15f);
		loot.GetComponent<Rigidbody>().useGravity = false;
		var lo = loot.AddComponent<LootableObject>();
		lo.readyColor = Color.green;
		lo.notReadyColor = Color.red;
		for (int i = 0; i < 2; i++) lo.flares.Add(Add<LensFlare>("Flare", loot.transform));
		foreach (LensFlare f in lo.flares) f.color = Color.red;

		// Touch stick (GUITexture) at 10% / 20% of the screen, centre (128, 144) px, knob within 30 px.
		GUITexture gt = Obj("TouchStick", null, typeof(GUITexture)).GetComponent<GUITexture>();
		gt.pixelInset = new Rect(-40f, -40f, 80f, 80f);
		gt.transform.position = new Vector3(0.1f, 0.2f, 0f);
		var rounded = gt.gameObject.AddComponent<JoystickRounded>();
		rounded.radius = 30f;
		rounded.deco = Obj("TouchStickDeco", null, typeof(GUITexture)).GetComponent<GUITexture>();
		rounded.deco.pixelInset = new Rect(-60f, -60f, 120f, 120f);
		rounded.deco.transform.position = gt.transform.position;
		rounded.deco.gameObject.AddComponent<JoystickDeco>().parentJoystick = rounded;

		// uGUI stick at (1130, 150) px, radius 50, and what it drives.
		Transform dev = Ui<Canvas>("DevCanvas", null).transform;
		Joystick stick = Ui<Joystick>("TestStick", dev);
		((RectTransform)stick.transform).sizeDelta = new Vector2(100f, 100f);
		stick.transform.position = new Vector3(1130f, 150f, 0f);
		stick.stick = Obj("Knob", stick.transform, typeof(RectTransform)).transform;
		Add<TestObjectForControl>("ControlTest").Joystick = stick;
		Transform turretBase = Obj("TurretBase").transform;
		turretBase.position = At(-40f, -20f);
		Add<TurretControl>("Turret", turretBase).joystick = stick;
		Add<JoysticDataTest>("StickData").joystick = stick;
		JoyScale scale = Add<JoyScale>("JoyScale");
		scale.joy = stick;
		scale.rec = (RectTransform)stick.transform;
		Image black = Ui<Image>("Blackout", dev);
		black.gameObject.AddComponent<AlphaBlackoutfitting>().blackout = black;

		// Spun by a drag that starts on it (a 4-unit box added on demand).
		GameObject rock = Obj("SpinRock");
		rock.AddComponent<TouchSpinObject>();
		rock.transform.position = At(-30f, 20f);
		rock.transform.localScale = new Vector3(4f, 4f, 4f);

		// One path search on the first frame.
		TestScript path = Add<TestScript>("PathTest");
		path.pathing = GameObject.Find("_SCENE_AINodes").GetComponent<AIPaths>();
		(path.one = Obj("PathFrom")).transform.position = At(40f, -5f);
		(path.two = Obj("PathTo")).transform.position = At(-40f, 5f);
		path.now = true;

		Add<PlanetSpin>("Planet").spinRate = 5f;
		Add<RandSpin>("SpinAsteroid");
		Obj("Debris", null, typeof(Rigidbody)).AddComponent<SpaceDecoRotate>().GetComponent<Rigidbody>().useGravity = false;
		SunFlare sun = Add<SunFlare>("Sun");
		sun.pLight = sun.gameObject.AddComponent<Light>();
		Add<IdleCameraMove>("IdleCamera").speed = 1f;
		Add<SimpleMove>("Drifter").moveDirection = new Vector3(0f, 0f, 0.05f);
		MeshRenderer neb = Add<MeshRenderer>("Nebula");
		neb.sharedMaterials = new[] { new Material(Shader.Find("Additive")), new Material(Shader.Find("Additive")) };
		neb.gameObject.AddComponent<SetRenderQueue>();
		Camera.main.gameObject.AddComponent<EnableCameraDepthInForward>();
	}
}
