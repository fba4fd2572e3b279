// Stand-in for the game engine's values, services and components that src/ calls, written from
// those callers: math, time, keys, saved prefs, scene loading, GUI buttons and the UI's widgets.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator * (float d, Vector2 v) {
			return new Vector2 (d * v.x, d * v.y);
		}
	}

	public struct Vector3 {

		public static readonly Vector3 forward = new Vector3 (0, 0, 1);
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>
		/// A turn of angle degrees about the unit axis.
		/// </summary>
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			float half = angle * Mathf.Deg2Rad / 2;
			float s = Mathf.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, Mathf.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public static class Mathf {

		public const float Rad2Deg = (float) (180 / System.Math.PI);
		public const float Deg2Rad = (float) (System.Math.PI / 180);

		public static float Abs (float f) {
			return System.Math.Abs (f);
		}

		public static float Atan2 (float y, float x) {
			return (float) System.Math.Atan2 (y, x);
		}

		public static float Pow (float f, float p) {
			return (float) System.Math.Pow (f, p);
		}

		public static float Sin (float f) {
			return (float) System.Math.Sin (f);
		}

		public static float Cos (float f) {
			return (float) System.Math.Cos (f);
		}
	}

	public static class Random {

		static readonly System.Random source = new System.Random ();

		/// <summary>
		/// 0 to 1, both ends in.
		/// </summary>
		public static float value {
			get { return source.Next (0x1000001) / (float) 0x1000000; }
		}

		public static float Range (float min, float max) {
			return min + (max - min) * value;
		}

		/// <summary>
		/// The upper end is left out.
		/// </summary>
		public static int Range (int min, int max) {
			return source.Next (min, max);
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {

		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Screen {

		public static int width = 1024;
		public static int height = 768;
	}

	public static class Time {

		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { A, D, K, S, Space, Tab, W }

	public static class Input {

		public static bool GetKey (KeyCode key) {
			return Engine.held.Contains (key);
		}

		/// <summary>
		/// True on the frame the key went down.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) {
			return Engine.held.Contains (key) && !Engine.before.Contains (key);
		}
	}

	/// <summary>
	/// Saved values, kept in memory.
	/// </summary>
	public static class PlayerPrefs {

		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			values.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}
	}

	public static class Application {

		/// <summary>
		/// The scene is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.pendingLevel = name;
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class GUI {

		/// <summary>
		/// Draws the button; true when the host clicked its label this frame.
		/// </summary>
		public static bool Button (Rect position, string text) {
			Engine.buttons.Add (text);
			return text == Engine.clicked;
		}
	}

	public class GUIText : Component {

		public string text = string.Empty;
	}

	/// <summary>
	/// Remembers the state or trigger it was last told.
	/// </summary>
	public class Animator : Component {

		public string state = string.Empty;

		public void Play (string stateName) {
			state = stateName;
		}

		public void SetTrigger (string name) {
			state = name;
		}
	}

	public class Collider2D : Component {

		public float radius;

		internal bool Touches (Collider2D other) {
			float dx = GetComponent<Transform> ().position.x - other.GetComponent<Transform> ().position.x;
			float dy = GetComponent<Transform> ().position.y - other.GetComponent<Transform> ().position.y;
			return dx * dx + dy * dy < (radius + other.radius) * (radius + other.radius);
		}
	}

	public class Rigidbody2D : Component {

		public Vector2 velocity;
	}
}

namespace UnityEngine.UI {

	public class Text : Component {

		public string text = string.Empty;
	}

	public class Image : Component {

		public Color color;
	}

	public class Slider : Component {

		public float maxValue;
		public float value;
	}
}
