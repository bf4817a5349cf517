// Stand-in for the game maker's phone bridge (AlleTro.Bridge): the store, sign-in and
// leaderboards, achievements, analytics, notifications, share, store page and immersive mode.
// Every outside effect prints one line; answers come on a later frame. The store answers unpaid:
// nothing here ever adds to purchasedProducts.
using System;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace AlleTro
{
	public class AchievementInfo
	{
	}

	public static class Bridge
	{
		static HashSet<string> purchasedProducts = new HashSet<string> ();

		public static event Action<string, string, string, bool> OnTransactionComplete;
		public static event Action<bool> OnRestoreComplete;
#pragma warning disable 0067 // never raised here: nothing is consumed, and no disconnect happens
		public static event Action<bool, string, string> OnProductConsumed;
		public static event Action OnPlayerDisconnected;
#pragma warning restore 0067
		public static event Action<bool> OnBillingConnected;
		public static event Action<bool> OnRetrieveProductFinished;
		public static event Action<List<AchievementInfo>> OnAchievementsLoaded;
		public static event Action<bool> OnGameCenterAuth;
		public static event Action<bool, int> OnScoreLoaded;
		public static Action OnProductViewDismissed;

		public static bool IsConnected { get; private set; }
		public static bool IsStoreLoaded { get; private set; }
		public static bool IsPlayerConnected { get; private set; }

		public static string UserId {
			get { return "local-player"; }
		}

		// The names of native events to listen to: nothing to do here.
		public static void addEventListener (string eventName)
		{
		}

		public static void removeEventListener (string eventName)
		{
		}

		public static void EnableImmersiveMode ()
		{
		}

		// Store

		// The store here lists whatever it is asked about; nothing to keep.
		public static void addProduct (string productId)
		{
		}

		public static void loadStore ()
		{
			Host.Later (delegate {
				IsConnected = true;
				IsStoreLoaded = true;
				if (OnBillingConnected != null)
					OnBillingConnected (true);
			});
		}

		public static void RetrieveProducDetails ()
		{
			Host.Later (delegate {
				if (OnRetrieveProductFinished != null)
					OnRetrieveProductFinished (true);
			});
		}

		public static bool IsProductPurchased (string productId)
		{
			return purchasedProducts.Contains (productId);
		}

		// Prices are unknown.
		public static string getProductLocalizedPrice (string productId)
		{
			return "";
		}

		public static void buyProduct (string productId)
		{
			Host.Print ("[store] buy " + productId);
			Host.Later (delegate {
				if (OnTransactionComplete == null)
					return;
				if (purchasedProducts.Contains (productId))
					OnTransactionComplete ("PURCHASED", productId, "", true);
				else
					OnTransactionComplete ("FAILED", productId, "BILLING_RESPONSE_RESULT_ERROR", false);
			});
		}

		public static void restorePurchases ()
		{
			Host.Print ("[store] restore purchases");
			Host.Later (delegate {
				if (OnRestoreComplete != null)
					OnRestoreComplete (true);
			});
		}

		public static void viewStoreProduct (string url)
		{
			Host.Print ("[store] page " + url);
		}

		// Sign-in, leaderboards and achievements

		public static void initGameCenterManager ()
		{
			Host.Print ("[signin] signing in as " + UserId);
			Host.Later (delegate {
				IsPlayerConnected = true;
				if (OnGameCenterAuth != null)
					OnGameCenterAuth (true);
			});
		}

		public static void loadCurrentPlayerScore (string leaderboardId)
		{
			Host.Later (delegate {
				if (OnScoreLoaded != null)
					OnScoreLoaded (true, 0);
			});
		}

		public static void showLeaderboards ()
		{
			Host.Print ("[leaderboard] all leaderboards");
		}

		public static void showLeaderboard (string leaderboardId)
		{
			Host.Print ("[leaderboard] " + leaderboardId);
		}

		public static void reportScore (int score, string leaderboardId)
		{
			Host.Print ("[leaderboard] score " + score + " to " + leaderboardId);
		}

		public static void UnlockAchievement (string achievementId)
		{
			Host.Print ("[achievement] " + achievementId);
		}

		// The game reads nothing of the loaded achievements.
		public static void ResetAchievements ()
		{
		}

		public static void RegisterAchievement (string achievementId)
		{
		}

		public static void LoadAchievements ()
		{
			Host.Later (delegate {
				if (OnAchievementsLoaded != null)
					OnAchievementsLoaded (new List<AchievementInfo> ());
			});
		}

		// Analytics

		public static void StartSessionGoogleAnalytics (GoogleAnalyticsV3 tracker)
		{
			Host.Print ("[analytics] session start");
		}

		public static void logEventGoogleAnalytics (string category, string action, string label)
		{
			Host.Print ("[analytics] event " + category + " / " + action + " / " + label);
		}

		public static void logScreenGoogleAnalytics (string screen)
		{
			Host.Print ("[analytics] screen " + screen);
		}

		// Notifications, share and messages

		public static void RequestNotificationPermissions ()
		{
			Host.Print ("[notification] permission requested");
		}

		public static void CancelAllLocalNotifications ()
		{
			Host.Print ("[notification] all cancelled");
		}

		public static void ScheduleNotification (int seconds, string message, bool sound, int badge)
		{
			Host.Print ("[notification] in " + seconds + " s: " + message);
		}

		public static void ApplicationIconBadgeNumber (int number)
		{
			Host.Print ("[notification] badge " + number);
		}

		public static void startShareIntent (string subject, string text)
		{
			Host.Print ("[share] " + text);
		}

		public static void showMessage (string title, string text)
		{
			Host.Print ("[message] " + title + ": " + text);
		}
	}
}
