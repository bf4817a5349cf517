/*
 * Plays the initAnim scale tween forward whenever the banner is enabled and rewinds it on disable,
 * so each showing replays it from the start.
 */
using UnityEngine;

public class ShopBannerView : View 
{
    [Space(15)]
    public TweenScale initAnim;

    protected override void Start()
    {
        base.Start();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        initAnim.PlayForward();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        initAnim.ResetToBeginning();
    }
}
