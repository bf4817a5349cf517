using UnityEngine;
using System.Collections;

public class DropDown : MonoBehaviour
{


		/// <summary>
		/// True while the panel is open or opening; flipped on each accepted click.
		/// </summary>
		private bool isActived;
		/// <summary>
		/// False while a roll or unroll runs, so clicks during an animation are ignored.
		/// </summary>
		private bool canClick;
		/// <summary>
		/// The wheel button tween.
		/// </summary>
		public TweenRotation wheelIconTween;
		public TweenPosition backgroundTween;
		public UI2DSprite [] tweenIcons;

		#region METHODS UNITY

		private void Awake ()
		{
				isActived = false;
				canClick = true;
				foreach (UI2DSprite ui2Icons in tweenIcons) {
						ui2Icons.gameObject.SetActive (false);
				}
		}

		#endregion

		#region METHODS

		public void OnOptionsClicked ()
		{
				if (canClick) {
						// Also cancels any icon show or hide still pending from the previous
						// toggle.
						StopAllCoroutines ();
						
						isActived = !isActived;
						if (isActived) {
								StartCoroutine (UnRollPanel ());
						} else {
								StartCoroutine (RollPanel ());
						}
				}
		}
		/// <summary>
		/// Unrolls the panel.
		/// </summary>
		/// <returns>The panel.</returns>
		IEnumerator UnRollPanel ()
		{
				canClick = false;
				wheelIconTween.PlayReverse ();
				backgroundTween.PlayForward ();
				//Show the icons.
				StartCoroutine (ShowIcons ());
				//Animate the background panel.
				float time = 0;
				// Drives the sprite fill from the tween curve, from 0 to 1 over the tween
				// duration.
				while (time < backgroundTween.duration) {
						backgroundTween.GetComponent<UI2DSprite> ().fillAmount = backgroundTween.animationCurve.Evaluate (time / backgroundTween.duration);
						time += Time.deltaTime;
						yield return null;
				}
				//Just in case, we force the finalstate
				backgroundTween.GetComponent<UI2DSprite> ().fillAmount = 1;
				canClick = true;
		}
		/// <summary>
		/// Rolls the panel.
		/// </summary>
		/// <returns>The panel.</returns>
		IEnumerator RollPanel ()
		{
				canClick = false;
				wheelIconTween.PlayForward ();
				backgroundTween.PlayReverse ();
				//Hide the icons.
				StartCoroutine (HideIcons ());
				//Animate the background panel.
				float time = 0;
				while (time < backgroundTween.duration) {
						// Mirrors the unroll curve, so the fill runs from 1 down to 0.
						backgroundTween.GetComponent<UI2DSprite> ().fillAmount = 1 - backgroundTween.animationCurve.Evaluate (time / backgroundTween.duration);
						time += Time.deltaTime;
						yield return null;
				}
				//Just in case, we force the finalstate
				backgroundTween.GetComponent<UI2DSprite> ().fillAmount = 0;
				canClick = true;

		}

		IEnumerator ShowIcons ()
		{
				yield return new WaitForSeconds (0.2f);
				// Icons appear last to first after 0.2 s, one every 0.03 s; five icons take 0.35 s
				// in all. An empty array shows nothing.
				int i = tweenIcons.Length - 1;
				while (i > -1) {
						tweenIcons [i].gameObject.SetActive (true);
						yield return new WaitForSeconds (0.03f);
						i--;
				}
				
		}

		IEnumerator HideIcons ()
		{
				// Icons hide first to last after 0.15 s, one every 0.02 s.
				yield return new WaitForSeconds (0.15f);
				int i = 0;
				while (i < tweenIcons.Length) {
						tweenIcons [i].gameObject.SetActive (false);
						
			
						yield return new WaitForSeconds (0.02f);
						i++;
				}
				
		}


		public void Reset ()
		{
				// Stops every animation and closes the panel if it was open or a roll was cut short.
				StopAllCoroutines ();
				if (isActived || !canClick) {
						isActived = false;
						StartCoroutine (RollPanel ());
				}
		}
		#endregion

}
