/*
 * Bridges the promotion views to the native layer through Bridge. Opening a carousel game logs an
 * analytics event, marks that a game was chosen, asks for the store product view and then runs the
 * caller's callback. OpenCarousel clears that mark so that CloseCarousel logs a "None" event when
 * the carousel closes without a game being opened.
 */
using AlleTro;
using System;
using UnityEngine;

namespace AlleTro
{
    public class CrossPromotionsExternal
    {
		public delegate void NotifyPromotionClosedCallback();

		private const string PROMOTION_CATEGORY_PREFIX  = "CrossPromotion";

		private static System.Action currentProductViewDismissedAction;
		private static NotifyPromotionClosedCallback currentPromotionClosedCallback;
		private static bool openedCarouselGame = false;

		public static string GetBundleId()
		{
			return Application.bundleIdentifier;
		}

		public static void OpenCarouselPromotionGame(string title, int order, string url, NotifyPromotionClosedCallback callBack)
		{
            Bridge.logEventGoogleAnalytics("CrossPromotion_Carousel", title, order.ToString());
			openedCarouselGame = true;
			Bridge.viewStoreProduct(url);
			if (callBack != null)
			{
				// Runs straight after the store request, not when the store view is dismissed.
				callBack();
			}
		}
		public static void OpenCarousel()
		{
			openedCarouselGame = false;
		}
		public static void CloseCarousel()
		{
			if (!openedCarouselGame)
			{
				Bridge.logEventGoogleAnalytics("CrossPromotion_Carousel", "None", "None");
			}
		}
		private static void OnIosPromotionClosed()
		{
			Bridge.OnProductViewDismissed = null;
			if (currentPromotionClosedCallback != null)
			{
				currentPromotionClosedCallback();
			}
		}
	}
}
