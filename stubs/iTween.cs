// Stand-in for the iTween plug-in, written from the scripts' calls: MoveTo moves an object's position
// over time, eased, then sends its oncomplete message; DrawPath draws editor gizmos, which need a
// renderer, so it draws nothing here.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBounce, easeInOutSine }

	Vector3 from, to;
	float time = 1, elapsed;
	bool local, unscaled;
	EaseType ease;
	string oncomplete;
	GameObject oncompletetarget;

	// Pairs keys and values; keys match whatever their case.
	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// A new move replaces the object's running one.
	public static void MoveTo (GameObject target, Hashtable args) {
		foreach (iTween running in target.GetComponents<iTween>()) {
			running.enabled = false;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.local = true.Equals(args["islocal"]);
		tween.unscaled = true.Equals(args["ignoretimescale"]);
		tween.from = tween.local ? target.transform.localPosition : target.transform.position;
		tween.to = (Vector3)args["position"];
		if (args["time"] != null) tween.time = Convert.ToSingle(args["time"]);
		// An easeType that names none of the three is linear.
		Enum.TryParse(args["easetype"] + "", out tween.ease);
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
	}

	public static void DrawPath (Transform[] path) { }

	void Update () {
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = Math.Min(1, elapsed / time);
		Vector3 at = from + (to - from) * Ease(t);
		if (local) transform.localPosition = at;
		else transform.position = at;
		if (t < 1) return;
		Destroy(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}

	float Ease (float t) {
		if (ease == EaseType.easeInOutSine) return (1 - (float)Math.Cos(Math.PI * t)) / 2;
		if (ease == EaseType.linear) return t;
		// Out bounce: a fall, then three bounces, each half as wide as the one before.
		float x = t * 2.75f;
		if (x < 1) return x * x;
		float half = x < 2 ? 0.5f : x < 2.5f ? 0.25f : 0.125f;
		float d = x - 3 + 3 * half;
		return d * d + 1 - half * half;
	}
}
