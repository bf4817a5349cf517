/*
 * Acts as the app's persistent startup and store controller, wiring native bridge events to saved
 * game state. Awake registers every store product and bridge event handler before it calls
 * loadStore, and InitAndroid starts the game-service sign-in. Start then runs analytics,
 * notifications, ads and audio, and loads the Game scene. Billing runs as a chain of one-shot
 * callbacks: billing connected, then product details retrieved, then UpdateStoreData matches owned
 * characters and ad removal against the store. Every handler reads and writes the shared
 * GameDataSingleton and AppData instances, and most of them save right away.
 */
using UnityEngine;
using System.Collections.Generic;
using AlleTro;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 

public class AppEventHandler : MonoBehaviour {
	bool interstitialShown;
	bool isGameLaunched;
	bool achievementsLoaded;
	/// <summary>
	/// Cap on automatic sign-in attempts while the saved auth flag is false. The attempt counter
	/// itself lives in GameDataSingleton, not on this component.
	/// </summary>
	int maxConnectionAttemps = 3;
	/// <summary>
	/// Static and false by default, so on any other platform Start and OnApplicationPause skip all
	/// notification calls. It is set in Awake, before either of them reads it.
	/// </summary>
	public static bool isiOSorAndroid = false;
	/// <summary>
	/// One notification is scheduled per entry, and all entries share one message. The products
	/// evaluate to 172800 and 432000.
	/// </summary>
	readonly int[] NotificationsTime = new int[] { 1*60*60*48, 1*60*60*12*10 };
	
	/// <summary>
	/// Product registration and event subscriptions all happen before Bridge.loadStore, so the
	/// store already knows every identifier and has its handlers attached when loading starts.
	/// </summary>
	void Awake() {		
		Application.targetFrameRate = 60;
		
		//Android
		InitAndroid();
		
		//iOS & Android
		isiOSorAndroid = (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android);
		// These identifiers are the same ones matched in UnlockProducts and UpdateStoreData. A new
		// product needs an entry in all three places to be sold, granted and reconciled.
		Bridge.addProduct(AppData.GetInstance.RemoveAds);
		Bridge.addProduct(AppData.GetInstance.UnlockAll);
		Bridge.addProduct(AppData.GetInstance.Character01);
		Bridge.addProduct(AppData.GetInstance.Character02);
		Bridge.addProduct(AppData.GetInstance.Character03);
		Bridge.addProduct(AppData.GetInstance.Character04);
		Bridge.addProduct(AppData.GetInstance.Character05);
		Bridge.addProduct(AppData.GetInstance.Character06);
		Bridge.addProduct(AppData.GetInstance.Character07);
		Bridge.addProduct(AppData.GetInstance.Character08);
		Bridge.addProduct(AppData.GetInstance.Character09);
		Bridge.addProduct(AppData.GetInstance.Character10);
		Bridge.addProduct(AppData.GetInstance.Character11);
		Bridge.OnTransactionComplete += OnTransactionComplete;
		Bridge.OnRestoreComplete += OnRestoreComplete;
		Bridge.addEventListener("ON_PRODUCT_PURCHASED");
		Bridge.addEventListener("ON_PRODUCT_CONSUMED");
		// OnProductConsumed stays subscribed for the object's lifetime, unlike the billing handler
		// below, which removes itself after its first call.
		Bridge.OnProductConsumed += OnProductConsumed;
		Bridge.addEventListener("ON_BILLING_SETUP_FINISHED");
		Bridge.OnBillingConnected += OnBillingConnected;
		Bridge.loadStore();
		
		// Start loads the Game scene, which replaces the current one. This keeps the component and
		// its bridge subscriptions alive across that load.
		DontDestroyOnLoad(gameObject);
	} 

	/// <summary>
	/// Clears the bridge's achievement list and registers the iOS achievement ids in array order
	/// before loading them. The handler is attached after LoadAchievements is called, and it
	/// detaches itself when it first fires.
	/// </summary>
	void InitAchievements() {
		Bridge.ResetAchievements();
		for (int i = 0; i < AppData.GetInstance.iosAchievements.Length; i++) {
			Bridge.RegisterAchievement(AppData.GetInstance.iosAchievements[i]);
		}
		Bridge.LoadAchievements();
		Bridge.OnAchievementsLoaded += OnAchievementsLoaded;
		
		Bridge.addEventListener ("GAME_CENTER_ACHIEVEMENTS_LOADED");
	}
	
