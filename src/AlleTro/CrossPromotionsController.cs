/*
 * Fetches the carousel promotion rows and the option rows from Parse, builds a Promotions object
 * from them and passes it to the caller's callback. Awake stores the component in the static
 * instance and keeps it alive across scene loads. LoadPromotions runs as a coroutine, so the
 * callback is called on Unity's main thread some frames after the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using UnityEngine;

namespace AlleTro
{
	/// <summary>
	/// Loads the cross promotions from Parse and hands them to whoever asks.
	/// </summary>
	public class CrossPromotionsController : MonoBehaviour
	{
		public const string CAROUSEL_PROMOTION_CLASS = "CarouselPromotion";
		public const string OPTIONS_CLASS = "CrossPromotionOptions";

		public static CrossPromotionsController instance;

		private void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public void GetCurrentPromotion(Action<Promotions> callback)
		{
			StartCoroutine(LoadPromotions(callback));
		}

		private IEnumerator LoadPromotions(Action<Promotions> callback)
		{
			Task<IEnumerable<ParseObject>> promotionRows = ParseObject.GetQuery(CAROUSEL_PROMOTION_CLASS).FindAsync();
			Task<IEnumerable<ParseObject>> optionRows = ParseObject.GetQuery(OPTIONS_CLASS).FindAsync();
			// Waits one frame at a time until both queries finish, so Result never blocks. A
			// failed query also counts as completed, and reading its Result then throws, so the
			// callback is not called.
			do
			{
				yield return null;
			} while (!promotionRows.IsCompleted || !optionRows.IsCompleted);

			Promotions promotions = new Promotions();
			foreach (ParseObject row in optionRows.Result)
			{
				// Each option row overwrites the list, so with several rows only the last one is
				// kept.
				promotions.options = CrossPromotionsUtils.GetOsParseFieldList<string>("options", row);
			}
			foreach (ParseObject row in promotionRows.Result)
			{
				CarouselPromotion promotion = new CarouselPromotion();
				promotion.title = CrossPromotionsUtils.GetOsParseField<string>("title", row);
				promotion.order = CrossPromotionsUtils.GetOsParseField<int>("order", row);
				promotion.url = CrossPromotionsUtils.GetOsParseField<string>("url", row);
				promotion.icon = new Texture2D(2, 2);
				promotion.image = new Texture2D(2, 2);
				promotions.promotions.Add(promotion);
			}
			callback(promotions);
		}
	}
}
