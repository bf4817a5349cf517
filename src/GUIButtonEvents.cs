/*
 * Plays every tween in onClickTweens forward on each click; Awake hooks PlayReverse to each
 * tween's onFinished so the tween then runs back. The hover and press handlers are empty.
 */
using UnityEngine;

public class GUIButtonEvents : MonoBehaviour
{

		public UITweener [] onClickTweens;
		public UITweener [] onHoverTweens;
		public UITweener [] onPressedTweens;
		
		private void Awake ()
		{
				for (int i =0; i < onClickTweens.Length; i++) {
						EventDelegate del = new EventDelegate (onClickTweens [i], "PlayReverse");
						onClickTweens [i].onFinished.Add (del);
				}
		}
		#region NGUI-Events

		private void OnHover (bool isHover)
		{
		}
		
		private void OnPress (bool isPressed)
		{
				
		}
		
		private void OnClick ()
		{
				for (int i =0; i < onClickTweens.Length; i++) {
						onClickTweens [i].PlayForward ();
				}
		}

		#endregion
}