	/// <summary>
	/// The loaded list is not read; only the flag is set. Removing both the listener and the
	/// handler makes this run once per InitAchievements call.
	/// </summary>
	void OnAchievementsLoaded(List<AchievementInfo> achievementList) {
		achievementsLoaded = true;
		Bridge.removeEventListener ("GAME_CENTER_ACHIEVEMENTS_LOADED");
		Bridge.OnAchievementsLoaded -= OnAchievementsLoaded;
	}
	
	/// <summary>
	/// Runs after Awake. On mobile it clears notifications that were scheduled on a previous pause
	/// and resets the badge to 0. Unity completes LoadScene on the next frame, so CheckInitAudio
	/// still runs in this scene.
	/// </summary>
	void Start() {
		InitAnalytics();

		if (isiOSorAndroid) {			
			Bridge.RequestNotificationPermissions();
			Bridge.CancelAllLocalNotifications();
			Bridge.ApplicationIconBadgeNumber( 0 );
		}
		
		AdsManagerYomob.GetInstance.InitializeAds();
		SceneManager.LoadScene( "Game" );
		CheckInitAudio();
		interstitialShown = false;
	}

	/// <summary>
	/// Logs the launch kind. Example: on a first launch with IsFirstTimeUserExperience 1 and
	/// IsGameInstalled 0, "Install" is logged, then "Start_ftue". A later launch still in the
	/// first-time state logs only "Start_ftue", because IsGameInstalled was set to 1 and saved at
	/// once.
	/// </summary>
	void InitAnalytics() {
		Bridge.StartSessionGoogleAnalytics(FindObjectOfType<GoogleAnalyticsV3>());
		string playerId = Bridge.UserId;
		if (GameDataSingleton.GetInstance.IsFirstTimeUserExperience == 1) {
			if (GameDataSingleton.GetInstance.IsGameInstalled == 0) {
				Bridge.logEventGoogleAnalytics( "Install", "-", "-");
				GameDataSingleton.GetInstance.IsGameInstalled = 1;
				GameDataSingleton.GetInstance.SaveData();
			}
			Bridge.logEventGoogleAnalytics( "LoadScreen", "Start", "Start_ftue");
		} else {
			Bridge.logEventGoogleAnalytics( "LoadScreen", "Start", "Start");
		}
		Bridge.logScreenGoogleAnalytics( "LoadScreen");
	}
	
	/// <summary>
	/// Subscribes the sign-in, disconnect and score handlers before any sign-in starts. If the
	/// bridge already reports a connected player, the auth callback is called directly with true.
	/// </summary>
	private void InitAndroid() {
		Bridge.EnableImmersiveMode();
		Bridge.addEventListener("PLAYER_DISCONNECTED");
		Bridge.OnPlayerDisconnected += OnPlayerDisconnected;
		Bridge.addEventListener("GAME_CENTER_PLAYER_AUTHENTICATED");
		Bridge.OnGameCenterAuth += OnGameCenterAuth;
		Bridge.addEventListener("GAME_CENTER_LEADERBOARD_SCORE_LOADED");
		Bridge.OnScoreLoaded += OnScoreLoaded;
		
		if( Bridge.IsPlayerConnected ) {
			OnGameCenterAuth(true);
		}
		// Sign-in is started when the player was previously authenticated, or while the attempt
		// counter is below the cap. Example with the auth flag false: counts 0, 1 and 2 each start
		// an attempt, and at 3 nothing is started. The counter still grows while the auth flag is
		// true.
		if ( GameDataSingleton.GetInstance.GameCenterAuth || ( GameDataSingleton.GetInstance.PlayerConnectionAttemps < maxConnectionAttemps ) ) {
			GameDataSingleton.GetInstance.PlayerConnectionAttemps += 1;
			Bridge.initGameCenterManager();
		}
	}
	
