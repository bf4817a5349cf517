/*
 * Lets other code snap the UIScrollView on the same object back to its start; Reset retries the
 * lookup if Awake found none.
 */
using UnityEngine;

public class GUIScrollView : MonoBehaviour
{

		private UIScrollView scroll;
		#region METHODS UNITY

		private void Awake ()
		{
				scroll = GetComponent<UIScrollView> ();
		}

		#endregion

		#region METHODS

		public void Reset ()
		{
				if (scroll != null) {
						scroll.ResetPosition ();
				} else {
						scroll = GetComponent<UIScrollView> ();			
				}
		}

		#endregion

}
