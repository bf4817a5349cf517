/*
 * View that plays its initAnim scale tween forward on each enable and rewinds it on disable, so
 * every showing replays the animation from the start.
 */
using UnityEngine;

public class SurpriseBoxBannerView : View {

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
