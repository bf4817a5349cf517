/*
 * Pulses the goal marker forever: every maxTime seconds the scale runs from the start scale times
 * (baseScale + varScale * curve(0)) through the curve to its end, then restarts. Because the start
 * scale is captured once, the pulses never build up.
 */
using UnityEngine;
using System.Collections;

public class GoalController : MonoBehaviour {

	public float baseScale;
	public float varScale;
	public AnimationCurve animGoal;

	public float maxTime;
	
	IEnumerator Start () {
		float time = 0f;
		Vector3 voriginal = transform.localScale;

		while(true)
		{	
			while(time < maxTime)
			{
				Vector3 v = voriginal;
				v *= baseScale + varScale * animGoal.Evaluate(time / maxTime);
				transform.localScale = v;
				time += Time.deltaTime;
				yield return null;
			}
			time = 0f;
			yield return null;	
		}
	}
}
