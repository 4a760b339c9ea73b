// Stand-in for the Unity engine, not the engine itself: the value types, static services and
// components that src/ calls. The trace lines go through Debug.Log with the time and the object's name.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
	public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }
	public override string ToString () { return string.Format ("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
}

// Holds a rotation as Euler angles, enough for the rotations that src/ reads and blends.
public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
		Vector3 p = a.eulerAngles, q = b.eulerAngles;
		return new Quaternion { eulerAngles = new Vector3 (Mathf.LerpAngle (p.x, q.x, t), Mathf.LerpAngle (p.y, q.y, t), Mathf.LerpAngle (p.z, q.z, t)) };
	}
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color black { get { return new Color (0, 0, 0, 1); } }
	public static Color clear { get { return new Color (0, 0, 0, 0); } }
	public static Color Lerp (Color x, Color y, float t) {
		t = Mathf.Clamp01 (t);
		return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}
	public override string ToString () { return string.Format ("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
}

public static class Mathf {
	public const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;
	public static float Clamp01 (float t) { return t < 0 ? 0 : t > 1 ? 1 : t; }
	public static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }
	public static float LerpAngle (float a, float b, float t) {
		float delta = Repeat (b - a, 360);
		if (delta > 180) delta -= 360;
		return a + delta * Clamp01 (t);
	}
}

public static class Random {
	static System.Random rng = new System.Random ();
	public static float Range (float min, float max) { return min + (float)rng.NextDouble () * (max - min); }
	public static int Range (int min, int max) { return rng.Next (min, max); }
}

public static class Time {
	public static float time, deltaTime, timeScale = 1;
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine ("{0,6:0.00}  {1}", Time.time, message); }
	public static void LogError (object message) { Log ("ERROR " + message); }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public class WaitForEndOfFrame { }

public static class PlayerPrefs {
	static Dictionary<string, int> ints = new Dictionary<string, int> ();
	public static int GetInt (string key, int defaultValue = 0) { int v; return ints.TryGetValue (key, out v) ? v : defaultValue; }
	/// <summary>
	/// Values live only in memory and are lost when the process ends; Unity's PlayerPrefs are saved
	/// to disk.
	/// </summary>
	public static void SetInt (string key, int value) { ints[key] = value; }
	public static void DeleteAll () { ints.Clear (); }
}

public class Animator : Behaviour {
	public List<string> triggers = new List<string> ();
	public Dictionary<string, float> floats = new Dictionary<string, float> ();
	public void SetTrigger (string name) { triggers.Add (name); Debug.Log (this.name + ": trigger " + name); }
	public void SetFloat (string name, float value) { floats[name] = value; Debug.Log (this.name + ": " + name + " = " + value); }
}

public class AudioSource : Behaviour {
	public bool isPlaying;
	/// <summary>
	/// isPlaying stays true until Stop is called; in Unity it turns false when the clip ends.
	/// </summary>
	public void Play () { isPlaying = true; Debug.Log (name + ": Play"); }
	public void Stop () { isPlaying = false; Debug.Log (name + ": Stop"); }
}

// Walks its transform straight towards the destination at its speed; no navigation mesh.
public class NavMeshAgent : Behaviour {
	public float speed = 3.5f;
	public bool hasPath, pathPending;
	public Vector3 destination { get; private set; }
	int requestFrame;

	// As in Unity, switching the agent off clears its path.
	public override bool enabled { get { return base.enabled; } set { base.enabled = value; if (!value) hasPath = pathPending = false; } }

	public float remainingDistance { get { return hasPath ? Vector3.Distance (transform.position, destination) : 0; } }

	public bool SetDestination (Vector3 target) {
		if ((hasPath || pathPending) && Vector3.Distance (target, destination) <= 0.01f) return true;
		Debug.Log (name + ": SetDestination " + target);
		destination = target;
		// As in Unity, the new path is worked out later: it is pending until the agent's next frame,
		// and with no path yet remainingDistance reads 0.
		pathPending = true;
		requestFrame = Engine.frame;
		return true;
	}

	/// <summary>
	/// The agent reaches full speed at once and stops exactly on the destination; a Unity agent
	/// accelerates and brakes within its stopping distance.
	/// </summary>
	internal void Move () {
		if (pathPending && Engine.frame > requestFrame) { pathPending = false; hasPath = true; }
		if (!hasPath) return;
		Vector3 d = destination - transform.position;
		float step = speed * Time.deltaTime;
		transform.position = d.magnitude <= step ? destination : transform.position + d * (step / d.magnitude);
	}
}

public class Collider : Behaviour { }

public class BoxCollider : Collider { }

public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotation = 112 }

public class Rigidbody : Component {
	/// <summary>
	/// Constraints are only stored: no gravity, forces or collisions act in this stub.
	/// </summary>
	public RigidbodyConstraints constraints;
}
}
