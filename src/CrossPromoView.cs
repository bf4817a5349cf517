/*
 * A View subclass whose only override, Start, just calls the base Start.
 */
using UnityEngine;

public class CrossPromoView : View
{

		protected override void Start ()
		{
				base.Start ();
		}
}
