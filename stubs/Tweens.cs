// Small working replacements of the iTween and LeanTween tweening plug-ins, written from their
// callers in src/: straight moves of an object's position over scaled time, stepped by Engine.Run.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tween {
	internal static List<Tween> running = new List<Tween> ();
	internal GameObject target;
	internal Vector3 from, to;
	internal float time, elapsed;
	internal Action onComplete;

	internal Tween (GameObject target, Vector3 to, float time) {
		this.target = target;
		this.from = target.transform.position;
		this.to = to;
		this.time = time;
		running.Add (this);
		Debug.Log (target.name + ": move to " + to + " over " + time + " s");
	}

	internal void Advance () {
		if (!target) { running.Remove (this); return; }
		elapsed += Time.deltaTime;
		target.transform.position = Vector3.Lerp (from, to, time > 0 ? elapsed / time : 1);
		if (elapsed >= time) {
			running.Remove (this);
			if (onComplete != null) Engine.Call (onComplete);
		}
	}
}

public class iTween : Tween {
	iTween (GameObject target, Vector3 to, float time) : base (target, to, time) { }

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// A new move replaces the object's running one.
	public static void MoveTo (GameObject target, Hashtable args) {
		Stop (target);
		// Only "position" and "time" are read, and the move is linear; iTween also honours keys
		// such as easetype and oncomplete, and it eases by default.
		new iTween (target, (Vector3)args["position"], Convert.ToSingle (args["time"]));
	}

	public static void Stop (GameObject target) {
		running.RemoveAll (t => t is iTween && t.target == target);
	}
}

public class LTDescr : Tween {
	internal LTDescr (GameObject target, Vector3 to, float time) : base (target, to, time) { }

	public LTDescr setOnComplete (Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}
}

public static class LeanTween {
	public static LTDescr move (GameObject target, Vector3 to, float time) { return new LTDescr (target, to, time); }
}
