// Stand-in for the Unity engine's runtime (UnityEngine): objects, components, the scripts' messages,
// the frame loop, scenes, time, input, saved preferences and web requests. It draws nothing: the
// example program (example/) builds the scenes and drives the frames in place of the Unity player.
// Only the members that the game's scripts call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Object {
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		static bool Alive (Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static bool operator == (Object a, Object b) {
			return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return Alive(o);
		}

		public static void Destroy (Object obj, float t = 0f) {
			Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate (Object obj) {
			obj.Remove();
		}

		internal virtual void Remove () {
			destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find (string name) {
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (Engine.running && activeInHierarchy) {
				Engine.Wake(c);
			}
			return c;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T> () where T : class {
			return components.OfType<T>().ToArray();
		}

		// Objects that become active in the hierarchy get Awake (the first time) and OnEnable.
		public void SetActive (bool value) {
			// Setting false only clears the flag: no OnDisable is sent, where Unity sends it to
			// each enabled script below.
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && Engine.running) {
				foreach (GameObject o in Engine.objects.ToArray()) {
					if (o.activeInHierarchy && o.IsUnder(this)) {
						foreach (Component c in o.components.ToArray()) {
							Engine.Wake(c);
						}
					}
				}
			}
		}

		bool IsUnder (GameObject root) {
			return this == root || (transform.parent && transform.parent.gameObject.IsUnder(root));
		}

		/// <summary>
		/// A method no script has is skipped silently, where Unity's SendMessage logs an error for
		/// a message with no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) {
				Engine.Call(b, methodName, value);
			}
		}

		internal override void Remove () {
			base.Remove();
			Engine.objects.Remove(this);
			foreach (Component c in components.ToArray()) {
				c.Remove();
			}
			foreach (GameObject child in Engine.objects.Where(o => ReferenceEquals(o.transform.parent, transform)).ToArray()) {
				child.Remove();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T> () where T : class {
			return gameObject.GetComponents<T>();
		}

		// The engine's own work on this component each frame (physics, animation).
		internal virtual void Step (float dt) {
		}

		internal override void Remove () {
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public static void print (object message) {
			Debug.Log(message);
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine, frame = Engine.frame };
			if (Engine.Resume(c)) {
				Engine.routines.Add(c);
			}
			return c;
		}

		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName) {
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;

		// No rotation is kept: nothing in the game reads it.
		public void LookAt (Vector3 worldPosition) {
		}

		public void Translate (Vector3 translation) {
			position = position + translation;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float until;
		internal int frame;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// The player loop: scenes, script messages, coroutines, invokes, delayed destroys, GUI and the
	// camera's image effects, one fixed frame at a time.
	public static class Engine {
		public static float frameTime = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector2? click;
		public static List<string> drawn = new List<string>();
		public static bool quit;
		internal static string[] scenes;
		internal static bool running = true;
		internal static int frame;
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Action<string> build;
		static string next;

		internal class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal float next;
			internal float rate;
		}

		// Starts the game: reads the saved preferences and loads the first scene of the build.
		public static void Start (string[] sceneNames, Action<string> builder) {
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			scenes = sceneNames;
			build = builder;
			quit = false;
			PlayerPrefs.Load();
			Time.time = 0f;
			Time.timeScale = 1f;
			next = scenes[0];
			Load();
		}

		internal static void Request (string scene) {
			if (Array.IndexOf(scenes, scene) < 0) {
				Debug.Log("Scene '" + scene + "' is not in the build");
				return;
			}
			next = scene;
		}

		public static void Run (float seconds) {
			for (int i = Mathf.RoundToInt(seconds / frameTime); i > 0 && !quit; i--) {
				Frame();
			}
		}

		public static void Frame () {
			frame++;
			Time.unscaledDeltaTime = frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Live()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			// One FixedUpdate runs each frame whenever scaled time moves, where Unity steps
			// FixedUpdate by a fixed slice of scaled time, so at timeScale 0.5 it would run every
			// other frame.
			if (Time.deltaTime > 0f) {
				Send("FixedUpdate");
			}
			foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToArray()) {
				foreach (Component c in o.components.ToArray()) {
					c.Step(Time.deltaTime);
				}
			}
			Send("Update");
			foreach (Invocation i in invokes.ToArray()) {
				if (invokes.Contains(i) && Time.time >= i.next) {
					i.next += i.rate;
					Call(i.owner, i.method);
				}
			}
			foreach (Coroutine c in routines.ToArray()) {
				if (!c.owner) {
					routines.Remove(c);
				} else if (c.owner.gameObject.activeInHierarchy && c.frame < frame && Time.time >= c.until && !Resume(c)) {
					routines.Remove(c);
				}
			}
			foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
				if (Time.time >= d.Value) {
					destroys.Remove(d);
					if (d.Key) {
						d.Key.Remove();
					}
				}
			}
			drawn.Clear();
			Send("OnGUI");
			click = null;
			keys.Clear();
			Camera cam = Camera.main;
			if (cam) {
				foreach (MonoBehaviour b in cam.GetComponents<MonoBehaviour>()) {
					if (b.enabled) {
						Call(b, "OnRenderImage", new RenderTexture(), new RenderTexture());
					}
				}
			}
			if (next != null) {
				Load();
			}
		}

		static void Send (string message) {
			foreach (MonoBehaviour b in Live()) {
				if (b) {
					Call(b, message);
				}
			}
		}

		static MonoBehaviour[] Live () {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToArray();
		}

		// Replaces the scene with the objects the builder makes for the requested one, then wakes them.
		static void Load () {
			// Objects go without the OnDisable and OnDestroy messages Unity sends when a scene
			// unloads.
			foreach (GameObject o in objects.ToArray()) {
				o.Remove();
			}
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			Application.loadedLevelName = next;
			next = null;
			Time.timeSinceLevelLoad = 0f;
			running = false;
			build(Application.loadedLevelName);
			running = true;
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component c in o.components.ToArray()) {
					if (o.activeInHierarchy) {
						Wake(c);
					}
				}
			}
		}

		internal static void Wake (Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) {
				return;
			}
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled) {
				Call(b, "OnEnable");
			}
		}

		internal static bool Resume (Coroutine c) {
			if (!c.routine.MoveNext()) {
				return false;
			}
			// Any other yielded value, another Coroutine included, resumes next frame, where Unity
			// waits for a yielded coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.until = wait == null ? 0f : Time.time + wait.seconds;
			c.frame = frame;
			return true;
		}

		// Calls a script's method by name, as Unity sends its messages; a missing one is skipped.
		public static object Call (object target, string method, params object[] args) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) {
				return null;
			}
			// An exception from a script is rethrown as itself and ends the run, where Unity logs
			// it and goes on with the frame.
			try {
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float time;
		public static float timeSinceLevelLoad;
		public static float timeScale = 1f;
	}

	public static class Application {
		public static string loadedLevelName;
		public static int loadedLevel { get { return Array.IndexOf(Engine.scenes, loadedLevelName); } }

		public static void LoadLevel (int index) {
			Engine.Request(Engine.scenes[index]);
		}

		public static void LoadLevel (string name) {
			Engine.Request(name);
		}

		public static void OpenURL (string url) {
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit () {
			Debug.Log("Quit");
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	// Kept in the text file named by the setting PLAYERPREFS (default playerprefs.txt), one key=value a line.
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		internal static void Load () {
			prefs.Clear();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.IndexOf('=');
					prefs[line.Substring(0, i)] = line.Substring(i + 1);
				}
			}
		}

		public static void Save () {
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey (string key) {
			return prefs.ContainsKey(key);
		}

		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return prefs.ContainsKey(key) && int.TryParse(prefs[key], out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = "" + value;
		}

		public static string GetString (string key) {
			string value;
			return prefs.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}
	}

	// A GET of the URL's path and query on the game server named by the setting GAME_SERVER
	// (default http://127.0.0.1:8099). It finishes before the constructor returns; text is empty
	// when the request fails.
	public class WWW {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public string text = "";

		public WWW (string url) {
			string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8099";
			try {
				text = client.GetStringAsync(server + new Uri(url).PathAndQuery).Result;
			} catch (Exception) {
			}
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains(key);
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720, where Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	// Immediate-mode GUI: what is drawn is listed in Engine.drawn; a button is pressed by a click inside it.
	public static class GUI {
		public static bool Button (Rect position, string text) {
			Engine.drawn.Add("button '" + text + "' at " + position);
			return Engine.click.HasValue && position.Contains(Engine.click.Value);
		}

		public static void Label (Rect position, string text) {
			Engine.drawn.Add("label '" + text + "' at " + position);
		}
	}
}
