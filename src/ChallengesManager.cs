/*
 * Asset-backed singleton that reports scores and unlocks achievements through AlleTro.Bridge, but
 * only while GameDataSingleton reports the player signed in. Achievement numbers 0 to 4 map to the
 * same index in AppData's androidAchievements and to a stored flag. The flag is set after the
 * unlock call, so later calls for that achievement skip the bridge, and the SaveData call at the
 * end of UnlockAchievement persists the flags.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChallengesManager", menuName = "Managers/ChallengesManager", order = 1)]
public class ChallengesManager : ScriptableObject
{
    private ChallengesManager() { }

    //single instance
    private static ChallengesManager instance = null;

    /// <summary>
    /// On first use, loads the asset named ChallengesManager from a Resources folder; if none
    /// exists, an empty instance is created instead. Either one is cached for later calls.
    /// </summary>
    public static ChallengesManager GetInstance
    {
        get
        {
            if(instance == null)
            {
                instance = Resources.Load("ChallengesManager") as ChallengesManager;

                if(instance == null)
                {
                    instance = ScriptableObject.CreateInstance<ChallengesManager>();
                }
            }
            
            return instance;
        }
    }

    public static void UpdateLeaderBoard(int dataToSave)
    {
        if (GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.reportScore(dataToSave, AppData.GetInstance.leaderboardId);
        }
    }

    /// <summary>
    /// Numbers outside 0 to 4 unlock nothing but still trigger a save; a signed-out player returns
    /// before any save.
    /// </summary>
    public void UnlockAchievement(int achievementNumber)
    {
        if (!GameDataSingleton.GetInstance.GameCenterAuth)
        {
            return;
        }

        switch (achievementNumber)
        {
            case 0:
                UnlockAchievement00();
                break;
            case 1:
                UnlockAchievement01();
                break;
            case 2:
                UnlockAchievement02();
                break;
            case 3:
                UnlockAchievement03();
                break;
            case 4:
                UnlockAchievement04();
                break;

            default:
                break;
        }

        GameDataSingleton.GetInstance.SaveData();
    }

    private void UnlockAchievement00()
    {
        // Once the stored flag is set, repeat calls do nothing, so the bridge is not asked again.
        if (!GameDataSingleton.GetInstance.Achievement00 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[0]);
            GameDataSingleton.GetInstance.Achievement00 = true; 
        }
    }

    private void UnlockAchievement01()
    {
        if (!GameDataSingleton.GetInstance.Achievement01 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[1]);
            GameDataSingleton.GetInstance.Achievement01 = true; 
        }
    }

    private void UnlockAchievement02()
    {
        if (!GameDataSingleton.GetInstance.Achievement02 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[2]);
            GameDataSingleton.GetInstance.Achievement02 = true; 
        }
    }

    private void UnlockAchievement03()
    {
        if (!GameDataSingleton.GetInstance.Achievement03 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[3]);
            GameDataSingleton.GetInstance.Achievement03 = true; 
        }
    }

    private void UnlockAchievement04()
    {
        if (!GameDataSingleton.GetInstance.Achievement04 && GameDataSingleton.GetInstance.GameCenterAuth)
        {
            AlleTro.Bridge.UnlockAchievement(AppData.GetInstance.androidAchievements[4]);
            GameDataSingleton.GetInstance.Achievement04 = true; 
        }
    }
}
