// Stand-in for the Unity engine (UnityEngine): the objects, components, frame loop, timers and
// saved settings that the game's scripts use. No renderer, physics or audio device is rebuilt;
// a host builds the scenes with SceneManager.Register and runs frames with Engine.RunFrames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: the scene's objects, the Invoke and Destroy timers, and the
	/// frames of 1/60 s that drive them.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(Object obj, int frame)> destroys = new List<(Object, int)> ();
		internal static readonly List<(MonoBehaviour behaviour, string method, int frame)> invokes = new List<(MonoBehaviour, string, int)> ();
		internal static bool building;

		/// <summary>
		/// Each frame: Start before a behaviour's first Update, Update, the Invoke timers due, then at
		/// the end of the frame the scenes loaded and the objects destroyed.
		/// </summary>
		public static void RunFrames (int count)
		{
			for (int n = 0; n < count; n++) {
				Time.frameCount++;
				foreach (var b in Live ().Where (b => !b.started)) {
					b.started = true;
					Call (b, "Start");
				}
				foreach (var b in Live ().Where (b => b.started && Runs (b))) {
					Call (b, "Update");
				}
				foreach (var i in invokes.Where (i => i.frame <= Time.frameCount).ToList ()) {
					invokes.Remove (i);
					if (!i.behaviour.gameObject.destroyed) {
						Call (i.behaviour, i.method);
					}
				}
				SceneManagement.SceneManager.LoadPending ();
				foreach (var d in destroys.Where (d => d.frame <= Time.frameCount).ToList ()) {
					destroys.Remove (d);
					Remove (d.obj);
				}
			}
		}

		/// <summary>
		/// Timers count whole frames.
		/// </summary>
		internal static int After (float seconds)
		{
			// Delays round to whole frames of the fixed 1/60 s, so Invoke with 3 s fires 180
			// frames on; Unity times Invoke by elapsed time.
			return Time.frameCount + (int)Math.Round (seconds / Time.deltaTime);
		}

		static List<MonoBehaviour> Live ()
		{
			return objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (Runs).ToList ();
		}

		static bool Runs (MonoBehaviour b)
		{
			return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls a method by name, private ones included, as the engine does; an exception is
		/// written out and the frame goes on.
		/// </summary>
		internal static void Call (Component c, string method, params object[] args)
		{
			var m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (c, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine ("Exception in " + c.GetType ().Name + "." + method + ": " + e.InnerException.Message);
			}
		}

		/// <summary>
		/// Awakes the new behaviours of an object active in the hierarchy and its children, and sends
		/// OnEnable to them, or to all when the object has just been shown.
		/// </summary>
		internal static void Wake (GameObject g, bool shown)
		{
			if (!g.activeInHierarchy) {
				return;
			}
			foreach (var b in g.components.OfType<MonoBehaviour> ().ToList ()) {
				bool fresh = !b.awoken;
				b.awoken = true;
				if (fresh) {
					Call (b, "Awake");
				}
				if ((fresh || shown) && b.enabled) {
					Call (b, "OnEnable");
				}
			}
			foreach (var t in g.transform.children.ToList ()) {
				Wake (t.gameObject, shown);
			}
		}

		/// <summary>
		/// This only unhooks and flags the object; unlike Unity, it sends no OnDisable or
		/// OnDestroy.
		/// </summary>
		internal static void Remove (Object obj)
		{
			if (obj is Component c) {
				c.gameObject.components.Remove (c);
				return;
			}
			var g = (GameObject)obj;
			g.transform.parent?.children.Remove (g.transform);
			foreach (var t in g.transform.children.ToList ()) {
				Remove (t.gameObject);
			}
			g.destroyed = true;
			objects.Remove (g);
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy (Object obj, float t = 0f)
		{
			Engine.destroys.Add ((obj, Engine.After (t)));
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}

		/// <summary>
		/// Only a GameObject copies here, with no children, parent or rotation, and its components
		/// are cloned field by field; Unity copies any object with its whole hierarchy.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			var g = original as GameObject;
			var copy = new GameObject (g.name + "(Clone)") { tag = g.tag };
			copy.transform.position = g.transform.position;
			foreach (var c in g.components.Skip (1)) {
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				if (k is Behaviour b) {
					b.awoken = b.started = false;
				}
				copy.components.Add (k);
			}
			Engine.Wake (copy, false);
			return copy as T;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> (bool includeInactive = false) where T : Object
		{
			return Engine.objects.Where (g => includeInactive || g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed, kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			// Hiding an object sends no OnDisable, unlike Unity.
			if (activeSelf != value) {
				activeSelf = value;
				if (value) {
					Engine.Wake (this, true);
				}
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			if (!Engine.building) {
				Engine.Wake (this, false);
			}
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public static GameObject Find (string name)
		{
			// This matches the plain name only, while Unity also takes a path such as
			// Parent/Child.
			return Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.name == name);
		}

		/// <summary>
		/// A message with no receiver is silently ignored here, while Unity's default reports an
		/// error.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (var c in components.ToList ()) {
				Engine.Call (c, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		internal bool awoken, started;
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add ((this, methodName, Engine.After (time)));
		}
	}

	/// <summary>
	/// Positions follow the parent's position and its turn about the vertical axis.
	/// </summary>
	public class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localEulerAngles;

		float parentYaw => up == null ? 0 : up.yaw;
		float yaw => localEulerAngles.y + parentYaw;

		public Transform parent {
			get => up;
			set {
				var p = position;
				float y = yaw;
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
				position = p;
				localEulerAngles.y = y - parentYaw;
			}
		}

		public Vector3 position {
			get => up == null ? localPosition : up.position + Turn (localPosition, up.yaw);
			set => localPosition = up == null ? value : Turn (value - up.position, -up.yaw);
		}

		public Quaternion rotation {
			get => Quaternion.Euler (localEulerAngles.x, yaw, localEulerAngles.z);
			set => localEulerAngles = value.eulerAngles - new Vector3 (0, parentYaw, 0);
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void DetachChildren ()
		{
			foreach (var child in children.ToArray ()) {
				child.parent = null;
			}
		}

		public void Translate (Vector3 translation)
		{
			position += Turn (translation, yaw);
		}

		public void LookAt (Transform target)
		{
			var d = target.position - position;
			// This turns about the vertical axis only, while Unity's LookAt also tilts toward the
			// target.
			rotation = Quaternion.Euler (0, (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI), 0);
		}

		static Vector3 Turn (Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180, cos = Math.Cos (r), sin = Math.Sin (r);
			return new Vector3 ((float)(v.x * cos + v.z * sin), v.y, (float)(v.z * cos - v.x * sin));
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

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		/// <summary>
		/// The angles are kept as given, so eulerAngles.y can be negative or above 360, unlike
		/// Unity, which gives 0 to 360.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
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
	}

	public static class Time
	{
		/// <summary>
		/// This is fixed whatever time passes, unlike Unity, where it is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool value) && value;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// The speaker is not here: each clip played is written to standard output.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Console.WriteLine ("Play " + clip?.name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			Console.WriteLine ("PlayOneShot " + clip?.name);
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class Material : Object
	{
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class HideInInspector : Attribute
	{
	}

	/// <summary>
	/// The device's saved settings, kept in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}
	}
}
