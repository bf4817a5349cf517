/*
 * Spins the object each frame about one local axis chosen by rotationType; RotationType maps each
 * enum value, by its integer, to a unit axis vector.
 */
using UnityEngine;

[System.Serializable]
public class RotationType
{
		public enum Type
		{
				Roll_X,
				Yaw_Y,
				Pitch_Z
		}
		public Type currenRotType;
		public Vector3[] rotations= new Vector3[3];

		public RotationType(){
			this.rotations [(int)Type.Roll_X] = new Vector3 (1, 0, 0);
			this.rotations [(int)Type.Yaw_Y] = new Vector3 (0, 1, 0);
			this.rotations [(int)Type.Pitch_Z] = new Vector3 (0, 0, 1);
		}
}


public class GUIRotate : MonoBehaviour
{
	public float rotationSpeed;
	public RotationType.Type rotationType;
	private RotationType rotType;
	private Transform myTr;



		#region METHODS UNITY
	private void Awake(){
		rotType = new RotationType ();
		myTr = GetComponent<Transform>();
	}

	void Update ()
	{
			// Degrees per second: Yaw_Y with rotationSpeed 90 gives (0,90,0) times deltaTime, a
			// quarter turn each second.
			myTr.Rotate (rotType.rotations[(int)rotationType] * rotationSpeed * Time.deltaTime);
		}

		#endregion
}
