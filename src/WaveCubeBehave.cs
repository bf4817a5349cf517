/*
 * Plays a one-shot fade and grow on a sprite. Over maxTime, its alpha moves from the starting
 * value toward 0 and its scale grows toward 1.2 times the starting scale, both along anim.
 * Afterwards the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class WaveCubeBehave : MonoBehaviour {
    public AnimationCurve anim;
    public float maxTime;

	void Start () {
        // The coroutine is started by its name.
        StartCoroutine("WaveCubeAnimation");
    }
    IEnumerator WaveCubeAnimation() {
        float time = 0;

        Color tempColor = GetComponent<SpriteRenderer>().color;
        float initialTrans = tempColor.a;
        Vector3 initialScale = transform.localScale;

        while (time < maxTime) {
            tempColor = GetComponent<SpriteRenderer>().color;
            tempColor.a = Mathf.Lerp(initialTrans, 0, anim.Evaluate(time / maxTime) );
            GetComponent<SpriteRenderer>().color = tempColor;
            transform.localScale = ( 1 + 0.2f * anim.Evaluate(time / maxTime) ) * initialScale;
            time += Time.deltaTime;
            yield return null;
        }

        // The loop ends before time reaches maxTime, so the alpha is forced to 0 here.
        tempColor = GetComponent<SpriteRenderer>().color;
        tempColor.a = 0;
        GetComponent<SpriteRenderer>().color = tempColor;

        // The object waits one more frame before it is destroyed.
        yield return null;
        
        Destroy(gameObject);
    }

}
