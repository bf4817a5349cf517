/*
 * Shows at most one banner on the score screen. On enable, once at least one game has been played
 * this session, it activates the first banner whose CheckIfIsAvailable returns true; OnDisable
 * hides them all.
 */
using UnityEngine;

/// <summary>
/// Controlador para la vista de la pantalla de Score
/// </summary>
public class ScoreBannerView : View
{
		[Space (30)]
		public Banner[] banners;

		public ScoreBannerView ()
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
				for (int i = 0; i < banners.Length; i++) {
						banners [i].gameObject.SetActive (false);
				}
		}

		public override void OnEnable ()
		{

				if (GameDataSingleton.GetInstance.GamesPlayedSession > 0) {

						for (int i = 0; i < banners.Length; i++) {
								if (banners [i].CheckIfIsAvailable ()) {
										banners [i].gameObject.SetActive (true);
										// The break stops at the first available banner, so array
										// order sets priority.
										break;
								}
						}
				}
		}
}
