// A plain stand-in for the Unity engine: vectors, 2D boxes with gravity, triggers and ray, input, time.
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator - (Vector2 a) { return a * -1; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)System.Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator - (Vector3 a) { return a * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 way = target - current;
			return way.magnitude <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / way.magnitude);
		}
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	// Kept as the axes that right, up and forward turn into.
	public struct Quaternion {
		Vector3 right, up, forward;

		public static Quaternion identity { get { return LookRotation (new Vector3 (0, 0, 1)); } }
		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward * (1 / forward.magnitude);
			Vector3 r = new Vector3 (f.z, 0, -f.x);
			r = r * (1 / r.magnitude);
			return new Quaternion { right = r, up = new Vector3 (f.y * r.z - f.z * r.y, f.z * r.x - f.x * r.z, f.x * r.y - f.y * r.x), forward = f };
		}
		public static Vector3 operator * (Quaternion q, Vector3 v) { return q.right * v.x + q.up * v.y + q.forward * v.z; }
	}

	public struct Color { public float a; }
	public class Material { public Color color; }
	public class Renderer : Component { public Material material = new Material (); }
	public class Camera : Component {
		/// <summary>
		/// With no active object tagged MainCamera this throws, whereas Unity returns null.
		/// </summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera").GetComponent (typeof (Camera)) as Camera; } }
	}
	public class Canvas : Component { }
	public class AudioClip : Object { }

	public class AudioSource : Component {
		public static List<AudioClip> played = new List<AudioClip> ();
		public void PlayOneShot (AudioClip clip) { played.Add (clip); }
	}

	public class Animator : Component {
		internal Dictionary<string, object> values = new Dictionary<string, object> ();
		public void SetFloat (string name, float value) { values[name] = value; }
		public void SetBool (string name, bool value) { values[name] = value; }
	}

	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<string> pressed = new HashSet<string> ();
		/// <summary>
		/// An axis that was never set gives 0 here, whereas Unity throws for an axis that is not
		/// set up.
		/// </summary>
		public static float GetAxis (string axisName) { return axes.GetValueOrDefault (axisName); }
		public static bool GetButtonDown (string buttonName) { return pressed.Contains (buttonName); }
	}

	public static class Time {
		public static float time, timeScale = 1;
		/// <summary>
		/// Each frame is a fixed 0.02 seconds times the scale, whereas Unity measures how long each
		/// frame really took.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { System.Console.Error.WriteLine (message); }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		internal Vector2 force;
		public void AddForce (Vector2 f) { force.x += f.x; force.y += f.y; }
	}

	public class Collider2D : Component {
		public Vector2 center, size = new Vector2 (1, 1);
		public bool isTrigger;
		internal float x { get { return transform.position.x + center.x; } }
		internal float y { get { return transform.position.y + center.y; } }
		internal float top { get { return y + size.y / 2; } }
		internal bool Overlaps (float otherX, float otherY, float width, float height) {
			return System.Math.Abs (x - otherX) * 2 < size.x + width && System.Math.Abs (y - otherY) * 2 < size.y + height;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		public static bool raycastsStartInColliders = true;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		// Bodies fall and move, landing on solid boxes; then overlaps with triggers are told.
		internal static void Step () {
			float dt = Time.deltaTime;
			Object[] boxes = Object.FindObjectsOfType (typeof (Collider2D));
			foreach (Rigidbody2D b in Object.FindObjectsOfType (typeof (Rigidbody2D))) {
				b.velocity.x += b.force.x / b.mass * dt;
				// Gravity is a fixed 9.81 downward with no per-body scale. Bodies land only on the
				// tops of solid boxes and pass through their sides, unlike Unity's full collision
				// response.
				b.velocity.y += (b.force.y / b.mass - 9.81f) * dt;
				b.force = new Vector2 ();
				Collider2D own = b.GetComponent (typeof (Collider2D)) as Collider2D;
				float was = own.top - own.size.y;
				b.transform.position += new Vector3 (b.velocity.x * dt, b.velocity.y * dt);
				foreach (Collider2D s in boxes)
					if (!s.isTrigger && s != own && own.Overlaps (s.x, s.y, s.size.x, s.size.y) && was >= s.top - 0.05f) {
						b.transform.position += new Vector3 (0, s.top - own.top + own.size.y);
						b.velocity.y = 0;
					}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++) {
					Collider2D a = (Collider2D)boxes[i], c = (Collider2D)boxes[j];
					if ((a.isTrigger || c.isTrigger) && a.gameObject != c.gameObject && a.Overlaps (c.x, c.y, c.size.x, c.size.y)) {
						now.Add ((a, c));
						if (!touching.Contains ((a, c))) Touch (a, c, "OnTriggerEnter2D");
						Touch (a, c, "OnTriggerStay2D");
					}
				}
			touching = now;
		}
		static void Touch (Collider2D a, Collider2D b, string message) {
			if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
				a.gameObject.SendMessage (message, b);
				b.gameObject.SendMessage (message, a);
			}
		}

		// The nearest solid box that the segment meets, looked for every 0.01.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance) {
			Object[] boxes = Object.FindObjectsOfType (typeof (Collider2D));
			// Points are tested only every 0.01 along the segment, so a box thinner than that can
			// be missed. Unity's cast is exact.
			for (float d = 0; d <= distance; d += 0.01f)
				foreach (Collider2D c in boxes)
					if (!c.isTrigger && c.Overlaps (origin.x + direction.x * d, origin.y + direction.y * d, 0, 0)
						&& (raycastsStartInColliders || !c.Overlaps (origin.x, origin.y, 0, 0)))
						return new RaycastHit2D { collider = c };
			return new RaycastHit2D ();
		}
	}
}
namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}
