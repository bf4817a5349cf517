/*
 * Sizes a UIWidget so its texture fits inside the panel on targetRoot without distortion, redoing
 * this only when the texture's instance ID differs from the last one handled.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class EnvelopContentSize : MonoBehaviour {

    public Transform targetRoot;

    UIWidget widget;

    void Awake()
    {
        this.widget = GetComponent<UIWidget>();
    }

    int lastTextureIndex = 0;

    void Update()
    {
        if (widget.mainTexture != null && widget.mainTexture.GetInstanceID() != lastTextureIndex)
        {
            // Resize this object to fill target panel.
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(targetRoot, transform, false, true);
            UIPanel panel = targetRoot.GetComponent<UIPanel>();

            widget.keepAspectRatio = UIWidget.AspectRatioSource.Free;

            widget.aspectRatio = (float)(widget.mainTexture.width) / widget.mainTexture.height;
            // A texture proportionally no wider than the panel fills the panel's height, a wider
            // one its width: 1000x500 in an 800x600 panel gives 2 > 1.33, so it becomes 800x400.
            if (widget.aspectRatio <= panel.width / panel.height)
            {
                widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                widget.SetDimensions((int)(widget.mainTexture.width * panel.height / widget.mainTexture.height), (int)panel.height);
            }
            else
            {
                widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                widget.SetDimensions((int)panel.width, (int)(widget.mainTexture.height * panel.width / widget.mainTexture.width));
            } 

            lastTextureIndex = widget.mainTexture.GetInstanceID();
        }
    }
}
