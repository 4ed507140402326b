// Stand-in for the Unity engine (Unity 4 API): only the members the scripts call, plus Engine, through
// which the example plays the engine's part (scenes, frames, coroutines, level loads). It draws nothing
// and simulates no physics: Rigidbody and WheelCollider hold their values, and the example moves objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	public virtual string name { get; set; }
	public override string ToString () { return name; }

	// As in Unity, a destroyed object equals null.
	public static bool operator == (Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}
	public static bool operator != (Object a, Object b) { return !(a == b); }

	// Takes effect at the end of the frame.
	public static void Destroy (Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }
	/// <summary>
	/// The target is cast to GameObject, so passing a component throws InvalidCastException. Unity
	/// instead keeps that component's GameObject. The keep flag makes Engine.Load pass over the
	/// object.
	/// </summary>
	public static void DontDestroyOnLoad (Object target) { ((GameObject)target).keep = true; }
}

public sealed class GameObject : Object {
	public Transform transform;
	public bool activeSelf = true;
	internal List<Component> components = new List<Component>();
	internal bool keep;

	public GameObject (string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		Engine.objects.Add(this);
	}

	// A child of an inactive object is inactive.
	public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public void SetActive (bool value) { activeSelf = value; }

	// Finds active objects only.
	public static GameObject Find (string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

	public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
	public T[] GetComponents<T> () where T : Component { return components.OfType<T>().ToArray(); }
	public Component GetComponent (string type) { return components.Find(c => c.GetType().Name == type); }
	public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent (string className) {
		return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
	}
	Component AddComponent (Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	// Calls the named method, of any access, on each component that has it.
	public void SendMessage (string methodName, object value = null) {
		// A component without the method is skipped silently. Unity's SendMessage, which by
		// default requires a receiver, logs an error when no component has the method.
		foreach (Component c in components.ToList()) Engine.Call(c, methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public Collider collider { get { return gameObject.collider; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	// Runs the routine at once up to its first yield.
	public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine(this, routine); }
}

// Parent and children; no rotation or scale in the hierarchy.
public class Transform : Component {
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition, localScale = Vector3.one;
	public Quaternion rotation = Quaternion.identity;

	public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
		set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
	}
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 kept = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			position = kept;
		}
	}
	public int childCount { get { return children.Count; } }
	public Transform GetChild (int index) { return children[index]; }
	public void Rotate (float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
	public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
}

public struct Vector4 {
	public float x, y, z, w;
	public static Vector4 zero { get { return new Vector4(); } }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	static Quaternion Axis (float degrees, float ax, float ay, float az) {
		double half = degrees * Math.PI / 360;
		float s = (float)Math.Sin(half);
		return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
	}
	// Unity's order: z, then x, then y.
	public static Quaternion Euler (float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }
	public static Quaternion Euler (Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }
	public static Quaternion LookRotation (Vector3 forward) {
		Vector3 f = forward.normalized;
		return Euler(-Degrees(Math.Asin(f.y)), Degrees(Math.Atan2(f.x, f.z)), 0);
	}
	public Vector3 eulerAngles {
		get {
			Vector3 f = this * Vector3.forward, right = this * new Vector3(1, 0, 0), u = this * Vector3.up;
			return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(right.y, u.y)));
		}
	}
	static float Degrees (double radians) { return (float)((Math.Round(radians * 180 / Math.PI, 3) + 360) % 360); }

	public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
		t = Math.Clamp(t, 0f, 1f);
		double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, angle = Math.Acos(Math.Min(1, Math.Abs(dot)));
		double wa = 1 - t, wb = t;
		if (angle > 1e-4) {
			wa = Math.Sin((1 - t) * angle) / Math.Sin(angle);
			wb = Math.Sin(t * angle) / Math.Sin(angle);
		}
		if (dot < 0) wb = -wb;
		return new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb));
	}
	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
}

