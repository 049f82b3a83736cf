// Stand-in for the Unity engine's value types, services and components that the game uses:
// vectors, colours, physics boxes, time, input, application, preferences, audio, resources and
// gizmos. Not Unity's code; only the members that the game and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		// Equal within 1e-5, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Max (0, Math.Min (1, t)); }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	/// <summary>A box of the object's localScale around its position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;

		internal bool Overlaps (Collider other)
		{
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (transform.position [i] - other.transform.position [i]) >= (transform.localScale [i] + other.transform.localScale [i]) / 2) {
					return false;
				}
			}
			return true;
		}

		// The distance along the ray to where it enters the box, or -1 when it misses.
		internal float Hit (Ray ray)
		{
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float low = transform.position [i] - transform.localScale [i] / 2, high = low + transform.localScale [i];
				if (Math.Abs (ray.direction [i]) < 1e-6f) {
					if (ray.origin [i] < low || ray.origin [i] > high) return -1;
					continue;
				}
				float t1 = (low - ray.origin [i]) / ray.direction [i], t2 = (high - ray.origin [i]) / ray.direction [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			float nearest = -1;
			foreach (Collider c in Engine.Colliders ()) {
				float t = c.Hit (ray);
				if (t >= 0 && t <= maxDistance && (nearest < 0 || t < nearest)) {
					nearest = t;
					hit.point = ray.origin + ray.direction * t;
				}
			}
			return nearest >= 0;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		// Scaled time since the start, which WaitForSeconds counts in.
		internal static double time;
	}

	public class WaitForSeconds
	{
		internal readonly double until;

		public WaitForSeconds (float seconds) { until = Time.time + seconds; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode held;

		public static bool GetKey (KeyCode key) { return key != KeyCode.None && key == held; }
	}

	public enum RuntimePlatform { Android }

	public enum SystemLanguage { English, French, Russian, Turkish, Unknown }

	public static class Application
	{
		internal static int pending = -1;

		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform the player actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static SystemLanguage systemLanguage {
			get {
				// Maps only four language codes of the host's culture and turns all others into
				// Unknown; Unity reads the device's language and has values for many more.
				switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName) {
				case "en": return SystemLanguage.English;
				case "tr": return SystemLanguage.Turkish;
				case "fr": return SystemLanguage.French;
				case "ru": return SystemLanguage.Russian;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void LoadLevel (int index) { pending = index; }

		// The only scene the game loads by name is "MainMenu", scene 0.
		public static void LoadLevel (string name) { pending = 0; }

		/// <summary>
		/// Prints the url here instead of opening it, as Unity does, in a browser or in the app
		/// that handles it.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("url " + url); }
	}

	/// <summary>Kept in memory for one run of the host.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> (StringComparer.Ordinal);

		public static int GetInt (string key) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : 0; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static string GetString (string key) { object v; return values.TryGetValue (key, out v) ? v as string ?? "" : ""; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Only sets isPlaying and prints; no sound plays, and unlike in Unity, isPlaying stays
		/// true until Stop even for a clip that does not loop.
		/// </summary>
		public void Play () { isPlaying = true; Console.WriteLine ("audio " + name + " play " + (clip ? clip.name : "")); }
		public void Stop () { isPlaying = false; Console.WriteLine ("audio " + name + " stop"); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// A text asset from Resources/<path>.txt beside the program, or null.
		public static Object Load (string path)
		{
			string file = System.IO.Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { text = File.ReadAllText (file) } : null;
		}
	}

	public class Sprite : Object { }

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class HideInInspector : Attribute { }

	/// <summary>The scene view: each call prints what it would draw.</summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube (Vector3 center, Vector3 size) { Console.WriteLine ("gizmo cube " + center + " " + size); }
		public static void DrawLine (Vector3 from, Vector3 to) { Console.WriteLine ("gizmo line " + from + " " + to); }
		public static void DrawSphere (Vector3 center, float radius) { Console.WriteLine ("gizmo sphere " + center + " " + radius.ToString (CultureInfo.InvariantCulture)); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color;
	}

	public class Image : Component
	{
		public Color color;
		public Sprite sprite;
	}
}
