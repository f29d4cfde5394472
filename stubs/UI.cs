// Stand-in for Unity's UI (UnityEngine.UI, not Unity's code): an Image that fades its alpha and a
// Button that can be made not interactable. Nothing is drawn.
using System;

namespace UnityEngine
{
	public class CanvasRenderer
	{
		float from = 1f, to = 1f, duration;
		double start;

		public float GetAlpha()
		{
			float t = duration <= 0 ? 1f : (float)Math.Min(1.0, (Engine.now - start) / duration);
			return from + (to - from) * t;
		}

		internal void FadeTo(float alpha, float seconds)
		{
			from = GetAlpha();
			to = alpha;
			duration = seconds;
			start = Engine.now;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

		/// <summary>Moves the alpha to the target over the duration.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			canvasRenderer.FadeTo(alpha, duration);
		}
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}
