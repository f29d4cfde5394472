// Replacement of NGUI's tweens, written from the game's calls (not the plug-in's code).
// TweenPosition moves the local position from `from` to `to` over `duration` while enabled, then
// calls its callbacks and disables itself. TweenRotation: the game only switches it on and off.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f;
	float factor;
	readonly List<Action> onFinished = new List<Action>();

	public void AddOnFinished(Action callback) { onFinished.Add(callback); }

	void Update()
	{
		factor = Mathf.Clamp01(factor + (duration <= 0 ? 1f : Time.deltaTime / duration));
		transform.localPosition = Vector3.LerpUnclamped(from, to, factor);
		if (factor < 1f) return;
		enabled = false;
		foreach (Action callback in onFinished.ToArray()) callback();
	}
}

public class TweenRotation : MonoBehaviour { }
