// Stand-in for the Unity engine (UnityEngine), which cannot be had here: only the members that the game's
// scripts and its host (example/) call. It runs the scene's lifecycle, transforms, the orthographic camera,
// input set by the host, raycasts, coroutines, level loads and PlayerPrefs. There is no renderer: the screen
// reads as blank. The sound device prints what it plays; Debug prints what is logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		// The angle between two directions, in degrees: 0 when either has no length.
		public static float Angle(Vector2 a, Vector2 b) {
			float m = a.magnitude * b.magnitude;
			return m == 0 ? 0 : (float)(Math.Acos(Math.Clamp((a.x * b.x + a.y * b.y) / m, -1f, 1f)) * 180 / Math.PI);
		}
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override bool Equals(object o) { return o is Vector2 v && v.x == x && v.y == y; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override bool Equals(object o) { return o is Vector3 v && v.x == x && v.y == y && v.z == z; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		/// <summary>
		/// Four decimals each; Unity's own Vector3 text rounds to fewer places.
		/// </summary>
		public override string ToString() { return "(" + x.ToString("0.0000") + ", " + y.ToString("0.0000") + ", " + z.ToString("0.0000") + ")"; }
	}

	public struct Vector4 {}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) {}
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		/// <summary>
		/// Channels print as 0-255 integers, so Color.red reads (255,0,0,255); Unity prints RGBA( )
		/// with values from 0 to 1.
		/// </summary>
		public override string ToString() {
			return "(" + (int)Math.Round(r * 255) + "," + (int)Math.Round(g * 255) + "," + (int)Math.Round(b * 255) + "," + (int)Math.Round(a * 255) + ")";
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public enum KeyCode { None, A, Escape }

	public enum TextureFormat { RGB24 }

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 640 by 960 screen; in Unity these give the size of the real screen or window.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
	}

	public static class Time {
		/// <summary>
		/// Every frame is exactly 1/60 s here; Unity measures deltaTime on each frame.
		/// </summary>
		public static float deltaTime = 1f / 60;
		public static float time;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	// Set by the host: the pointer, its press and release (one frame each) and a pressed key (one frame).
	public static class Input {
		public static Vector3 mousePosition;
		/// <summary>
		/// Stays as set, zero by default; Unity reads it from the device's accelerometer.
		/// </summary>
		public static Vector3 acceleration;
		public static bool buttonDown, buttonUp;
		public static KeyCode keyDown = KeyCode.None;
		/// <summary>
		/// Only the left button (0) and one key a frame are known here; Unity tracks buttons 0 to 2
		/// and every key at once.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only, so values are gone when the process ends; Unity saves PlayerPrefs
		/// to storage.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Application {
		public static string loadedLevelName = "";
		// Destroys all that DontDestroyOnLoad did not keep; the level itself is not written.
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			foreach (GameObject go in PlayerLoop.objects.ToArray()) {
				if (go.transform.parent == null && !go.kept && !go.prefab) {
					Object.Destroy(go);
				}
			}
		}
	}

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) {
			if (!ReferenceEquals(obj, null)) {
				PlayerLoop.toDestroy.Add(obj);
			}
		}

		/// <summary>
		/// Only a GameObject can be cloned here: a component throws InvalidCastException, while
		/// Unity clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) {
			return PlayerLoop.clone((GameObject)original);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		internal bool prefab;
		internal bool awoken;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			PlayerLoop.objects.Add(this);
			if (PlayerLoop.started) {
				awoken = true;
			}
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) {
				PlayerLoop.behaviours.Add(c as MonoBehaviour);
			}
			if (awoken && activeInHierarchy) {
				PlayerLoop.awake(c as MonoBehaviour);
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public void SetActive(bool value) {
			if (value == active) {
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was && !activeInHierarchy) {
				PlayerLoop.each(this, b => { if (b.enabled && b.awoken) PlayerLoop.call(b, "OnDisable"); });
			} else if (!was && activeInHierarchy && PlayerLoop.started && !prefab) {
				PlayerLoop.each(this, b => {
					if (!b.awoken) {
						PlayerLoop.awake(b);
					} else if (b.enabled) {
						PlayerLoop.call(b, "OnEnable");
					}
				});
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// Finds the method by name, private ones included, on every behaviour of the object.
		public void SendMessage(string methodName, object value) {
			if (!activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					received |= PlayerLoop.call((MonoBehaviour)c, methodName, value == null ? new object[0] : new object[] { value });
				}
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Names are matched whole; Unity's Find also takes a path such as a/b.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in PlayerLoop.objects) {
				if (go.name == name && go.activeInHierarchy && !go.root.prefab) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in PlayerLoop.objects) {
				if (go.tag == tag && go.activeInHierarchy && !go.root.prefab) {
					return go;
				}
			}
			return null;
		}

		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		internal object copy() { return MemberwiseClone(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) {
					return;
				}
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.awoken && go.activeInHierarchy) {
					PlayerLoop.call(b, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine();
			c.owner = this;
			c.routine = routine;
			PlayerLoop.step(c);
			return c;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal float resumeAt;
	}

	public class YieldInstruction {}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction {}

	// Position, rotation about z and scale, through the parent chain.
	public class Transform : Component {
		Vector3 lp;
		/// <summary>
		/// Only the z angle is used in toWorld and toLocal; x and y are stored but turn nothing,
		/// unlike Unity's full 3D rotation.
		/// </summary>
		Vector3 le;
		Vector3 ls = Vector3.one;
		Transform par;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localEulerAngles { get { return le; } set { le = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 position {
			get { return par == null ? lp : par.toWorld(lp); }
			set { lp = par == null ? value : par.toLocal(value); }
		}

		public Vector3 eulerAngles {
			get { return new Vector3(le.x, le.y, wrap(worldZ)); }
			set { localEulerAngles = new Vector3(value.x, value.y, value.z - (par == null ? 0 : par.worldZ)); }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return par; }
			set {
				Vector3 p = position;
				float z = worldZ;
				Vector3 s = lossyScale;
				if (par != null) {
					par.children.Remove(this);
				}
				par = value;
				if (par != null) {
					par.children.Add(this);
				}
				position = p;
				eulerAngles = new Vector3(le.x, le.y, z);
				Vector3 ps = par == null ? Vector3.one : par.lossyScale;
				ls = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
			}
		}

		/// <summary>
		/// Looks among direct children only, by whole name; Unity's Find also follows a path of
		/// names.
		/// </summary>
		public Transform FindChild(string name) {
			foreach (Transform t in children) {
				if (t.name == name) {
					return t;
				}
			}
			return null;
		}

		internal float worldZ { get { return (par == null ? 0 : par.worldZ) + le.z; } }

		internal Vector3 lossyScale {
			get {
				if (par == null) {
					return ls;
				}
				Vector3 p = par.lossyScale;
				return new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z);
			}
		}

		internal Vector3 toWorld(Vector3 local) {
			Vector3 s = lossyScale;
			float a = worldZ * Mathf.Deg2Rad;
			float x = local.x * s.x, y = local.y * s.y;
			return position + new Vector3(x * Mathf.Cos(a) - y * Mathf.Sin(a), x * Mathf.Sin(a) + y * Mathf.Cos(a), local.z * s.z);
		}

		internal Vector3 toLocal(Vector3 world) {
			Vector3 s = lossyScale;
			Vector3 d = world - position;
			float a = -worldZ * Mathf.Deg2Rad;
			float x = d.x * Mathf.Cos(a) - d.y * Mathf.Sin(a), y = d.x * Mathf.Sin(a) + d.y * Mathf.Cos(a);
			return new Vector3(div(x, s.x), div(y, s.y), div(d.z, s.z));
		}

		static float div(float a, float b) { return b == 0 ? 0 : a / b; }

		static float wrap(float deg) {
			deg %= 360;
			if (deg < 0) {
				deg += 360;
			}
			return deg >= 360 ? 0 : deg;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		// Where a ray along z through the point enters this collider, if it does.
		internal virtual bool hit(Vector3 point, out float z) { z = 0; return false; }
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal override bool hit(Vector3 point, out float z) {
			Vector3 p = transform.toLocal(point);
			z = transform.position.z - size.z * transform.lossyScale.z / 2;
			return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
		}
	}

	public class MeshCollider : Collider {
		// The bounds of the mesh that its sprite gives it.
		public Vector3 size;
		internal override bool hit(Vector3 point, out float z) {
			Vector3 p = transform.toLocal(point);
			z = transform.position.z;
			return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
		}
	}

	public static class Physics {
		// The nearest (smallest z) enabled collider of an active object under the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			// The ray's direction is ignored: each collider is tested at the origin's x and y, and
			// the hit with the smallest entry z wins; Unity casts along the direction and returns
			// the hit nearest the origin.
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in PlayerLoop.objects) {
				if (!go.activeInHierarchy || go.root.prefab) {
					continue;
				}
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					float z;
					if (col != null && col.enabled && !col.destroyed && col.hit(ray.origin, out z) && z < best) {
						best = z;
						hitInfo.collider = col;
					}
				}
			}
			return hitInfo.collider != null;
		}
	}

	// Orthographic: the screen shows 2 x orthographicSize units in its height.
	public class Camera : Behaviour {
		public float orthographicSize = 4.8f;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / unitsPerPixel + Screen.width / 2f, (w.y - c.y) / unitsPerPixel + Screen.height / 2f, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1));
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer {}

	public class ParticleRenderer : Renderer {}

	public class Material : Object {}

	public class Texture2D : Object {
		public int width, height;
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// No renderer draws the screen here: what is read is blank (black).
		public void ReadPixels(Rect source, int destX, int destY) {
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) {
					SetPixel(destX + x, destY + y, Color.black);
				}
			}
		}

		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) {
				pixels[y * width + x] = color;
			}
		}

		public void Apply() {}

		public byte[] EncodeToPNG() {
			byte[] rgb = new byte[width * height * 3];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Color c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 3;
					rgb[i] = (byte)Math.Round(Math.Clamp(c.r, 0, 1) * 255);
					rgb[i + 1] = (byte)Math.Round(Math.Clamp(c.g, 0, 1) * 255);
					rgb[i + 2] = (byte)Math.Round(Math.Clamp(c.b, 0, 1) * 255);
				}
			}
			MemoryStream png = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(rgb, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	// The sound device: prints what it plays; at volume 0 nothing is heard.
	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		bool playing;

		static void hear(string what) {
			if (AudioListener.volume > 0) {
				Console.WriteLine("sound: " + what);
			}
		}

		public void PlayOneShot(AudioClip clip) { hear(clip.name); }

		public void Play() {
			playing = true;
			hear(clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() {
			if (playing) {
				playing = false;
				hear("stop " + clip.name);
			}
		}
	}

	// What Unity's player does between frames: the lifecycle, coroutines, destroys. The host calls start() once the
	// scene is built, then frame() once a frame.
	public static class PlayerLoop {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		public static bool started;

		// The objects of the scene (not the prefabs), in the order they were built.
		public static List<GameObject> scene {
			get { return objects.FindAll(go => !go.root.prefab); }
		}

		// Takes an object and its children out of the scene: it neither starts nor updates; its clones do.
		public static void prefab(GameObject go) {
			go.prefab = true;
		}

		// Objects built before the scene starts get Awake/OnEnable now, their fields already set.
		public static void start() {
			started = true;
			foreach (GameObject go in objects.ToArray()) {
				if (go.prefab || go.root.prefab) {
					continue;
				}
				go.awoken = true;
				if (go.activeInHierarchy) {
					foreach (Component c in go.components.ToArray()) {
						awake(c as MonoBehaviour);
					}
				}
			}
		}

		/// <summary>
		/// Only Start, Update and coroutines run each frame; Unity also calls FixedUpdate,
		/// LateUpdate, OnGUI and others, which this loop never calls.
		/// </summary>
		public static void frame() {
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!b.started && b.awoken && live(b)) {
					b.started = true;
					call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && live(b)) {
					call(b, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				// A coroutine resumes only after yielding null, WaitForSeconds or
				// WaitForEndOfFrame; anything else, such as a Coroutine, leaves it waiting for
				// good, whereas Unity resumes after a yielded Coroutine ends and treats other
				// values as one frame.
				if (c.waiting == null || (c.waiting is WaitForSeconds && Time.time >= c.resumeAt)) {
					step(c);
				}
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.waiting is WaitForEndOfFrame) {
					step(c);
				}
			}
			foreach (Object o in toDestroy.ToArray()) {
				disable(o);
			}
			foreach (Object o in toDestroy.ToArray()) {
				destroy(o);
			}
			toDestroy.Clear();
			Input.buttonDown = false;
			Input.buttonUp = false;
			Input.keyDown = KeyCode.None;
		}

		static bool live(MonoBehaviour b) {
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.root.prefab;
		}

		internal static void awake(MonoBehaviour b) {
			if (b == null || b.awoken) {
				return;
			}
			b.awoken = true;
			call(b, "Awake");
			if (b.enabled) {
				call(b, "OnEnable");
			}
		}

		internal static void each(GameObject go, Action<MonoBehaviour> action) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					action((MonoBehaviour)c);
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) {
				if (t.gameObject.active) {
					each(t.gameObject, action);
				}
			}
		}

		// Calls a message method found by name; an exception is logged, as Unity does, and the frame goes on.
		internal static bool call(MonoBehaviour b, string name, params object[] args) {
			MethodInfo m = find(b.GetType(), name, args.Length);
			if (m == null && args.Length == 1) {
				m = find(b.GetType(), name, 0);
				args = new object[0];
			}
			if (m == null) {
				return false;
			}
			try {
				object result = m.Invoke(b, args);
				if (result is IEnumerator) {
					b.StartCoroutine((IEnumerator)result);
				}
			} catch (TargetInvocationException e) {
				Console.WriteLine("error: " + e.InnerException);
			}
			return true;
		}

		static MethodInfo find(Type type, string name, int count) {
			string key = type.FullName + "." + name + "/" + count;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (candidate.Name == name && candidate.GetParameters().Length == count) {
							m = candidate;
							break;
						}
					}
				}
				methods[key] = m;
			}
			return m;
		}

		internal static void step(Coroutine c) {
			coroutines.Remove(c);
			if (c.owner == null || !c.owner.gameObject.activeInHierarchy) {
				return;
			}
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Console.WriteLine("error: " + e);
				return;
			}
			if (more) {
				c.waiting = c.routine.Current;
				if (c.waiting is WaitForSeconds) {
					c.resumeAt = Time.time + ((WaitForSeconds)c.waiting).seconds;
				}
				coroutines.Add(c);
			}
		}

		// All that is destroyed at the end of a frame is disabled first, then destroyed.
		static void disable(Object o) {
			GameObject go = o as GameObject;
			if (o.destroyed) {
				return;
			}
			if (go == null) {
				MonoBehaviour b = o as MonoBehaviour;
				if (b != null && b.awoken && b.enabled && b.gameObject.activeInHierarchy) {
					call(b, "OnDisable");
				}
			} else if (go.activeInHierarchy) {
				each(go, b => { if (b.awoken && b.enabled) call(b, "OnDisable"); });
			}
		}

		/// <summary>
		/// OnDestroy is never called on destroyed behaviours here, unlike Unity.
		/// </summary>
		static void destroy(Object o) {
			if (o.destroyed) {
				return;
			}
			GameObject go = o as GameObject;
			if (go == null) {
				o.destroyed = true;
				Component c = o as Component;
				if (c == null) {
					return;
				}
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
				return;
			}
			if (go.transform.parent != null) {
				go.transform.parent.children.Remove(go.transform);
			}
			markDestroyed(go);
		}

		static void markDestroyed(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) {
				c.destroyed = true;
				behaviours.Remove(c as MonoBehaviour);
			}
			foreach (Transform t in go.transform.children) {
				markDestroyed(t.gameObject);
			}
		}

		// Clones an object with its children and components; references inside the clone that pointed into the
		// original point into the clone.
		internal static GameObject clone(GameObject original) {
			// Every field is copied, private and non-serialized ones too, except delegates, which
			// become null; Unity's Instantiate copies serialized fields only.
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			GameObject copy = cloneTree(original, null, map, copies);
			foreach (Component c in copies) {
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(c, remap(f.GetValue(c), f.FieldType, map));
					}
				}
			}
			if (started) {
				markAwoken(copy);
				if (copy.activeInHierarchy) {
					each(copy, awake);
				}
			}
			return copy;
		}

		static void markAwoken(GameObject go) {
			go.awoken = true;
			foreach (Transform t in go.transform.children) {
				markAwoken(t.gameObject);
			}
		}

		static GameObject cloneTree(GameObject original, Transform parent, Dictionary<object, object> map, List<Component> copies) {
			GameObject go = new GameObject(original.name + (parent == null ? "(Clone)" : ""));
			go.tag = original.tag;
			go.active = original.active;
			map[original] = go;
			map[original.transform] = go.transform;
			if (parent != null) {
				go.transform.parent = parent;
			}
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localEulerAngles = original.transform.localEulerAngles;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (c is Transform) {
					continue;
				}
				Component copy = (Component)c.copy();
				copy.go = go;
				if (copy is MonoBehaviour) {
					((MonoBehaviour)copy).awoken = false;
					((MonoBehaviour)copy).started = false;
					behaviours.Add((MonoBehaviour)copy);
				}
				go.components.Add(copy);
				map[c] = copy;
				copies.Add(copy);
			}
			foreach (Transform t in original.transform.children) {
				cloneTree(t.gameObject, go.transform, map, copies);
			}
			return go;
		}

		static object remap(object value, Type type, Dictionary<object, object> map) {
			if (value == null) {
				return null;
			}
			if (typeof(Delegate).IsAssignableFrom(type)) {
				return null;
			}
			object mapped;
			if (map.TryGetValue(value, out mapped)) {
				return mapped;
			}
			if (value is IList && (value is Array || value.GetType().IsGenericType)) {
				IList list = (IList)value;
				IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType(), list);
				for (int i = 0; i < copy.Count; i++) {
					if (copy[i] is Object && map.TryGetValue(copy[i], out mapped)) {
						copy[i] = mapped;
					}
				}
				return copy;
			}
			return value;
		}
	}
}
