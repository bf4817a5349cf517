/*
 * Flashes a mesh at random: every 4 to 7 seconds it drives the material's _alpha float along the
 * curve, at 0.3 times the curve value, over 1 to 2 seconds, then sets it back to 0.
 */
using UnityEngine;
using System.Collections;

public class FlashScript : MonoBehaviour 
{

	public AnimationCurve anim;

	public Coroutine c;

	IEnumerator MyCor()
	{
		while (true) 
		{
			yield return new WaitForSeconds (Random.Range (4f, 7f));
			float time = 0f;
			float rtime = 1f + Random.value;
			while (time < rtime) 
			{
				GetComponent<MeshRenderer>().material.SetFloat ("_alpha", 0.3f*anim.Evaluate (time/rtime));
				time+=Time.deltaTime;
				yield return null;
			}
			GetComponent<MeshRenderer>().material.SetFloat ("_alpha", 0f);
			yield return null;
		}
	}

	void OnEnable()
	{
		c = StartCoroutine (MyCor ());
	}

	void OnDisable()
	{
		StopCoroutine (c);
	}
}
