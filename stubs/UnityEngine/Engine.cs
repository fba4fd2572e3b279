// Stand-in for the game engine, which these machines lack: not the engine, but a plain frame loop
// with the members of its objects that src/ calls, written from those callers, and the host's part
// (scenes, keys, clicks, stepping). No renderer, physics engine or asset pipeline.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side: registers scene builders, holds keys, clicks buttons and steps frames of
	/// 0.02 s.
	/// </summary>
	public static class Engine {

		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly List<string> buttons = new List<string> ();
		public static string scene;
		public static bool quit;
		internal static string clicked;
		internal static string pendingLevel;
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> before = new HashSet<KeyCode> ();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly List<Tuple<float, Object, string>> scheduled = new List<Tuple<float, Object, string>> ();
		static readonly HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>> ();

		public static void Register (string name, Action build) {
			builders[name] = build;
		}

		public static void Hold (params KeyCode[] keys) {
			held = new HashSet<KeyCode> (keys);
		}

		public static void Click (string label) {
			clicked = label;
			Step ();
		}

		/// <summary>
		/// Ends every object of the scene with its pending Invokes and builds the named one.
		/// </summary>
		public static void Load (string name) {
			foreach (GameObject obj in objects.ToArray ()) {
				Object.Destroy (obj);
			}
			scheduled.Clear ();
			touching.Clear ();
			pendingLevel = null;
			scene = name;
			builders[name] ();
		}

		public static void Step () {
			Time.frameCount++;
			Time.time = Time.frameCount * 0.02f;
			SendAll ("Start");
			SendAll ("FixedUpdate");
			Touch ();
			SendAll ("Update");
			foreach (Tuple<float, Object, string> due in scheduled.FindAll (s => s.Item1 <= Time.time)) {
				scheduled.Remove (due);
				if (due.Item3 != null) {
					Send ((MonoBehaviour) due.Item2, due.Item3);
				} else if (due.Item2) {
					Object.Destroy (due.Item2);
				}
			}
			buttons.Clear ();
			SendAll ("OnGUI");
			clicked = null;
			before = new HashSet<KeyCode> (held);
			if (pendingLevel != null) {
				Load (pendingLevel);
			}
		}

		/// <summary>
		/// Calls the method later; a null name destroys the object instead.
		/// </summary>
		internal static void Schedule (float time, Object target, string methodName) {
			scheduled.Add (Tuple.Create (time, target, methodName));
		}

		static void SendAll (string message) {
			foreach (GameObject obj in objects.ToArray ()) {
				SendTo (obj, message);
			}
		}

		static void SendTo (GameObject obj, string message, params object[] args) {
			foreach (Component part in obj.components.ToArray ()) {
				if (part is MonoBehaviour) {
					Send ((MonoBehaviour) part, message, args);
				}
			}
		}

		/// <summary>
		/// Start runs once, before any other message; a message is found by name, public or
		/// private, on the class or its bases.
		/// </summary>
		static void Send (MonoBehaviour behaviour, string message, params object[] args) {
			if (behaviour.destroyed || (message == "Start" && behaviour.started)) {
				return;
			}
			if (message != "Start" && !behaviour.started) {
				Send (behaviour, "Start");
			}
			behaviour.started = true;
			for (Type type = behaviour.GetType (); type != null; type = type.BaseType) {
				MethodInfo method = type.GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null) {
					method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}

		/// <summary>
		/// Two colliders start to touch when their distance falls below the sum of their radii.
		/// </summary>
		static void Touch () {
			List<Collider2D> colliders = new List<Collider2D> ();
			foreach (GameObject obj in objects) {
				Collider2D collider = obj.GetComponent<Collider2D> ();
				if (collider) {
					colliders.Add (collider);
				}
			}
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i];
					Collider2D b = colliders[j];
					Tuple<Collider2D, Collider2D> pair = Tuple.Create (a, b);
					if (!a || !b || !a.Touches (b)) {
						touching.Remove (pair);
					} else if (touching.Add (pair)) {
						SendTo (a.gameObject, "OnTriggerEnter2D", b);
						SendTo (b.gameObject, "OnTriggerEnter2D", a);
					}
				}
			}
		}
	}

	public class Object {

		internal bool destroyed;

		/// <summary>
		/// False for null and for destroyed objects.
		/// </summary>
		public static implicit operator bool (Object obj) {
			return obj != null && !obj.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject) original;
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.components.Clear ();
			foreach (Component part in source.components) {
				copy.Add (part.Copy ());
			}
			copy.GetComponent<Transform> ().position = position;
			copy.GetComponent<Transform> ().rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Ends a GameObject with its children, or takes a component off its object.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.destroyed = true;
			if (obj is Component) {
				((Component) obj).gameObject.components.Remove ((Component) obj);
				return;
			}
			GameObject gone = (GameObject) obj;
			Engine.objects.Remove (gone);
			foreach (Component part in gone.components) {
				part.destroyed = true;
			}
			foreach (GameObject child in Engine.objects.ToArray ()) {
				if (child.GetComponent<Transform> ().parent == gone.GetComponent<Transform> ()) {
					Destroy (child);
				}
			}
		}

		public static void Destroy (Object obj, float t) {
			Engine.Schedule (Time.time + t, obj, null);
		}
	}

	public class GameObject : Object {

		public string name;
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();

		/// <summary>
		/// A live object of the scene, or a prefab kept out of the loop until instantiated.
		/// </summary>
		public GameObject (string name, bool live = true) {
			this.name = name;
			Add (new Transform ());
			if (live) {
				Engine.objects.Add (this);
			}
		}

		public T GetComponent<T> () where T : Component {
			return (T) components.Find (part => part is T);
		}

		public T AddComponent<T> () where T : Component, new() {
			return (T) Add (new T ());
		}

		public Component AddComponent (string className) {
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type type = assembly.GetType (className);
				if (type != null) {
					return Add ((Component) Activator.CreateInstance (type));
				}
			}
			return null;
		}

		internal Component Add (Component part) {
			part.gameObject = this;
			components.Add (part);
			return part;
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (obj => obj.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.objects.Find (obj => obj.tag == tag);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// Looks on the object itself, then on its children, found through Transform's parent.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component {
			T found = GetComponent<T> ();
			foreach (GameObject child in Engine.objects) {
				if (found == null && child.GetComponent<Transform> ().parent == GetComponent<Transform> ()) {
					found = child.GetComponent<Transform> ().GetComponentInChildren<T> ();
				}
			}
			return found;
		}

		public bool CompareTag (string tag) {
			return gameObject.tag == tag;
		}

		internal Component Copy () {
			return (Component) MemberwiseClone ();
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
		public Transform parent;

		public Quaternion localRotation {
			get { return rotation; }
			set { rotation = value; }
		}

		public void Rotate (Vector3 axis, float angle) {
			rotation = rotation * Quaternion.AngleAxis (angle, axis);
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		public void Invoke (string methodName, float time) {
			Engine.Schedule (Time.time + time, this, methodName);
		}

		public static void print (object message) {
			Console.Error.WriteLine (message);
		}
	}
}
