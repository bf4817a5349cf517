/*
 * Sets an AspectRatioFitter to envelope its parent at the RawImage texture's width-to-height
 * ratio, so the image covers the parent undistorted; a 1920x1080 texture gives about 1.78.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnvelopContentSizeUnityUI : MonoBehaviour {

    public RawImage image;
    public AspectRatioFitter fitter;

    int lastTextureIndex = 0;

    void Awake()
    {
    }

    void Update()
    {
        if (image.mainTexture != null && image.mainTexture.GetInstanceID() != lastTextureIndex)
        {
            fitter.aspectMode = AspectRatioFitter.AspectMode.EnvelopeParent;
            fitter.aspectRatio = (float)(image.mainTexture.width) / image.mainTexture.height;
        }
    }
}
