// Stand-in for NGUI's UIScrollView, horizontal: a drag moves its transform, and with it the
// content under it, by the drag's x; ResetPosition puts it back where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 startPosition;

	void Awake ()
	{
		startPosition = transform.localPosition;
	}

	void OnDrag (Vector2 delta)
	{
		transform.localPosition += new Vector3 (delta.x, 0f, 0f);
	}

	public void ResetPosition ()
	{
		transform.localPosition = startPosition;
	}
}
