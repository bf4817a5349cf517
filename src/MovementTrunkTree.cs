/*
 * Sways an object back and forth about its local Z axis. It moves between a minAngle and a
 * maxAngle rotation, following the curve over each rotationTime cycle, and it restarts when
 * re-enabled and stops when disabled.
 */
using UnityEngine;
using System.Collections;

public class MovementTrunkTree : MonoBehaviour {
	public bool littleRandom;
	public float minAngle;
	public float maxAngle;
	public float rotationTime;
	public AnimationCurve anim;

	void OnEnable () {
		StartCoroutine("MovementCoroutine");
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator MovementCoroutine()
	{
		if (littleRandom) {
			// Each value grows by up to 30%, so a maxAngle of 10 ends up between 10 and 13
			// degrees.
			minAngle *= 1f + 0.3f * Random.value;
			maxAngle *= 1f + 0.3f * Random.value;
			rotationTime *= 1f + 0.3f * Random.value;
			littleRandom = false; // once: a later enable keeps these values
		}
		// Both end rotations are built from identity, so they do not depend on the rotation the
		// object had before.
		transform.localRotation = Quaternion.identity;
		transform.Rotate(minAngle * Vector3.forward,Space.Self);
		Quaternion qa = transform.localRotation;

		transform.localRotation = Quaternion.identity;
		transform.Rotate(maxAngle * Vector3.forward,Space.Self);
		Quaternion qb = transform.localRotation;
		float time = 0f;

		while (true) {
			transform.localRotation = Quaternion.Lerp (qa, qb, anim.Evaluate (time / rotationTime));
			time += Time.deltaTime;
			// Time wraps to zero, so for a smooth back-and-forth the curve should return to its
			// start value at 1.
			if(time > rotationTime)
				time = 0f;
			yield return null;
		}
	}
}