public static class Mathf {
	public static int Abs (int value) { return Math.Abs(value); }
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit { public Collider collider; }
public struct WheelHit { }

public struct Bounds {
	public Vector3 center, size;
	public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	public bool Contains (Vector3 point) {
		for (int i = 0; i < 3; i++)
			if (Math.Abs(point[i] - center[i]) > size[i] / 2) return false;
		return true;
	}
}

// A box of the given size around its object.
public class Collider : Component {
	public Vector3 size = Vector3.one;
	/// <summary>
	/// The size is not multiplied by the transform's localScale, unlike Unity, where a
	/// BoxCollider's world bounds grow with the object's scale.
	/// </summary>
	public Bounds bounds { get { return new Bounds(transform.position, size); } }
}

public class WheelCollider : Collider {
	public float steerAngle, motorTorque, brakeTorque, rpm;
}

public class Rigidbody : Component {
	public Vector3 velocity, centerOfMass;
	public float mass = 1;
}

public class Collision {
	public GameObject gameObject;
}

public static class Physics {
	// The nearest active collider the ray crosses.
	public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
		hitInfo = new RaycastHit();
		float nearest = float.MaxValue;
		foreach (GameObject o in Engine.objects) {
			Collider c = o.collider;
			if (c == null || !o.activeInHierarchy) continue;
			Bounds b = c.bounds;
			// Because near starts at 0, a box around the ray's origin is hit at distance 0.
			// Unity's Physics.Raycast doesn't detect a collider that the ray starts inside.
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3 && near <= far; i++) {
				float low = b.center[i] - b.size[i] / 2 - ray.origin[i], high = low + b.size[i], d = ray.direction[i];
				if (d == 0) {
					if (low > 0 || high < 0) far = -1;
					continue;
				}
				near = Math.Max(near, Math.Min(low / d, high / d));
				far = Math.Min(far, Math.Max(low / d, high / d));
			}
			if (near <= far && near < nearest) {
				nearest = near;
				hitInfo.collider = c;
			}
		}
		return hitInfo.collider != null;
	}
}

public class AudioClip : Object { }
public class Texture : Object { }
public class Texture2D : Texture { }

public class Material : Object {
	public Texture mainTexture;
	public override string ToString () { return "Material(" + mainTexture + ")"; }
}

public class Renderer : Component {
	public Material material = new Material();
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool playOnAwake = true, loop, isPlaying;
	public float volume = 1, pitch = 1;
	public void Play () { isPlaying = true; }
	/// <summary>
	/// The delay is ignored and isPlaying turns true at once. In Unity, playback begins only after
	/// the delay.
	/// </summary>
	public void PlayDelayed (float delay) { isPlaying = true; }
	public void Stop () { isPlaying = false; }
}

public static class AudioListener {
	public static bool pause;
}

public class Animation : Behaviour {
	public string played;
	/// <summary>
	/// This returns true for any name. Unity's Animation.Play returns false when no clip of that
	/// name can be played.
	/// </summary>
	public bool Play (string animation) { played = animation; return true; }
}

public class Camera : Behaviour {
	public static Camera[] allCameras { get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.camera).Where(c => c != null && c.enabled).ToArray(); } }
	// Straight ahead from the camera's position, offset by the screen point at one unit a pixel.
	public Ray ScreenPointToRay (Vector3 position) { return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward); }
}

// A blank asset of the asked type.
public static class Resources {
	/// <summary>
	/// The path is ignored, so a load never fails. Unity's Resources.Load returns null when nothing
	/// exists at the path.
	/// </summary>
	public static Object Load (string path, Type systemTypeInstance) { return (Object)Activator.CreateInstance(systemTypeInstance); }
}

// Kept in memory for the run.
public static class PlayerPrefs {
	public static SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
	public static int GetInt (string key, int defaultValue = 0) {
		object value;
		return saved.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
	}
	public static void SetInt (string key, int value) { saved[key] = value; }
	public static void SetString (string key, string value) { saved[key] = value; }
	public static void DeleteAll () { saved.Clear(); }
}

public enum KeyCode { None = 0, Escape = 27 }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

// Holds what the example sets for the frame (mouse button 0 and the touches).
public static class Input {
	public static Vector3 mousePosition, acceleration;
	public static bool mouseHeld, mouseDown, mouseUp;
	public static KeyCode key;
	public static Touch[] touches = new Touch[0];
	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch (int index) { return touches[index]; }
	public static bool GetMouseButton (int button) { return button == 0 && mouseHeld; }
	public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
	public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
	public static bool GetKey (KeyCode key) { return key != KeyCode.None && key == Input.key; }
}

public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

public static class Application {
	public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
	public static int loadedLevel;
	// Switches at the end of the frame.
	public static void LoadLevel (int index) { Engine.pendingLevel = index; }
	/// <summary>
	/// The URL is printed instead of opened.
	/// </summary>
	public static void OpenURL (string url) { Console.WriteLine("open URL " + url); }
	public static void Quit () {
		// Setting Engine.quit here ends Program's command loop on every platform, including the
		// default WindowsEditor. Unity ignores Application.Quit in the editor.
		Console.WriteLine("quit");
		Engine.quit = true;
	}
}

