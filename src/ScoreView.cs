/*
 * Fills the end-of-game score screen from GameDataSingleton on each enable: last and best score,
 * coins from the last game, total coins, and the selected character's sprite with its entrance
 * tweens. When the last score beats the best, achievements are checked against the old best before
 * BestScore is overwritten. A double-coin button appears on some game counts. Pressing it shows a
 * rewarded ad through AddCoinsAd, and the ongrantcoins notification then reaches AddCoins, which
 * adds LastGameCurrency to TotalCurrency again. The screen also handles Escape-to-quit and shares
 * a message built around the last score.
 */
using UnityEngine;
using AlleTro;


/// <summary>
/// Controlador para la vista de la pantalla de Score
/// </summary>
public class ScoreView : View
{

		[Header ("Propiedades de Score View")]

		public UILabel bestScore;
		public UILabel lastScore;
		public UILabel totalCoins;
		public UILabel currentCoins;

		public GameObject newBestScoreLabel;

		public CharactersManager characterManager;
		public UI2DSprite characterSprite;
		public GameObject doubleCoinButton;

		public TweenPosition doubleCoinButtonTweenPosition;
		public TweenRotation doubleCoinButtonTweenRotation;

		public TweenScale characterTweenScale;
		public TweenScale characterShadowTweenScale;

		[Header ("Audio de adquirir monedas")]
		public AudioClip grantCoinsInitAClip;
		public AudioClip grantCoinsLoopAClip;
		private AudioSource loopCoins;

		[Header ("Share media")]
		public string[] mediaMessage00;
		public string[] mediaMessage01;

		public int gamesBetweenAds;
		private int currentGamesPlayed;

		protected override void Awake ()
		{
				base.Awake ();
				// Both listeners are added in Awake, so score reloads and coin grants update this
				// view even while other screens are open.
				NotificationCenter.defaultCenter.addListener (OnScoreLoadedFromGameCenter, NotificationTypes.onscoreloaded);
				NotificationCenter.defaultCenter.addListener (AddCoins, NotificationTypes.ongrantcoins);
				currentGamesPlayed = 0;
		}

		public override void OnDisable ()
		{
				base.OnDisable ();
				// The looping coin sound's object is destroyed on disable, so it does not outlive
				// the screen.
				if (loopCoins != null) {
						loopCoins.volume = 0.4f;
						DestroyImmediate (loopCoins.gameObject);
				}
				
		}

		public override void OnEnable ()
		{
				base.OnEnable ();

				if (EnabledTimes > 1) {
						Bridge.logScreenGoogleAnalytics ("Score");
						Bridge.logEventGoogleAnalytics ("CoinsBalanceChange", "Gameplay+" + GameDataSingleton.GetInstance.LastGameCurrency.ToString (), GameDataSingleton.GetInstance.TotalCurrency.ToString ());
				}

				// The button shows when TotalGamesPlayed leaves remainder 1 divided by 3 or by 4
				// and the last game earned coins. Counts 1, 4, 5, 7, 9, 10 and 13 qualify; 2, 3, 6
				// and 8 do not.
				if (GameDataSingleton.GetInstance.TotalGamesPlayed % 3 == 1 || GameDataSingleton.GetInstance.TotalGamesPlayed % 4 == 1) {
						if (GameDataSingleton.GetInstance.LastGameCurrency != 0) {
								doubleCoinButton.SetActive (true);
								doubleCoinButtonTweenPosition.ResetToBeginning ();
								doubleCoinButtonTweenPosition.PlayForward ();
								doubleCoinButtonTweenRotation.PlayForward ();
						} else {
								doubleCoinButton.SetActive (false);
						}
				} else {
						doubleCoinButton.SetActive (false);
				}

				characterTweenScale.ResetToBeginning ();
				characterShadowTweenScale.ResetToBeginning ();
				characterTweenScale.PlayForward ();
				characterShadowTweenScale.PlayForward ();

				newBestScoreLabel.SetActive (false);
				// SelectedCharacter indexes selectionCharacters directly, so it must stay within
				// that array's bounds.
				characterSprite.sprite2D = characterManager.selectionCharacters [GameDataSingleton.GetInstance.SelectedCharacter];

				bestScore.text = string.Empty;
				lastScore.text = string.Empty;

				// The score is appended to the label after SetTerm is called, with a space between
				// them.
				bestScore.GetComponent<I2.Loc.Localize> ().SetTerm ("BEST");
				bestScore.text += " " + GameDataSingleton.GetInstance.BestScore.ToString ();				

				lastScore.text = GameDataSingleton.GetInstance.LastScore.ToString ();
				totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString ();
				currentCoins.text = GameDataSingleton.GetInstance.LastGameCurrency.ToString ();

				// CheckAchievements must run before BestScore is overwritten, because each of its
				// tests compares the old best with the new score. With best 40 and last 80,
				// indices 1 and 2 unlock but not 0.
				if (GameDataSingleton.GetInstance.LastScore > GameDataSingleton.GetInstance.BestScore) {
						CheckAchievements ();
						
						newBestScoreLabel.SetActive (true);
						GameDataSingleton.GetInstance.BestScore = GameDataSingleton.GetInstance.LastScore;
						bestScore.GetComponent<I2.Loc.Localize> ().SetTerm ("BEST");
						// The label is rebuilt the same way as above, now with the new best.
						bestScore.text += " " + GameDataSingleton.GetInstance.BestScore.ToString ();
				}

				currentGamesPlayed = GameDataSingleton.GetInstance.TotalGamesPlayed;

		}
	
