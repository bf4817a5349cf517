// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform, from their sizes,
// in the space of another transform.
using System;
using UnityEngine;

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds (Transform relativeTo, Transform content, bool considerInactive, bool considerChildren)
	{
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget> ();
		if (widgets.Length == 0)
			return new Bounds (Vector3.zero, Vector3.zero);
		float left = float.MaxValue, bottom = float.MaxValue, right = float.MinValue, top = float.MinValue;
		foreach (UIWidget w in widgets) {
			Vector3 c = relativeTo.InverseTransformPoint (w.transform.position);
			left = Math.Min (left, c.x - w.width / 2f);
			bottom = Math.Min (bottom, c.y - w.height / 2f);
			right = Math.Max (right, c.x + w.width / 2f);
			top = Math.Max (top, c.y + w.height / 2f);
		}
		return new Bounds (new Vector3 ((left + right) / 2f, (bottom + top) / 2f, 0f), new Vector3 (right - left, top - bottom, 0f));
	}
}
