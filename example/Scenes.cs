// The scenes, built in code (no scene files), registered under the names src/ loads, in build order.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("000_Splash", BuildSplash);
		EngineHost.RegisterScene("000_MainMenu", BuildMenu);
		EngineHost.RegisterScene("000_Fitting", BuildMenu);
		EngineHost.RegisterScene("000_DevArea", BuildDevArea);
		for (int w = 1; w <= 5; w++) { int n = w; EngineHost.RegisterScene("00" + n + "_Wave0" + n, () => BuildBattle(n)); }
	}

	// An object under parent (or at the root) with the given components.
	public static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// A UI object (RectTransform) with one component.
	public static T Ui<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent, typeof(RectTransform)).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Ui<Text>(name, parent);
		t.text = text;
		return t;
	}

	// "_SCENE_Databases": GlobalObjects wired to its five databases, with the console, its orbit camera and LoadFPS.
	static GlobalObjects Databases()
	{
		GameObject db = Obj("_SCENE_Databases", null, typeof(GlobalObjects), typeof(DatabaseWeapons), typeof(DatabaseModules),
			typeof(DatabaseShields), typeof(DatabaseEngines), typeof(DatabaseShips), typeof(CConsole), typeof(LoadFPS));
		var g = db.GetComponent<GlobalObjects>();
		g.databaseWeapons = db.GetComponent<DatabaseWeapons>();
		g.databaseModules = db.GetComponent<DatabaseModules>();
		g.databaseShields = db.GetComponent<DatabaseShields>();
		g.databaseEngines = db.GetComponent<DatabaseEngines>();
		g.databaseShips = db.GetComponent<DatabaseShips>();
		g.console = db.GetComponent<LoadFPS>().console = db.GetComponent<CConsole>();
		g.console.orbCamera = EngineHost.MarkPrefab(Obj("OrbitCamera", null, typeof(Camera), typeof(CMouseOrbit)));
		return g;
	}

	// Blank placeholder art and sound.
	public static Sprite Sprite(string name) { return new Sprite { name = name }; }
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	// A panel that starts inactive.
	public static GameObject Hidden(string name, Transform parent)
	{
		GameObject go = Obj(name, parent, typeof(RectTransform));
		go.SetActive(false);
		return go;
	}

	static void BuildSplash()
	{
		Transform canvas = Ui<Canvas>("Canvas", null).transform;
		var splash = Add<MainMenuSplash>("Splash", canvas);
		splash.loadingPanel = Hidden("LoadingPanel", canvas);
		splash.logoPanel = Obj("LogoPanel", canvas, typeof(RectTransform));
	}
}
