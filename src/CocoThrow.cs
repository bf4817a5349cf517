/*
 * Pushes the object down each frame by vel scaled by the curve at the elapsed fraction of maxTime,
 * then destroys the object; a maxTime of zero or less destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class CocoThrow : MonoBehaviour 
{

	public AnimationCurve anim;
	public float vel;
	public float maxTime;

	void OnEnable()
	{
		StartCoroutine ("CocoCoroutine");
	}

	void OnDisable()
	{
		StopAllCoroutines ();
	}

	IEnumerator CocoCoroutine()
	{
		float time = 0f;
		while (time < maxTime) 
		{
			Vector3 v = transform.position;
			v.y-=vel*anim.Evaluate(time/maxTime);
			transform.position = v;
			time+=Time.deltaTime;
			yield return null;
		}
		DestroyImmediate (this.gameObject);
	}
}
