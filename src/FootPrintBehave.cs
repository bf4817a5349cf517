/*
 * Fades a footprint sprite from its starting alpha to 0 and shrinks it by up to a fifth of its
 * base size over maxTime, then destroys it one frame after alpha is set to 0.
 */
using UnityEngine;
using System.Collections;

public class FootPrintBehave : MonoBehaviour 
{

	public AnimationCurve anim;
	public float maxTime;

	public float initialScaled;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine ("FootprintAnimation");
	}

	IEnumerator FootprintAnimation()
	{
		float time = 0f;
		Color c = GetComponent<SpriteRenderer> ().color;
		float initialTrans = c.a;
		// The base is the current scale times initialScaled, so the first frame already jumps to
		// that size.
		Vector3 initialScale = initialScaled * transform.localScale;
		while (time < maxTime) 
		{
			c = GetComponent<SpriteRenderer> ().color;
			c.a = Mathf.Floor (20f*Mathf.Lerp (initialTrans, 0, anim.Evaluate (time / maxTime)))/20f;
			c.a = Mathf.Lerp (initialTrans, 0, anim.Evaluate (time / maxTime));
			GetComponent<SpriteRenderer> ().color = c;
			transform.localScale = (1f - 0.2f * anim.Evaluate (time / maxTime)) * initialScale;
			time+=Time.deltaTime;
			yield return null;
		}
		c = GetComponent<SpriteRenderer> ().color;
		c.a = 0f;
		GetComponent<SpriteRenderer> ().color = c;
		yield return null;
		Destroy (this.gameObject);
	}
}
