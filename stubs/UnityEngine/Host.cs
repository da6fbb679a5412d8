// Stand-in for the Unity engine, not the engine itself: the frame loop (Host), time, input, saved
// preferences, level loading and the console. The host (example or test) builds a scene's objects,
// then steps frames, and delivers contacts and clicks through SendMessage as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class Invoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double next;
			internal float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static (int index, string name)? pendingLevel;
		static int frame;

		/// <summary>Scene names by build index, for LoadLevel(string) and loadedLevelName.</summary>
		public static string[] levelNames = new string[0];

		/// <summary>Builds the objects of the level with this index once the engine has loaded it.</summary>
		public static Action<int> buildLevel;

		/// <summary>Exceptions thrown by the game's messages and coroutines; the engine logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Clears every object and all of the engine's static state.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			errors.Clear();
			pendingLevel = null;
			frame = 0;
			levelNames = new string[0];
			buildLevel = null;
			Time.now = 0;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.axes.Clear();
			Input.keysDown.Clear();
			Input.mouseButtonsDown.Clear();
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.DeleteAll();
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.openedURL = null;
			RenderSettings.ambientLight = Color.white;
			Random.generator = new System.Random(0);
		}

		/// <summary>One frame: pending Awake/OnEnable/Start, FixedUpdate, Update, coroutines and
		/// invokes, LateUpdate, end-of-frame coroutines, destroys and level loads.</summary>
		public static void Step(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			while (Wake()) { }
			// FixedUpdate runs exactly once per Step, whatever dt is. Unity runs it on its own
			// fixed timestep, zero or several times a frame.
			Broadcast("FixedUpdate");
			Broadcast("Update");
			Resume(false);
			foreach (Invoke i in invokes.ToArray())
			{
				if (i.next > Time.now || !invokes.Contains(i)) continue;
				if (i.rate > 0f) i.next += i.rate; else invokes.Remove(i);
				Call(i.owner, FindMethod(i.owner.GetType(), i.method, 0), null);
			}
			Broadcast("LateUpdate");
			Resume(true);
			foreach (var d in destroys.ToArray())
				if (d.at <= Time.now && destroys.Remove(d)) DestroyNow(d.obj);
			if (pendingLevel is (int index, string name))
			{
				pendingLevel = null;
				foreach (GameObject go in objects.ToArray()) DestroyNow(go);
				Application.loadedLevel = index;
				Application.loadedLevelName = name;
				Debug.Log("Loaded level " + index + " " + name);
				buildLevel?.Invoke(index);
			}
			Input.keysDown.Clear();
			Input.mouseButtonsDown.Clear();
		}

		/// <summary>Steps frames of dt seconds until the given game time has passed.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (int n = (int)Math.Round(seconds / dt); n > 0; n--) Step(dt);
		}

		internal static void RequestLevel(int index, string name) => pendingLevel = (index, name);

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb) all.Add(mb);
			return all;
		}

		static bool Live(MonoBehaviour mb) => mb && mb.gameObject.activeInHierarchy && mb.gameObject.components.Contains(mb);

		/// <summary>
		/// Awake and OnEnable wait for the next Step here. Unity calls them inside AddComponent or
		/// SetActive on an active object.
		/// </summary>
		static bool Wake()
		{
			bool any = false;
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!Live(mb)) continue;
				if (!mb.awoken) { mb.awoken = any = true; Message(mb, "Awake", null); }
				if (mb.enabled && !mb.onEnableCalled && Live(mb)) { mb.onEnableCalled = any = true; Message(mb, "OnEnable", null); }
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.enabled && !mb.started) { mb.started = any = true; Message(mb, "Start", null); }
			return any;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.enabled && mb.started) Message(mb, message, null);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.endOfFrame != endOfFrame || !coroutines.Contains(c)) continue;
				if (endOfFrame ? c.frame > frame : (c.frame >= frame || c.resumeAt > Time.now)) continue;
				Advance(c);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method = null)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { more = false; Log(e); }
			if (!more) { coroutines.Remove(c); return; }
			object wait = c.routine.Current;
			c.frame = frame;
			c.endOfFrame = wait is WaitForEndOfFrame;
			c.resumeAt = wait is WaitForSeconds w ? Time.now + w.seconds : Time.now;
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			return methods[(type, name, parameters)] = found;
		}

		/// <summary>Calls a message by reflection; one that returns IEnumerator runs as a coroutine.</summary>
		internal static bool Message(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return false;
			Call(mb, m, args);
			return true;
		}

		static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		static void Log(Exception e)
		{
			errors.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Message(mb, "OnDisable", null);
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Disable(mb);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivated(child.gameObject);
			coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// Destroyed behaviours get no OnDisable or OnDestroy message here, unlike in Unity, which
		/// sends both.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		/// <summary>As the engine's serializer does for scene objects: null public and
		/// [SerializeField] arrays, lists and strings become empty.</summary>
		internal static void FillSerializedDefaults(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
			}
		}
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float time => (float)now;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = "";

		/// <summary>The build's scene count.</summary>
		public static int levelCount => Host.levelNames.Length;

		/// <summary>The last URL asked for; nothing is opened.</summary>
		public static string openedURL;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) =>
			Host.RequestLevel(index, index < Host.levelNames.Length ? Host.levelNames[index] : index.ToString());

		/// <summary>
		/// A name missing from levelNames still queues a load with index -1. That load destroys
		/// every object and passes -1 to buildLevel, whereas Unity logs an error and loads nothing.
		/// </summary>
		public static void LoadLevel(string name) => Host.RequestLevel(Array.IndexOf(Host.levelNames, name), name);

		/// <summary>
		/// Returns nothing and loads at the end of the frame, like LoadLevel. Unity's version
		/// returns an AsyncOperation and loads in the background.
		/// </summary>
		public static void LoadLevelAsync(string name) => LoadLevel(name);

		public static void OpenURL(string url)
		{
			openedURL = url;
			Debug.Log("OpenURL " + url);
		}
	}

	/// <summary>Set by the host; the "down" sets last one frame.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> keysDown = new HashSet<string>();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetKeyDown(string name) => keysDown.Contains(name);
		public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are held here. Unity's PlayerPrefs also stores floats and strings and keeps
		/// them on disk between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class RenderSettings
	{
		public static Color ambientLight = Color.white;
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, and reseeded with 0 by Reset, so every run draws the same sequence. Unity
		/// seeds from a varying value at startup.
		/// </summary>
		internal static System.Random generator = new System.Random(0);

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
	}

	public static class Mathf
	{
		public static int Min(int a, int b) => Math.Min(a, b);

		/// <summary>
		/// A negative t keeps its sign through %, so t = -1 with length 2 gives -1. Unity's
		/// PingPong wraps t into range first and gives 1.
		/// </summary>
		public static float PingPong(float t, float length)
		{
			float r = t % (length * 2f);
			return length - Math.Abs(r - length);
		}
	}
}
