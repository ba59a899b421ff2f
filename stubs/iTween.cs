/*
 * Stands in for the iTween tween library (not the library itself). MoveTo, RotateTo and FadeTo
 * move, turn and fade the object over "time" seconds of game time. Keys: x, y, z, looktarget,
 * looktime, alpha, time and oncomplete, a message sent to the object at the end. An axis not
 * given keeps its value; numbers may be int, float or double.
 */
using UnityEngine;
using System;
using System.Collections;

public class iTween : MonoBehaviour {
	string kind;
	Hashtable args;
	float elapsed;
	Vector3 from, to, look_from, look_to;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for(int ii = 0; ii + 1 < args.Length; ii += 2)
			hash[args[ii]] = args[ii + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { launch(target, "rotate", args); }
	public static void FadeTo(GameObject target, Hashtable args) { launch(target, "fade", args); }

	static void launch(GameObject target, string kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float number(string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Start() {
		from = kind == "move" ? transform.position : transform.eulerAngles;
		if(kind == "fade") from.x = renderer.material.color.a;
		to = new Vector3(number(kind == "fade" ? "alpha" : "x", from.x), number("y", from.y), number("z", from.z));
		// Turns toward the target as seen from where the move ends.
		look_from = look_to = transform.eulerAngles;
		if(args.ContainsKey("looktarget")) {
			Vector3 d = (Vector3)args["looktarget"] - to;
			look_to = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
		}
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Math.Min(1, elapsed / number("time", 1));
		Vector3 now = from + (to - from) * t;
		if(kind == "move") transform.position = now;
		if(kind == "rotate") transform.eulerAngles = now;
		if(kind == "fade") {
			Color color = renderer.material.color;
			color.a = now.x;
			renderer.material.color = color;
		}
		if(args.ContainsKey("looktarget"))
			transform.eulerAngles = look_from + (look_to - look_from) * Math.Min(1, elapsed / number("looktime", 1));
		if(t < 1) return;
		Destroy(this);
		if(args.ContainsKey("oncomplete")) SendMessage((string)args["oncomplete"]);
	}
}
