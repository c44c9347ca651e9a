// Stand-in for the iTween plug-in: each tween is a component on its object that runs over its
// time (or distance / speed) after its delay, eased or linear, on scaled time unless
// ignoretimescale is set. A tween that starts ends the running tween of the same kind there.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutCubic, easeOutBounce, easeOutSine, easeOutBack, easeOutExpo }

	string kind;
	Hashtable args;
	float delay, time, elapsed;
	bool running, local, unscaled, by;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 from, to;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable();
		// An odd count of arguments loses its last unpaired one here, while the iTween plug-in
		// logs an error and returns null.
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", args, true); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "rotate", Hash("rotation", rotation, "time", time), false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, false); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args, false); }

	/// <summary>Sets the given scale now and tweens back to the current one.</summary>
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		var back = target.transform.localScale;
		target.transform.localScale = scale;
		Launch(target, "scale", Hash("scale", back, "time", time), false);
	}

	public static void Stop(GameObject target)
	{
		foreach (var t in target.GetComponents<iTween>()) Destroy(t);
	}

	static void Launch(GameObject target, string kind, Hashtable args, bool by)
	{
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.by = by;
		// Only time, delay, isLocal, ignoretimescale, easetype, speed, from, to, the target keys
		// and onupdate are read; keys the plug-in honours, such as oncomplete and looptype, are
		// ignored.
		t.time = args.Contains("time") ? F(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? F(args["delay"]) : 0f;
		t.local = args.Contains("isLocal") && (bool)args["isLocal"];
		t.unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		if (args.Contains("easetype")) t.ease = (EaseType)args["easetype"];
	}

	static float F(object o) { return Convert.ToSingle(o); }

	Vector3 Current()
	{
		if (kind == "scale") return transform.localScale;
		if (kind == "rotate") return transform.eulerAngles;
		return local ? transform.localPosition : transform.position;
	}

	void Begin()
	{
		running = true;
		foreach (var other in gameObject.GetComponents<iTween>())
			if (other != this && other.running && other.kind == kind) Destroy(other);
		if (kind == "value")
		{
			from = new Vector3(F(args["from"]), 0, 0);
			to = new Vector3(F(args["to"]), 0, 0);
			return;
		}
		from = Current();
		to = by ? from : args.Contains("position") ? (Vector3)args["position"] : args.Contains("rotation") ? (Vector3)args["rotation"] : args.Contains("scale") ? (Vector3)args["scale"] : from;
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (args.Contains(axes[i])) to[i] = by ? from[i] + F(args[axes[i]]) : F(args[axes[i]]);
		if (args.Contains("speed")) time = Vector3.Distance(from, to) / F(args["speed"]);
	}

	void Update()
	{
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			delay -= dt;
			if (delay > 0) return;
			Begin();
		}
		elapsed += dt;
		float p = time <= 0 ? 1 : Mathf.Clamp(elapsed / time, 0, 1);
		float e = Ease(ease, p);
		// Rotations are blended component by component without wrapping, so 350 to 10 degrees
		// turns back through 180; the iTween plug-in turns the shorter way.
		var v = from + (to - from) * e;
		if (kind == "value") SendMessage((string)args["onupdate"], v.x, SendMessageOptions.DontRequireReceiver);
		else if (kind == "scale") transform.localScale = v;
		else if (kind == "rotate") transform.eulerAngles = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
		if (p >= 1) Destroy(this);
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
			case EaseType.easeOutBack:
				const float s = 1.70158f;
				return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (float)Math.Pow(t - 1, 2);
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5 / 2.75) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}
}
