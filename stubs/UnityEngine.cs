// Stand-in for the game engine's core (UnityEngine): objects, components, the transform
// hierarchy, messages, coroutines, invokes, time, input and saved prefs, only as far as the
// game's scripts and the host example call them. It draws nothing; Engine.Frame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;

	// As in the engine, a destroyed object compares equal to null.
	public static bool operator ==(Object a, Object b) {
		bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object other) { return ReferenceEquals(this, other); }
	public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

	public static void Destroy(Object obj, float t = 0) {
		// Only a GameObject can be passed; a component makes the cast throw here, unlike Unity,
		// which destroys just that component.
		Engine.destroyQueue.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
	}

	public static void DontDestroyOnLoad(Object target) {
		GameObject go = target as GameObject ?? ((Component)target).gameObject;
		Transform root = go.transform;
		while (root.parent != null) root = root.parent;
		// Marks the top of the hierarchy, so a child keeps its whole root. Unity instead works
		// only on root objects and ignores other objects with a warning.
		root.gameObject.keep = true;
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject go = Instantiate((GameObject)original);
		go.transform.position = position;
		go.transform.rotation = rotation;
		return go;
	}

	/// <summary>Clones the object with its children and components; references inside the copy point into the copy.</summary>
	public static T Instantiate<T>(T original) where T : Object {
		var map = new Dictionary<Object, Object>();
		GameObject copy = Clone((GameObject)(Object)original, null, map);
		foreach (Object o in map.Values) {
			if (!(o is Component) || o is Transform) continue;
			for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object mapped)) f.SetValue(o, mapped);
		}
		copy.name = original.name + "(Clone)";
		Engine.Wake(copy);
		return (T)(Object)copy;
	}

	static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map) {
		var go = (GameObject)src.MemberwiseClone();
		go.keep = false;
		go.components = new List<Component>();
		map[src] = go;
		foreach (Component c in src.components) {
			var copy = (Component)c.MemberwiseClone();
			copy.gameObject = go;
			if (copy is MonoBehaviour m) m.ResetRuntime();
			go.components.Add(copy);
			map[c] = copy;
		}
		go.transform = (Transform)map[src.transform];
		go.transform.m_children = new List<Transform>();
		go.transform.m_parent = parent;
		if (parent == null) Engine.roots.Add(go.transform);
		else parent.m_children.Add(go.transform);
		foreach (Transform child in src.transform.m_children) Clone(child.gameObject, go.transform, map);
		return go;
	}
}

