/*
 * Animates a pop-up that shows an added amount. StartComponent starts a coroutine that stretches
 * the object vertically along scaleCurve. After waitTime, the object drifts up while its sprite
 * and both texts fade, and then it is destroyed. SetValText writes the amount into the texts.
 * Child 0 must hold a SpriteRenderer, and child 1 a TextMesh with a TextMesh child of its own.
 */
using UnityEngine;
using System.Collections;

public class TimeAddScript : MonoBehaviour {
    public AnimationCurve scaleCurve;
    public float maxScale;
    public float maxTimeScale;
    public float waitTime;

    public AnimationCurve transCurve;
    public float maxTimeTrans;

    /// <summary>
    /// Nothing animates until this is called.
    /// </summary>
    public void StartComponent() {
        StartCoroutine(StartScaling());
    }

    /// <summary>
    /// Disabling the pop-up destroys it at once, even mid-animation.
    /// </summary>
    void OnDisable() {
        // To remove the instantiated text
        Destroy(gameObject);
    }

    IEnumerator StartScaling() {
        // Scale up, settle down, wait, then disappear.
        
        float time = 0;

        while (time < maxTimeScale) {
            // Only y follows the curve; x and z stay at maxScale throughout.
            transform.localScale = new Vector3(maxScale, maxScale * scaleCurve.Evaluate(time / maxTimeScale) , maxScale );
            time += Time.deltaTime;
            yield return null;
        }

        StartCoroutine(Disappear());

    }

    IEnumerator Disappear() {
        yield return new WaitForSeconds(waitTime);

        float time = 0;
        Vector3 first = transform.localPosition;
        // The target sits 0.1 units above the start, so the pop-up drifts that far as transCurve
        // goes from 0 to 1.
        Vector3 second = transform.localPosition + new Vector3(0, 0.1f , 0);
        Color newColor;

        while (time < maxTimeTrans) {
            transform.localPosition = first * (1 - transCurve.Evaluate(time / maxTimeTrans)) + second * (transCurve.Evaluate(time / maxTimeTrans));
            newColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
            // Alpha is the inverse of the drift: a curve value of 0.25 gives alpha 0.75.
            newColor.a = 1 - transCurve.Evaluate(time / maxTimeTrans);
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = newColor;
            newColor = transform.GetChild(1).GetComponent<TextMesh>().color;
            newColor.a = 1 - transCurve.Evaluate(time / maxTimeTrans);
            transform.GetChild(1).GetComponent<TextMesh>().color = newColor;
            newColor = transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().color;
            newColor.a = 1 - transCurve.Evaluate(time / maxTimeTrans);
            transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().color = newColor;
            time += Time.deltaTime;
            yield return null;
        }

        // The loop stops on the last frame before maxTimeTrans, so every alpha is forced to 0 here
        // before destruction.
        newColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
        newColor.a = 0;
        transform.GetChild(0).GetComponent<SpriteRenderer>().color = newColor;
        newColor = transform.GetChild(1).GetComponent<TextMesh>().color;
        newColor.a = 0;
        transform.GetChild(1).GetComponent<TextMesh>().color = newColor;
        newColor = transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().color;
        newColor.a = 0;
        transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().color = newColor;

        Destroy(gameObject);
    }

    public void SetValText(int k) {
        // For k = 5, both text meshes read "+ 5".
        transform.GetChild(1).GetComponent<TextMesh>().text = "+ " + k.ToString();
        transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().text = "+ " + k.ToString();
    }
	
}
