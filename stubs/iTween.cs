// Replacement of the iTween plug-in, written from the game's calls (not the plug-in's code). Every
// call in the game passes "islocal", true: the local position, Euler angles (the short way round)
// or scale goes linearly from its value when the tween starts, after "delay", to the target over
// "time". It runs as a component of the target object, so only while that object is active.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	enum Kind { Move, Rotate, Scale }

	Kind kind;
	Vector3 from, to;
	float time, delay;
	double created;
	bool begun, stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "position"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, "rotation"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "scale"); }

	/// <summary>A new tween of the same kind on the same object replaces the running one.</summary>
	static void Launch(GameObject target, Hashtable args, Kind kind, string key)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind) { old.stopped = true; Destroy(old); }
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		object goal = args[key];
		tween.to = goal is Transform ? ((Transform)goal).localPosition : (Vector3)goal;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.created = Time.time;
		if (tween.delay <= 0) tween.Begin();
	}

	void Begin()
	{
		begun = true;
		from = Value;
		created += delay;
	}

	Vector3 Value
	{
		get { return kind == Kind.Move ? transform.localPosition : kind == Kind.Rotate ? transform.localEulerAngles : transform.localScale; }
		set
		{
			if (kind == Kind.Move) transform.localPosition = value;
			else if (kind == Kind.Rotate) transform.localEulerAngles = value;
			else transform.localScale = value;
		}
	}

	void Update()
	{
		if (stopped) return;
		if (!begun)
		{
			if (Time.time < created + delay - 1e-4f) return;
			Begin();
		}
		float t = time <= 0 ? 1f : Mathf.Clamp01((float)((Time.time - created) / time));
		if (t >= 1f - 1e-4f)
		{
			Value = to;
			stopped = true;
			Destroy(this);
			return;
		}
		Vector3 delta = to - from;
		if (kind == Kind.Rotate) delta = new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
		Value = from + delta * t;
	}
}
