/*
 * Base MonoBehaviour for promotion views. On Start it lets the subclass initialize, then polls
 * each frame until the CrossPromotionsController instance exists and requests the current
 * promotion, which is delivered to NotifyLoadedPromotions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using AlleTro;

namespace AlleTro
{
	public class CrossPromotionsViewController : MonoBehaviour
	{
		private void Start()
		{
			NotifyInitialized();
			StartCoroutine(LoadPromotions());
		}

		private IEnumerator LoadPromotions()
		{
			while (CrossPromotionsController.instance == null)
			{
				yield return null;
			}
			CrossPromotionsController.instance.GetCurrentPromotion (NotifyLoadedPromotions);
		}

		protected virtual void NotifyLoadedPromotions(AlleTro.Promotions promotions)
		{
		}
		protected virtual void NotifyInitialized()
		{
		}
	}
}