	/// <summary>
	/// A stored 0 switches music through SwitchOnOffMusic. Otherwise music starts only once: the
	/// SourceMusicBegan flag is set before PlayMusic, so a repeat call does not restart it.
	/// </summary>
	private void CheckInitAudio() {
		if (GameDataSingleton.GetInstance.IsAudioEnabled == 0) {
			GameDataSingleton.GetInstance.audioManager.SwitchOnOffMusic( true, true );
		} else if ( !GameDataSingleton.GetInstance.audioManager.SourceMusicBegan ) {
			GameDataSingleton.GetInstance.audioManager.SourceMusicBegan = true;
			GameDataSingleton.GetInstance.audioManager.PlayMusic( true );
		}
	}
	
	/// <summary>
	/// Going to the background schedules one notification per NotificationsTime entry. Coming back
	/// cancels them all, so they can only fire while the app stays in the background.
	/// </summary>
	void OnApplicationPause(bool paused) {
		if (paused) {			
			if (isiOSorAndroid) {
				string message = "☀ FREE gift after one game ☀";
				for (int i = 0; i < NotificationsTime.Length; i++) {
					Bridge.ScheduleNotification( NotificationsTime[i], message, true, 1 );
				}
			}
		} else {
			if (isiOSorAndroid) {
				Bridge.CancelAllLocalNotifications();
			}
		}
	} 
	
	void OnApplicationQuit() {
		// Persists GameDataSingleton on quit, on top of the saves the callbacks make as they go.
		GameDataSingleton.GetInstance.SaveData();
	}
	
	/// <summary>
	/// A successful consume passes the identifier to OnProcessingConsumeProduct. A failure shows
	/// one of three messages according to the error string; any other error string shows nothing.
	/// </summary>
	void OnProductConsumed(bool isSuccess, string productIdentifier, string error) {
		if (isSuccess) {
			OnProcessingConsumeProduct( productIdentifier );
		} else {			
			if (error == "BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE") {
				Message.Create("Purchase Failed", "In App Purchases are not enabled on this device.");
			} else if (error == "BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED") {
				Message.Create("Purchase Failed", "There is a purchase of this product in progress. Please connect the device to the network and restart the game.");
			} else if (error == "BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE" ||
			    error == "BILLING_RESPONSE_RESULT_DEVELOPER_ERROR" ||
			    error == "BILLING_RESPONSE_RESULT_ERROR" ||
			    error == "BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED") {
				Message.Create("Purchase Failed", "An error occurred while handling your purchase. Please try again later.");
			}
		}
	}
	
	void OnProcessingConsumeProduct(string productIdentifier) {
	
	}
	
	/// <summary>
	/// The state argument is not read. Success grants the product through UnlockProducts; failures
	/// use the same error-to-message mapping as OnProductConsumed, and unmatched errors stay
	/// silent.
	/// </summary>
	void OnTransactionComplete(string state, string productIdentifier, string error, bool isSuccess) {
		if (isSuccess) {
			UnlockProducts(productIdentifier);
		} else {
			if( error == "BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE" ) {
					Message.Create("Purchase Failed", "In App Purchases are not enabled on this device.");
				} else if( error == "BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED" ) {
					Message.Create("Purchase Failed", "There is a purchase of this product in progress. Please connect the device to the network and restart the game.");
				} else if( error == "BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE" ||
				    error == "BILLING_RESPONSE_RESULT_DEVELOPER_ERROR" ||
				    error == "BILLING_RESPONSE_RESULT_ERROR" ||
				    error == "BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED" ) {
				    Message.Create("Purchase Failed", "An error occurred while handling your purchase. Please try again later.");
				}
		}
	}
	
	/// <summary>
	/// Only reports the outcome and grants nothing. Restored ownership reaches the game through
	/// UpdateStoreData.
	/// </summary>
	void OnRestoreComplete(bool resultIsSucceeded) {
		if( resultIsSucceeded ) {
			Bridge.showMessage("Restore Succeeded", "Your purchase has been restored successfully.");
		} else {
			Bridge.showMessage("Restore Failed", "An error occurred while restoring your purchase. Please try again later.");
		}
	}
	
