/*
 * Ties the gameplay screen to the scene's CoreLogic, which is found once in Awake. The logic is
 * disabled whenever the view is disabled and enabled on each enable after the first; the very
 * first enable keeps it disabled. Every step checks for a missing CoreLogic, which Start only
 * reports as a warning.
 */
using UnityEngine;
using AlleTro;

/// <summary>
/// Controlador de la vista "GamePlay"
/// </summary>
public class GamePlayView : View
{
		private CoreLogic gamePlayLogic;
		private bool firstTimeActivate;

		protected override void Awake ()
		{
				base.Awake ();
				gamePlayLogic = FindObjectOfType<CoreLogic> ();
				firstTimeActivate = true;
		}

		protected override void Start ()
		{
				base.Start ();
				if (gamePlayLogic == null) {
						Debug.LogWarning ("There is no GamePlayLogic component attached here...");
				}
		}

		public override void OnDisable ()
		{
				base.OnDisable ();

				if (gamePlayLogic != null) {
						gamePlayLogic.DisableLogic ();
				}

		}

		public override void OnEnable ()
		{			
				base.OnEnable ();

				Bridge.logScreenGoogleAnalytics ("Gameplay");

				if (gamePlayLogic != null) {
						if (firstTimeActivate) {
								gamePlayLogic.DisableLogic ();	
								firstTimeActivate = false;
						} else {
								gamePlayLogic.EnableLogic ();	
						}

				}
		}
	
}