public static class Time {
	public static float timeScale = 1, deltaTime, unscaledDeltaTime, timeSinceLevelLoad;
}

// Counts scaled time: it doesn't end while Time.timeScale is 0.
public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine(message); }
}

public class WWW {
	// URL form encoding: a space becomes '+'.
	public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode(s); }
}

public class HideInInspector : Attribute { }

// The host side: what the example calls to build scenes and run frames.
public static class Engine {
	public const float frameTime = 0.02f;
	public static List<GameObject> objects = new List<GameObject>();
	static Action<int> buildScene;
	public static bool quit;
	internal static List<Object> destroyQueue = new List<Object>();
	internal static int pendingLevel = -1;
	static double clock, levelStart;
	static int frame;
	static List<Routine> routines = new List<Routine>();

	class Routine {
		public MonoBehaviour owner;
		public IEnumerator body;
		public double until;
		public int frame;
	}

	// Empties the engine for a new run that builds its scenes with build.
	public static void Reset (Action<int> build) {
		foreach (GameObject o in objects.ToList()) Gone(o);
		routines.Clear();
		destroyQueue.Clear();
		PlayerPrefs.DeleteAll();
		buildScene = build;
		quit = false;
		pendingLevel = -1;
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.platform = RuntimePlatform.WindowsEditor;
		Input.mouseHeld = Input.mouseDown = Input.mouseUp = false;
		Input.touches = new Touch[0];
		Input.key = KeyCode.None;
		Input.acceleration = Vector3.zero;
	}

	// Every object not kept goes, scene level is built and started, and its time starts from 0.
	public static void Load (int level) {
		pendingLevel = -1;
		foreach (GameObject o in objects.ToList())
			if (o.transform.parent == null && !o.keep) Gone(o);
		routines.RemoveAll(r => r.owner.destroyed);
		buildScene(level);
		Application.loadedLevel = level;
		levelStart = clock;
		Time.timeSinceLevelLoad = 0;
		Console.WriteLine("scene " + level + " loaded");
		StartNew();
	}

	public static void Frame () {
		double step = frameTime * Time.timeScale;
		clock += step;
		frame++;
		Time.deltaTime = (float)step;
		Time.unscaledDeltaTime = frameTime;
		Time.timeSinceLevelLoad = (float)(clock - levelStart);
		List<MonoBehaviour> live = StartNew();
		foreach (MonoBehaviour b in live)
			if (b.started && Running(b)) Call(b, "Update", null);
		foreach (Routine r in routines.ToList())
			if (r.frame < frame && clock >= r.until - 1e-6) Step(r);
		foreach (Object o in destroyQueue.ToList()) {
			GameObject g = o as GameObject;
			if (g != null) {
				g.transform.parent = null;
				Gone(g);
			}
			else {
				((Component)o).gameObject.components.Remove((Component)o);
				o.destroyed = true;
			}
		}
		destroyQueue.Clear();
		if (pendingLevel >= 0) Load(pendingLevel);
	}

	// Start runs once, before the first Update, while the component is enabled and its object active.
	static List<MonoBehaviour> StartNew () {
		List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		foreach (MonoBehaviour b in live)
			if (!b.started && Running(b)) {
				b.started = true;
				Call(b, "Start", null);
			}
		return live;
	}

	static bool Running (MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

	// The object and its children leave the scene.
	static void Gone (GameObject o) {
		o.destroyed = true;
		objects.Remove(o);
		foreach (Component c in o.components) c.destroyed = true;
		foreach (Transform child in o.transform.children) Gone(child.gameObject);
	}

	// A method that returns IEnumerator runs as a coroutine.
	internal static void Call (Component c, string method, object value) {
		MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return;
		try {
			IEnumerator routine = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value }) as IEnumerator;
			if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
		}
		catch (TargetInvocationException e) { Report(e.InnerException); }
	}

	internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
		Routine r = new Routine { owner = owner, body = body };
		routines.Add(r);
		Step(r);
	}

	// Runs the routine to its next yield: WaitForSeconds waits scaled time, anything else a frame.
	static void Step (Routine r) {
		bool more = false;
		try { more = !r.owner.destroyed && r.body.MoveNext(); }
		catch (Exception e) { Report(e); }
		if (!more) {
			routines.Remove(r);
			return;
		}
		WaitForSeconds wait = r.body.Current as WaitForSeconds;
		r.until = clock + (wait == null ? 0 : wait.seconds);
		r.frame = frame;
	}

	// As Unity's console does, an exception is printed and the game goes on.
	static void Report (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
}

}
