/*
 * Shows a floating "+time" text that rises one unit along its up axis over 1.5 seconds, fades out
 * and shrinks from character size 1.5 to 1, then destroys its own object. For example, a
 * timeGained of 2.5 shows "+2.50".
 */
using UnityEngine;
using System.Collections;

public class GetStepsController : MonoBehaviour {
	public float timeGained;
	private float maxTime = 1.5f;

	public void StartBehaviour()
	{
		// The coroutine is started by name, and the object lives until the animation ends.
		StartCoroutine("AnimationCoroutine");
	}

	IEnumerator AnimationCoroutine()
	{
		GetComponent<TextMesh>().text = "+" + timeGained.ToString("0.00");
		Color c = GetComponent<TextMesh>().color;
		c.a = 1f;
		float time = 0f;
		Vector3 positionInit = transform.position;
		Vector3 positionEnd = transform.position + transform.up * 1f;
		
		while(time < maxTime)
		{
			c = GetComponent<TextMesh>().color;
			c.a = 1f-time/maxTime;
			GetComponent<TextMesh>().color = c;
			transform.position = Vector3.Lerp(positionInit, positionEnd, time / maxTime);
			GetComponent<TextMesh>().characterSize = Mathf.Lerp(1.5f,1f,time / maxTime);
			time += Time.deltaTime;
			yield return null;
		}

		c = GetComponent<TextMesh>().color;
		c.a = 0f;
		GetComponent<TextMesh>().color = c;
		Destroy(gameObject);
	}
}
