// Stand-in for the Unity engine: only the calls the scripts make, with objects, messages,
// coroutines and frames, and no rendering, physics or audio. Engine is the loop that the host
// and the tests drive in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) {
			bool aGone = (object)a == null || a.destroyed;
			bool bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return o != null;
		}

		public override bool Equals(object o) {
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == active) {
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			transform.Collect(tree);
			List<bool> before = tree.ConvertAll(go => go.activeInHierarchy);
			active = value;
			for (int i = 0; i < tree.Count; i++) {
				if (before[i] != tree[i].activeInHierarchy && !Engine.building) {
					foreach (Component c in tree[i].components.ToArray()) {
						if (value) {
							Engine.Activate(c);
						} else if (c.enabledCalled) {
							c.enabledCalled = false;
							Engine.Send(c, "OnDisable", new object[0]);
						}
					}
				}
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building) {
				Engine.Activate(c);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			T[] found = GetComponents<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponents<T>() where T : Component {
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<GameObject> tree = new List<GameObject>();
			transform.Collect(tree);
			List<T> found = new List<T>();
			foreach (GameObject go in tree) {
				if (go.activeInHierarchy) {
					found.AddRange(go.GetComponents<T>());
				}
			}
			return found.ToArray();
		}

		public void SendMessage(string method) {
			SendMessage(method, null);
		}

		public void SendMessage(string method, object value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (!c.destroyed) {
					received |= Engine.Send(c, method, value == null ? new object[0] : new object[] { value });
				}
			}
			if (!received) {
				// Unity logs a missing receiver as an error; this stub prints it as a plain log
				// line.
				Debug.Log("SendMessage " + method + " has no receiver!");
			}
		}

		/// <summary>
		/// Only a whole name matches here, whereas Unity's Find also takes a path with a slash
		/// between parent and child names.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, enabledCalled, started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(string methodName) {
			MethodInfo m = Engine.Find(GetType(), methodName, 0);
			IEnumerator routine = (IEnumerator)Engine.Call(m, this, new object[0]);
			Engine.Coroutine co = new Engine.Coroutine { owner = this, name = methodName, routine = routine };
			if (routine.MoveNext()) {
				Engine.coroutines.Add(co);
			}
		}

		public void StopCoroutine(string methodName) {
			Engine.coroutines.RemoveAll(co => co.owner == this && co.name == methodName);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// Unity's SetParent keeps the world position by changing localPosition; this stub leaves
		/// localPosition as it was.
		/// </summary>
		public void SetParent(Transform p) {
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = p;
			if (p != null) {
				p.children.Add(this);
			}
		}

		internal void Collect(List<GameObject> tree) {
			tree.Add(gameObject);
			foreach (Transform child in children) {
				child.Collect(tree);
			}
		}
	}

	public class Collider : Component {
	}

	public class Collision {
	}

	public class Sprite : Object {
	}

	public class WaitForEndOfFrame {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// The engine turns about z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public Vector3 eulerAngles {
			get {
				double sinX = Math.Clamp(2 * (w * x - y * z), -1.0, 1.0);
				double ex = Math.Asin(sinX);
				double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians) {
			// Each angle is rounded to four decimals, which Unity's eulerAngles does not do, so an
			// angle that comes out as 89.99999 prints as 90.
			double d = Math.Round(radians * 180 / Math.PI, 4) % 360 + 0.0;
			return (float)(d < 0 ? d + 360 : d);
		}

		public override string ToString() {
			return eulerAngles.ToString();
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() {
			return "RGBA(" + r.ToString("0.000") + ", " + g.ToString("0.000") + ", " + b.ToString("0.000") + ", " + a.ToString("0.000") + ")";
		}
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0f, 1f);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Ceil(float f) {
			return (float)Math.Ceiling(f);
		}

		public static float Round(float f) {
			return (float)Math.Round(f);
		}

		// The shortest turn from current to target, within -180..180.
		public static float DeltaAngle(float current, float target) {
			float delta = (target - current) % 360;
			if (delta > 180) {
				delta -= 360;
			} else if (delta <= -180) {
				delta += 360;
			}
			return delta;
		}
	}

	public static class Time {
		/// <summary>
		/// Only Engine.Frame sets this, to 1/60 s every frame, while Unity measures the real time
		/// each frame took.
		/// </summary>
		public static float deltaTime;
	}

	public enum ScreenOrientation {
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4
	}

	public static class Screen {
		/// <summary>
		/// Stays Portrait unless code assigns it, while Unity reports the device's current
		/// orientation.
		/// </summary>
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		// Unloads the scene (statics stay) and has the host build the scene of that name.
		public static void LoadLevel(string name) {
			// The old scene is dropped inside this call, and its behaviours get no OnDisable or
			// OnDestroy, both of which Unity sends when a scene is unloaded.
			foreach (GameObject go in Engine.objects) {
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			loadedLevelName = name;
			Engine.building = true;
			try {
				Engine.buildScene(name);
			} finally {
				Engine.building = false;
			}
			foreach (GameObject go in Engine.objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (!c.destroyed) {
						Engine.Activate(c);
					}
				}
			}
			Engine.StartAll();
		}

		public static void OpenURL(string url) {
			// Prints the address instead of opening it as Unity does.
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory for this run only, while Unity keeps the values on disk between runs.
		/// </summary>
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}

		// Not the engine's: lets the host list what is stored.
		public static IEnumerable<KeyValuePair<string, object>> All() {
			return values;
		}
	}

	// Not the engine's: the loop that the host and the tests drive.
	public static class Engine {
		internal class Coroutine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
		}

		public static Action<string> buildScene;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// One frame: Start where it is due, Update to the active behaviours, then each coroutine once.
		public static void Frame() {
			Time.deltaTime = 1f / 60f;
			StartAll();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (!c.destroyed && c.started && go.activeInHierarchy) {
						Send(c, "Update", new object[0]);
					}
				}
			}
			foreach (Coroutine co in coroutines.ToArray()) {
				if (coroutines.Contains(co) && !co.routine.MoveNext()) {
					coroutines.Remove(co);
				}
			}
		}

		internal static void StartAll() {
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (!c.destroyed && c.awoken && !c.started && go.activeInHierarchy) {
						c.started = true;
						Send(c, "Start", new object[0]);
					}
				}
			}
		}

		internal static void Activate(Component c) {
			if (!c.awoken && c.gameObject.activeInHierarchy) {
				c.awoken = true;
				Send(c, "Awake", new object[0]);
			}
			if (!c.enabledCalled && c.gameObject.activeInHierarchy) {
				c.enabledCalled = true;
				Send(c, "OnEnable", new object[0]);
			}
		}

		// Messages reach private methods too, looked up from the most derived class upward.
		internal static MethodInfo Find(Type type, string name, int arguments) {
			string key = type.FullName + "." + name + "/" + arguments;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found)) {
				for (Type t = type; found == null && t != typeof(Component); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters().Length == arguments) {
							found = m;
						}
					}
				}
				methods[key] = found;
			}
			return found;
		}

		internal static bool Send(Component c, string method, object[] args) {
			MethodInfo m = Find(c.GetType(), method, args.Length);
			if (m == null) {
				return false;
			}
			Call(m, c, args);
			return true;
		}

		internal static object Call(MethodInfo m, object target, object[] args) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
