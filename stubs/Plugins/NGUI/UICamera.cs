// Stand-in for NGUI's UICamera: the list of event cameras and their mouse and touch switches.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static List<UICamera> list = new List<UICamera> ();
	public bool useMouse = true;
	public bool useTouch = true;

	void OnEnable ()
	{
		list.Add (this);
	}

	void OnDisable ()
	{
		list.Remove (this);
	}
}
