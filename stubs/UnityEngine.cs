// Stand-in for the Unity engine, the host of these scripts, which is not rebuilt here: a plain
// runtime of game objects, components, frames, coroutines, box physics and saved prefs, so that
// the game's own code runs in a .NET process. Engine is the host's side: the start registers
// the scene builder and runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public static class Engine
	{
		public static System.Action<int> BuildScene;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Component> pending = new List<Component> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<(GameObject target, float at)> doomed = new List<(GameObject, float)> ();
		internal static float time;
		internal static int frameCount;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;
		}

		// One frame: new Awakes and Starts, Update, coroutines, LateUpdate, then destroys and loads.
		public static void Frame (float step)
		{
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			// Awake waits for the first frame where the object is active; Unity calls it at once
			// inside AddComponent or Instantiate on an active object.
			List<Component> ready = pending.FindAll (c => c.gameObject.activeInHierarchy);
			pending.RemoveAll (ready.Contains);
			ready.ForEach (c => c.Call ("Awake"));
			ready.ForEach (c => c.Call ("Start"));
			Each ("Update");
			foreach (Routine routine in routines.ToArray ()) {
				if (!routine.owner) {
					routines.Remove (routine);
				} else if (routine.frame < frameCount && time >= routine.until) {
					Resume (routine);
				}
			}
			Each ("LateUpdate");
			foreach (var entry in doomed.ToArray ()) {
				if (entry.at <= time) {
					doomed.Remove (entry);
					Kill (entry.target);
				}
			}
			if (Application.next >= 0) {
				foreach (GameObject go in objects.ToArray ()) {
					if (go.transform.parent == null && !go.kept) {
						Kill (go);
					}
				}
				Application.loadedLevel = Application.next;
				Application.next = -1;
				BuildScene (Application.loadedLevel);
			}
			Input.keyDown = KeyCode.None;
			Input.mouseHeld = Input.mouseUp = false;
		}

		static void Each (string method)
		{
			foreach (GameObject go in objects.ToArray ()) {
				foreach (Component c in go.components.ToArray ()) {
					if (go.activeInHierarchy && !pending.Contains (c)) {
						c.Call (method);
					}
				}
			}
		}

		internal static void Resume (Routine routine)
		{
			routine.frame = frameCount;
			if (!routine.steps.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.until = time + (wait == null ? 0 : wait.seconds);
		}

		static void Kill (GameObject go)
		{
			if (go.destroyed) {
				return;
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Kill (child.gameObject);
			}
			foreach (Component c in go.components) {
				if (!pending.Contains (c)) {
					c.Call ("OnDestroy");
				}
				c.destroyed = true;
			}
			pending.RemoveAll (go.components.Contains);
			go.transform.parent = null;
			go.destroyed = true;
			objects.Remove (go);
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only this conversion treats a destroyed object as gone; == null stays false for it here,
		/// whereas Unity's overloaded == reports it as null.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		internal GameObject owner {
			get { return this as GameObject ?? ((Component)this).gameObject; }
		}

		public static void Destroy (Object obj, float t = 0)
		{
			// Queues the whole owning GameObject even when given a component; Unity's Destroy on a
			// component removes just that component.
			Engine.doomed.Add ((obj.owner, Engine.time + t));
		}

		public static void DontDestroyOnLoad (Object target)
		{
			target.owner.kept = true;
		}

		/// <summary>
		/// Copies the source's own components shallowly into a new active root object; Unity also
		/// copies the children and keeps a clone of an inactive source inactive.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original.owner;
			GameObject clone = new GameObject (source.name + "(Clone)");
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component part in source.components) {
				if (!(part is Transform)) {
					clone.Add ((Component)part.MemberwiseClone ());
				}
			}
			return original is Component ? clone.components.Find (original.GetType ().IsInstanceOfType) : clone;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Sets the flag only: no OnEnable or OnDisable runs, unlike Unity.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)Add (new T ());
		}

		internal Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			Engine.pending.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			// Matches whole names only; Unity also accepts a path with slashes.
			return Engine.objects.Find (go => go.name == name && go.activeInHierarchy);
		}

		internal void Send (string method, object value)
		{
			components.ForEach (c => c.Call (method, value));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			gameObject.Send (methodName, value);
		}

		public void SendMessageUpwards (string methodName, object value, SendMessageOptions options)
		{
			for (Transform t = transform; t != null; t = t.parent) {
				t.gameObject.Send (methodName, value);
			}
		}

		// Calls the named method, public or not, with value where it takes one; silent where none.
		internal void Call (string method, object value = null)
		{
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Returns nothing here, so there is no Coroutine to stop or yield on, unlike Unity's
		/// StartCoroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add (r);
			Engine.Resume (r);
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public enum KeyCode { None, Escape }

	public class Transform : Component
	{
		/// <summary>
		/// World position only: moving a parent leaves its children where they are, unlike Unity,
		/// where children follow.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * new Vector3 (1, 0, 0); } }

		public Transform Find (string name)
		{
			return children.Find (c => c.gameObject.name == name);
		}

		public Vector3 TransformPoint (float x, float y, float z)
		{
			return position + rotation * new Vector3 (x, y, z);
		}

		public void Translate (float x, float y, float z)
		{
			position = TransformPoint (x, y, z);
		}

		public void LookAt (Transform target, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation (target.position - position, worldUp);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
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

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 zero { get { return new Vector3 (); } }

		public static implicit operator N.Vector3 (Vector3 v) { return new N.Vector3 (v.x, v.y, v.z); }
		public static implicit operator Vector3 (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
		public static Vector3 operator * (Vector3 a, float d) { return (N.Vector3)a * d; }
		public static Vector3 operator * (float d, Vector3 a) { return (N.Vector3)a * d; }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return N.Vector3.Lerp (a, b, System.Math.Clamp (t, 0, 1));
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return N.Vector3.Distance (a, b);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion
	{
		N.Quaternion q;

		Quaternion (N.Quaternion q)
		{
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			return N.Vector3.Transform (point, rotation.q);
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection)
		{
			N.Vector3 from = N.Vector3.Normalize (fromDirection), to = N.Vector3.Normalize (toDirection);
			return new Quaternion (N.Quaternion.Normalize (new N.Quaternion (N.Vector3.Cross (from, to), 1 + N.Vector3.Dot (from, to))));
		}

		// Turns +z to forward with +y toward upwards, Unity's left-handed way.
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			N.Vector3 f = N.Vector3.Normalize (forward);
			N.Vector3 r = N.Vector3.Normalize (N.Vector3.Cross (upwards, f));
			N.Vector3 u = N.Vector3.Cross (f, r);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion (N.Quaternion.Slerp (a.q, b.q, System.Math.Clamp (t, 0, 1)));
		}
	}

	public struct Bounds
	{
		Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains (Vector3 point)
		{
			return System.Math.Abs (point.x - center.x) <= size.x / 2 && System.Math.Abs (point.y - center.y) <= size.y / 2
				&& System.Math.Abs (point.z - center.z) <= size.z / 2;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = N.Vector3.Normalize (direction);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Transform transform;
		public Rigidbody rigidbody;
	}

	public struct LayerMask
	{
		int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	// A box of size around its transform's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3 (1, 1, 1);

		float[] Min { get { return new[] { transform.position.x - size.x / 2, transform.position.y - size.y / 2, transform.position.z - size.z / 2 }; } }
		float[] Max { get { return new[] { transform.position.x + size.x / 2, transform.position.y + size.y / 2, transform.position.z + size.z / 2 }; } }

		internal float DistanceTo (Vector3 point)
		{
			float[] p = { point.x, point.y, point.z }, min = Min, max = Max;
			return Vector3.Distance (point, new Vector3 (System.Math.Clamp (p[0], min[0], max[0]), System.Math.Clamp (p[1], min[1], max[1]), System.Math.Clamp (p[2], min[2], max[2])));
		}

		// Where the ray enters the box, if it does: the distance along it and the face's normal.
		internal bool Meet (Ray ray, out float distance, out Vector3 normal)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z }, min = Min, max = Max;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++) {
				float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
				if (System.Math.Min (a, b) > near) {
					near = System.Math.Min (a, b);
					axis = i;
				}
				far = System.Math.Min (far, System.Math.Max (a, b));
			}
			float[] n = new float[3];
			n[axis] = d[axis] > 0 ? -1 : 1;
			normal = new Vector3 (n[0], n[1], n[2]);
			distance = near;
			return near >= 0 && near <= far;
		}
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders ()
		{
			return Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<Collider> ());
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			bool found = false;
			foreach (Collider c in Colliders ()) {
				if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Meet (ray, out float distance, out Vector3 normal) && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, normal = normal, transform = c.transform, rigidbody = c.GetComponent<Rigidbody> () };
					found = true;
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Colliders ().Where (c => c.DistanceTo (position) <= radius).ToArray ();
		}
	}

	// Keeps a velocity, which forces add to; nothing moves the body by it.
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// Ignores upwardsModifier and adds straight to velocity; Unity uses upwardsModifier and,
		/// by default, scales the change by mass and time.
		/// </summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = Vector3.Distance (transform.position, explosionPosition);
			if (distance > 0 && distance < explosionRadius) {
				velocity = velocity + away * (explosionForce * (1 - distance / explosionRadius) / distance);
			}
		}

		/// <summary>
		/// Adds force to velocity as is, ignoring position, mass and the frame's time; Unity's also
		/// turns the body about position.
		/// </summary>
		public void AddForceAtPosition (Vector3 force, Vector3 position)
		{
			velocity = velocity + force;
		}
	}

	public static class Random
	{
		static System.Random source = new System.Random ();

		public static float value { get { return (float)source.NextDouble (); } }

		public static float Range (float min, float max)
		{
			return min + (max - min) * value;
		}

		public static Vector2 insideUnitCircle {
			get {
				Vector2 p;
				do {
					p = new Vector2 (Range (-1, 1), Range (-1, 1));
				} while (p.x * p.x + p.y * p.y > 1);
				return p;
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	// What the start sets for one frame.
	public static class Input
	{
		public static KeyCode keyDown;
		public static bool mouseHeld, mouseUp;
		public static Vector3 mousePosition;

		public static bool GetKeyDown (KeyCode key) { return key == keyDown; }
		/// <summary>
		/// Any button index reads the same state, unlike Unity, which keeps one per button.
		/// </summary>
		public static bool GetMouseButton (int button) { return mouseHeld; }
		public static bool GetMouseButtonUp (int button) { return mouseUp; }
	}

	public static class Screen
	{
		public static bool lockCursor;
	}

	public static class Application
	{
		internal static int next = -1;
		public static int loadedLevel { get; internal set; }
		public static bool hasQuit;

		public static void LoadLevel (int index) { next = index; }
		public static void Quit () { hasQuit = true; }
	}

	// Kept in a file, PLAYER_PREFS or PlayerPrefs.txt in the working folder, one "key<tab>value" a line.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> keys;

		static string file { get { return System.Environment.GetEnvironmentVariable ("PLAYER_PREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Keys {
			get {
				if (keys == null) {
					keys = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (kv => kv[0], kv => kv[1]) : new Dictionary<string, string> ();
				}
				return keys;
			}
		}

		public static bool HasKey (string key) { return Keys.ContainsKey (key); }
		public static int GetInt (string key) { return HasKey (key) ? int.Parse (Keys[key]) : 0; }
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		public static string GetString (string key) { return HasKey (key) ? Keys[key] : ""; }

		public static void SetString (string key, string value)
		{
			Keys[key] = value;
			// Every set rewrites the whole file at once; Unity writes prefs to disk on Save or on
			// quitting.
			File.WriteAllLines (file, Keys.Select (kv => kv.Key + "\t" + kv.Value));
		}

		public static void DeleteAll ()
		{
			Keys.Clear ();
			File.Delete (file);
		}
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;

		/// <summary>
		/// A fixed 1 by 1 box at the position; Unity sizes bounds from the sprite.
		/// </summary>
		public Bounds bounds { get { return new Bounds (transform.position, new Vector3 (1, 1, 0)); } }
	}

	public class Camera : Component
	{
		public static Camera main {
			// First active camera in creation order; Unity returns the enabled camera tagged
			// MainCamera.
			get { return Engine.objects.Where (go => go.activeInHierarchy).Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		// The screen maps to the world one to one.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop; in Unity it also clears when a clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}
