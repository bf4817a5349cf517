/*
 * Posts onhighscorereached after a score increase when the current score exceeds both
 * minScoreToRecord and the best score.
 */
using UnityEngine;

public class RecordScoreController : MonoBehaviour
{
    public int minScoreToRecord;

    private Notification OnHighScoreReached;

    private void Awake()
    {
        OnHighScoreReached = new Notification(NotificationTypes.onhighscorereached);
        NotificationCenter.defaultCenter.addListener(new OnNotificationDelegate(OnIncreaseScore), NotificationTypes.onincreasescore);
    }

    private void OnIncreaseScore(Notification note)
    {
        // Fires on every increase past the best score, not just the first.
        if(GameDataSingleton.GetInstance.CurrentScore > minScoreToRecord && 
            GameDataSingleton.GetInstance.CurrentScore > GameDataSingleton.GetInstance.BestScore)
        {
            NotificationCenter.defaultCenter.postNotification(OnHighScoreReached);
        }
    }
}
