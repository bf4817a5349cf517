/*
 * Shows the main menu's best score and coin total, refreshed from GameDataSingleton on each
 * enable. It asks for confirmation before quitting when Escape is released, and shares one
 * randomly chosen message from mediaMessage.
 */
using UnityEngine;
using AlleTro;

/// <summary>
/// Controlador de la vista "Main Menu"
/// </summary>
public class MainMenuView : View
{
		[Header ("Propiedades de Main View")]
		public UILabel bestScore;
		public UILabel totalCoins;

		public string[] mediaMessage;

		public override void OnEnable ()
		{
				base.OnEnable ();
				Bridge.logScreenGoogleAnalytics ("MainMenu");
				bestScore.text = string.Empty;
				bestScore.text = GameDataSingleton.GetInstance.BestScore.ToString ();



				totalCoins.text = string.Empty;
				totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString ();
		}

		void Update ()
		{
				// Update runs every frame while the view is enabled, so each Escape release
				// creates another quit Dialog.
				if (Input.GetKeyUp (KeyCode.Escape)) {
						Dialog dialog = Dialog.Create ("Quit", "Are you sure you want to quit app?", "Yes", "No");
						dialog.OnComplete += OnQuitDialogComplete;
				}
		}

		private void OnQuitDialogComplete (bool result)
		{
				if (result) {
						Application.Quit ();
				}
		}

		public void ShareMedia ()
		{
				Bridge.startShareIntent (string.Empty, mediaMessage [Random.Range (0, mediaMessage.Length)]);
		}
}
