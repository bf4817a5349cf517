/*
 * Loops a cloud across its parent: it resets to x 10.5 at a random height with a random speed,
 * waits, drifts left until it passes x -10.5, then repeats until disabled.
 */
using UnityEngine;
using System.Collections;

public class CloudMovementScript : MonoBehaviour 
{

	private Coroutine cor;

	void OnEnable() 
	{
		cor = StartCoroutine (CloudMoveCor ());
	}

	void OnDisable() 
	{
		StopCoroutine (cor);
	}

	IEnumerator CloudMoveCor ()
	{
		while (true) 
		{
			float vel = Random.Range (0.5f, 1.5f);
			transform.localPosition = new Vector3 (10.5f, Random.Range (6.5f, 9.5f), 0.0f);

			// The int overload excludes its max, so the wait is 1 to 7 whole seconds.
			yield return new WaitForSeconds (Random.Range (1, 8));
			while (transform.localPosition.x > -10.5f) 
			{
				transform.localPosition -= vel * transform.right * Time.deltaTime;
				yield return null;
			}
		}
	}
}
