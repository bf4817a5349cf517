// Stand-in for NGUI's UIButton: on a click it runs its onClick delegates while enabled; a
// disabled button does nothing. Its colours are plain state (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate> ();
	public Color defaultColor = Color.white;
	public Color hover = Color.white;

	void OnClick ()
	{
		if (enabled)
			EventDelegate.Execute (onClick);
	}
}