public class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool keep;
	bool m_active = true;
	public Transform transform;
	public string tag = "Untagged";

	public GameObject(string name, params Type[] components) {
		this.name = name;
		transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
		transform.gameObject = this;
		this.components.Add(transform);
		Engine.roots.Add(transform);
		foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
	}

	public bool activeSelf { get { return m_active; } }
	public bool activeInHierarchy {
		get { return m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	public void SetActive(bool value) {
		if (m_active == value) return;
		bool was = activeInHierarchy;
		if (was) Engine.Sleep(this);
		m_active = value;
		if (!was) Engine.Wake(this);
	}

	/// <summary>Adds the components that RequireComponent names first; Awake and OnEnable run at once on an active object.</summary>
	public Component AddComponent(Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (GetComponent(r.requiredType) == null) AddComponent(r.requiredType);
		var c = (Component)Activator.CreateInstance(type, true);
		c.gameObject = this;
		components.Add(c);
		if (activeInHierarchy && c is MonoBehaviour m) Engine.Awake(m);
		return c;
	}
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	internal Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
	public T GetComponent<T>() {
		foreach (Component c in components) if (c is T t) return t;
		return default(T);
	}
	public T[] GetComponents<T>() {
		var list = new List<T>();
		foreach (Component c in components) if (c is T t) list.Add(t);
		return list.ToArray();
	}

	/// <summary>Calls the named method, private ones included, on every script of this object.</summary>
	public void SendMessage(string methodName, object value = null) {
		// A script without the method is skipped silently; Unity's default option logs an error
		// when no script receives the message.
		foreach (Component c in components.ToArray())
			if (c is MonoBehaviour) Engine.Call(c, methodName, value == null ? new object[0] : new[] { value });
	}

	/// <summary>The first active object with the tag, or null.</summary>
	public static GameObject FindGameObjectWithTag(string tag) {
		// An unknown tag gives null here, unlike Unity, which throws for a tag that is not
		// defined.
		foreach (GameObject go in Engine.ActiveObjects()) if (go.tag == tag) return go;
		return null;
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
}

public class MonoBehaviour : Component {
	internal bool awoken, started;
	internal List<Routine> routines = new List<Routine>();
	internal List<Invocation> invokes = new List<Invocation>();

	internal void ResetRuntime() {
		awoken = started = false;
		routines = new List<Routine>();
		invokes = new List<Invocation>();
	}

	/// <summary>Runs the routine to its first yield now; it goes on after null (next frame), WaitForSeconds or a WWW.</summary>
	public void StartCoroutine(IEnumerator routine) {
		var r = new Routine { body = routine };
		// Returns nothing here, where Unity returns a Coroutine handle.
		if (r.Advance()) routines.Add(r);
	}
	public void StopAllCoroutines() { routines.Clear(); }

	public void InvokeRepeating(string methodName, float time, float repeatRate) {
		invokes.Add(new Invocation { method = methodName, next = Time.time + time, rate = repeatRate });
	}
	public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
}

internal class Invocation {
	public string method;
	public float next, rate;
}

internal class Routine {
	public IEnumerator body;
	object wait;
	int frame;

	public bool Ready {
		get {
			if (wait is WaitForSeconds w) return Time.time >= w.until;
			if (wait is WWW www) return www.isDone;
			return Engine.frameCount > frame;
		}
	}

	public bool Advance() {
		if (!body.MoveNext()) return false;
		wait = body.Current;
		frame = Engine.frameCount;
		return true;
	}
}

public class WaitForSeconds {
	internal float until;
	public WaitForSeconds(float seconds) { until = Time.time + seconds; }
}

public class Transform : Component, IEnumerable {
	internal Transform m_parent;
	internal List<Transform> m_children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = Vector3.one;
	public Vector3 eulerAngles;
	public Quaternion rotation = Quaternion.identity;

	/// <summary>World position: a child's position follows its parent (rotation and scale aside).</summary>
	public Vector3 position {
		get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
		set { localPosition = m_parent == null ? value : value - m_parent.position; }
	}

	public Transform parent { get { return m_parent; } }
	public int childCount { get { return m_children.Count; } }
	public Transform GetChild(int index) { return m_children[index]; }

	/// <summary>The direct child with that name, active or not, or null.</summary>
	public Transform FindChild(string name) { return m_children.Find(c => c.gameObject.name == name); }

	/// <summary>Keeps the world position, as the engine does.</summary>
	public void SetParent(Transform parent) {
		Vector3 world = position;
		bool was = gameObject.activeInHierarchy;
		if (m_parent == null) Engine.roots.Remove(this); else m_parent.m_children.Remove(this);
		m_parent = parent;
		if (parent == null) Engine.roots.Add(this); else parent.m_children.Add(this);
		position = world;
		if (was && !gameObject.activeInHierarchy) Engine.Sleep(gameObject);
		if (!was) Engine.Wake(gameObject);
	}

	public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
}

public class RectTransform : Transform {
	public Vector2 sizeDelta;
	public Vector2 anchoredPosition {
		get { return localPosition; }
		// Treated as the local x and y here, ignoring anchors and pivot, which Unity applies.
		set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}
}

/// <summary>Runs the frames: the engine's own loop, driven by the host example.</summary>
public static class Engine {
	public const float frameTime = 1f / 60, fixedStep = 0.02f;
	public static int frameCount;
	internal static List<Transform> roots = new List<Transform>();
	internal static List<KeyValuePair<GameObject, float>> destroyQueue = new List<KeyValuePair<GameObject, float>>();
	static float fixedTime;
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	/// <summary>Destroys every object, kept ones too, and sets the clock back, as a fresh start of the program.</summary>
	public static void Reset() {
		foreach (Transform root in roots.ToArray()) Remove(root.gameObject);
		destroyQueue.Clear();
		Physics.contacts.Clear();
		Input.Release();
		frameCount = 0;
		Time.time = fixedTime = 0;
	}

	/// <summary>One frame: a pending scene load, Start, the fixed steps with contacts, Update, invokes, coroutines, delayed destroys.</summary>
	public static void Frame() {
		frameCount++;
		SceneManagement.SceneManager.LoadPending();
		foreach (MonoBehaviour m in Behaviours()) {
			if (m.started || !m.gameObject.activeInHierarchy) continue;
			m.started = true;
			Call(m, "Start");
		}
		Time.time += frameTime;
		while (fixedTime + fixedStep <= Time.time + 1e-4f) {
			fixedTime += fixedStep;
			Time.deltaTime = fixedStep;
			foreach (MonoBehaviour m in Behaviours()) if (m.gameObject.activeInHierarchy) Call(m, "FixedUpdate");
			Physics.Step();
		}
		Time.deltaTime = frameTime;
		// No LateUpdate is ever called in this frame, unlike Unity, which calls it after Update.
		foreach (MonoBehaviour m in Behaviours()) if (m.gameObject.activeInHierarchy) Call(m, "Update");
		foreach (MonoBehaviour m in Behaviours()) {
			foreach (Invocation i in m.invokes.ToArray()) {
				if (Time.time < i.next || !m.gameObject.activeInHierarchy || !m.invokes.Contains(i)) continue;
				i.next += i.rate;
				Call(m, i.method);
			}
			foreach (Routine r in m.routines.ToArray())
				if (m.routines.Contains(r) && m.gameObject.activeInHierarchy && r.Ready && !r.Advance()) m.routines.Remove(r);
		}
		Input.EndFrame();
		foreach (var d in destroyQueue.ToArray()) {
			if (Time.time < d.Value) continue;
			destroyQueue.Remove(d);
			Remove(d.Key);
		}
	}

	internal static void Remove(GameObject go) {
		if (go.destroyed) return;
		if (go.activeInHierarchy) Sleep(go);
		if (go.transform.parent == null) roots.Remove(go.transform); else go.transform.parent.m_children.Remove(go.transform);
		MarkDestroyed(go);
	}

	static void MarkDestroyed(GameObject go) {
		go.destroyed = true;
		foreach (Component c in go.components) c.destroyed = true;
		foreach (Transform child in go.transform.m_children) MarkDestroyed(child.gameObject);
	}

	/// <summary>The scene load: every object not kept by DontDestroyOnLoad goes.</summary>
	internal static void UnloadScene() {
		foreach (Transform root in roots.ToArray()) if (!root.gameObject.keep) Remove(root.gameObject);
	}

	internal static IEnumerable<GameObject> ActiveObjects() {
		var stack = new Stack<Transform>(roots.ToArray());
		while (stack.Count > 0) {
			Transform t = stack.Pop();
			if (!t.gameObject.activeSelf) continue;
			yield return t.gameObject;
			for (int i = t.m_children.Count - 1; i >= 0; i--) stack.Push(t.m_children[i]);
		}
	}

	static List<MonoBehaviour> Behaviours() {
		var list = new List<MonoBehaviour>();
		foreach (GameObject go in ActiveObjects()) foreach (Component c in go.components) if (c is MonoBehaviour m) list.Add(m);
		return list;
	}

	internal static void Awake(MonoBehaviour m) {
		if (!m.awoken) {
			m.awoken = true;
			Call(m, "Awake");
		}
		Call(m, "OnEnable");
	}

	/// <summary>Awake (once) and OnEnable for what has just become active.</summary>
	internal static void Wake(GameObject go) {
		if (!go.activeInHierarchy) return;
		foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m) Awake(m);
		foreach (Transform child in go.transform.m_children.ToArray()) Wake(child.gameObject);
	}

	/// <summary>OnDisable for what is about to become inactive; its coroutines stop.</summary>
	internal static void Sleep(GameObject go) {
		if (!go.activeSelf) return;
		foreach (Component c in go.components.ToArray()) {
			if (!(c is MonoBehaviour m)) continue;
			m.StopAllCoroutines();
			Call(m, "OnDisable");
		}
		foreach (Transform child in go.transform.m_children.ToArray()) Sleep(child.gameObject);
	}

	/// <summary>Calls a message by name through reflection, private methods included, if the script has it.</summary>
	internal static void Call(Component c, string name, params object[] args) {
		string key = c.GetType().FullName + "." + name + args.Length;
		if (!methods.TryGetValue(key, out MethodInfo method)) {
			for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args.Length) method = mi;
			methods[key] = method;
		}
		if (method != null) method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}

public static class Time {
	public static float time;
	public static float deltaTime = Engine.frameTime;
}

public enum KeyCode { LeftArrow, RightArrow, Escape }

/// <summary>The host sets what is held; Down and Up compare with the frame before.</summary>
public static class Input {
	public static Vector3 mousePosition;
	public static bool mouseHeld;
	public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
	static bool mouseBefore;
	static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();

	public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseBefore; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseBefore; }
	public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
	public static bool GetKeyDown(KeyCode key) { return keysHeld.Contains(key) && !keysBefore.Contains(key); }

	internal static void EndFrame() {
		mouseBefore = mouseHeld;
		keysBefore = new HashSet<KeyCode>(keysHeld);
	}
	internal static void Release() {
		mouseHeld = mouseBefore = false;
		keysHeld.Clear();
		keysBefore.Clear();
	}
}

public static class Screen {
	public static int width = 720, height = 1280;
}

public enum RuntimePlatform { LinuxPlayer, Android }

public static class Application {
	public static int targetFrameRate;
	public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	public static readonly string dataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");
}

/// <summary>Kept in memory for the life of the process.</summary>
public static class PlayerPrefs {
	static Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
	public static void SetInt(string key, int value) { ints[key] = value; }
	public static void DeleteAll() { ints.Clear(); }
}

/// <summary>The stand-in has no console: messages are dropped.</summary>
public static class Debug {
	public static void Log(object message) { }
}

public static class Random {
	static System.Random rng = new System.Random();
	public static void InitState(int seed) { rng = new System.Random(seed); }
	/// <summary>max is excluded.</summary>
	public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
	/// <summary>
	/// Max is excluded here because NextDouble stays below 1; Unity's float Range can return max.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	public static float value { get { return (float)rng.NextDouble(); } }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 one { get { return new Vector2(1, 1); } }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class RequireComponent : Attribute {
	public Type requiredType;
	public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
}
public class HideInInspector : Attribute { }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
