/*
 * While enabled, spawns a copy of the coco prefab every 1 to 4 seconds, parents it here at local
 * origin, and stops spawning on disable.
 */
using UnityEngine;
using System.Collections;

public class CocoInstantior : MonoBehaviour 
{

	public GameObject coco;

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
		while (true) 
		{
			yield return new WaitForSeconds (Random.Range (1f, 4f));
			GameObject g = Instantiate (coco);
			g.transform.parent = this.transform;
			g.transform.localPosition = Vector3.zero;
		}
	}
}
