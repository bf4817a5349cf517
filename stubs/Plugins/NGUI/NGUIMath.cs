// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform, from their sizes,
// in the space of another transform.
using UnityEngine;

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content, bool considerInactive, bool considerChildren)
	{
		UIWidget[] widgets = considerChildren ? content.GetComponentsInChildren<UIWidget> (considerInactive) : content.GetComponents<UIWidget> ();
		if (widgets.Length == 0)
			return new Bounds (Vector3.zero, Vector3.zero);
		Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, 0f), max = new Vector3 (float.MinValue, float.MinValue, 0f);
		foreach (UIWidget w in widgets) {
			Vector3 c = relativeTo.InverseTransformPoint (w.transform.position);
			min = new Vector3 (Mathf.Min (min.x, c.x - w.width / 2f), Mathf.Min (min.y, c.y - w.height / 2f), 0f);
			max = new Vector3 (Mathf.Max (max.x, c.x + w.width / 2f), Mathf.Max (max.y, c.y + w.height / 2f), 0f);
		}
		return new Bounds ((min + max) * 0.5f, max - min);
	}
}
