// Stand-in for the Unity engine, not the engine itself: the objects, components and player loop
// that src/ calls, plus the host's part (Engine: the frame loop, the physics trigger call, a reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	public virtual string name { get; set; }
	public override string ToString () { return name; }

	public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

	/// <summary>
	/// Destruction here is immediate and sends no OnDisable or OnDestroy; Unity destroys at the end
	/// of the frame and sends both messages.
	/// </summary>
	public static void Destroy (GameObject obj) {
		Debug.Log (obj.name + ": Destroy");
		obj.transform.SetParent (null);
		foreach (GameObject g in obj.Tree ().ToList ()) {
			Engine.objects.Remove (g);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
		}
	}

	public static T FindObjectOfType<T> () {
		return Engine.Live<T> ().FirstOrDefault ();
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public int layer;
	internal List<Component> components = new List<Component> ();
	bool active = true;

	public GameObject (string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		components.Add (transform);
		Engine.objects.Add (this);
	}

	public Transform transform { get; private set; }
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy {
		get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	public void SetActive (bool value) {
		Debug.Log (name + ": SetActive(" + (value ? "true" : "false") + ")");
		bool was = activeInHierarchy;
		active = value;
		// Only activation sends a message here; Unity also sends OnDisable when an object leaves
		// the active hierarchy, and Awake when it is first activated.
		if (!was && activeInHierarchy)
			foreach (GameObject g in Tree ().Where (g => g.activeInHierarchy).ToList ())
				foreach (Component c in g.components.ToList ()) Engine.Enable (c);
	}

	public bool CompareTag (string tag) { return this.tag == tag; }

	public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

	public T AddComponent<T> () where T : Component, new() {
		T c = new T ();
		c.gameObject = this;
		components.Add (c);
		if (activeInHierarchy) Engine.Enable (c);
		return c;
	}

	public static GameObject FindGameObjectWithTag (string tag) {
		// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		return Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);
	}

	internal IEnumerable<GameObject> Tree () {
		return new[] { this }.Concat (transform.children.SelectMany (c => c.gameObject.Tree ()));
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
}

public class Behaviour : Component {
	/// <summary>
	/// Setting enabled here sends no message; Unity sends OnEnable or OnDisable when a script's
	/// enabled flag changes.
	/// </summary>
	public virtual bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	internal List<(string method, float time)> invokes = new List<(string, float)> ();
	internal List<Routine> routines = new List<Routine> ();

	public void Invoke (string method, float time) { invokes.Add ((method, Time.time + time)); }

	public void StartCoroutine (IEnumerator routine) {
		Routine r = new Routine { body = routine };
		routines.Add (r);
		Engine.Advance (this, r);
	}
}

// A running coroutine: it resumes at wake (scaled time), or on the next frame when wake is 0.
class Routine {
	public IEnumerator body;
	public float wake;
	public int frame;

	public bool Step () {
		frame = Engine.frame;
		if (!body.MoveNext ()) return false;
		WaitForSeconds w = body.Current as WaitForSeconds;
		// Any value other than WaitForSeconds, WaitForEndOfFrame included, resumes on a later
		// frame; Unity resumes WaitForEndOfFrame at the end of the same frame.
		wake = w != null ? Time.time + w.seconds : 0;
		return true;
	}
}

public class Transform : Component {
	Transform parentTransform;
	internal List<Transform> children = new List<Transform> ();
	Vector3 euler;
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3 (1, 1, 1);

	// Parents' rotation and scale are left out: world position is the parent's plus the local one.
	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
		set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
	}

	// Read back in 0-360, as the engine gives them.
	public Vector3 localEulerAngles {
		get { return euler; }
		set { euler = new Vector3 (Mathf.Repeat (value.x, 360), Mathf.Repeat (value.y, 360), Mathf.Repeat (value.z, 360)); }
	}

	public Quaternion rotation {
		get { return new Quaternion { eulerAngles = euler }; }
		set { localEulerAngles = value.eulerAngles; }
	}

	public Transform parent { get { return parentTransform; } set { SetParent (value); } }

	public void SetParent (Transform p, bool worldPositionStays = true) {
		Vector3 world = position;
		if (parentTransform != null) parentTransform.children.Remove (this);
		parentTransform = p;
		if (p != null) p.children.Add (this);
		if (worldPositionStays) position = world;
	}

	public Transform FindChild (string name) { return children.FirstOrDefault (c => c.name == name); }

	public void LookAt (Transform target) { LookAt (target.position); }

	public void LookAt (Vector3 point) {
		Vector3 d = point - position;
		double flat = Math.Sqrt (d.x * d.x + d.z * d.z);
		localEulerAngles = new Vector3 ((float)(-Math.Atan2 (d.y, flat) * Mathf.Rad2Deg), (float)(Math.Atan2 (d.x, d.z) * Mathf.Rad2Deg), 0);
	}

	// The position turns about any axis; the angles add up exactly for Vector3.up, the axis src/ uses.
	public void RotateAround (Vector3 point, Vector3 axis, float angle) {
		Vector3 k = axis * (1 / axis.magnitude), v = position - point;
		float cos = (float)Math.Cos (angle * Mathf.Deg2Rad), sin = (float)Math.Sin (angle * Mathf.Deg2Rad);
		position = point + v * cos + Vector3.Cross (k, v) * sin + k * (Vector3.Dot (k, v) * (1 - cos));
		localEulerAngles = euler + axis * angle;
	}
}

// The host's part: the player loop, the physics engine's trigger call and a reset for tests.
public static class Engine {
	internal static List<GameObject> objects = new List<GameObject> ();
	internal static int frame;

	public static void Reset () {
		objects.Clear ();
		Tween.running.Clear ();
		PlayerPrefs.DeleteAll ();
		frame = 0;
		Time.time = Time.deltaTime = 0;
		Time.timeScale = 1;
	}

	// Runs frames of a fixed step for the given real seconds; Time.deltaTime is the step times Time.timeScale.
	public static void Run (float seconds, float step = 1f / 30) {
		for (int n = (int)Math.Round (seconds / step); n > 0; n--) {
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Live<MonoBehaviour> ())
				if (mb.enabled && !mb.started) { mb.started = true; Send (mb, "Start"); }
			foreach (MonoBehaviour mb in Live<MonoBehaviour> ())
				if (mb.enabled) Send (mb, "Update");
			foreach (MonoBehaviour mb in Live<MonoBehaviour> ()) {
				foreach (Routine r in mb.routines.ToList ())
					if (r.frame < frame && Time.time >= r.wake) Advance (mb, r);
				foreach (var i in mb.invokes.ToList ())
					if (Time.time >= i.time) { mb.invokes.Remove (i); Send (mb, i.method); }
			}
			foreach (NavMeshAgent agent in Live<NavMeshAgent> ())
				if (agent.enabled) agent.Move ();
			foreach (Tween t in Tween.running.ToList ()) t.Advance ();
		}
	}

	// Stands for the physics engine: other has entered trigger.
	public static void Trigger (Collider trigger, Collider other) {
		if (!trigger || !other || !trigger.enabled || !other.enabled) return;
		if (!trigger.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
		foreach (Component c in trigger.gameObject.components.ToList ()) Send (c, "OnTriggerEnter", other);
		foreach (Component c in other.gameObject.components.ToList ()) Send (c, "OnTriggerEnter", trigger);
	}

	internal static List<T> Live<T> () {
		return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToList ();
	}

	internal static void Enable (Component c) {
		if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Send (c, "OnEnable");
	}

	internal static void Advance (MonoBehaviour mb, Routine r) {
		bool running = false;
		Call (() => running = r.Step ());
		if (!running) mb.routines.Remove (r);
	}

	static void Send (Component c, string method, params object[] args) {
		MethodInfo m = c is MonoBehaviour ? c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
		if (m != null) Call (() => m.Invoke (c, args));
	}

	// As in Unity, a script's exception is logged and the loop goes on.
	internal static void Call (Action action) {
		try {
			action ();
		} catch (Exception e) {
			Exception cause = e is TargetInvocationException ? e.InnerException : e;
			Debug.LogError (cause.GetType ().Name + ": " + cause.Message);
		}
	}
}
}
