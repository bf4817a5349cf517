/*
 * Runs one coin's life: it starts hidden, StartController begins a bob of its child sprite, and
 * CheckEndCoin or CleanCoinNextGoal stops the bob and plays an exit that destroys the coin. The
 * inCoroutine flag lets only the first exit request act. Both exits expect StartController to have
 * set bouncyCor first.
 */
using UnityEngine;
using System.Collections;

public class CoinController : MonoBehaviour 
{

	public AnimationCurve animPos;
	public AnimationCurve animScale;
	public AnimationCurve anim;

	public float bouncyTime;
	public float minY;
	public float maxY;

	public Coroutine bouncyCor;

	public bool inCoroutine;

	public int indexpos;

	public Vector3 finalPos;

	public float maxTimeToMark;

	// Use this for initialization
	void Start () 
	{
		transform.GetComponent<SpriteRenderer> ().enabled = false;
		transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
	}

	public void StartController()
	{
		bouncyCor = StartCoroutine ("BouncyCor");
	}

	public bool CheckEndCoin(int index, int scenarioLenght)
	{
		// True only for the coin at index that isn't already leaving, so the caller drops it from
		// its list exactly once.
		if (this.indexpos == index && !inCoroutine) 
		{
			inCoroutine = true;
			StopCoroutine (bouncyCor);
			StartCoroutine ("KillCoin");
			return true;
		}
		return false;
	}

	public void CleanCoinNextGoal()
	{
		if (!inCoroutine) 
		{
			inCoroutine = true;
			StopCoroutine (bouncyCor);
			StartCoroutine ("KillCoinEndGoal");
		}
	}

	IEnumerator KillCoin()
	{
		GetComponent<SpriteRenderer> ().enabled = false;
		// Disabling RecollocateObstacles stops its updates while this coroutine moves the coin.
		GetComponent<RecollocateObstacles> ().enabled = false;
		float time = 0f;
		float maxTime = maxTimeToMark;
		Vector3 pos1 = this.transform.localPosition;
		Vector3 pos2 = finalPos;
		while (time < maxTime) 
		{
			// The curve eases x and y from the start to finalPos; z is pinned at -24.
			Vector3 v = new Vector3(Mathf.Lerp(pos1.x,pos2.x,animPos.Evaluate(time/maxTime)),Mathf.Lerp(pos1.y,pos2.y,animPos.Evaluate(time/maxTime)),-24);
			this.transform.localPosition = v;
			time+=Time.deltaTime;
			yield return null;
		}
		Destroy (this.gameObject);
	}

	IEnumerator KillCoinEndGoal()
	{
		GetComponent<SpriteRenderer> ().enabled = false;
		GetComponent<RecollocateObstacles> ().enabled = false;
		float time = 0f;
		float maxTime = maxTimeToMark;
		Vector3 pos1 = this.transform.localPosition;
		Vector3 pos2 = pos1;
		// This exit sinks the coin by 0.5 while the child sprite fades as the curve rises toward
		// 1.
		pos2.y-=0.5f;
		while (time < maxTime) 
		{
			Vector3 v = new Vector3(Mathf.Lerp(pos1.x,pos2.x,animPos.Evaluate(time/maxTime)),Mathf.Lerp(pos1.y,pos2.y,animPos.Evaluate(time/maxTime)),-24);
			this.transform.localPosition = v;
			Color c = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
			c.a = 1-animPos.Evaluate(time/maxTime);
			transform.GetChild(0).GetComponent<SpriteRenderer>().color = c;
			time+=Time.deltaTime;
			yield return null;
		}
		Destroy (this.gameObject);
	}

	IEnumerator BouncyCor()
	{
		yield return new WaitForSeconds(Random.Range(0.1f,0.3f));
		transform.GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
		// Scaling by 0.8 to 1.2 puts coins out of step; the fields keep the scaled values.
		bouncyTime*=Random.Range(0.8f,1.2f);
		minY*=Random.Range(0.8f,1.2f);
		maxY*=Random.Range(0.8f,1.2f);
		float time = 0f;
		while (true) 
		{
			Vector3 v = transform.GetChild(0).transform.localPosition;
			v.y = minY + (maxY - minY) * anim.Evaluate(time/bouncyTime);
			transform.GetChild(0).transform.localPosition = v;
			time+=Time.deltaTime;
			// Wraps time into [0, bouncyTime) so the curve loops: with bouncyTime 1, 0.98 plus a
			// 0.03 frame becomes 0.01.
			time%=bouncyTime;
			yield return null;
		}
	}
}
