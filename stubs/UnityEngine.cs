// Stand-in for the Unity engine, not Unity's code: the namespaces and members that the game's scripts call,
// with Unity's script life cycle, scenes built by a host under their names, scaled time and a plain physics step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		/// <summary>
		/// In this stub, Instantiate makes a fresh empty object named with "(Clone)", copies no
		/// components, ignores rotation and returns null unless T is GameObject; Unity clones the
		/// original together with its components.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			return copy as T;
		}
		/// <summary>
		/// This stub casts to GameObject, so destroying a component throws instead of removing only
		/// that component, as Unity does.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) { Engine.Later (null, t, ((GameObject)obj).Remove, Engine.frame - 1); }
		public static void DontDestroyOnLoad (Object obj) { ((GameObject)obj).kept = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		internal List<Component> components = new List<Component> ();
		public Transform transform;
		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value && !Engine.building)
				Engine.Awaken ();
		}
		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (var m in components.OfType<MonoBehaviour> ().ToList ())
				received |= m.Call (methodName, value);
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
		internal void Remove ()
		{
			if (destroyed)
				return;
			destroyed = true;
			foreach (var c in components)
				c.destroyed = true;
			Engine.objects.Remove (this);
			foreach (var child in transform.children.ToList ())
				child.gameObject.Remove ();
		}
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
		internal virtual void Step (float dt) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal bool Call (string name, object arg = null)
		{
			var key = (GetType (), name);
			if (!methods.TryGetValue (key, out var m))
				methods [key] = m = GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try {
				m.Invoke (this, m.GetParameters ().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
			return true;
		}
		public void Invoke (string methodName, float time) { Engine.Later (this, time, () => Call (methodName), Engine.frame); }
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Engine.Run (this, routine);
			return new Coroutine ();
		}
		public static void print (object message) { Debug.Log (message); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 local;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// Here forward is a plain field, turned only by LookAt and RotateAround; Unity derives it
		/// from the rotation.
		/// </summary>
		public Vector3 forward = Vector3.forward;
		public Vector3 position {
			// Position here is the parent's position plus a local offset and ignores the parent's
			// rotation and scale, which Unity applies.
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				var p = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Vector3 right { get { return Vector3.Cross (Vector3.up, forward).normalized; } }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 point)
		{
			if ((point - position).magnitude > 0)
				forward = (point - position).normalized;
		}
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			position = point + Rotate (position - point, axis, angle);
			forward = Rotate (forward, axis, angle);
		}
		static Vector3 Rotate (Vector3 v, Vector3 k, float angle)
		{
			float a = angle * Mathf.Deg2Rad, cos = (float)Math.Cos (a);
			return v * cos + Vector3.Cross (k, v) * (float)Math.Sin (a) + k * (Vector3.Dot (k, v) * (1 - cos));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		public void AddForce (Vector3 force, ForceMode mode)
		{
			if (!isKinematic)
				velocity = velocity + force * (Time.deltaTime / mass);
		}
		internal override void Step (float dt)
		{
			// Bodies in this stub get no gravity and no collision response, only velocity times
			// frame time; Unity applies gravity by default and pushes solid bodies apart.
			if (!isKinematic)
				transform.position = transform.position + velocity * dt;
		}
	}

	public enum ForceMode { Force }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>
		/// Every collider in this stub is a sphere with its own radius; Unity's Collider is an
		/// abstract base, and radius belongs to SphereCollider.
		/// </summary>
		public float radius = 0.5f;
	}

	public class ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> values = new Dictionary<string, int> ();
		/// <summary>
		/// This Animator only records integer values and runs no animation states.
		/// </summary>
		public void SetInteger (string name, int value) { values [name] = value; }
		public int GetInteger (string name) { return values.TryGetValue (name, out var v) ? v : 0; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180;
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
		public static float Clamp (float value, float min, float max) { return Math.Max (min, Math.Min (max, value)); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1 and reseeded by Reset, so every run draws the same numbers; Unity seeds
		/// differently on each run.
		/// </summary>
		internal static System.Random random = new System.Random (1);
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Preferences here live only in memory and Reset clears them; Unity saves them to disk
		/// across runs.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key) { return values.TryGetValue (key, out var v) && v is int i ? i : 0; }
		public static string GetString (string key) { return values.TryGetValue (key, out var v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetString (string key, string value) { values [key] = value; }
	}

	public static class Application
	{
		public static void LoadLevel (string name) { Engine.pending = name; }
		public static void Quit () { Engine.quit = true; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	// The host's side of the stand-in: the scene builders it registers, and the frame it runs.
	public static class Engine
	{
		class Timer
		{
			public double at;
			public int frame;
			public MonoBehaviour owner;
			public Action action;
		}
		public const float frameLength = 1 / 60f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string scene;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static bool building;
		internal static string pending;
		internal static int frame;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> (), pressed = new HashSet<KeyCode> ();
		static double time;
		static List<Timer> timers = new List<Timer> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static IEnumerable<GameObject> Active { get { return objects.Where (o => o.activeInHierarchy).ToList (); } }

		public static void Reset ()
		{
			foreach (var o in objects.ToList ())
				o.Remove ();
			timers.Clear ();
			touching.Clear ();
			PlayerPrefs.values.Clear ();
			Random.random = new System.Random (1);
			Time.timeScale = 1;
			pending = null;
			quit = false;
		}

		public static void Load (string name)
		{
			if (!scenes.TryGetValue (name, out var build)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (var o in objects.Where (o => !o.kept).ToList ())
				o.Remove ();
			Debug.Log ("scene " + name);
			scene = name;
			building = true;
			build ();
			building = false;
			Awaken ();
		}

		public static void Press (KeyCode key) { pressed.Add (key); }

		internal static void Awaken ()
		{
			foreach (var m in Scripts ())
				if (!m.awoken && m.gameObject.activeInHierarchy) {
					m.awoken = true;
					m.Call ("Awake");
				}
		}

		static List<MonoBehaviour> Scripts () { return Active.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList (); }

		internal static void Later (MonoBehaviour owner, float delay, Action action, int frame)
		{
			timers.Add (new Timer { at = time + delay, frame = frame, owner = owner, action = action });
		}

		internal static void Run (MonoBehaviour owner, IEnumerator routine)
		{
			bool more = false;
			try {
				more = routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
			}
			if (more)
				Later (owner, routine.Current is WaitForSeconds w ? w.seconds : 0, () => Run (owner, routine), frame);
		}

		public static void Step ()
		{
			frame++;
			keys = pressed;
			pressed = new HashSet<KeyCode> ();
			Time.deltaTime = frameLength * Time.timeScale;
			time += Time.deltaTime;
			foreach (var m in Scripts ())
				if (m.enabled && !m.started && m.gameObject.activeInHierarchy) {
					m.started = true;
					m.Call ("Start");
				}
			// Physics here advances once per frame by deltaTime; Unity steps it on its own fixed
			// timestep.
			foreach (var c in Active.SelectMany (o => o.components).ToList ())
				c.Step (Time.deltaTime);
			Touch ();
			foreach (var m in Scripts ())
				if (m.enabled && m.started && m.gameObject.activeInHierarchy)
					m.Call ("Update");
			timers.RemoveAll (t => t.owner != null && t.owner.destroyed);
			foreach (var t in timers.Where (t => t.frame < frame && t.at <= time && (t.owner == null || t.owner.gameObject.activeInHierarchy)).ToList ()) {
				timers.Remove (t);
				if (t.owner == null || !t.owner.destroyed)
					t.action ();
			}
			if (pending != null) {
				var name = pending;
				pending = null;
				Load (name);
			}
		}

		static void Touch ()
		{
			var colliders = Active.SelectMany (o => o.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
			var bodies = colliders.Select (c => c.GetComponent<Rigidbody> () != null).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					if (a.gameObject != b.gameObject && (bodies [i] || bodies [j])
					    && Vector3.Distance (a.transform.position, b.transform.position) < a.radius + b.radius)
						now.Add ((a, b));
				}
			foreach (var (a, b) in now.Except (touching).ToList ())
				if (a.isTrigger || b.isTrigger) {
					Send (a, "OnTriggerEnter", b);
					Send (b, "OnTriggerEnter", a);
				} else {
					var point = new[] { new ContactPoint { point = (a.transform.position + b.transform.position) / 2 } };
					Send (a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = point });
					Send (b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, contacts = point });
				}
			// Only trigger pairs get an exit message here; Unity also sends OnCollisionExit when
			// solid contacts part, and Stay messages while pairs keep touching.
			foreach (var (a, b) in touching.Except (now).ToList ())
				if (a.isTrigger || b.isTrigger) {
					Send (a, "OnTriggerExit", b);
					Send (b, "OnTriggerExit", a);
				}
			touching = now;
		}

		static void Send (Collider c, string message, object arg)
		{
			if (!c.destroyed)
				foreach (var m in c.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					m.Call (message, arg);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? target;
		public Vector3 destination {
			get { return target ?? transform.position; }
			set { target = value; }
		}
		public float remainingDistance { get { return Vector3.Distance (destination, transform.position); } }
		internal override void Step (float dt)
		{
			var way = destination - transform.position;
			if (enabled && way.magnitude > 0)
				transform.position = transform.position + way.normalized * Math.Min (speed * dt, way.magnitude);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// SceneManager is empty in this stub; Unity's class loads and queries scenes.
	/// </summary>
	public static class SceneManager { }
}
