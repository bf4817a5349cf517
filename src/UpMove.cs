/*
 * Moves y along anim forever, from -maxPos up by maxPos times the curve value, then adds offset; x
 * and z are left as they are.
 */
using UnityEngine;
using System.Collections;

public class UpMove : MonoBehaviour {
    public AnimationCurve anim;
    public float maxPos;
    public float maxTime;

    public float offset;
    
	IEnumerator Start () {

        Vector3 tempPos;

        float time = 0;

        while (true) {
            tempPos = transform.position;
            tempPos.y = -maxPos + maxPos * anim.Evaluate(time / maxTime);
            // This snaps to steps of 1/150: -0.01 becomes floor(-1.5)/150 = -2/150, and offset is
            // added after.
            tempPos.y = offset + Mathf.Floor(tempPos.y * 150) / 150;
            transform.position = tempPos;
            // time grows past maxTime, so later motion depends on the curve's wrap mode.
            time += Time.deltaTime;
            yield return null;
        }
	}
}
