/*
 * Drives the settings drop-down screen. The Android drop-down is shown when the view wakes or is
 * enabled and hidden when it is disabled. Button handlers toggle sound, restore purchases, ask for
 * a rating and open leaderboards. Sound state lives in GameDataSingleton: SwitchAudio flips
 * IsAudioEnabled and saves it, then SwitchAudioSprites reads the audio manager's AudioMute flag to
 * choose the icon. The leaderboard handler opens the board directly, or asks for a login through a
 * Dialog whose yes answer resets the connection attempts and starts the game center manager.
 */
using UnityEngine;
using AlleTro;

/// <summary>
/// Controlador para la vista del DropDown
/// </summary>
public class DropDownView : View
{
		[Header ("Propiedades de DropDownView")]

		public UI2DSprite soundUISprite;
		public Sprite soundOnSprite;
		public Sprite soundOffSprite;

		// Este DropDown se despliega de derecha a derecha, es para Android
		public DropDown dropDownAndroid;
		// Este DropDown se despliega de izquierda a derecha, es para IOS
		public DropDown dropDownIOS;

		protected override void Awake ()
		{
				base.Awake ();
				dropDownAndroid.gameObject.SetActive (true);
		}

		public override void OnDisable ()
		{
				base.OnDisable ();
				dropDownAndroid.gameObject.SetActive (false);
		}

		public override void OnEnable ()
		{
				base.OnEnable ();
				dropDownAndroid.gameObject.SetActive (true);

				// Reset runs on every enable, so the drop-down returns to its reset state each
				// time the view is shown.
				dropDownAndroid.Reset ();
				SwitchAudioSprites ();
		}

		public void SwitchAudio ()
		{

				//Confirmo si se activo o desactivo
				if (GameDataSingleton.GetInstance.IsAudioEnabled == 0) {
						GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic (false, true);
						GameDataSingleton.GetInstance.IsAudioEnabled = 1;
				} else {
						GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic (true, true);
						GameDataSingleton.GetInstance.IsAudioEnabled = 0;
				}

				GameDataSingleton.GetInstance.SaveData ();
				// The icon follows the audio manager's AudioMute, not IsAudioEnabled, so it shows
				// whatever SwitchOnOffMusic left in place.
				SwitchAudioSprites ();
		}


		public void RestorePurchases ()
		{
				if (AppEventHandler.isiOSorAndroid && Bridge.IsConnected && Bridge.IsStoreLoaded) {
						Bridge.restorePurchases ();
				}
		}

		public void RateUs ()
		{
				if (AppEventHandler.isiOSorAndroid) {
						UniRate.Instance.RateIfNetworkAvailable ();
				}
		}

		public void ShowLeaderBoards ()
		{
				if (GameDataSingleton.GetInstance.GameCenterAuth) {
						AlleTro.Bridge.showLeaderboard (AppData.GetInstance.leaderboardId);
				} else {
						Dialog dialog = Dialog.Create ("Leaderboard", "You are not logged in Google Play to see the leaderboards. Do you want to login now?", "Yes", "No");
						dialog.OnComplete += OnDialogComplete;
				}
		}

		private void OnDialogComplete (bool result)
		{
				if (result) {
						GameDataSingleton.GetInstance.PlayerConnectionAttemps = 0;
						// The flag is set before initGameCenterManager is called, so it is already
						// true when that call runs.
						GameDataSingleton.GetInstance.ShouldShowLeaderboard = true;
						Bridge.initGameCenterManager ();
				}
		}

		/// <summary>
		/// Switch de audio de la ui
		/// </summary>
		private void SwitchAudioSprites ()
		{
				if (GameDataSingleton.GetInstance.audioManager.AudioMute) {
						soundUISprite.sprite2D = soundOffSprite;
				} else {
						soundUISprite.sprite2D = soundOnSprite;
				}

		}
}
