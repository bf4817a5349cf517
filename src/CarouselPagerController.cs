using UnityEngine;

/// <summary>
/// The carousel's pager: a mark per page in the label on this object, the selected one filled.
/// </summary>
public class CarouselPagerController : MonoBehaviour
{
	private int pages;

	public void Initialize(int count)
	{
		pages = count;
		SetSelectedPage(0);
	}

	public void SetSelectedPage(int page)
	{
		string marks = string.Empty;
		for (int i = 0; i < pages; i++)
		{
			marks += i == page ? "●" : "○";
		}
		GetComponent<UILabel>().text = marks;
	}
}
