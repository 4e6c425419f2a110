// Plain stand-in for the Unity engine (UnityEngine): the frame loop a host drives, scene loading through a
// loader the host registers, cloning, deferred destroys, messages found by name, coroutines, and Time,
// Input, Screen, Application, PlayerPrefs and Debug. It prints what the screen shows through Engine.Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> building;
		static string pendingLevel;
		internal static double time, levelStart;
		internal static int frame;

		/// <summary>Receives every output line (scene, text, texture, active, audio, log, pref, label).</summary>
		public static Action<string> Output;
		/// <summary>Builds the named scene's objects; the host registers it. Names it does not know give an empty scene.</summary>
		public static Action<string> Loader;
		/// <summary>The scene names in build order, for LoadLevel(int) and loadedLevel.</summary>
		public static string[] LevelNames = new string[0];
		public static bool QuitRequested { get; internal set; }
		public static readonly List<string> Errors = new List<string>();

		/// <summary>
		/// Sets the invariant culture for the whole process, so numbers are always printed and
		/// parsed with a dot decimal whatever the host's locale, while Unity leaves the culture as
		/// the system sets it.
		/// </summary>
		static Engine() { CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture; CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

		internal static void Emit(string line) { if (building == null) Output?.Invoke(line); }
		internal static void Emit(Component c, string line) { if (!c.gameObject.isPrefab) Emit(line); }
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static List<GameObject> Live() { return objects.FindAll(g => !g.destroyed && !g.isPrefab); }
		/// <summary>The scene's objects, prefabs left out: what a test looks into.</summary>
		public static GameObject[] All() { return Live().ToArray(); }
		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy && !g.isPrefab)
					foreach (Component c in g.components.ToArray()) if (c is T t && !c.destroyed) yield return t;
		}

		/// <summary>Marks a built object as a prefab: it and its children run nothing until instantiated.</summary>
		public static void MarkPrefab(GameObject go) { go.prefab = true; }
		/// <summary>Runs the next frame's actions (a store's late answer, say) at that frame's start.</summary>
		public static void NextFrame(Action action) { nextFrame.Add(action); }

		/// <summary>Runs a builder as a scene file loads: objects are made and wired first, then woken.</summary>
		public static void Build(Action builder)
		{
			building = new List<Component>();
			List<Component> made;
			try { builder(); }
			finally { made = building; building = null; }
			foreach (Component c in made)
				if (!c.destroyed && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Awaken(c);
		}

		public static void LoadLevel(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keptOnLoad) DestroyNow(g);
			levelStart = time;
			// A name absent from LevelNames still loads through Loader, with loadedLevel -1; Unity
			// refuses to load a scene that is not in the build and logs an error.
			Application.loadedLevel = Array.IndexOf(LevelNames, name);
			Emit("scene " + name);
			Build(() => Loader?.Invoke(name));
			foreach (MonoBehaviour mb in Live<MonoBehaviour>().ToArray()) if (Runs(mb)) Send(mb, "OnLevelWasLoaded", Application.loadedLevel);
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }
		internal static void Quit() { QuitRequested = true; }

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, animation, physics, OnGUI, destroys, a pending load.</summary>
		public static void Step()
		{
			frame++;
			// Each frame lasts exactly 1/60 second times timeScale, so at timeScale 0.5 the clock
			// moves about 0.0083 a frame whatever real time passes; Unity measures the real time
			// between frames.
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			List<Action> actions = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action a in actions) Guard(a, "NextFrame");
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (Runs(mb) && !mb.started) { mb.started = true; Send(mb, "Start", null); }
			Call(all, "Update");
			foreach (Coroutine co in routines.ToArray()) Resume(co);
			routines.RemoveAll(co => co.done);
			Call(all, "LateUpdate");
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			// Physics advances once a frame, after Update and LateUpdate, and FixedUpdate is never
			// sent; Unity steps physics at a fixed rate, possibly several times a frame, before
			// Update.
			Physics.Step(Time.deltaTime);
			// OnGUI is sent once a frame here; Unity may call it several times a frame, once for
			// each GUI event such as layout and repaint.
			Call(behaviours.ToArray(), "OnGUI");
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
				if (d.Value < 0 || time >= d.Value) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
			Input.EndFrame();
		}

		static void Call(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour mb in all) if (Runs(mb) && mb.started) Send(mb, message, null);
		}

		internal static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.gameObject.isPrefab;
		}

		/// <summary>Clears every object, queue, clock and input, and reloads PlayerPrefs: a fresh start.</summary>
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); routines.Clear(); destroyQueue.Clear(); nextFrame.Clear(); Errors.Clear();
			pendingLevel = null; QuitRequested = false; time = levelStart = 0; frame = 0;
			Time.timeScale = 1; Time.deltaTime = 0;
			Input.Clear(); PlayerPrefs.Reload(); GUI.Clear(); Physics.Clear();
		}

		// --- components ---

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (building != null) building.Add(c);
			else if (!c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Awaken(c);
		}

		static void Awaken(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
			{
				mb.awoken = true;
				Send(mb, "Awake", null);
				if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable", null);
			}
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].transform.children) list.Add(t.gameObject);
			return list;
		}

		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			List<GameObject> tree = Subtree(go);
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			bool changed = false;
			foreach (GameObject g in recursive ? tree : tree.Take(1)) { changed |= g.selfActive != value; g.selfActive = value; }
			if (building != null || go.isPrefab) return;
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				changed = true;
				foreach (Component c in tree[i].components.ToArray())
				{
					if (!(c is MonoBehaviour mb)) continue;
					if (now) { if (!mb.awoken) Awaken(mb); else if (mb.enabled) Send(mb, "OnEnable", null); }
					else if (mb.awoken)
					{
						if (mb.enabled) Send(mb, "OnDisable", null);
						mb.StopAllCoroutines();
					}
				}
			}
			if (changed && tree.Any(g => g.GetComponent(typeof(GUIElement)) != null)) Emit("active " + go.name + " " + (value ? "true" : "false"));
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building != null || b.gameObject.isPrefab) return;
			if (b is GUIElement) Emit("active " + b.name + " " + (b.enabled ? "true" : "false"));
			if (b is MonoBehaviour mb && mb.awoken && mb.gameObject.activeInHierarchy) Send(mb, b.enabled ? "OnEnable" : "OnDisable", null);
		}

		// --- messages ---

		static MethodInfo Find(Type type, string name, bool withValue)
		{
			string key = type.FullName + "." + name + (withValue ? "/1" : "/0");
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = named.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? named.FirstOrDefault();
			}
			methods[key] = found;
			return found;
		}

		internal static void Send(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name, value != null);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result = null;
			Guard(() => result = m.Invoke(mb, args), mb.GetType().Name + "." + name);
			if (result is IEnumerator routine) StartRoutine(mb, routine);
		}

		static void Guard(Action action, string where)
		{
			// As in Unity, an exception in one script is logged and the frame goes on.
			try { action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				string line = e.GetType().Name + ": " + e.Message + " (" + where + ")";
				Errors.Add(line + "\n" + e.StackTrace);
				Emit("log " + line);
			}
		}

		// --- coroutines ---

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			owner.routines.Add(co);
			routines.Add(co);
			Advance(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			if (co.waitingFor != null && !co.waitingFor.done) return;
			if (frame < co.resumeFrame || time < co.resumeAt - 1e-6) return;
			co.waitingFor = null;
			Advance(co);
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved = false;
				Guard(() => moved = top.MoveNext(), co.owner.GetType().Name + " coroutine");
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; co.owner.routines.Remove(co); }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.resumeFrame = frame + 1;
				co.resumeAt = current is WaitForSeconds w ? (float)(time + w.seconds) : 0;
				co.waitingFor = current as Coroutine;
				return;
			}
		}

		// --- cloning and destroying ---

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.lossyScale;
			foreach (Component c in map.Values.OfType<Component>().ToArray()) Added(c);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject to = new GameObject(from.name) { layer = from.layer, tag = from.tag, selfActive = from.selfActive };
			map[from] = to;
			map[from.transform] = to.transform;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			if (parent != null) to.transform.AttachTo(parent);
			foreach (Component c in from.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component made = (Component)Activator.CreateInstance(c.GetType());
					to.Attach(made);
					map[c] = made;
				}
			foreach (Transform child in from.transform.children) CopyTree(child.gameObject, to.transform, map);
			return to;
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Serialized fields are copied, and references into the original's hierarchy lead to the copy's own parts.
			if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = t.Assembly == engineAssembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (serialized && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		// What Unity's serializer keeps: plain values, structs, engine objects and arrays of them.
		static bool Serializable(Type t)
		{
			// An array of arrays or a multidimensional array counts as serializable here, so
			// cloning copies it; Unity's serializer keeps neither kind.
			if (t.IsArray) return Serializable(t.GetElementType());
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return (object)o != null && map.TryGetValue(o, out Object mapped) ? mapped : value;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()) && array.Rank == 1)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// An instance of a [Serializable] class, and each such element of a cloned array, is
			// shared by reference between original and clone, whereas Unity gives the clone its
			// own copy.
			return value;
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			if ((object)obj != null) destroyQueue.Add(new KeyValuePair<Object, double>(obj, delay <= 0 ? -1 : time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				go.transform.AttachTo(null);
				objects.Remove(go);
				return;
			}
			Component comp = (Component)obj;
			if (comp is MonoBehaviour mb)
			{
				if (mb.awoken && !mb.gameObject.isPrefab)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable", null);
					Send(mb, "OnDestroy", null);
				}
				mb.StopAllCoroutines();
				behaviours.Remove(mb);
			}
			comp.destroyed = true;
			if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float time { get { return (float)Engine.time; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelStart); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Emit("log " + message); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Always reports LinuxPlayer whatever the host runs on, so code that branches by platform
		/// takes the Linux path; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get; internal set; } = -1;
		public static string persistentDataPath
		{
			get
			{
				// As in Unity, the folder exists by the time the game asks for it.
				string dir = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SideShooter");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void LoadLevel(int index) { Engine.RequestLevel(index >= 0 && index < Engine.LevelNames.Length ? Engine.LevelNames[index] : index.ToString()); }
		public static void Quit() { Engine.Quit(); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 960 by 640 pixels; Unity reports the real window or display size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		internal static void Reload() { values = null; }

		static void Set(string key, string value)
		{
			Values[key] = value;
			Engine.Emit("pref " + key + " = " + value);
			// Every set rewrites the whole file at once; Unity keeps changes in memory until Save
			// is called or the application quits.
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue; }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
	}

	public enum KeyCode
	{
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Space, Pause, Escape, Return, UpArrow, DownArrow, LeftArrow, RightArrow,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input as the host sets it before each frame: the mouse, its left button and the keys held.</summary>
	public static class Input
	{
		static bool button, lastButton;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// No touches ever exist here, so touch code never runs and only the mouse drives input;
		/// Unity reports real touches on touch devices.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		/// <summary>
		/// Only the left button (index 0) is tracked, and any other index reads as never pressed,
		/// unlike Unity, which reads the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButton(int index) { return index == 0 && button; }
		public static bool GetMouseButtonDown(int index) { return index == 0 && button && !lastButton; }
		public static bool GetMouseButtonUp(int index) { return index == 0 && !button && lastButton; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }

		public static void SetMouse(float x, float y, bool held) { mousePosition = new Vector3(x, y, 0); button = held; }
		public static void SetKeys(params KeyCode[] held) { keys.Clear(); keys.UnionWith(held); }

		internal static void EndFrame() { lastButton = button; lastKeys.Clear(); lastKeys.UnionWith(keys); }
		internal static void Clear() { button = lastButton = false; keys.Clear(); lastKeys.Clear(); mousePosition = Vector3.zero; }
	}
}
