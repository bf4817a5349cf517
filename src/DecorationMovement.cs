/*
 * Pulses the object's scale between minScale and maxScale along a curve that restarts every
 * scalingTime seconds while enabled.
 */
using UnityEngine;
using System.Collections;

public class DecorationMovement : MonoBehaviour 
{

	public bool littleRandom;

	public Vector3 minScale;
	public Vector3 maxScale;

	public float scalingTime;

	public AnimationCurve anim;

	void OnEnable()
	{
		StartCoroutine ("MovementCoroutine");
	}

	void OnDisable()
	{
		StopAllCoroutines ();
	}

	IEnumerator MovementCoroutine()
	{
		float time = 0f;
		// With littleRandom set, sizes grow up to 10%, the period up to 30%, and the phase starts
		// up to 0.3 s in, so copies pulse out of step.
		if (littleRandom) 
		{
			minScale*=(1f + 0.1f*Random.value);
			maxScale*=(1f + 0.1f*Random.value);
			scalingTime*=(1f + 0.3f*Random.value);

			time = 0.3f*Random.value;
			littleRandom = false; // once: a later enable keeps these values
		}
		while (true) 
		{
			float val = anim.Evaluate (time / scalingTime);
			transform.localScale = (1 - val) * minScale + val * maxScale;
			time+=Time.deltaTime;
			if(time>scalingTime)
			{
				// Resetting to 0 drops any overshoot instead of carrying it into the next cycle.
				time=0f;
			}
			yield return null;
		}
	}


}
