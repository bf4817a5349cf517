using UnityEngine;

/// <summary>
/// A panel of the carousel: the promotion it shows, opened on a click that is not a drag.
/// </summary>
public class CarouselPanelView : MonoBehaviour
{
	public UITexture icon;
	public UITexture image;
	public int order;
	public string url;
	public string title;

	private void OnClick()
	{
		CarouselPromotionsViewController carousel = FindObjectOfType<CarouselPromotionsViewController>();
		if (!carousel.isDragging)
		{
			carousel.ShowPromotionGame(title, order, url);
		}
	}
}
