/*
 * Rate-us banner that qualifies once enough games have been played and the player has neither
 * rated nor declined.
 */
using UnityEngine;

public class RateUs_Banner : Banner
{
    public int sessionGamesBeforeRating;
    public int totalGamesBeforeRating;

    private TweenPosition tweenPos;

    /// <summary>
    /// Replaces the base Awake without calling it, so this banner is not hidden on Awake.
    /// </summary>
    protected override void Awake()
    {
        tweenPos = GetComponent<TweenPosition>();
    }

    public override bool CheckIfIsAvailable()
    {
        if (GameDataSingleton.GetInstance.GamesPlayedSession >= sessionGamesBeforeRating && GameDataSingleton.GetInstance.TotalGamesPlayed >= totalGamesBeforeRating &&
            GameDataSingleton.GetInstance.IsRateUsDone == 0 && GameDataSingleton.GetInstance.IsRateUsCancelled == 0)
        {
            // Restarts the slide-in tween on each positive check; turning the object on is left to
            // the caller.
            tweenPos.ResetToBeginning();
            tweenPos.PlayForward();
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void BannerAction()
    {
        gameObject.SetActive(false);
    }

    //Rate Us!
    public void RateUsButton()
    {
        GameDataSingleton.GetInstance.IsRateUsDone = 1;
        UniRate.Instance.RateIfNetworkAvailable();

        BannerAction();
    }

    /// <summary>
    /// Only hides the banner; no flag changes, so the check can pass again later.
    /// </summary>
    public void RateLaterButton()
    {
        BannerAction();
    }

    public void RateNeverButton()
    {
        GameDataSingleton.GetInstance.IsRateUsCancelled = 1;
        BannerAction();
    }
}