	/// <summary>
	/// The first identifier that matches wins. CharacterNN maps to the 1-based index NN, for
	/// example Character07 to UnlockCharacter(7). An identifier that matches none of them changes
	/// nothing.
	/// </summary>
	void UnlockProducts(string productIdentifier) {
		if( productIdentifier == AppData.GetInstance.UnlockAll ) {
			GameDataSingleton.GetInstance.shopView.UnlockAllCharacters();
		} else if( productIdentifier == AppData.GetInstance.Character01 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(1);
		} else if( productIdentifier == AppData.GetInstance.Character02 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(2);
		} else if( productIdentifier == AppData.GetInstance.Character03 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(3);
		} else if( productIdentifier == AppData.GetInstance.Character04 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(4);
		} else if( productIdentifier == AppData.GetInstance.Character05 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(5);
		} else if( productIdentifier == AppData.GetInstance.Character06 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(6);
		} else if( productIdentifier == AppData.GetInstance.Character07 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(7);
		} else if( productIdentifier == AppData.GetInstance.Character08 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(8);
		} else if( productIdentifier == AppData.GetInstance.Character09 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(9);
		} else if( productIdentifier == AppData.GetInstance.Character10 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(10);
		} else if( productIdentifier == AppData.GetInstance.Character11 ) {
			GameDataSingleton.GetInstance.shopView.UnlockCharacter(11);
		} else if( productIdentifier == AppData.GetInstance.RemoveAds ) {
			GameDataSingleton.GetInstance.shopView.RemoveAds();
		}
	}
	
	/// <summary>
	/// Unsubscribes first, so a repeated billing-connected event cannot start a second product
	/// retrieval. On failure the result is only logged, and store data is not reconciled this
	/// session.
	/// </summary>
	void OnBillingConnected(bool isSuccess) {
		Bridge.OnBillingConnected -= OnBillingConnected;
		Debug.Log( "OnBillingConnected: " + isSuccess );
		if (isSuccess) {
			Bridge.addEventListener("ON_RETRIEVE_PRODUC_FINISHED");
			Bridge.OnRetrieveProductFinished += OnRetriveProductsFinised;
			Bridge.RetrieveProducDetails(	);
		}
	}
	
	/// <summary>
	/// Second link of the billing chain. Product details must be retrieved before UpdateStoreData
	/// can query purchase state, and the handler detaches itself so it runs once.
	/// </summary>
	void OnRetriveProductsFinised(bool isSuccess) {
		Bridge.OnRetrieveProductFinished -= OnRetriveProductsFinised;
		if (isSuccess) {
			UpdateStoreData();
		} else {
			Message.Create("Connection Failed", "An error ocurred while connecting to the network.");
		}
	}
	
