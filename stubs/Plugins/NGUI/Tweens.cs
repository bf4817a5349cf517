// Stand-in for NGUI's tweens: UITweener with TweenPosition, TweenRotation and TweenScale, and the
// UIPlayTween switch. A tween runs while enabled, advancing in its own Update by Time.deltaTime
// over its duration along its curve; at the end it stops and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve = new AnimationCurve (new Keyframe (0f, 0f), new Keyframe (1f, 1f));
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();

	float factor;
	bool forward = true;

	void Update ()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Mathf.Clamp01 (forward ? factor + step : factor - step);
		Sample ();
		if (forward ? factor >= 1f : factor <= 0f) {
			enabled = false;
			EventDelegate.Execute (onFinished);
		}
	}

	public void PlayForward ()
	{
		Play (true);
	}

	public void PlayReverse ()
	{
		Play (false);
	}

	// Runs toward the chosen end; a tween already there stays where it is.
	void Play (bool toEnd)
	{
		forward = toEnd;
		enabled = forward ? factor < 1f : factor > 0f;
	}

	// Back to the start of the current direction: the "from" end when playing forward.
	public void ResetToBeginning ()
	{
		factor = forward ? 0f : 1f;
		Sample ();
	}

	void Sample ()
	{
		OnUpdate (animationCurve != null ? animationCurve.Evaluate (factor) : factor);
	}

	protected abstract void OnUpdate (float value);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float value)
	{
		transform.localPosition = from + (to - from) * value;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float value)
	{
		transform.localRotation = Quaternion.Euler (from + (to - from) * value);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate (float value)
	{
		transform.localScale = from + (to - from) * value;
	}
}

// The switch that lets a button play its tweens; the shop turns it off with the button.
public class UIPlayTween : MonoBehaviour
{
}
