// The example host: builds the game's scenes in code on the engine stand-in and drives the loop from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Last position per touch finger id, so a later touch on that finger can derive deltaPosition;
	/// Start clears it.
	/// </summary>
	static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();

	// A fresh engine with every scene registered and scene 0 loaded.
	public static void Start(string prefsFile = null)
	{
		EngineHost.Reset();
		fingers.Clear();
		// Prefs are loaded before scenes are registered and scene 0 is built, so that scene
		// already sees the file's values.
		if (prefsFile != null) PlayerPrefs.Load(prefsFile);
		Scenes.Register();
		EngineHost.Load(0);
	}

	static void Say(string line) { EngineHost.Output?.Invoke(line); }

	public static void Run(int frames)
	{
		// Stops early on a quit request: run 100 with a quit on frame 3 advances three frames.
		for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) EngineHost.Frame();
	}

	// OBJECT is an active object's name, or Name#N for the Nth (from 1) active object of that name.
	public static GameObject Find(string spec)
	{
		// "Enemy#3" gives n = 3: the first two active objects named Enemy are skipped and the
		// third is returned, or null if there are fewer; without '#' it is the first match.
		string[] p = spec.Split('#');
		int n = p.Length > 1 ? int.Parse(p[1]) : 1;
		return EngineHost.SceneObjects.Where(g => g.name == p[0] && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
	}

	static object Arg(string s)
	{
		// Int is tried before float, so "3" arrives as an int and "2.5" as a float; then bool,
		// else the string itself.
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse(s, out bool b)) return b;
		return s;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Runs one command line; false when the run should end.
	public static bool Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return true;
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject go;
		switch (w[0])
		{
			case "load":
				// A number loads by build index, anything else is passed as the scene name; one
				// frame then runs so the new scene starts before the next command.
				EngineHost.Load(int.TryParse(w[1], out int index) ? index : (object)w[1]);
				Run(1);
				break;
			case "run": Run(int.Parse(w[1])); break;
			case "send":
				if ((go = Need(w[1])) != null && !EngineHost.Send(go, w[2], w.Skip(3).Select(Arg).ToArray())) Say("no method " + w[2] + " on " + w[1]);
				break;
			case "key": EngineHost.SetKey(Enum.Parse<KeyCode>(w[1]), w[2] == "down"); break;
			// Cut from the trimmed line rather than rebuilt from w, so spacing inside the text is
			// kept.
			case "type": EngineHost.TypeText(line.Substring(5)); break;
			// Words between the command and the last form the axis name: "axis Mouse X 0.5" sets
			// "Mouse X" to 0.5.
			case "axis": Input.SetAxis(string.Join(" ", w[1..^1]), F(w[^1])); break;
			case "mouse": Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0f); break;
			case "button": Input.Set(KeyCode.Mouse0 + int.Parse(w[1]), w[2] == "down"); break;
			case "touch":
				int id = int.Parse(w[1]);
				var pos = new Vector2(F(w[2]), F(w[3]));
				var phase = Enum.Parse<TouchPhase>(w[4], true);
				// Delta is zero on Began or for an unseen finger, else measured from the last
				// position: (100, 100) then (130, 90) gives (30, -10).
				Vector2 last = fingers.TryGetValue(id, out Vector2 l) && phase != TouchPhase.Began ? l : pos;
				fingers[id] = pos;
				Input.SetTouch(new Touch { fingerId = id, position = pos, deltaPosition = pos - last, phase = phase });
				break;
			case "pointer":
				if ((go = Need(w[1])) == null) break;
				var data = new PointerEventData { position = new Vector2(F(w[3]), F(w[4])) };
				// Handlers are called straight on the named object's components, with no raycast,
				// and the event carries only the position.
				foreach (Component c in go.GetComponents<Component>())
				{
					if (w[2] == "down" && c is IPointerDownHandler d) d.OnPointerDown(data);
					if (w[2] == "drag" && c is IDragHandler g) g.OnDrag(data);
					if (w[2] == "up" && c is IPointerUpHandler u) u.OnPointerUp(data);
				}
				break;
			case "show": foreach (string s in Show()) Say(s); break;
			case "list": foreach (GameObject r in EngineHost.SceneObjects.Where(g => g.transform.parent == null && g.activeInHierarchy)) List(r.transform, ""); break;
			case "inspect": if ((go = Need(w[1])) != null) Inspect(go); break;
			case "prefs": foreach (var p in PlayerPrefs.All) Say(p.Key + " = " + p.Value); break;
			case "quit": return false;
			default: Say("unknown command: " + w[0]); break;
		}
		// Also false once a command has made the game request a quit.
		return !EngineHost.QuitRequested;
	}

	static GameObject Need(string spec)
	{
		GameObject go = Find(spec);
		if (go == null) Say("no active object " + spec);
		return go;
	}

	// The screen as text.
	public static List<string> Show()
	{
		var lines = new List<string>();
		foreach (GameObject g in EngineHost.SceneObjects.Where(g => g.activeInHierarchy))
			foreach (Component c in g.GetComponents<Component>())
			{
				if (c is Text t && t.enabled) lines.Add("text " + g.name + ": " + t.text);
				if (c is Slider s && s.enabled) lines.Add("slider " + g.name + ": " + s.value.ToString(CultureInfo.InvariantCulture) + " of " + s.maxValue.ToString(CultureInfo.InvariantCulture));
				// Only Filled images are listed, so bars show as their fill amount.
				if (c is Image i && i.enabled && i.type == Image.Type.Filled) lines.Add("image " + g.name + ": " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
				if (c is SpaceObject so && so.enabled)
					lines.Add("object " + g.name + " at " + g.transform.position + " health " + so.health.ToString(CultureInfo.InvariantCulture)
						+ (so.shield != null ? " shield " + so.shield.shieldHealth.ToString(CultureInfo.InvariantCulture) : ""));
			}
		foreach (string label in EngineHost.LastLabels) lines.Add("label: " + label);
		return lines;
	}

	static void List(Transform t, string indent)
	{
		// Skip(1) drops the Transform every object carries first; only activeSelf children are
		// listed, two spaces deeper per level.
		Say(indent + t.gameObject.name + " [" + string.Join(", ", t.gameObject.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name)) + "]");
		foreach (Transform c in t) if (c.gameObject.activeSelf) List(c, indent + "  ");
	}

	static void Inspect(GameObject go)
	{
		Transform t = go.transform;
		Say("position " + t.position + " euler " + t.eulerAngles + " scale " + t.localScale);
		foreach (Component c in go.GetComponents<Component>())
		{
			Say(c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object v = f.GetValue(c);
				// Unity objects print by name, or null when they compare equal to null;
				// collections print only their count, as "[3]".
				Say("  " + f.Name + " = " + (v is UnityEngine.Object o ? (o == null ? "null" : o.name) : v is System.Collections.ICollection col ? "[" + col.Count + "]" : v ?? "null"));
			}
			if (c is Renderer r) foreach (Material m in r.sharedMaterials) Say("  material " + m?.name + " color " + m?.color + " renderQueue " + m?.renderQueue);
		}
	}
}
