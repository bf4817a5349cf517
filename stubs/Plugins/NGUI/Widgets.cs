// Stand-in for NGUI's rectangles and widgets: UIRect (anchors), UIWidget, UILabel, UISprite,
// UI2DSprite, UITexture, UIPanel and AnimatedAlpha. Plain state; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint ();
	public AnchorPoint rightAnchor = new AnchorPoint ();
	public AnchorPoint bottomAnchor = new AnchorPoint ();
	public AnchorPoint topAnchor = new AnchorPoint ();

	// The anchors here have no target rectangle, so there is nothing to move: their
	// offsets are plain numbers that the callers read back.
	public void ResetAndUpdateAnchors ()
	{
	}
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight
	}

	public float alpha = 1f;
	public int width = 100;
	public int height = 100;
	public AspectRatioSource keepAspectRatio;
	public float aspectRatio = 1f;
	public Texture mainTexture;

	public void SetDimensions (int w, int h)
	{
		width = w;
		height = h;
	}

	// For the host: this widget's alpha times the alphas of the panels above it (its own
	// GameObject's included).
	public float FinalAlpha {
		get {
			float a = alpha;
			for (Transform t = transform; t != null; t = t.parent) {
				UIPanel panel = t.GetComponent<UIPanel> ();
				if (panel != null)
					a *= panel.alpha;
			}
			return a;
		}
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
}

public class UIPanel : UIRect
{
	public float alpha = 1f;
	public float width = 750f;
	public float height = 1334f;
}

// Keeps the alpha of the widget or panel on the same GameObject at its own value.
public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void OnEnable ()
	{
		Apply ();
	}

	void Update ()
	{
		Apply ();
	}

	void Apply ()
	{
		UIWidget widget = GetComponent<UIWidget> ();
		if (widget != null)
			widget.alpha = alpha;
		UIPanel panel = GetComponent<UIPanel> ();
		if (panel != null)
			panel.alpha = alpha;
	}
}
