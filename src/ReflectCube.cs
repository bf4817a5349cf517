/*
 * Keeps this object a mirror image of player reflected below it. It sits one unit lower with y
 * scale negated, and its rotation uses (x, -y, z, -w), which is the same rotation as (-x, y, -z,
 * w), a reflection across the horizontal plane.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReflectCube : MonoBehaviour {

	public Transform player;
	void Update () {
          Vector3 a = player.localPosition;
          a.y--;
          transform.localPosition = a;
		transform.localRotation = new Quaternion(player.localRotation.x*1,-player.localRotation.y,player.localRotation.z,player.localRotation.w*-1);

          a = player.localScale;
          a.y *= -1;
          transform.localScale = a;
	}
}
