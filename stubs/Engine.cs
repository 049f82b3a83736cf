// Stand-in for the Unity engine's object model and frame loop: objects, components, the
// hierarchy, coroutines, trigger messages and scene loads. Not Unity's code; only what the game
// and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Destruction takes effect at once and leaves child objects in the scene, unlike Unity,
		/// which destroys at the end of the frame and takes the children with it.
		/// </summary>
		public static void Destroy (Object o)
		{
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g != null) {
				foreach (Component c in g.components) c.destroyed = true;
				Engine.objects.Remove (g);
			}
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			return Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		// Self first, then the children depth first, inactive ones included.
		public T[] GetComponentsInChildren<T> ()
		{
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 forward = new Vector3 (0, 0, 1);

		public Transform parent {
			get { return parentTransform; }
			// The old parent keeps this child in its list, and a null parent throws, unlike Unity,
			// which moves the child and unparents on null.
			set { parentTransform = value; value.children.Add (this); }
		}

		public Vector3 position {
			// Only the parents' offsets are added; Unity also applies the parents' rotation and
			// scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void LookAt (Transform target) { forward = (target.position - position).normalized; }

		public IEnumerator GetEnumerator () { return children.GetEnumerator (); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }
	}

	/// <summary>
	/// The frame loop that Unity runs, for the host and the tests. A scene load asked for during a
	/// frame is carried out at the start of the next one, by the builder given to Start.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>> ();
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();
		static Action<int> build;

		/// <summary>A new run of the game: scene 0 is built and its first frame is run.</summary>
		public static void Start (Action<int> sceneBuilder)
		{
			build = sceneBuilder;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.LoadLevel (0);
			Frame ();
		}

		public static void Frame ()
		{
			if (Application.pending >= 0) {
				Load ();
			}
			// A fixed step per frame, where Unity measures the real elapsed time.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started).ToList ()) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours ().ToList ()) {
				if (b.gameObject.activeInHierarchy) {
					Send (b, "Update");
				}
			}
			Triggers ();
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> r in routines.ToList ()) {
				object wait = r.Value.Current;
				if (wait is WaitForSeconds && Time.time < ((WaitForSeconds)wait).until) {
					continue;
				}
				if (!Step (r.Value)) {
					routines.Remove (r);
				}
			}
			Input.held = KeyCode.None;
		}

		/// <summary>A scene-view repaint: OnDrawGizmos on every active behaviour.</summary>
		public static void DrawGizmos ()
		{
			foreach (MonoBehaviour b in Behaviours ().ToList ()) {
				Send (b, "OnDrawGizmos");
			}
		}

		/// <summary>Holds a key down for the next frame.</summary>
		public static void Press (KeyCode key) { Input.held = key; }

		/// <summary>Prints an exception the way Unity's console would, and lets the game go on.</summary>
		public static void Report (Exception e)
		{
			if (e is TargetInvocationException) {
				e = e.InnerException;
			}
			Console.WriteLine ("exception " + e.GetType ().Name + ": " + e.Message);
		}

		internal static IEnumerable<Collider> Colliders ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ());
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (Step (routine)) {
				routines.Add (new KeyValuePair<MonoBehaviour, IEnumerator> (owner, routine));
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ());
		}

		static void Load ()
		{
			foreach (GameObject o in objects.ToList ()) {
				Object.Destroy (o);
			}
			routines.Clear ();
			touching.Clear ();
			Application.loadedLevel = Application.pending;
			Application.pending = -1;
			build (Application.loadedLevel);
			foreach (MonoBehaviour b in objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ()) {
				// Only objects built by the scene get Awake; Unity also calls it for components
				// added later to active objects.
				Send (b, "Awake");
			}
		}

		// Runs a coroutine up to its next yield; false once it has ended.
		static bool Step (IEnumerator routine)
		{
			try {
				return routine.MoveNext ();
			} catch (Exception e) {
				Report (e);
				return false;
			}
		}

		static void Triggers ()
		{
			List<Collider> colliders = Colliders ().ToList ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					Tuple<Collider, Collider> pair = Tuple.Create (a, b);
					bool overlaps = a.Overlaps (b);
					// Unity also needs a Rigidbody on one of the pair; here any overlap involving
					// a trigger counts.
					if (!a.isTrigger && !b.isTrigger || overlaps == touching.Contains (pair)) {
						continue;
					}
					if (overlaps) touching.Add (pair); else touching.Remove (pair);
					string message = overlaps ? "OnTriggerEnter" : "OnTriggerExit";
					foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour> ().ToList ()) Send (m, message, b);
					foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour> ().ToList ()) Send (m, message, a);
				}
			}
		}

		// Messages are found by name, private ones too, as Unity does.
		static void Send (MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) {
				return;
			}
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			} catch (Exception e) {
				Report (e);
			}
		}
	}
}
