// Stand-in for the iTween library: MoveTo (world position) and ScaleTo (local scale) really move
// and scale an object, linearly over "time" seconds after "delay", with "looptype" "pingpong" and
// "onComplete" sent to "onCompleteTarget". Each tween is a component on the object it moves.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	bool scaling, pingpong, paused, running;
	Hashtable args;
	float time, delay, elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { launch (target, false, args); }

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		launch (target, false, Hash ("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	public static void ScaleTo (GameObject target, Hashtable args) { launch (target, true, args); }

	public static void Pause (GameObject target) { hold (target, true); }

	public static void Resume (GameObject target) { hold (target, false); }

	static void hold (GameObject target, bool value) {
		if (!target) return;
		foreach (Component c in target.components)
			if (c is iTween) ((iTween)c).paused = value;
	}

	static float number (Hashtable args, string key, float otherwise) {
		return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : otherwise;
	}

	static void launch (GameObject target, bool scaling, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.scaling = scaling;
		tween.args = args;
		tween.time = number (args, "time", 1);
		tween.delay = number (args, "delay", 0);
		tween.pingpong = "pingpong".Equals (args["looptype"]);
	}

	Vector3 value {
		get { return scaling ? transform.localScale : transform.position; }
		set {
			if (scaling) transform.localScale = value;
			else transform.position = value;
		}
	}

	void Update () {
		if (paused) return;
		elapsed += Engine.deltaTime;
		if (elapsed < delay) return;
		if (!running) {
			// The start is read when the tween begins, after its delay; missing axes stay put.
			running = true;
			from = value;
			to = new Vector3 (number (args, "x", from.x), number (args, "y", from.y), number (args, "z", from.z));
		}
		float t = time <= 0 ? 1 : (elapsed - delay) / time;
		if (pingpong) {
			t %= 2;
			value = Vector3.Lerp (from, to, t > 1 ? 2 - t : t);
		} else if (t < 1) {
			value = Vector3.Lerp (from, to, t);
		} else {
			value = to;
			Destroy (this);
			if (args.ContainsKey ("onComplete")) {
				GameObject target = args["onCompleteTarget"] as GameObject;
				(target ? target : gameObject).SendMessage ((string)args["onComplete"]);
			}
		}
	}
}
