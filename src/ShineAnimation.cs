/*
 * Loops a slide toward initPosition + displacement, a rest of disabledTime seconds, and a snap
 * back to the start.
 */
using UnityEngine;

public class ShineAnimation : MonoBehaviour
{

		public int disabledTime;
		public Vector3 displacement;
		public float displacementSpeed;
		private Vector3 initPosition;
		private bool isMoving;
		private Transform myTr;
		private float finishTime;

		#region METHODS UNITY

		private void Awake ()
		{
				myTr = GetComponent<Transform> ();
				initPosition = myTr.localPosition;
		}

		private void Update ()
		{
				if (isMoving) {
						// Lerp never arrives, so the slide stops once x is within 0.5 of the
						// target.
						if (myTr.localPosition.x < (initPosition + displacement).x - 0.5f) {
								myTr.localPosition = Vector3.Lerp (myTr.localPosition, initPosition + displacement, Time.deltaTime * displacementSpeed);
						} else {
								isMoving = false;
								finishTime = Time.timeSinceLevelLoad;
						}
				} else {
						// finishTime starts at 0, so the first slide waits disabledTime seconds
						// after level load.
						if (Time.timeSinceLevelLoad >= finishTime + disabledTime) {
								myTr.localPosition = initPosition;
								isMoving = true;
						}
				}
		}

		#endregion

}
