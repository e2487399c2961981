// Stand-in for the iTween add-on (a third-party tweening library), written from the game's calls:
// Hash, MoveBy and RotateBy. The tween really moves the object: by the amounts "x"/"y"/"z" (whole
// turns for RotateBy), over "time" seconds (iTween's default 1), after "delay", with the easeType
// easeInOutExpo, easeInOutBack or linear, and loopType none or pingPong.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	enum Kind { Move, Rotate }
	Kind kind;
	Vector3 amount, from;
	float duration = 1f, delay, elapsed;
	string easeType = "easeOutExpo", loopType = "none";
	bool forward = true;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	static void Launch(GameObject target, Hashtable args, Kind kind) {
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.amount = new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z"));
		if (kind == Kind.Rotate) tween.amount *= 360f;
		if (args.ContainsKey("time")) tween.duration = Number(args, "time");
		tween.delay = Number(args, "delay");
		if (args.ContainsKey("easeType")) tween.easeType = args["easeType"].ToString();
		if (args.ContainsKey("loopType")) tween.loopType = args["loopType"].ToString();
		tween.from = kind == Kind.Move ? target.transform.localPosition : target.transform.localEulerAngles;
	}
	static float Number(Hashtable args, string key) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0f; }

	void Update() {
		if (delay > 0) { delay -= Time.deltaTime; return; }
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / duration);
		float eased = Ease(forward ? t : 1 - t);
		Vector3 value = from + amount * eased;
		if (kind == Kind.Move) transform.localPosition = value; else transform.localEulerAngles = value;
		if (t < 1) return;
		if (loopType == "pingPong") { forward = !forward; elapsed = 0; }
		else if (loopType == "loop") elapsed = 0;
		else Destroy(this);
	}

	float Ease(float t) {
		switch (easeType) {
			case "easeInOutExpo":
				if (t <= 0 || t >= 1) return t;
				return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
			case "easeOutExpo":
				return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case "easeInOutBack":
				const float s = 1.70158f * 1.525f;
				return t < 0.5f
					? (Mathf.Pow(2 * t, 2) * ((s + 1) * 2 * t - s)) / 2
					: (Mathf.Pow(2 * t - 2, 2) * ((s + 1) * (t * 2 - 2) + s) + 2) / 2;
			default:
				return t;
		}
	}
}