	/// <summary>
	/// Stores the result even when it is false. A pending leaderboard request is cleared before the
	/// leaderboard is shown, so it is shown only once. The saved achievement flags Achievement00 to
	/// Achievement04 are re-sent to androidAchievements[0] to [4] on every auth callback, whatever
	/// the result. The final save persists the auth flag and the cleared request.
	/// </summary>
	void OnGameCenterAuth(bool resultIsSucceeded) {
		GameDataSingleton.GetInstance.GameCenterAuth = resultIsSucceeded;
		if (GameDataSingleton.GetInstance.ShouldShowLeaderboard) {
			GameDataSingleton.GetInstance.ShouldShowLeaderboard = false;
			Bridge.showLeaderboards();
		}
		
		if (GameDataSingleton.GetInstance.Achievement00) {
			Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[0]);
		}
		if (GameDataSingleton.GetInstance.Achievement01) {
			Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[1]);
		}
		if (GameDataSingleton.GetInstance.Achievement02) {
			Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[2]);
		}
		if (GameDataSingleton.GetInstance.Achievement03) {
			Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[3]);
		}
		if (GameDataSingleton.GetInstance.Achievement04) {
			Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[4]);
		}

		if (resultIsSucceeded) {
			// The player's score is requested only after a successful sign-in; its result arrives
			// in OnScoreLoaded.
			Bridge.loadCurrentPlayerScore(AppData.GetInstance.leaderboardId);
		}
		GameDataSingleton.GetInstance.SaveData();
	}
	
	/// <summary>
	/// Clearing and saving the flag means the next launch's InitAndroid falls back to the
	/// attempt-counter limit.
	/// </summary>
	void OnPlayerDisconnected() {
		GameDataSingleton.GetInstance.GameCenterAuth = false;
		GameDataSingleton.GetInstance.SaveData();
	}
	
	/// <summary>
	/// Successful loads reach other components through NotificationCenter as an onscoreloaded
	/// IntNotification carrying the score; failed loads are dropped.
	/// </summary>
	public void OnScoreLoaded(bool resultIsSucceeded, int loadedScore) {
		if( resultIsSucceeded ) {
			IntNotification notification = new IntNotification(NotificationTypes.onscoreloaded, loadedScore);
			NotificationCenter.defaultCenter.postNotification(notification);
		}
	}
	
	/// <summary>
	/// Matches saved ownership against the store's purchase state. A product the store reports as
	/// purchased but not yet applied is granted, and one applied but not reported is refunded. Ad
	/// removal is handled first, using the 0/1 AreAdsRemoved value.
	/// </summary>
	void UpdateStoreData() {
		if ( Bridge.IsProductPurchased( AppData.GetInstance.RemoveAds ) ) {
			if( GameDataSingleton.GetInstance.AreAdsRemoved == 0 ) {
				GameDataSingleton.GetInstance.shopView.RemoveAds();
			}
		} else {
			if ( GameDataSingleton.GetInstance.AreAdsRemoved == 1 ) {
				GameDataSingleton.GetInstance.shopView.RefundRemoveAds();
			}
		}
		
		// The same pattern repeats for each character. A character that is owned but not reported
		// purchased is refunded only when UnlockAll is also not purchased and the character was
		// not bought in game. Example for character 3: with HaveCharacter03 1 and
		// Char03InGamePurchased 1, it is kept even though neither product is purchased.
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character01 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter01 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(1);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter01 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char01InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(1);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character02 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter02 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(2);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter02 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char02InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(2);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character03 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter03 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(3);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter03 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char03InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(3);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character04 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter04 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(4);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter04 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char04InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(4);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character05 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter05 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(5);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter05 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char05InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(5);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character06 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter06 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(6);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter06 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char06InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(6);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character07 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter07 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(7);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter07 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char07InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(7);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character08 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter08 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(8);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter08 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char08InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(8);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character09 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter09 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(9);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter09 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char09InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(9);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character10 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter10 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(10);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter10 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char10InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(10);
		}
		
		if ( Bridge.IsProductPurchased( AppData.GetInstance.Character11 ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter11 == 0) {
				GameDataSingleton.GetInstance.shopView.UnlockCharacter(11);
			}
		} else if (GameDataSingleton.GetInstance.HaveCharacter11 == 1 && 
		           !Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) &&
		           GameDataSingleton.GetInstance.Char11InGamePurchased == 0) {
				GameDataSingleton.GetInstance.shopView.RefundCharacter(11);
		}
		
		// Runs after the per-character blocks, so it sees their results. A purchased UnlockAll
		// grants everything if any character is still missing. Otherwise UnlockAll is refunded
		// only when no character is owned and none of the listed single-character products is
		// reported purchased.
		if ( Bridge.IsProductPurchased( AppData.GetInstance.UnlockAll ) ) {
			if (GameDataSingleton.GetInstance.HaveCharacter01 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter02 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter03 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter04 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter05 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter06 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter07 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter08 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter09 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter10 == 0 ||
			    GameDataSingleton.GetInstance.HaveCharacter11 == 0 ) {
					GameDataSingleton.GetInstance.shopView.UnlockAllCharacters();
			}
		} else if ( GameDataSingleton.GetInstance.HaveCharacter01 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter02 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter03 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter04 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter05 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter06 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter07 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter08 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter09 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter10 == 0 &&
		           GameDataSingleton.GetInstance.HaveCharacter11 == 0 &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character01 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character02 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character03 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character04 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character05 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character06 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character07 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character08 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character09 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character10 ) &&
		           !Bridge.IsProductPurchased( AppData.GetInstance.Character10 ) ) {
				GameDataSingleton.GetInstance.shopView.RefundUnlockAllCharacters();
		}
	}
} 
