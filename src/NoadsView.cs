/*
 * A View subclass whose overrides all just call the base implementation, adding no behaviour of
 * their own.
 */
using UnityEngine;

public class NoadsView : View
{
		public NoadsView ()
		{
		}

		protected override void Awake ()
		{
				base.Awake ();
		}

		protected override void Start ()
		{
				base.Start ();
		}

		public override void OnDisable ()
		{
				base.OnDisable ();
		}

		public override void OnEnable ()
		{
				base.OnEnable ();
		}
}
