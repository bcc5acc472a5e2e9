// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform), Instantiate, the player
// loop, level loading, Time, Screen, Application, Debug, PlayerPrefs and Input, plus the few calls the host needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) EngineHost.destroyQueue.Add((obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true, isPrefab, keep;
		internal int order;
		Transform _transform;
		string _tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			order = ++EngineHost.created;
			bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
			_transform = rect ? new RectTransform() : new Transform();
			_transform.go = this;
			this.components.Add(_transform);
			EngineHost.all.Add(this);
			foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, and CompareTag only compares strings. Unity throws
		/// when a tag that is not defined in the project's tag list is assigned.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool CompareTag(string t) { return _tag == t; }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (value == activeSelfField) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			EngineHost.ActiveChanged(this, was);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent(typeof(T)); if (c != null) return (T)(object)c; }
			return default(T);
		}
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (Transform t in transform.SelfAndDescendants())
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (!EngineHost.building && !isPrefab && activeInHierarchy) EngineHost.Wake(c);
			return c;
		}

		public void SendMessage(string methodName) { EngineHost.Send(this, methodName); }
		public void SendMessage(string methodName, object value) { EngineHost.Send(this, methodName, value); }
		/// <summary>
		/// The options argument is ignored, so a message that no component receives causes no error
		/// in this stub. Unity logs an error in that case under RequireReceiver, which is also what
		/// the shorter overloads use by default.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineHost.Send(this, methodName, value); }

		/// <summary>
		/// The whole name is compared with each live object's name, so a path such as
		/// "Parent/Child" finds nothing unless some object's name itself contains the slash. Unity
		/// walks the hierarchy when the name contains a '/'.
		/// </summary>
		public static GameObject Find(string name)
		{
			return EngineHost.SceneObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that was never defined gives an empty array in this stub. Unity throws, saying the
		/// tag is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.SceneObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
		/// <summary>
		/// Every type but Sphere gets a unit BoxCollider, and no MeshFilter is added. In Unity,
		/// Capsule and Cylinder get a CapsuleCollider, Plane and Quad get a MeshCollider, and each
		/// primitive also carries a MeshFilter with its mesh.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>().radius = 0.5f;
			else go.AddComponent<BoxCollider>().size = Vector3.one;
			go.AddComponent<MeshRenderer>();
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public bool CompareTag(string t) { return go.tag == t; }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (value == enabledField) return;
				enabledField = value;
				if (go == null || EngineHost.building || go.isPrefab || !go.activeInHierarchy) return;
				if (value) { EngineHost.Wake(this); } else EngineHost.Call(this, "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position
		{
			get { return parentField == null ? lp : parentField.TransformPoint(lp); }
			set { lp = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentField == null ? lr : parentField.rotation * lr; }
			set { lr = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentField == null ? ls : Vector3.Scale(parentField.lossyScale, ls); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Transform root { get { return parentField == null ? this : parentField.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) { t = t?.children.FirstOrDefault(c => c.gameObject.name == part); }
			return t;
		}
		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToList()) foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		public Transform parent { get { return parentField; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentField?.children.Remove(this);
			parentField = p;
			p?.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return parentField == null ? v : parentField.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(lr) * ((parentField == null ? p : parentField.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			if (relativeTo == Space.Self) lr = lr * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}
		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	// The player loop and the calls that the host and tests make.
	public static class EngineHost
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
		internal static int created;
		internal static bool building;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static object pendingLevel;
		static float fixedClock;
		static readonly List<Event> guiEvents = new List<Event>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static int ExceptionCount;
		public static bool QuitRequested;
		public static List<string> Labels = new List<string>(), LastLabels = new List<string>();
		public static List<string> Log = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		public static event Action FrameTick;

		public static IEnumerable<GameObject> SceneObjects { get { return all.Where(g => !g.destroyed && !g.isPrefab).ToList(); } }
		public static void Label(string text) { Labels.Add(text); }
		internal static void Print(string line) { Log.Add(line); Output?.Invoke(line); }

		// Scenes are registered in build order; LoadLevel by name or index builds one.
		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }
		public static void RequestLoad(object level) { pendingLevel = level; }

		// Marks a GameObject (and its children) as a prefab: out of the running scene, no callbacks.
		public static GameObject MarkPrefab(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants()) t.gameObject.isPrefab = true;
			return go;
		}

		// Clears every object, scene, input and setting between tests.
		public static void Reset()
		{
			foreach (GameObject g in all) g.destroyed = true;
			all.Clear(); destroyQueue.Clear(); scenes.Clear(); guiEvents.Clear(); Labels.Clear(); LastLabels.Clear(); Log.Clear();
			pendingLevel = null; fixedClock = 0; ExceptionCount = 0; QuitRequested = false; FrameTick = null;
			Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Physics.Reset();
			Application.loadedLevel = -1; Application.loadedLevelName = ""; Application.platform = RuntimePlatform.LinuxPlayer;
			QualitySettings.level = 5; Random.InitState(1);
		}

		// Builds a scene in code as a load would: objects first, then Awake and OnEnable on the active ones.
		public static void Build(Action build)
		{
			int first = all.Count;
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject g in all.Skip(first).ToList())
				if (!g.isPrefab && !g.destroyed && g.activeInHierarchy) foreach (Component c in g.components.ToList()) Wake(c);
		}

		public static void Frame()
		{
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Input.BeginFrame();
			StartPass();
			if (Time.timeScale > 0f)
			{
				fixedClock += Time.deltaTime;
				float dt = Time.deltaTime;
				while (fixedClock >= Time.fixedDeltaTime - 1e-5f)
				{
					fixedClock -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
				}
				Time.deltaTime = dt;
			}
			foreach (MonoBehaviour b in Live()) Call(b, "Update");
			FrameTick?.Invoke();
			var events = guiEvents.ToList();
			guiEvents.Clear();
			events.Add(new Event { type = EventType.Repaint });
			foreach (Event e in events)
			{
				Labels = new List<string>();
				Event.current = e;
				foreach (MonoBehaviour b in Live()) Call(b, "OnGUI");
			}
			LastLabels = Labels;
			Event.current = null;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.EndFrame();
			foreach (var d in destroyQueue.Where(d => d.due <= Time.time + 1e-5f).ToList())
			{
				destroyQueue.Remove(d);
				Kill(d.obj);
			}
			if (pendingLevel != null) LoadNow();
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in SceneObjects)
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is MonoBehaviour m && m.enabledField && m.started && !m.destroyed) list.Add(m);
			return list;
		}

		static void StartPass()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (GameObject g in SceneObjects)
				{
					if (!g.activeInHierarchy) continue;
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour m && m.enabledField && !m.started && !m.destroyed && g.activeInHierarchy)
						{
							m.started = again = true;
							Call(m, "Start");
						}
				}
			}
		}

		static void LoadNow()
		{
			object level = pendingLevel;
			pendingLevel = null;
			int index = level is int i ? i : scenes.FindIndex(s => s.name == (string)level);
			if (index < 0 || index >= scenes.Count) { Print("Level '" + level + "' couldn't be loaded because it is not registered."); return; }
			foreach (GameObject g in all.Where(g => !g.destroyed && g.transform.parent == null && !g.keep).ToList()) Kill(g);
			all.RemoveAll(g => g.destroyed);
			destroyQueue.RemoveAll(d => d.obj.destroyed);
			Physics.Reset();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			Build(scenes[index].build);
		}

		// Loads a level now (the host's and tests' start), then runs one frame.
		public static void Load(object level) { pendingLevel = level; LoadNow(); }

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				bool active = g.activeInHierarchy && !g.isPrefab;
				foreach (Transform t in g.transform.SelfAndDescendants().ToList())
					foreach (Component c in t.gameObject.components.ToList())
					{
						if (active && c is Behaviour b && b.enabledField && t.gameObject.activeInHierarchy) Call(b, "OnDisable");
						if (c is MonoBehaviour m && m.awoken) Call(c, "OnDestroy");
					}
				foreach (Transform t in g.transform.SelfAndDescendants().ToList())
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
				}
				g.transform.parentField?.children.Remove(g.transform);
				all.Remove(g);
				foreach (Transform t in g.transform.SelfAndDescendants().ToList()) all.Remove(t.gameObject);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabledField && c.go.activeInHierarchy) Call(b, "OnDisable");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// Awake (once) and OnEnable for a component that has become live.
		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour m && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (c is Behaviour b && b.enabledField && !c.destroyed && c.go.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (was == now || building || g.isPrefab) return;
			foreach (Transform t in g.transform.SelfAndDescendants().ToList())
			{
				bool chain = true;
				for (Transform x = t; x != g.transform; x = x.parentField) chain &= x.gameObject.activeSelfField;
				if (!chain) continue;
				foreach (Component c in t.gameObject.components.ToList())
					if (now) Wake(c);
					else if (c is Behaviour b && b.enabledField) Call(b, "OnDisable");
			}
		}

		static MethodInfo Find(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argc);
			return methods[key] = found;
		}

		// Calls a method by name as Unity's messages do; an exception is logged and counted, and the loop goes on.
		internal static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo mi = Find(c.GetType(), name, args.Length);
			if (mi == null) return false;
			try
			{
				ParameterInfo[] ps = mi.GetParameters();
				object[] conv = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
					conv[i] = args[i] is IConvertible && ps[i].ParameterType.IsPrimitive ? Convert.ChangeType(args[i], ps[i].ParameterType) : args[i];
				mi.Invoke(c, conv);
			}
			catch (TargetInvocationException e)
			{
				ExceptionCount++;
				Exception inner = e.InnerException ?? e;
				Print(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
			return true;
		}

		// Calls the method on every MonoBehaviour of the object (SendMessage, a button's On Click, the host's send).
		public static bool Send(GameObject go, string method, params object[] args)
		{
			bool any = false;
			foreach (Component c in go.components.ToList()) if (c is MonoBehaviour && !c.destroyed) any |= Call(c, method, args);
			return any;
		}

		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component a && !(a is Transform)) CopyFields(a, (Component)pair.Value, map);
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			if (!building && copy.activeInHierarchy)
				foreach (Transform t in copy.transform.SelfAndDescendants().ToList())
					if (t.gameObject.activeInHierarchy) foreach (Component c in t.gameObject.components.ToList()) Wake(c);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			g.tag = src.tag; g.layer = src.layer; g.activeSelfField = src.activeSelfField;
			Transform st = src.transform, gt = g.transform;
			gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
			if (st is RectTransform sr) ((RectTransform)gt).sizeDelta = sr.sizeDelta;
			map[src] = g; map[st] = gt;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentField = gt;
				gt.children.Add(cc.transform);
			}
			return g;
		}

		static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static IEnumerable<FieldInfo> Serialized(Type type, bool engine)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
		}

		static void CopyFields(object a, object b, Dictionary<object, object> map, int depth = 0)
		{
			bool engine = IsEngine(a.GetType());
			foreach (FieldInfo f in Serialized(a.GetType(), engine))
				if (engine || Serializable(f.FieldType)) f.SetValue(b, CopyValue(f.GetValue(a), map, depth));
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return IsEngine(t) && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
			if (v is Array arr)
			{
				Array n = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) n.SetValue(CopyValue(arr.GetValue(i), map, depth), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth));
				return n;
			}
			if (t.IsValueType || depth > 8 || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		// Input from the host: keys, typed characters, mouse, axes and touches.
		public static void SetKey(KeyCode key, bool down)
		{
			Input.Set(key, down);
			guiEvents.Add(new Event { type = down ? EventType.KeyDown : EventType.KeyUp, keyCode = key });
		}
		public static void TypeText(string text)
		{
			foreach (char ch in text) guiEvents.Add(new Event { type = EventType.KeyDown, character = ch });
		}
	}

	public static class Time
	{
		public static float deltaTime, time, unscaledDeltaTime = 1f / 60f, fixedDeltaTime = 0.02f, timeScale = 1f;
		public static int frameCount;
		internal static void Reset() { deltaTime = time = 0f; timeScale = 1f; frameCount = 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values (1280 by 720 at 96 dpi) until the host assigns others. In Unity
		/// they report the actual window and display, and they cannot be assigned.
		/// </summary>
		public static int width = 1280, height = 720;
		public static float dpi = 96f;
	}

	public static class QualitySettings
	{
		internal static int level = 5;
		public static void SetQualityLevel(int index) { level = index; }
		/// <summary>
		/// The second argument is ignored, and only the index is stored for GetQualityLevel. In
		/// Unity, changing the level changes the render settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class Application
	{
		/// <summary>
		/// targetFrameRate is stored but has no effect, because frames advance only when the host
		/// calls EngineHost.Frame. In Unity it throttles the player's frame rate.
		/// </summary>
		public static int loadedLevel = -1, targetFrameRate = -1;
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(int index) { EngineHost.RequestLoad(index); }
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }
		/// <summary>
		/// Quit only sets EngineHost.QuitRequested, and frames keep running for as long as the host
		/// keeps calling Frame. A built Unity player shuts down instead.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print(message?.ToString() ?? "Null"); }
		/// <summary>
		/// Warnings are printed exactly like Log lines, with no level to tell them apart. Unity
		/// marks them as warnings in the console.
		/// </summary>
		public static void LogWarning(object message) { EngineHost.Print(message?.ToString() ?? "Null"); }
		/// <summary>
		/// Both DrawLine overloads draw nothing. Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static string File;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

		// Each line: key, a tab, i or s, a tab, the value.
		public static void Save()
		{
			if (File != null) System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
		}
		public static void Load(string file)
		{
			File = file;
			if (!System.IO.File.Exists(file)) return;
			foreach (string[] p in System.IO.File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
		}
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		/// <summary>
		/// An axis the host never set gives 0, and a set axis is returned exactly as given. Unity
		/// throws for an axis that is not set up in the input settings, and it smooths keyboard
		/// axes over time.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// Host side: the state a frame reads.
		public static void Set(KeyCode key, bool isDown)
		{
			if (isDown && held.Add(key)) pendingDown.Add(key);
			if (!isDown && held.Remove(key)) pendingUp.Add(key);
		}
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetTouch(Touch touch) { touches.RemoveAll(t => t.fingerId == touch.fingerId); touches.Add(touch); }
		internal static void BeginFrame()
		{
			down = new HashSet<KeyCode>(pendingDown); up = new HashSet<KeyCode>(pendingUp);
			pendingDown.Clear(); pendingUp.Clear();
		}
		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
		}
		internal static void Reset()
		{
			held.Clear(); pendingDown.Clear(); pendingUp.Clear(); down.Clear(); up.Clear(); axes.Clear(); touches.Clear();
			mousePosition = Vector3.zero;
		}
	}
}

// src/ only imports this namespace.
namespace UnityEngine.SceneManagement { internal static class SceneManagement { } }
