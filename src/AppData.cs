/*
 * Holds app-wide settings as a ScriptableObject asset: per-platform leaderboard and achievement
 * identifiers, and the identifier suffixes used for purchases. Code reaches it through the lazily
 * created static GetInstance. On first use it loads an asset named AppData from a Resources
 * folder. If no such asset exists, it falls back to a fresh in-memory instance that keeps the
 * field defaults. It then runs InitData once to fill leaderboardId.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AppData", menuName = "Managers/AppData", order = 1)]
public class AppData : ScriptableObject
{
    /// <summary>
    /// Hidden from the Inspector because InitData overwrites it the first time GetInstance runs.
    /// </summary>
    [HideInInspector]
    public string leaderboardId;

	public string gameName = "Stair Heroes";

    [Header("Leaderboad & Achivements")]
    public string iOSLeaderboardId = "com.alvaro.stairheroes.leaderboard";
    public string[] iosAchievements = new string [] { "com.lc.taltato.switchsides.test.achieve1",
        "com.lc.taltato.switchsides.test.achieve2",
        "com.lc.taltato.switchsides.test.achieve3",
        "com.lc.taltato.switchsides.test.achieve4",
        "com.lc.taltato.switchsides.test.achieve5",
        "com.lc.taltato.switchsides.test.achieve6",
        "com.lc.taltato.switchsides.test.achieve7" };

    public string androidLeaderboardId = "YOUR_ANDROID_LEADERBOARD_ID";
    public string[] androidAchievements = new string[] { "achievement_stair_heroes_newbie",
        "achievement_stair_heroes_novice",
        "achievement_stair_heroes_jumper",
        "achievement_stair_heroes_master",
        "achievement_stair_heroes_hero" };

    [Header("Purchases")]
    public string RemoveAds = ".noads";
    public string UnlockAll = ".unlockall";
    public string Character01 = ".character01";
    public string Character02 = ".character02";
    public string Character03 = ".character03";
    public string Character04 = ".character04";
    public string Character05 = ".character05";
    public string Character06 = ".character06";
    public string Character07 = ".character07";
    public string Character08 = ".character08";
    public string Character09 = ".character09";
    public string Character10 = ".character10";
    public string Character11 = ".character11";

    private AppData()
    {
    }

    /// <summary>
    /// Shared cache for GetInstance; it stays null until the first access.
    /// </summary>
    static AppData instance = null;
    public static AppData GetInstance
    {
        get
        {
            if (instance == null)
            {
                // Resources.Load returns null when no asset with this name is under a Resources
                // folder, and the as cast gives null for an asset of another type.
                instance = Resources.Load("AppData") as AppData;

                if (instance == null)
                {
                    instance = CreateInstance<AppData>();
                }

                // Runs only on the call that fills the cache, so later changes to leaderboardId
                // are kept.
                instance.InitData();
            }
            return instance;
        }
    }

    void InitData()
    {
        leaderboardId = string.Empty;

        // leaderboardId ends up as the Android identifier on every platform; the empty assignment
        // just before is overwritten at once.
        leaderboardId = androidLeaderboardId;
    }
}