		/// <summary>
		/// Unlocks each threshold (20, 50, 75, 100, 150, 500, 1000) that lies above BestScore and
		/// at or below LastScore, using iosAchievements indices 0 to 6, so that array needs at
		/// least seven entries. Called after BestScore has been raised to LastScore, it unlocks
		/// nothing.
		/// </summary>
		public void CheckAchievements ()
		{
				if (GameDataSingleton.GetInstance.BestScore < 20 &&
				    GameDataSingleton.GetInstance.LastScore >= 20) {
						Bridge.UnlockAchievement (AppData.GetInstance.iosAchievements [0]);
				}

				if (GameDataSingleton.GetInstance.BestScore < 50 &&
				    GameDataSingleton.GetInstance.LastScore >= 50) {
						Bridge.UnlockAchievement (AppData.GetInstance.iosAchievements [1]);
				}

				if (GameDataSingleton.GetInstance.BestScore < 75 && 
				    GameDataSingleton.GetInstance.LastScore >= 75) {
						Bridge.UnlockAchievement (AppData.GetInstance.iosAchievements [2]);
				}

				if (GameDataSingleton.GetInstance.BestScore < 100 && 
				    GameDataSingleton.GetInstance.LastScore >= 100) {
						Bridge.UnlockAchievement (AppData.GetInstance.iosAchievements [3]);
				}

				if (GameDataSingleton.GetInstance.BestScore < 150 && 
				    GameDataSingleton.GetInstance.LastScore >= 150) {
						Bridge.UnlockAchievement (AppData.GetInstance.iosAchievements [4]);
				}

				if (GameDataSingleton.GetInstance.BestScore < 500 && 
				    GameDataSingleton.GetInstance.LastScore >= 500) {
						Bridge.UnlockAchievement (AppData.GetInstance.iosAchievements [5]);
				}
				if (GameDataSingleton.GetInstance.BestScore < 1000 &&
				    GameDataSingleton.GetInstance.LastScore >= 1000) {
						Bridge.UnlockAchievement (AppData.GetInstance.iosAchievements [6]);
				}
		}

		void Update ()
		{
				if (Input.GetKeyUp (KeyCode.Escape)) {
						Dialog dialog = Dialog.Create ("Quit", "Are you sure you want to quit app?", "Yes", "No");
						dialog.OnComplete += OnQuitDialogComplete;
				}
		}

		public void ShareMedia ()
		{
				// One index picks from both arrays so each prefix stays paired with its suffix.
				// mediaMessage01 must be at least as long as mediaMessage00.
				int randomMedia = Random.Range (0, mediaMessage00.Length);
				Bridge.startShareIntent (string.Empty, mediaMessage00 [randomMedia] + GameDataSingleton.GetInstance.LastScore.ToString () + mediaMessage01 [randomMedia]);
		}

		private void OnQuitDialogComplete (bool result)
		{
				if (result) {
						Application.Quit ();
				}
		}

		/// <summary>
		/// Handles the on score loaded from game center.
		/// </summary>
		private void OnScoreLoadedFromGameCenter (Notification note)
		{
				// Writes plain numbers, replacing any localized prefix that OnEnable put on
				// bestScore.
				bestScore.text = GameDataSingleton.GetInstance.BestScore.ToString ();
				lastScore.text = GameDataSingleton.GetInstance.LastScore.ToString ();
		}

		/// <summary>
		/// Adds the coins from an ad
		/// </summary>
		public void AddCoinsAd (GameObject g)
		{
				Bridge.logEventGoogleAnalytics ("Ads", "Show Video", "rewarded_coins");

				AdsManagerYomob.GetInstance.ShowIncentivized ("Grant-coins");
				// The button passed in is hidden right after the ad is requested, until OnEnable
				// decides again. The coins arrive only when ongrantcoins reaches AddCoins.
				g.SetActive (false);
				
		}

		/// <summary>
		/// Adds the coins.
		/// </summary>
		public void AddCoins (Notification note)
		{
				// LastGameCurrency itself stays unchanged, so TotalCurrency grows by it once more.
				// For example, 30 and 200 give 230, while currentCoins still shows 30.
				GameDataSingleton.GetInstance.TotalCurrency += GameDataSingleton.GetInstance.LastGameCurrency;
				Bridge.logEventGoogleAnalytics ("CoinsBalanceChange", "Rewarded2+" + GameDataSingleton.GetInstance.LastGameCurrency.ToString (), GameDataSingleton.GetInstance.TotalCurrency.ToString ());
				totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString ();
				currentCoins.text = GameDataSingleton.GetInstance.LastGameCurrency.ToString ();
		}

}
