using System.Collections.Generic;
using UnityEngine;

namespace AlleTro
{
	/// <summary>
	/// The loaded promotions of every kind, and the options that came with them.
	/// </summary>
	public class Promotions
	{
		public List<string> options;
		public List<object> promotions = new List<object>();

		public bool IsValidPromotion<T>()
		{
			return GetPromotionList<T>().Count > 0;
		}

		public List<T> GetPromotionList<T>()
		{
			List<T> list = new List<T>();
			foreach (object promotion in promotions)
			{
				if (promotion is T)
				{
					list.Add((T)promotion);
				}
			}
			return list;
		}
	}

	/// <summary>
	/// One game of the carousel. Icon and image are blank placeholders.
	/// </summary>
	public class CarouselPromotion
	{
		public string title;
		public int order;
		public string url;
		public Texture2D icon;
		public Texture2D image;
	}
}
