// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which is not rebuilt: only the
// members the game's scripts call, and Engine, the host that builds scenes and runs frames for the
// example and the tests. Nothing is drawn, played or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			// Only a GameObject is queued. Destroying any other object, such as a component, does
			// nothing in this stub, whereas Unity removes that component.
			if (obj is GameObject)
				Engine.toDestroy.Add ((GameObject)obj);
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().FullName + ")";
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Made in the current scene, under parent where one is given.
		/// </summary>
		public GameObject (string name, GameObject parent = null, bool active = true)
		{
			this.name = name;
			activeSelf = active;
			transform = new Transform { gameObject = this };
			if (parent != null) {
				transform.parent = parent.transform;
				parent.transform.children.Add (transform);
			}
			Engine.objects.Add (this);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		/// <summary>
		/// Turning an object off sends no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy && !Engine.building)
				Engine.Enable (this);
		}

		public void SendMessage (string methodName)
		{
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				received |= Engine.Send (script, methodName);
			if (!received)
				Engine.Log ("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Unlike Unity, adding a script to an active object sends no Awake or OnEnable here; those
		/// come only from Load or SetActive.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource> (); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody> (); } }
	}

	/// <summary>
	/// Positions are not nested here: each object's position is its own.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get; internal set; }
		public Transform root { get { return parent == null ? this : parent.root; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Direct children only, active or not.
		/// </summary>
		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		/// <summary>
		/// Runs to the first yield at once, then goes on after Update each frame.
		/// </summary>
		public void StartCoroutine (string methodName)
		{
			var routine = new Engine.Routine { owner = this, steps = Engine.Call (this, methodName) as IEnumerator };
			if (routine.steps != null)
				Engine.Step (routine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color blue { get { return new Color (0, 0, 1, 1); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1); } }

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only stored here: nothing moves the body or applies gravity, unlike Unity's
		/// Rigidbody.
		/// </summary>
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		/// <summary>
		/// No sound plays, and isPlaying stays true from then on, whereas Unity's isPlaying turns
		/// false once playback stops.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class Light : Component
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Material : Object
	{
		public Material (string name)
		{
			this.name = name;
		}
	}

	public class AsyncOperation
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 here, whereas Unity reports the real screen size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Only requests: the last requested scene loads at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name)
		{
			int index = Engine.scenes.FindIndex (s => s.Key == name);
			if (index < 0)
				Engine.Log ("Scene '" + name + "' is not in the build list; nothing loads.");
			else
				Engine.requested = index;
		}

		public static void LoadLevel (int index)
		{
			Engine.requested = index;
		}
	}

	/// <summary>
	/// Prefs are kept in memory in Engine's dictionary and cleared by Engine.Reset, whereas Unity
	/// keeps them between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue = 0)
		{
			object value;
			return Engine.prefs.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Engine.prefs [key] = value;
		}

		public static string GetString (string key)
		{
			object value;
			return Engine.prefs.TryGetValue (key, out value) && value is string ? (string)value : "";
		}

		public static void SetString (string key, string value)
		{
			Engine.prefs [key] = value;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Log (message == null ? "Null" : message.ToString ());
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.pressed == key;
		}
	}

	/// <summary>
	/// The host: builds the scenes in build order, runs frames and sends the engine's messages.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> toDestroy = new List<GameObject> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		internal static int requested = -1;
		internal static KeyCode? pressed;
		internal static bool building;
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Every line logged since the last reset.
		/// </summary>
		public static readonly List<string> logged = new List<string> ();

		public static IEnumerable<GameObject> Objects { get { return objects; } }
		public static IReadOnlyDictionary<string, object> Prefs { get { return prefs; } }
		public static string SceneName { get { return Application.loadedLevel < 0 ? "" : scenes [Application.loadedLevel].Key; } }

		public static void Reset ()
		{
			scenes.Clear ();
			objects.Clear ();
			toDestroy.Clear ();
			routines.Clear ();
			prefs.Clear ();
			logged.Clear ();
			requested = -1;
			pressed = null;
			Application.loadedLevel = -1;
			Time.timeScale = 1;
			RenderSettings.skybox = null;
			RenderSettings.ambientLight = default (Color);
			GSSInAppPurchases.answerPaid = false;
		}

		public static void AddScene (string name, Action build)
		{
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		/// <summary>
		/// Destroys every object of the current scene and builds the one at index; the new scene's
		/// active objects get Awake and OnEnable.
		/// </summary>
		public static void Load (int index)
		{
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			Application.loadedLevel = index;
			building = true;
			scenes [index].Value ();
			building = false;
			foreach (var root in objects.Where (o => o.transform.parent == null && o.activeSelf).ToList ())
				Enable (root);
		}

		public static void Press (KeyCode key)
		{
			pressed = key;
		}

		/// <summary>
		/// The scripts of every object active in the hierarchy.
		/// </summary>
		public static List<MonoBehaviour> Scripts ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>
		/// Runs one frame of the given seconds; true when it ended by loading a scene.
		/// </summary>
		public static bool Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			var scripts = Scripts ();
			foreach (var script in scripts.Where (s => !s.started)) {
				if (script.gameObject.activeInHierarchy) {
					script.started = true;
					Send (script, "Start");
				}
			}
			foreach (var script in scripts.Where (s => s.started && s.gameObject.activeInHierarchy))
				Send (script, "Update");
			foreach (var routine in routines.ToList ()) {
				if (!routine.owner.gameObject.activeInHierarchy)
					routines.Remove (routine);
				else if ((routine.wait -= Time.deltaTime) <= 0)
					Step (routine);
			}
			pressed = null;
			foreach (var o in toDestroy)
				Remove (o);
			toDestroy.Clear ();
			if (requested < 0)
				return false;
			int index = requested;
			requested = -1;
			Load (index);
			return true;
		}

		/// <summary>
		/// Calls the script's method of that name, private ones included; false when it has none.
		/// </summary>
		public static bool Send (MonoBehaviour script, string methodName, params object[] args)
		{
			var method = Method (script, methodName, args.Length);
			if (method != null)
				Call (script, method, args);
			return method != null;
		}

		internal static object Call (MonoBehaviour script, string methodName)
		{
			var method = Method (script, methodName, 0);
			return method == null ? null : Call (script, method, new object[0]);
		}

		static MethodInfo Method (MonoBehaviour script, string methodName, int argCount)
		{
			return script.GetType ().GetMethods (Methods).FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == argCount);
		}

		/// <summary>
		/// An exception in a script is logged and the frame goes on, as in the engine.
		/// </summary>
		static object Call (MonoBehaviour script, MethodInfo method, object[] args)
		{
			try {
				return method.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Log (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		internal static void Enable (GameObject o)
		{
			foreach (var script in o.components.OfType<MonoBehaviour> ().ToList ()) {
				if (!script.awoken) {
					script.awoken = true;
					Send (script, "Awake");
				}
				Send (script, "OnEnable");
			}
			foreach (var child in o.transform.children.ToList ())
				if (child.gameObject.activeSelf)
					Enable (child.gameObject);
		}

		internal static void Step (Routine routine)
		{
			routines.Remove (routine);
			try {
				if (!routine.steps.MoveNext ())
					return;
			} catch (Exception e) {
				Log (e.GetType ().Name + ": " + e.Message);
				return;
			}
			var wait = routine.steps.Current as WaitForSeconds;
			routine.wait = wait == null ? 0 : wait.seconds;
			routines.Add (routine);
		}

		static void Remove (GameObject o)
		{
			if (o.transform.parent != null)
				o.transform.parent.children.Remove (o.transform);
			o.destroyed = true;
			objects.Remove (o);
			foreach (var child in o.transform.children.ToList ())
				Remove (child.gameObject);
		}

		internal static void Log (string line)
		{
			logged.Add (line);
			Console.WriteLine (line);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
