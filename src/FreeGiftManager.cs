/*
 * Decides whether a free gift is due by comparing the seconds since the stored last-gift time with
 * the wait that timeBetweenNextGift gives for the current FreeGiftIndex.
 */
using UnityEngine;
using System;

public class FreeGiftManager : MonoBehaviour
{
    #region public vars
    public int[] timeBetweenNextGift;
    #endregion

    private void Awake()
    {
        GameDataSingleton.GetInstance.freeGiftManager = this;
    }

    #region public_void

    public bool CanGiveAFreeGift()
    {
        long currentTimeLong = System.DateTime.Now.Ticks;
        // An empty or unparseable stored time leaves 0, the earliest tick value.
        long.TryParse(GameDataSingleton.GetInstance.LastFreeGiftTime, out long lastFreeGiftTime);

        TimeSpan currentTimeTemp = new TimeSpan(currentTimeLong);
        TimeSpan lastFreeGiftTimeTemp = new TimeSpan(lastFreeGiftTime);

        float secondsFromLastFreeGift = (int)currentTimeTemp.Subtract(lastFreeGiftTimeTemp).TotalSeconds;

        // Clamps the stored index into the array, so index 7 with 4 entries becomes 3. Index 0
        // always grants a gift, and any grant records the current time.
        GameDataSingleton.GetInstance.FreeGiftIndex = Mathf.Clamp(GameDataSingleton.GetInstance.FreeGiftIndex, 0, timeBetweenNextGift.Length - 1);

        if (secondsFromLastFreeGift > timeBetweenNextGift[GameDataSingleton.GetInstance.FreeGiftIndex] || GameDataSingleton.GetInstance.FreeGiftIndex == 0)
        {
            GameDataSingleton.GetInstance.LastFreeGiftTime = currentTimeLong.ToString();

            return true;
        }

        GameDataSingleton.GetInstance.SaveData();

        return false;
    }

    #endregion
}
