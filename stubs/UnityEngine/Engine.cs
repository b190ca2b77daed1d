// Stand-in for the Unity engine's runtime: the frame loop, coroutines, scene loading and pointer
// input, plus Application, PlayerPrefs, Screen, Debug, Resources and Input. Engine is not Unity's:
// it is what the host calls to do Unity's part (register scenes, run frames, tap and drag).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resume;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Engine {
		internal const float deltaTime = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static string pendingScene;
		static Action input;
		static int frames;
		static double time;

		/// <summary>Exceptions the game threw; Unity logs them and goes on, and so does this.</summary>
		public static readonly List<Exception> errors = new List<Exception> ();

		/// <summary>The live objects, scene and prefabs, in the order they were made.</summary>
		public static IEnumerable<GameObject> all { get { return objects.ToArray (); } }

		public static void registerScene (string name, Action build) { builders[name] = build; }

		/// <summary>
		/// An object that is not in the scene: its scripts never run, and Instantiate puts an
		/// active clone of it in the scene.
		/// </summary>
		public static GameObject prefab (string name) {
			GameObject go = new GameObject (name);
			go.prefab = true;
			return go;
		}

		internal static void error (Exception e) {
			errors.Add (e);
			Console.WriteLine ("error: " + e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine start (MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine ();
			c.owner = owner;
			c.routine = routine;
			coroutines.Add (c);
			step (c);
			return c;
		}

		static void step (Coroutine c) {
			try {
				if (!c.routine.MoveNext ()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				error (e);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.frame = frames;
			c.resume = time + (wait == null ? 0 : wait.seconds) - 1e-6;
		}

		/// <summary>
		/// One frame of 1/30 s, in Unity's order: a pending scene load, Start, the pointer's input,
		/// Update, then the coroutines whose wait is over.
		/// </summary>
		public static void frame () {
			if (pendingScene != null) load ();
			frames++;
			time += deltaTime;
			foreach (MonoBehaviour mb in behaviours ())
				if (mb.live && !mb.started && !mb.destroyed) {
					mb.started = true;
					mb.message ("Start");
				}
			if (input != null) input ();
			input = null;
			foreach (MonoBehaviour mb in behaviours ())
				if (mb.live && mb.started && mb.enabled && !mb.destroyed) mb.message ("Update");
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (!c.done && c.frame < frames && time >= c.resume) step (c);
			}
			coroutines.RemoveAll (c => c.done);
		}

		public static void run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / deltaTime); i++) frame ();
		}

		static List<MonoBehaviour> behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) list.Add ((MonoBehaviour)c);
			return list;
		}

		static void load () {
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && !go.kept) go.destroy ();
			Console.WriteLine ("scene: " + name);
			builders[name] ();
		}

		/// <summary>
		/// Destroys everything, kept objects included, so a test starts from nothing.
		/// </summary>
		public static void reset () {
			foreach (GameObject go in objects.ToArray ()) go.destroy ();
			coroutines.Clear ();
			pendingScene = null;
			input = null;
			errors.Clear ();
			Resources.unload ();
		}

		static void send (GameObject go, string message) {
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour && ((MonoBehaviour)c).live) ((MonoBehaviour)c).message (message);
		}

		/// <summary>
		/// True while the object has an enabled BoxCollider2D, so OnMouseDown reaches it.
		/// </summary>
		public static bool takesTaps (GameObject go) {
			foreach (Component c in go.components)
				if (c is BoxCollider2D && ((BoxCollider2D)c).enabled) return true;
			return false;
		}

		static void pointAt (Vector3 world) { Input.mousePosition = new Vector3 (world.x * 100, world.y * 100, 0); }

		/// <summary>
		/// A frame with a tap: OnMouseDown and OnMouseUp while the object takes taps, and its
		/// Button's onClick.
		/// </summary>
		public static void tap (GameObject go) {
			input = () => {
				if (!go || !go.activeInHierarchy) return;
				pointAt (go.transform.position);
				if (takesTaps (go)) {
					send (go, "OnMouseDown");
					send (go, "OnMouseUp");
				}
				UI.Button button = go.GetComponent<UI.Button> ();
				if (button && button.enabled) button.onClick.Invoke ();
			};
			frame ();
		}

		/// <summary>
		/// A drag to world point (x, y) while the object takes taps: a frame with OnMouseDown, a
		/// frame with OnMouseDrag for each step of at most a quarter unit along the way, then a
		/// frame with OnMouseUp.
		/// </summary>
		public static void drag (GameObject go, float x, float y) {
			if (!go || !go.activeInHierarchy || !takesTaps (go)) return;
			Vector3 from = go.transform.position, to = new Vector3 (x, y, from.z);
			pointAt (from);
			input = () => send (go, "OnMouseDown");
			frame ();
			int steps = Math.Max (1, (int)Math.Ceiling (Vector2.Distance (from, to) / 0.25f));
			for (int i = 1; i <= steps; i++) {
				Vector3 at = Vector3.Lerp (from, to, (float)i / steps);
				input = () => {
					pointAt (at);
					if (go) send (go, "OnMouseDrag");
				};
				frame ();
			}
			input = () => {
				if (go) send (go, "OnMouseUp");
			};
			frame ();
		}
	}

	public static class Application {
		public static int targetFrameRate;

		/// <summary>
		/// The folder named by the environment variable PERSISTENT_DATA_PATH, else one under the
		/// user's local application data.
		/// </summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty (path)) path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "learning-game");
				Directory.CreateDirectory (path);
				return path;
			}
		}

		/// <summary>The scene is built at the start of the next frame.</summary>
		public static void LoadLevel (string name) { Engine.pendingScene = name; }

		public static void OpenURL (string url) { Console.WriteLine ("open url: " + url); }
	}

	/// <summary>
	/// Ints kept in the file PlayerPrefs.txt under persistentDataPath, one "key=value" a line.
	/// </summary>
	public static class PlayerPrefs {
		static string file { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> read () {
			Dictionary<string, int> prefs = new Dictionary<string, int> ();
			if (File.Exists (file))
				foreach (string line in File.ReadAllLines (file)) {
					int at = line.LastIndexOf ('=');
					prefs[line.Substring (0, at)] = int.Parse (line.Substring (at + 1));
				}
			return prefs;
		}

		public static int GetInt (string key) {
			int value;
			return read ().TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = read ();
			prefs[key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pref in prefs) lines.Add (pref.Key + "=" + pref.Value);
			File.WriteAllLines (file, lines);
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
	}

	/// <summary>
	/// The game's art and sound are not here: each load gives a blank placeholder of the asked
	/// type named by its path (a one-second AudioClip, a Sprite, or a prefab GameObject showing a
	/// sprite of that name), the same one for the same path.
	/// </summary>
	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static Object Load (string path) { return Load (path, typeof (GameObject)); }

		public static Object Load (string path, Type type) {
			Object asset;
			if (loaded.TryGetValue (type.Name + ":" + path, out asset) && asset) return asset;
			if (type == typeof (AudioClip)) {
				asset = new AudioClip (path);
			} else if (type == typeof (Sprite)) {
				asset = new Sprite (path);
			} else {
				GameObject go = Engine.prefab (path);
				go.kept = true;
				go.AddComponent<SpriteRenderer> ().sprite = new Sprite (path);
				asset = go;
			}
			loaded[type.Name + ":" + path] = asset;
			return asset;
		}

		internal static void unload () { loaded.Clear (); }
	}
}
