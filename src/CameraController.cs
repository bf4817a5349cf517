/*
 * Keeps the camera on a sphere of radius 10 around the world origin at the inspector-set angles,
 * easing toward that point each frame and always facing the origin; ExecuteInEditMode makes this
 * run in the editor as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraController : MonoBehaviour 
{

	public float anglethetadegress = 45f;
	public float anglepsidegress = 35.26f;

	// Use this for initialization
	void Start () 
	{
		// Dividing the degrees by 360 gives fractions of a turn, which the helper multiplies by
		// 2π; with 45 and 35.26 the target is about (5.77, 5.77, 5.77).
		Vector3 newpos = SphericCoordinatePosition (10f, anglethetadegress / 360f, anglepsidegress / 360f);

		transform.position = Vector3.Lerp (transform.position, newpos, 10f * Time.deltaTime);
		transform.LookAt (Vector3.zero);
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 newpos = SphericCoordinatePosition (10f, anglethetadegress / 360f, anglepsidegress / 360f);

		// Lerp by 10*deltaTime closes a share of the remaining gap each frame, about a sixth at 60
		// fps.
		transform.position = Vector3.Lerp (transform.position, newpos, 10f * Time.deltaTime);
		transform.LookAt (Vector3.zero);
	}

	private Vector3 SphericCoordinatePosition(float r, float theta, float psi)
	{
		Vector3 sphericPosition;
		
		sphericPosition.x = r * Mathf.Cos (2 * Mathf.PI * theta) * Mathf.Cos (2 * Mathf.PI * psi);
		sphericPosition.y = r * Mathf.Sin (2 * Mathf.PI * psi);
		sphericPosition.z = r * Mathf.Sin (2 * Mathf.PI * theta) * Mathf.Cos (2 * Mathf.PI * psi);
		
		return sphericPosition;
	}

}
