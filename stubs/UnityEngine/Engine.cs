// Stand-in for the Unity engine, written for these scripts: the frame loop and scene loading that the host drives,
// and the engine's static services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> (); // The scene's objects; prefabs are kept out
		internal static List<GameObject> destroyed = new List<GameObject> (), kept = new List<GameObject> ();
		internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)> ();
		static List<(string name, Action build)> levels = new List<(string, Action)> ();
		internal static string pendingLevel;
		static long frames;

		public static double time { get { return frames * (double)Time.deltaTime; } }

		// The host names each scene and how to build it; the order gives the level index
		public static void addLevel (string name, Action build)
		{
			levels.Add ((name, build));
		}

		// Takes a built object and its children out of the scene, to be instantiated
		public static GameObject prefab (GameObject obj)
		{
			foreach (GameObject part in tree (obj))
				objects.Remove (part);
			return obj;
		}

		// Back to a fresh start: no scenes, objects, keys or time
		public static void reset ()
		{
			objects.Clear ();
			destroyed.Clear ();
			kept.Clear ();
			invokes.Clear ();
			levels.Clear ();
			pendingLevel = null;
			frames = 0;
			Physics2D.ignored.Clear ();
			Physics2D.touching.Clear ();
			Input.hold (new KeyCode[0], true);
			Random.generator = new System.Random (1);
		}

		// One frame: Start for the new, Update, due Invokes, physics, LateUpdate, OnGUI, Destroys, a pending load
		public static void frame ()
		{
			frames++;
			List<MonoBehaviour> fresh;
			while ((fresh = behaviours ().Where (b => !b.started).ToList ()).Count > 0)
				foreach (MonoBehaviour b in fresh.Where (live)) {
					awake (new[] { b.gameObject });
					b.started = true;
					send (b, "Start");
				}
			broadcast ("Update");
			foreach (var call in invokes.Where (call => call.due <= time + 1e-9).ToList ()) {
				invokes.Remove (call);
				send (call.target, call.method);
			}
			Physics2D.step ();
			broadcast ("LateUpdate");
			GUI.labels.Clear ();
			broadcast ("OnGUI");
			flush ();
			if (pendingLevel != null) {
				load ();
				flush ();
			}
		}

		static void load ()
		{
			string name = pendingLevel;
			pendingLevel = null;
			objects.RemoveAll (o => !kept.Contains (root (o)));
			int index = levels.FindIndex (level => level.name == name);
			Application.loadedLevelName = name;
			levels [index].build ();
			awake (objects.ToList ());
			foreach (MonoBehaviour b in behaviours ())
				send (b, "OnLevelWasLoaded", index);
		}

		static void flush ()
		{
			foreach (GameObject obj in destroyed) {
				prefab (obj);
				obj.transform.parent = null;
				kept.Remove (obj);
			}
			destroyed.Clear ();
			invokes.RemoveAll (call => !objects.Contains (call.target.gameObject));
		}

		// Awake, once, for the behaviours of these objects that are active
		internal static void awake (IEnumerable<GameObject> objs)
		{
			foreach (GameObject obj in objs)
				foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour> ().ToList ())
					if (!b.awoken && obj.activeInHierarchy) {
						b.awoken = true;
						send (b, "Awake");
					}
		}

		static GameObject root (GameObject obj)
		{
			return obj.transform.parent == null ? obj : root (obj.transform.parent.gameObject);
		}

		// The object and all below it, depth first
		internal static IEnumerable<GameObject> tree (GameObject obj)
		{
			return new[] { obj }.Concat (obj.transform.children.ToList ().SelectMany (child => tree (child.gameObject)));
		}

		internal static IEnumerable<GameObject> scene ()
		{
			return objects.Where (o => o.activeInHierarchy);
		}

		static bool live (MonoBehaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> behaviours ()
		{
			return scene ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (live).ToList ();
		}

		static void broadcast (string message)
		{
			foreach (MonoBehaviour b in behaviours ().Where (b => b.started))
				if (live (b))
					send (b, message);
		}

		// A message to every live behaviour of an object
		internal static void send (GameObject obj, string message, object argument)
		{
			foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour> ().Where (live).ToList ())
				send (b, message, argument);
		}

		// Calls a method by name, private ones too, if the behaviour has it
		internal static void send (MonoBehaviour target, string message, params object[] arguments)
		{
			MethodInfo method = target.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || method.GetParameters ().Length != arguments.Length)
				return;
			try {
				method.Invoke (target, arguments);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame
		public static void LoadLevel (string name)
		{
			Engine.pendingLevel = name;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1.0f / 60.0f; } }
	}

	public enum KeyCode
	{
		Space,
		Escape,
		LeftShift,
		RightShift,
		LeftArrow,
		RightArrow,
		UpArrow,
		DownArrow
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();

		// The host's keys for the coming frame; a key is down in the first frame it is held, and all are down on a fresh press
		public static void hold (KeyCode[] keys, bool freshPress)
		{
			down = new HashSet<KeyCode> (keys);
			if (!freshPress)
				down.ExceptWith (held);
			held = new HashSet<KeyCode> (keys);
		}

		public static bool GetKey (KeyCode key)
		{
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains (key);
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 450; } }
	}

	public static class Cursor
	{
		public static bool visible { get; set; }
	}

	public static class QualitySettings
	{
		public static int pixelLightCount { get; set; }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void DrawLine (Vector3 start, Vector3 end)
		{
		}
	}

	public static class Resources
	{
		// One Sprite a file in Resources/path beside the program, named after the file, in name order
		public static T[] LoadAll<T> (string path) where T : Object, new()
		{
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists (folder))
				return new T[0];
			return Directory.GetFiles (folder).OrderBy (f => f, StringComparer.Ordinal).Select (f => new T { name = Path.GetFileNameWithoutExtension (f) }).ToArray ();
		}
	}
}
