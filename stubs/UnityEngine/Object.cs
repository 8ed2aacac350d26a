// A plain stand-in for the Unity engine: objects, components, messages, coroutines, scenes, frames.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public string name;
		internal bool destroyed, keep;

		static bool Dead (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b) { return Dead (a) ? Dead (b) : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only the original's own components are copied onto one new object, with no children.
		/// Unity clones the whole hierarchy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject o = (GameObject)original, g = new GameObject (o.name) { tag = o.tag };
			g.transform.position = position;
			g.transform.rotation = rotation;
			g.transform.localScale = o.transform.localScale;
			foreach (Component c in o.components)
				if (c != o.transform) g.Add (c.Clone ());
			return g;
		}
		/// <summary>
		/// This takes effect at once, detaching the object and removing it and its children from
		/// the scene list. Unity waits until the end of the frame.
		/// </summary>
		public static void Destroy (GameObject g) {
			g.destroyed = true;
			g.transform.parent = null;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children.ToArray ()) Destroy (t.gameObject);
			Engine.objects.Remove (g);
		}
		public static void DontDestroyOnLoad (Object target) { target.keep = true; }

		public static Object[] FindObjectsOfType (System.Type type) {
			List<Object> found = new List<Object> ();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy) found.AddRange (g.components.FindAll (type.IsInstanceOfType));
			return found.ToArray ();
		}
		public static Object FindObjectOfType (System.Type type) {
			Object[] found = FindObjectsOfType (type);
			return found.Length > 0 ? found[0] : null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = Add (new Transform ());
			Engine.objects.Add (this);
		}
		internal T Add<T> (T c) where T : Component {
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T AddComponent<T> () where T : Component, new () { return Add (new T ()); }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent (typeof (Rigidbody2D)) as Rigidbody2D; } }
		public Renderer renderer { get { return GetComponent (typeof (Renderer)) as Renderer; } }
		public Component GetComponent (System.Type type) { return components.Find (type.IsInstanceOfType); }
		public Component GetComponentInChildren (System.Type type) {
			Component c = GetComponent (type);
			foreach (Transform t in transform.children)
				if (c == null) c = t.gameObject.GetComponentInChildren (type);
			return c;
		}
		/// <summary>
		/// Options are ignored, and a missing receiver does nothing. Unity reports an error for
		/// RequireReceiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = 0) {
			foreach (Component c in components.ToArray ()) Engine.Call (c, methodName, value);
		}
		public static GameObject FindGameObjectWithTag (string tag) {
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.FindAll (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public AudioSource audio { get { return GetComponent (typeof (AudioSource)) as AudioSource; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Component GetComponent (System.Type type) { return gameObject.GetComponent (type); }
		public Component GetComponentInParent (System.Type type) {
			Component c = GetComponent (type);
			return c != null || transform.parent == null ? c : transform.parent.GetComponentInParent (type);
		}
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = 0) {
			gameObject.SendMessage (methodName, value, options);
		}
		internal Component Clone () {
			Component c = (Component)MemberwiseClone ();
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Vector3 right { get { return rotation * new Vector3 (1, 0, 0); } }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Application {
		internal static string next;
		public static void LoadLevel (string name) { next = name; }
		public static void Quit () { Engine.quit = true; }
	}

	// What Unity runs itself: the scenes that the start registers, and the frames.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action> ();
		public static bool quit;

		static List<(Component owner, IEnumerator body, float at)> routines = new List<(Component, IEnumerator, float)> ();

		internal static void Call (Component c, string name, object value) {
			MethodInfo m = c.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				object r = m.Invoke (c, m.GetParameters ().Length == 0 ? null : new object[] { value });
				if (r is IEnumerator) Resume (c, (IEnumerator)r);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
		static void Resume (Component owner, IEnumerator body) {
			// Every yielded value is read as a WaitForSeconds, so yielding null throws here. Unity
			// takes a yielded null as a wait of one frame.
			if (body.MoveNext ()) routines.Add ((owner, body, Time.time + ((WaitForSeconds)body.Current).seconds));
		}

		public static void Load (string name) {
			Application.next = null;
			foreach (GameObject g in objects.ToArray ())
				if (!g.keep) Object.Destroy (g);
			levels[name] ();
		}

		public static void Frame () {
			Object[] live = Object.FindObjectsOfType (typeof (MonoBehaviour));
			// Awake runs at the next Frame after an object appears. Unity runs it when the object
			// is created.
			foreach (MonoBehaviour b in live)
				if (!b.started) Call (b, "Awake", null);
			foreach (MonoBehaviour b in live)
				if (!b.started) { b.started = true; Call (b, "Start", null); }
			foreach (MonoBehaviour b in live)
				if (b.gameObject.activeInHierarchy) Call (b, "Update", null);
			Physics2D.Step ();
			foreach (var r in routines.ToArray ())
				if (r.owner.destroyed || Time.time >= r.at) {
					routines.Remove (r);
					if (!r.owner.destroyed) Resume (r.owner, r.body);
				}
			Time.time += Time.deltaTime;
			Input.pressed.Clear ();
			if (Application.next != null) {
				Load (Application.next);
				Frame ();
			}
		}
	}
}
