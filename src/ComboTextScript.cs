/*
 * Shows a localized combo label: SetValCombo fills the text, StartComponent stretches it in
 * vertically along a curve, then after waitTime it rises 0.1 while it and its child text fade out,
 * and it destroys itself. Disabling the object destroys it too.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;

public class ComboTextScript : MonoBehaviour 
{

	public AnimationCurve scaleCurve;
	public float maxScale;
	public float maxTimeScale;

	public float waitTime;

	public AnimationCurve transCurve;
	public float maxTimeTrans;

	
	public void StartComponent()
	{
		StartCoroutine (StartScaling ());
	}

	void OnDisable()
	{
		Destroy (this.gameObject);
	}

	IEnumerator StartScaling()
	{
		float time = 0f;
		while (time < maxTimeScale) 
		{
			// Only y follows the curve; x and z stay at maxScale, and after the loop y snaps to
			// maxScale as well.
			transform.localScale = new Vector3(maxScale,maxScale*scaleCurve.Evaluate(time/maxTimeScale),maxScale);
			time+=Time.deltaTime;
			yield return null;
		}
		transform.localScale = new Vector3 (maxScale, maxScale, maxScale);
		StartCoroutine (Disappear ());
	}

	IEnumerator Disappear()
	{
		yield return new WaitForSeconds (waitTime);
		float time = 0f;
		Vector3 v1 = transform.localPosition;
		Vector3 v2 = transform.localPosition + new Vector3 (0f, 0.1f, 0f);
		while (time < maxTimeTrans) 
		{
			// Blends from the start to 0.1 higher by the curve value, while alpha falls as that
			// value rises.
			transform.localPosition = v1 * (1 - transCurve.Evaluate (time / maxTimeTrans)) + v2 * transCurve.Evaluate (time / maxTimeTrans);
			Color c = GetComponent<TextMesh>().color;
			c.a = 1 - transCurve.Evaluate (time / maxTimeTrans);
			GetComponent<TextMesh>().color = c;
			c = transform.GetChild(0).GetComponent<TextMesh>().color;
			c.a = 1 - transCurve.Evaluate (time / maxTimeTrans);
			transform.GetChild(0).GetComponent<TextMesh>().color = c;
			time+=Time.deltaTime;
			yield return null;
		}
		// Forcing alpha to 0 covers a final frame that stops short of the curve's end.
		Color c2 = GetComponent<TextMesh>().color;
		c2.a = 0f;
		GetComponent<TextMesh>().color = c2;
		c2 = transform.GetChild(0).GetComponent<TextMesh>().color;
		c2.a = 0f;
		transform.GetChild(0).GetComponent<TextMesh>().color = c2;
		Destroy (this.gameObject);
	}

	public void SetValCombo(int k)
	{
		// With k 3 the text gains " x3"; the child then mirrors the whole string.
		GetComponent<Localize> ().SetTerm ("COMBO", null);
		GetComponent<TextMesh> ().text += " x" + k;
		transform.GetChild (0).GetComponent<TextMesh> ().text = GetComponent<TextMesh> ().text;
	}

}
