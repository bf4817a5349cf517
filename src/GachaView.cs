/*
 * Runs the surprise-box screen, where the player trades coins or a rewarded ad for a random number
 * of gems. ObtainGemsByCoins and ObtainGemsByAd both start the box animation, fade out and disable
 * the buttons, draw a prize from distributionGems, add it to TotalGems and choose a gem sprite.
 * ObtainGemsByAd is reached through the ongrantgems notification registered in Awake.
 * OtherElementsAnimation later reveals the prize labels and turns the ViewInputController back on
 * after a delay. OnDisable resets the tweens, coroutines, alpha and input, so the next enable
 * starts from the same state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AlleTro;

/// <summary>
/// Controlador de la vista "Gacha"
/// </summary>
public class GachaView : View
{
		[Header ("Propiedades de Gacha View")]
		public UILabel totalCoins;
		public UILabel totalGems;

		public TweenScale tweenScaleLabelEarned;
		public TweenScale tweenScaleSprite;
		public Transform particleSprite;
		public TweenScale tweenScaleLabelValue;
		public TweenScale tweenScaleLabelTap;

		public AnimatedAlpha[] buttonsAnimatedAlpha;
		public UIButton[] buttons;

		/// <summary>
		/// Each slot is equally likely, so the prize is 5 with chance 1/15, 15 with 9/15, 30 with
		/// 4/15 and 50 with 1/15.
		/// </summary>
		private int[] distributionGems = new int[] { 5, 15, 15, 15, 15, 15, 15, 15, 15, 15, 30, 30, 30, 30, 50 };
		public UILabel labelValue;
		/// <summary>
		/// Index 0 is used for prizes of 1 or 5, index 1 for 15 or 30 and index 2 for 50, so the
		/// array needs at least three sprites.
		/// </summary>
		public Sprite[] possibleGemsSprite;
		public UI2DSprite gemSprite;
		public Animator animBox;

		public UILabel costGachaLabel;
		/// <summary>
		/// Coins charged per box. The price is checked against TotalCurrency before any animation
		/// starts, and costGachaLabel displays it.
		/// </summary>
		public int costGacha;
	
		public RouletteScript roulette;

		public AudioClip giftSound;

		protected override void Awake ()
		{
				base.Awake ();

				// The listener is added in Awake, not OnEnable, so each instance registers it only
				// once.
				NotificationCenter.defaultCenter.addListener (ObtainGemsByAd, NotificationTypes.ongrantgems);
		}

		protected override void Start ()
		{
				base.Start ();
		}


		public override void OnDisable ()
		{
				base.OnDisable ();
				animBox.SetTrigger ("DisableAnim");

				tweenScaleLabelEarned.ResetToBeginning ();
				tweenScaleSprite.ResetToBeginning ();
				tweenScaleLabelValue.ResetToBeginning ();
				tweenScaleLabelTap.ResetToBeginning ();
				particleSprite.localScale = Vector3.zero;

				// Halts a running ButtonAlphaCoroutine. Alpha is then forced back to 1 so the
				// buttons are not left half-faded.
				StopAllCoroutines ();
				// Resetear variables para la animacion de los botones
				SetButtonAnimatedAlpha (1.0f);
				// Input stays off from here until ActivateInputController runs, which happens only
				// through OtherElementsAnimation.
				GetComponent<ViewInputController> ().enabled = false;

		}

		public override void OnEnable ()
		{
				base.OnEnable ();

				if (EnabledTimes > 1) {
						Bridge.logScreenGoogleAnalytics ("PreSurpriseBox");
				}


				// Resetear variables para la animacion de los botones
				SetButtonAnimatedAlpha (1.0f);
				// This is the only place in the class that turns the buttons back on after
				// ButtonAlphaCoroutine disabled them.
				SetActiveAlphaButtons (true);
				UpdateTextLabels ();
		}

		public void UpdateTextLabels ()
		{
				totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString ();
				totalGems.text = GameDataSingleton.GetInstance.TotalGems.ToString ();
				costGachaLabel.text = costGacha.ToString ();
		}

		public void ObtainGemsByCoins ()
		{

				// With too few coins nothing happens: no animation, no charge and no prize.
				if (GameDataSingleton.GetInstance.TotalCurrency >= costGacha) {

						animBox.SetTrigger ("ActiveAnim");
						GameDataSingleton.GetInstance.audioManager.Play (giftSound, Vector3.zero, false);
						StartCoroutine (ButtonAlphaCoroutine ());

						// Random.Range with int bounds excludes the upper bound, so the index runs
						// from 0 to 14. For example, index 10 gives 30 gems.
						int gemsEarned = distributionGems [Random.Range (0, distributionGems.Length)];
						labelValue.text = "x" + gemsEarned.ToString ();

						GameDataSingleton.GetInstance.TotalGems += gemsEarned;

						// A prize with no matching case leaves gemSprite as it was.
						switch (gemsEarned) {
						case 1:
								gemSprite.sprite2D = possibleGemsSprite [0];
								break;
						case 5:
								gemSprite.sprite2D = possibleGemsSprite [0];
								break;
						case 15:
								gemSprite.sprite2D = possibleGemsSprite [1];
								break;
						case 30:
								gemSprite.sprite2D = possibleGemsSprite [1];
								break;
						case 50:
								gemSprite.sprite2D = possibleGemsSprite [2];
								break;	
						}
				
						// Coins are taken after the gems are added. With costGacha 100 and 250
						// coins, the balance drops to 150.
						GameDataSingleton.GetInstance.TotalCurrency -= costGacha;
						totalCoins.text = GameDataSingleton.GetInstance.TotalCurrency.ToString ();
						costGachaLabel.text = costGacha.ToString ();

						Bridge.logEventGoogleAnalytics ("CoinsBalanceChange", "Box-" + costGacha.ToString (), GameDataSingleton.GetInstance.TotalCurrency.ToString ());
						Bridge.logEventGoogleAnalytics ("GemsBalanceChange", "Box+" + gemsEarned.ToString (), GameDataSingleton.GetInstance.TotalGems.ToString ());
						Bridge.logScreenGoogleAnalytics ("SurpriseBox");
				}
		}

		public void AdTrigger ()
		{
				AdsManagerYomob.GetInstance.ShowIncentivized ("Grant-gems");
	
		}

		public void ObtainGemsByAd (Notification note)
		{
				animBox.SetTrigger ("ActiveAnim");
				GameDataSingleton.GetInstance.audioManager.Play (giftSound, Vector3.zero, false);
				StartCoroutine (ButtonAlphaCoroutine ());
				int gemsEarned = distributionGems [Random.Range (0, distributionGems.Length)];
				labelValue.text = "x" + gemsEarned.ToString ();
				GameDataSingleton.GetInstance.TotalGems += gemsEarned;
	
				switch (gemsEarned) {
				case 1:
						gemSprite.sprite2D = possibleGemsSprite [0];
						break;
				case 5:
						gemSprite.sprite2D = possibleGemsSprite [0];
						break;
				case 15:
						gemSprite.sprite2D = possibleGemsSprite [1];
						break;
				case 30:
						gemSprite.sprite2D = possibleGemsSprite [1];
						break;
				case 50:
						gemSprite.sprite2D = possibleGemsSprite [2];
						break;				
				}

				Bridge.logEventGoogleAnalytics ("CoinsBalanceChange", "BoxAd-" + costGacha.ToString (), GameDataSingleton.GetInstance.TotalCurrency.ToString ());
				Bridge.logEventGoogleAnalytics ("GemsBalanceChange", "BoxAd+" + gemsEarned.ToString (), GameDataSingleton.GetInstance.TotalGems.ToString ());
				Bridge.logEventGoogleAnalytics ("Ads", "Show Video", "rewarded_gift");
				Bridge.logScreenGoogleAnalytics ("SurpriseBox");

		}

		public void OtherElementsAnimation ()
		{
				particleSprite.localScale = Vector3.one;
				tweenScaleLabelEarned.PlayForward ();
				tweenScaleSprite.PlayForward ();
				tweenScaleLabelValue.PlayForward ();
				tweenScaleLabelTap.PlayForward ();
				// Invoke looks the method up by its name string, so renaming
				// ActivateInputController breaks this without a compile error. The delay is three
				// tween durations, so a 0.5 s tween gives 1.5 s.
				Invoke ("ActivateInputController", 3 * tweenScaleLabelTap.duration);
				// The gem total is already updated in data, but the label only changes here, when
				// the prize is revealed.
				totalGems.text = GameDataSingleton.GetInstance.TotalGems.ToString ();

		}

		void ActivateInputController ()
		{
				GetComponent<ViewInputController> ().enabled = true;
		}

		/// <summary>
		/// Adds gems straight to the total, with no animation and no analytics.
		/// </summary>
		public void GetGemsFromRoulette (int gems)
		{
				GameDataSingleton.GetInstance.TotalGems += gems;
				totalGems.text = GameDataSingleton.GetInstance.TotalGems.ToString ();
		}

		IEnumerator UpdateGems (int gems)
		{		
				yield return null;
		}

		void SetButtonAnimatedAlpha (float alpha)
		{
				for (int i = 0; i < buttonsAnimatedAlpha.Length; i++) {
						buttonsAnimatedAlpha [i].alpha = alpha;
				}

		}

		void SetActiveAlphaButtons (bool b)
		{
				for (int i = 0; i < buttons.Length; i++) {
						buttons [i].enabled = b;
				}
		}

		/// <summary>
		/// Disables the buttons, then fades alpha linearly from 1 to 0 over half a second; at time
		/// 0.25 the alpha is 0.5. The final set to 0 covers the frame where time overshoots
		/// maxTime.
		/// </summary>
		IEnumerator ButtonAlphaCoroutine ()
		{

				SetActiveAlphaButtons (false);

				float time = 0.0f;
				float maxTime = 0.5f;

				while (time < maxTime) {
						SetButtonAnimatedAlpha (1.0f - time / maxTime);
						time += Time.deltaTime;
						yield return null;
				}

				SetButtonAnimatedAlpha (0.0f);
		}
}
