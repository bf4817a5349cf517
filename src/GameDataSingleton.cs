/*
 * Keeps the game's player data in one shared object and mirrors most of it to Unity PlayerPrefs
 * under fixed string keys. The first call to GetInstance builds the object and runs LoadData. For
 * each key, LoadData either reads the stored value into the matching field or, if the key is
 * missing, writes the field's default into PlayerPrefs. SaveData writes every persisted field back
 * and flushes to storage. ResetData overwrites most keys with starting values and reloads them.
 * The other members, such as scores for the current run, scene references and ad or purchase
 * flags, live only in memory and are never written to PlayerPrefs.
 */
using UnityEngine;
public class GameDataSingleton
{
    /// <summary>
    /// The constructor is private, so GetInstance is the only place an instance is created. Every
    /// caller therefore shares the same fields, and those fields are filled by LoadData before any
    /// caller sees them.
    /// </summary>
    private GameDataSingleton()
    { }

    /// <summary>
    /// Holds the single shared instance. It stays null until the first read of GetInstance, and
    /// nothing in this class clears it afterwards.
    /// </summary>
    private static GameDataSingleton instance = null;

    /// <summary>
    /// Creates the instance lazily on first access and returns the same object on every later call.
    /// Because loading happens here, the first access also reads PlayerPrefs, so it can cost more
    /// than later calls.
    /// </summary>
    public static GameDataSingleton GetInstance
    {
        get 
        {
            if(instance == null)
            {
                // The instance is stored before LoadData runs. If LoadData throws, for example
                // from long.Parse, the field is already non-null, so later calls return this
                // partly loaded object and do not load again.
                instance = new GameDataSingleton ();
                instance.LoadData();
            }
            return instance;
        } 
    }

#region Save/Load Methods
    /// <summary>
    /// Loads each persisted field from PlayerPrefs, one key at a time, with the same pattern
    /// throughout. If the key exists, its value replaces the field. If it does not, the field's
    /// current value, which on a fresh install is its initializer default, is written under that
    /// key. After this call every persisted key exists in PlayerPrefs, and the in-memory fields
    /// agree with it.
    /// </summary>
    public void LoadData()
    { 
        // The key string must match the one used in SaveData and ResetData. A key spelled
        // differently in one place would be read from and written to two separate PlayerPrefs
        // entries.
        if(PlayerPrefs.HasKey("SelectedCharacter"))
        {
            SelectedCharacter = PlayerPrefs.GetInt("SelectedCharacter");
        }
        else
        {
            // The default is written with SetInt but not flushed here. It reaches disk when
            // PlayerPrefs.Save runs, as in SaveData, or when Unity writes preferences on its own.
            PlayerPrefs.SetInt("SelectedCharacter", SelectedCharacter);
        }

        if(PlayerPrefs.HasKey("BestScore"))
        {
            BestScore = PlayerPrefs.GetInt("BestScore");
        }
        else
        {
            PlayerPrefs.SetInt("BestScore", BestScore);
        }
        // The stored key is "TotalCoins" while the property is TotalCurrency. Renaming the
        // property is harmless, but changing the key string would lose existing saved coin totals.
        if(PlayerPrefs.HasKey("TotalCoins"))
        {
            TotalCurrency = PlayerPrefs.GetInt("TotalCoins");
        }
        else
        {
            PlayerPrefs.SetInt("TotalCoins", TotalCurrency);
        }
        // TotalGems is backed by the field totalGemCurrency. The key follows the property name,
        // not the field name.
        if(PlayerPrefs.HasKey("TotalGems"))
        {
            TotalGems = PlayerPrefs.GetInt("TotalGems");
        }
        else
        {
            PlayerPrefs.SetInt("TotalGems", TotalGems);
        }
        if(PlayerPrefs.HasKey("IsFirstTimeUserExperience"))
        {
            IsFirstTimeUserExperience = PlayerPrefs.GetInt("IsFirstTimeUserExperience");
        }
        else
        {
            PlayerPrefs.SetInt("IsFirstTimeUserExperience", IsFirstTimeUserExperience);
        }

        if(PlayerPrefs.HasKey("IsGameInstalled"))
        {
            IsGameInstalled = PlayerPrefs.GetInt("IsGameInstalled");
        }
        else
        {
            PlayerPrefs.SetInt("IsGameInstalled", IsGameInstalled);
        }

        if(PlayerPrefs.HasKey("FreeGiftIndex"))
        {
            FreeGiftIndex = PlayerPrefs.GetInt("FreeGiftIndex");
        }
        else
        {
            PlayerPrefs.SetInt("FreeGiftIndex", FreeGiftIndex);
        }

        if(PlayerPrefs.HasKey("LastFreeGiftTime"))
        {
            // This value is kept as a string both in memory and in PlayerPrefs. Its default is
            // "000" from the field initializer, or "0000" after ResetData.
            LastFreeGiftTime = PlayerPrefs.GetString("LastFreeGiftTime");
        }
        else
        {
            PlayerPrefs.SetString("LastFreeGiftTime", LastFreeGiftTime);
        }

        if(PlayerPrefs.HasKey("TotalGamesPlayed"))
        {
            TotalGamesPlayed = PlayerPrefs.GetInt("TotalGamesPlayed");
        }
        else
        {
            PlayerPrefs.SetInt("TotalGamesPlayed", TotalGamesPlayed);
        }

        if(PlayerPrefs.HasKey("GamesPlayedAfterFreeCoins"))
        {
            GamesPlayedAfterFreeCoins = PlayerPrefs.GetInt("GamesPlayedAfterFreeCoins");
        }
        else
        {
            PlayerPrefs.SetInt("GamesPlayedAfterFreeCoins", GamesPlayedAfterFreeCoins);
        }

        if(PlayerPrefs.HasKey("CanRecieveFreeCoins"))
        {
            CanRecieveFreeCoins = PlayerPrefs.GetInt("CanRecieveFreeCoins");
        }
        else
        {
            PlayerPrefs.SetInt("CanRecieveFreeCoins", CanRecieveFreeCoins);
        }

        if(PlayerPrefs.HasKey("GamesPlayedAfterVideo"))
        {
            GamesPlayedAfterVideo = PlayerPrefs.GetInt("GamesPlayedAfterVideo");
        }
        else
        {
            PlayerPrefs.SetInt("GamesPlayedAfterVideo", GamesPlayedAfterVideo);
        }

        if(PlayerPrefs.HasKey("CanSeeNewVideo"))
        {
            CanSeeNewVideo = PlayerPrefs.GetInt("CanSeeNewVideo");
        }
        else
        {
            PlayerPrefs.SetInt("CanSeeNewVideo", CanSeeNewVideo);
        }

        if(PlayerPrefs.HasKey("AllCharsUnlocked"))
        {
            AllCharsUnlocked = PlayerPrefs.GetInt("AllCharsUnlocked");
        }
        else
        {
            PlayerPrefs.SetInt("AllCharsUnlocked", AllCharsUnlocked);
        }

        // There are twelve ownership keys, HaveCharacter00 through HaveCharacter11. Only 00 has a
        // field default of 1, so on a fresh install character 00 is stored as owned and the rest
        // as 0.
        if(PlayerPrefs.HasKey("HaveCharacter00"))
        {
            HaveCharacter00 = PlayerPrefs.GetInt("HaveCharacter00");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter00", HaveCharacter00);
        }

        if (PlayerPrefs.HasKey("HaveCharacter01"))
        {
            HaveCharacter01 = PlayerPrefs.GetInt("HaveCharacter01");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter01", HaveCharacter01);
        }

        if (PlayerPrefs.HasKey("HaveCharacter02"))
        {
            HaveCharacter02 = PlayerPrefs.GetInt("HaveCharacter02");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter02", HaveCharacter02);
        }

        if (PlayerPrefs.HasKey("HaveCharacter03"))
        {
            HaveCharacter03 = PlayerPrefs.GetInt("HaveCharacter03");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter03", HaveCharacter03);
        }

        if (PlayerPrefs.HasKey("HaveCharacter04"))
        {
            HaveCharacter04 = PlayerPrefs.GetInt("HaveCharacter04");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter04", HaveCharacter04);
        }

        if (PlayerPrefs.HasKey("HaveCharacter05"))
        {
            HaveCharacter05 = PlayerPrefs.GetInt("HaveCharacter05");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter05", HaveCharacter05);
        }

        if (PlayerPrefs.HasKey("HaveCharacter06"))
        {
            HaveCharacter06 = PlayerPrefs.GetInt("HaveCharacter06");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter06", HaveCharacter06);
        }

        if (PlayerPrefs.HasKey("HaveCharacter07"))
        {
            HaveCharacter07 = PlayerPrefs.GetInt("HaveCharacter07");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter07", HaveCharacter07);
        }

        if (PlayerPrefs.HasKey("HaveCharacter08"))
        {
            HaveCharacter08 = PlayerPrefs.GetInt("HaveCharacter08");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter08", HaveCharacter08);
        }

        if (PlayerPrefs.HasKey("HaveCharacter09"))
        {
            HaveCharacter09 = PlayerPrefs.GetInt("HaveCharacter09");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter09", HaveCharacter09);
        }

        if (PlayerPrefs.HasKey("HaveCharacter10"))
        {
            HaveCharacter10 = PlayerPrefs.GetInt("HaveCharacter10");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter10", HaveCharacter10);
        }

        if (PlayerPrefs.HasKey("HaveCharacter11"))
        {
            HaveCharacter11 = PlayerPrefs.GetInt("HaveCharacter11");
        }
        else
        {
            PlayerPrefs.SetInt("HaveCharacter11", HaveCharacter11);
        }

        if (PlayerPrefs.HasKey("AreAdsRemoved"))
        {
            AreAdsRemoved = PlayerPrefs.GetInt("AreAdsRemoved");
        }
        else
        {
            PlayerPrefs.SetInt("AreAdsRemoved", AreAdsRemoved);
        }

        // The purchase keys run from Char01 to Char11, which is eleven keys. There is no Char00
        // key, so character 00 has ownership state but no purchase flag.
        if (PlayerPrefs.HasKey("Char01InGamePurchased"))
        {
            Char01InGamePurchased = PlayerPrefs.GetInt("Char01InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char01InGamePurchased", Char01InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char02InGamePurchased"))
        {
            Char02InGamePurchased = PlayerPrefs.GetInt("Char02InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char02InGamePurchased", Char02InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char03InGamePurchased"))
        {
            Char03InGamePurchased = PlayerPrefs.GetInt("Char03InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char03InGamePurchased", Char03InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char04InGamePurchased"))
        {
            Char04InGamePurchased = PlayerPrefs.GetInt("Char04InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char04InGamePurchased", Char04InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char05InGamePurchased"))
        {
            Char05InGamePurchased = PlayerPrefs.GetInt("Char05InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char05InGamePurchased", Char05InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char06InGamePurchased"))
        {
            Char06InGamePurchased = PlayerPrefs.GetInt("Char06InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char06InGamePurchased", Char06InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char07InGamePurchased"))
        {
            Char07InGamePurchased = PlayerPrefs.GetInt("Char07InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char07InGamePurchased", Char07InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char08InGamePurchased"))
        {
            Char08InGamePurchased = PlayerPrefs.GetInt("Char08InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char08InGamePurchased", Char08InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char09InGamePurchased"))
        {
            Char09InGamePurchased = PlayerPrefs.GetInt("Char09InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char09InGamePurchased", Char09InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char10InGamePurchased"))
        {
            Char10InGamePurchased = PlayerPrefs.GetInt("Char10InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char10InGamePurchased", Char10InGamePurchased);
        }
        if (PlayerPrefs.HasKey("Char11InGamePurchased"))
        {
            Char11InGamePurchased = PlayerPrefs.GetInt("Char11InGamePurchased");
        }
        else
        {
            PlayerPrefs.SetInt("Char11InGamePurchased", Char11InGamePurchased);
        }
          
        // PlayerPrefs has no setter for long, so this value is stored as decimal text and parsed
        // back. A stored string that is not a valid long, including an empty one, makes long.Parse
        // throw, and the remaining keys below are then never loaded.
        if(PlayerPrefs.HasKey("LastTimeCrossPromotion"))
        {
            // The value is assigned to the private field LastTimeCrossPromotion directly. The
            // public property that exposes it is named TimeCrossPromotion.
            LastTimeCrossPromotion = long.Parse(PlayerPrefs.GetString("LastTimeCrossPromotion"));
        }
        else
        {
            // String concatenation turns the long into text. For example, 1234567890123 is stored
            // as "1234567890123", and long.Parse on the next load turns it back into the same
            // number.
            PlayerPrefs.SetString("LastTimeCrossPromotion", "" + LastTimeCrossPromotion);
        }

        if (PlayerPrefs.HasKey("LastCheckTimeCrossPromotion"))
        {
            // This one is stored natively as a float, unlike LastTimeCrossPromotion above, which
            // goes through a string.
            LastCheckTimeCrossPromotion = PlayerPrefs.GetFloat("LastCheckTimeCrossPromotion");
        }
        else
        {
            PlayerPrefs.SetFloat("LastCheckTimeCrossPromotion", LastCheckTimeCrossPromotion);
        }

        if(PlayerPrefs.HasKey("Icon00Url"))
        {
            // The three URL and three name fields start as string.Empty. So on a first run these
            // keys are created holding empty strings.
            Icon00Url = PlayerPrefs.GetString("Icon00Url");
        }
        else
        {
            PlayerPrefs.SetString("Icon00Url", Icon00Url);
        }

        if (PlayerPrefs.HasKey("Icon01Url"))
        {
            Icon01Url = PlayerPrefs.GetString("Icon01Url");
        }
        else
        {
            PlayerPrefs.SetString("Icon01Url", Icon01Url);
        }

        if (PlayerPrefs.HasKey("Icon02Url"))
        {
            Icon02Url = PlayerPrefs.GetString("Icon02Url");
        }
        else
        {
            PlayerPrefs.SetString("Icon02Url", Icon02Url);
        }

        if(PlayerPrefs.HasKey("Icon00Name"))
        {
            Icon00Name = PlayerPrefs.GetString("Icon00Name");
        }
        else
        {
            PlayerPrefs.SetString("Icon00Name", Icon00Name);
        }

        if (PlayerPrefs.HasKey("Icon01Name"))
        {
            Icon01Name = PlayerPrefs.GetString("Icon01Name");
        }
        else
        {
            PlayerPrefs.SetString("Icon01Name", Icon01Name);
        }

        if (PlayerPrefs.HasKey("Icon02Name"))
        {
            Icon02Name = PlayerPrefs.GetString("Icon02Name");
        }
        else
        {
            PlayerPrefs.SetString("Icon02Name", Icon02Name);
        }

        if (PlayerPrefs.HasKey("IsRateUsDone"))
        {
            IsRateUsDone = PlayerPrefs.GetInt("IsRateUsDone");
        }
        else
        {
            PlayerPrefs.SetInt("IsRateUsDone", IsRateUsDone);
        }
        
        if (PlayerPrefs.HasKey("IsRateUsCancelled"))
        {
            IsRateUsCancelled = PlayerPrefs.GetInt("IsRateUsCancelled");
        }
        else
        {
            PlayerPrefs.SetInt("IsRateUsCancelled", IsRateUsCancelled);
        }

        if (PlayerPrefs.HasKey("Achievement00"))
        {
            // Achievements are stored as ints but exposed as bools. Any stored value above 0 reads
            // as true. For example, a stored 5 becomes true and is saved back as 1, while 0 or any
            // negative value becomes false.
            Achievement00 = PlayerPrefs.GetInt("Achievement00") > 0;
        }
        else
        {
            // The bool default is turned back into 1 or 0, because PlayerPrefs stores only ints,
            // floats and strings.
            PlayerPrefs.SetInt("Achievement00", Achievement00 ? 1 : 0);
        }

        if (PlayerPrefs.HasKey("Achievement01"))
        {
            Achievement01 = PlayerPrefs.GetInt("Achievement01") > 0;
        }
        else
        {
            PlayerPrefs.SetInt("Achievement01", Achievement01 ? 1 : 0);
        }

        if (PlayerPrefs.HasKey("Achievement02"))
        {
            Achievement02 = PlayerPrefs.GetInt("Achievement02") > 0;
        }
        else
        {
            PlayerPrefs.SetInt("Achievement02", Achievement02 ? 1 : 0);
        }

        if (PlayerPrefs.HasKey("Achievement03"))
        {
            Achievement03 = PlayerPrefs.GetInt("Achievement03") > 0;
        }
        else
        {
            PlayerPrefs.SetInt("Achievement03", Achievement03 ? 1 : 0);
        }

        if (PlayerPrefs.HasKey("Achievement04"))
        {
            Achievement04 = PlayerPrefs.GetInt("Achievement04") > 0;
        }
        else
        {
            PlayerPrefs.SetInt("Achievement04", Achievement04 ? 1 : 0);
        }

        if(PlayerPrefs.HasKey("IsAudioEnabled"))
        {
            // Audio is stored as an int flag whose field default is 1. A fresh install therefore
            // records audio as enabled.
            IsAudioEnabled = PlayerPrefs.GetInt("IsAudioEnabled");
        }
        else
        {
            PlayerPrefs.SetInt("IsAudioEnabled", IsAudioEnabled);
        }
    }

    /// <summary>
    /// Writes every field that LoadData reads, under the same keys, and then flushes to storage.
    /// Fields outside that set, such as CurrentScore or ShowingAd, are not saved. Callers must
    /// invoke this after changing persisted values, or the changes exist only in memory.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("SelectedCharacter", SelectedCharacter);
        PlayerPrefs.SetInt("BestScore", BestScore);
        PlayerPrefs.SetInt("TotalCoins", TotalCurrency);
        PlayerPrefs.SetInt("TotalGems", TotalGems);
        PlayerPrefs.SetInt("IsFirstTimeUserExperience", IsFirstTimeUserExperience);
        PlayerPrefs.SetInt("IsGameInstalled", IsGameInstalled);
        PlayerPrefs.SetInt("FreeGiftIndex", FreeGiftIndex);
        PlayerPrefs.SetString("LastFreeGiftTime", LastFreeGiftTime);
        PlayerPrefs.SetInt("TotalGamesPlayed", TotalGamesPlayed);
        PlayerPrefs.SetInt("GamesPlayedAfterFreeCoins", GamesPlayedAfterFreeCoins);
        PlayerPrefs.SetInt("CanRecieveFreeCoins", CanRecieveFreeCoins);
        PlayerPrefs.SetInt("GamesPlayedAfterVideo", GamesPlayedAfterVideo);
        PlayerPrefs.SetInt("CanSeeNewVideo", CanSeeNewVideo);
        PlayerPrefs.SetInt("AllCharsUnlocked", AllCharsUnlocked);
        PlayerPrefs.SetInt("HaveCharacter00", HaveCharacter00);
        PlayerPrefs.SetInt("HaveCharacter01", HaveCharacter01);
        PlayerPrefs.SetInt("HaveCharacter02", HaveCharacter02);
        PlayerPrefs.SetInt("HaveCharacter03", HaveCharacter03);
        PlayerPrefs.SetInt("HaveCharacter04", HaveCharacter04);
        PlayerPrefs.SetInt("HaveCharacter05", HaveCharacter05);
        PlayerPrefs.SetInt("HaveCharacter06", HaveCharacter06);
        PlayerPrefs.SetInt("HaveCharacter07", HaveCharacter07);
        PlayerPrefs.SetInt("HaveCharacter08", HaveCharacter08);
        PlayerPrefs.SetInt("HaveCharacter09", HaveCharacter09);
        PlayerPrefs.SetInt("HaveCharacter10", HaveCharacter10);
        PlayerPrefs.SetInt("HaveCharacter11", HaveCharacter11);
        PlayerPrefs.SetInt("AreAdsRemoved", AreAdsRemoved);

        PlayerPrefs.SetInt("Char01InGamePurchased", Char01InGamePurchased);
        PlayerPrefs.SetInt("Char02InGamePurchased", Char02InGamePurchased);
        PlayerPrefs.SetInt("Char03InGamePurchased", Char03InGamePurchased);
        PlayerPrefs.SetInt("Char04InGamePurchased", Char04InGamePurchased);
        PlayerPrefs.SetInt("Char05InGamePurchased", Char05InGamePurchased);
        PlayerPrefs.SetInt("Char06InGamePurchased", Char06InGamePurchased);
        PlayerPrefs.SetInt("Char07InGamePurchased", Char07InGamePurchased);
        PlayerPrefs.SetInt("Char08InGamePurchased", Char08InGamePurchased);
        PlayerPrefs.SetInt("Char09InGamePurchased", Char09InGamePurchased);
        PlayerPrefs.SetInt("Char10InGamePurchased", Char10InGamePurchased);
        PlayerPrefs.SetInt("Char11InGamePurchased", Char11InGamePurchased);
        PlayerPrefs.SetInt("IsRateUsDone", IsRateUsDone);
        PlayerPrefs.SetInt("IsRateUsCancelled", IsRateUsCancelled);
        // Each achievement bool is written as 1 or 0, the same encoding that LoadData expects when
        // it checks for a value above 0.
        PlayerPrefs.SetInt("Achievement00", Achievement00 ? 1 : 0);
        PlayerPrefs.SetInt("Achievement01", Achievement01 ? 1 : 0);
        PlayerPrefs.SetInt("Achievement02", Achievement02 ? 1 : 0);
        PlayerPrefs.SetInt("Achievement03", Achievement03 ? 1 : 0);
        PlayerPrefs.SetInt("Achievement04", Achievement04 ? 1 : 0);
        PlayerPrefs.SetInt("IsAudioEnabled", IsAudioEnabled);
        // The long is written again as decimal text, matching the long.Parse in LoadData.
        PlayerPrefs.SetString("LastTimeCrossPromotion", "" + LastTimeCrossPromotion);
        PlayerPrefs.SetFloat("LastCheckTimeCrossPromotion", LastCheckTimeCrossPromotion);
        PlayerPrefs.SetString("Icon00Url", Icon00Url);
        PlayerPrefs.SetString("Icon01Url", Icon01Url);
        PlayerPrefs.SetString("Icon02Url", Icon02Url);
        PlayerPrefs.SetString("Icon00Name", Icon00Name);
        PlayerPrefs.SetString("Icon01Name", Icon01Name);
        PlayerPrefs.SetString("Icon02Name", Icon02Name);
        // Save pushes all the preceding SetX calls to persistent storage, including defaults that
        // LoadData wrote earlier without flushing.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Restores the starting values in PlayerPrefs, flushes them, and then calls LoadData so the
    /// in-memory fields match. The eight cross-promotion keys (the time, the check time, three icon
    /// URLs and three icon names) are not written here, so LoadData reloads their existing stored
    /// values unchanged.
    /// </summary>
    public void ResetData()
    {
        PlayerPrefs.SetInt("SelectedCharacter", 0);
        PlayerPrefs.SetInt("BestScore", 0);
        PlayerPrefs.SetInt("TotalCoins", 0);
        PlayerPrefs.SetInt("TotalGems", 0);
        // These starting values mirror the field initializers. The first-time-user flag becomes 1,
        // HaveCharacter00 becomes 1, IsAudioEnabled becomes 1, and nearly everything else becomes
        // 0.
        PlayerPrefs.SetInt("IsFirstTimeUserExperience", 1);
        PlayerPrefs.SetInt("IsGameInstalled", 0);
        PlayerPrefs.SetInt("FreeGiftIndex", 0);
        // This writes "0000", while the field initializer is "000". After a reset, LoadData
        // therefore reads "0000" into LastFreeGiftTime.
        PlayerPrefs.SetString("LastFreeGiftTime", "0000");
        PlayerPrefs.SetInt("TotalGamesPlayed", 0);
        PlayerPrefs.SetInt("GamesPlayedAfterFreeCoins", 0);
        PlayerPrefs.SetInt("CanRecieveFreeCoins", 0);
        PlayerPrefs.SetInt("GamesPlayedAfterVideo", 0);
        PlayerPrefs.SetInt("CanSeeNewVideo", 0);
        PlayerPrefs.SetInt("AllCharsUnlocked", 0);
        // Character 00 is the only one marked as owned after a reset, matching its field default
        // of 1.
        PlayerPrefs.SetInt("HaveCharacter00", 1);
        PlayerPrefs.SetInt("HaveCharacter01", 0);
        PlayerPrefs.SetInt("HaveCharacter02", 0);
        PlayerPrefs.SetInt("HaveCharacter03", 0);
        PlayerPrefs.SetInt("HaveCharacter04", 0);
        PlayerPrefs.SetInt("HaveCharacter05", 0);
        PlayerPrefs.SetInt("HaveCharacter06", 0);
        PlayerPrefs.SetInt("HaveCharacter07", 0);
        PlayerPrefs.SetInt("HaveCharacter08", 0);
        PlayerPrefs.SetInt("HaveCharacter09", 0);
        PlayerPrefs.SetInt("HaveCharacter10", 0);
        PlayerPrefs.SetInt("HaveCharacter11", 0);
        PlayerPrefs.SetInt("AreAdsRemoved", 0);
        PlayerPrefs.SetInt("Char01InGamePurchased", 0);
        PlayerPrefs.SetInt("Char02InGamePurchased", 0);
        PlayerPrefs.SetInt("Char03InGamePurchased", 0);
        PlayerPrefs.SetInt("Char04InGamePurchased", 0);
        PlayerPrefs.SetInt("Char05InGamePurchased", 0);
        PlayerPrefs.SetInt("Char06InGamePurchased", 0);
        PlayerPrefs.SetInt("Char07InGamePurchased", 0);
        PlayerPrefs.SetInt("Char08InGamePurchased", 0);
        PlayerPrefs.SetInt("Char09InGamePurchased", 0);
        PlayerPrefs.SetInt("Char10InGamePurchased", 0);
        PlayerPrefs.SetInt("Char11InGamePurchased", 0);
        PlayerPrefs.SetInt("IsRateUsDone", 0);
        PlayerPrefs.SetInt("IsRateUsCancelled", 0);
        PlayerPrefs.SetInt("Achievement00", 0);
        PlayerPrefs.SetInt("Achievement01", 0);
        PlayerPrefs.SetInt("Achievement02", 0);
        PlayerPrefs.SetInt("Achievement03", 0);
        PlayerPrefs.SetInt("Achievement04", 0);
        PlayerPrefs.SetInt("IsAudioEnabled", 1);
        // The flush comes before the reload, so the reset values are already on disk when LoadData
        // reads them back.
        PlayerPrefs.Save();
        // Without this reload, the fields would keep their old values, and the next SaveData would
        // write them back over the reset.
        LoadData();
    }

    #endregion

#region Getters and Setters
    /// <summary>
    /// Every property below is a plain get/set over a private field, with no validation. Int flags
    /// accept any value. Only the fields that LoadData and SaveData touch survive a restart.
    /// </summary>
    private string lastFreeGiftTime = "000";
    public string LastFreeGiftTime{ get { return lastFreeGiftTime; }set{ lastFreeGiftTime = value; } }
	
    /// <summary>
    /// The default of 1 applies only when the key is missing. It is written into PlayerPrefs on
    /// first load.
    /// </summary>
    private int isFirstTimeUserExperience = 1;
    public int IsFirstTimeUserExperience { get { return isFirstTimeUserExperience; }set{ isFirstTimeUserExperience = value; } }

    private int isGameInstalled;
    public int IsGameInstalled { get { return isGameInstalled; }set{ isGameInstalled = value; } }

    private int bestScore;
    public int BestScore { get { return bestScore; }set{ bestScore = value; } }
    
    /// <summary>
    /// LastScore, CurrentScore and LastGameCurrency are never saved or loaded. They start at 0 each
    /// time the process starts, and ResetData does not touch them.
    /// </summary>
    private int lastScore;
    public int LastScore { get { return lastScore; }set{ lastScore = value; } }
    
    private int currentScore;
    public int CurrentScore { get { return currentScore; }set{ currentScore = value; } }
    
    private int totalCurrency;
    public int TotalCurrency { get { return totalCurrency; }set{ totalCurrency = value; } }
    
    private int lastGameCurrency;
    public int LastGameCurrency { get { return lastGameCurrency; }set{ lastGameCurrency = value; } }
    
    private int totalGemCurrency;
    /// <summary>
    /// The property is named TotalGems, but its backing field is totalGemCurrency, and it is stored
    /// under the key "TotalGems".
    /// </summary>
    public int TotalGems { get { return totalGemCurrency; }set{ totalGemCurrency = value; } }
    
    private int freeGiftIndex;
    public int FreeGiftIndex { get { return freeGiftIndex; }set{ freeGiftIndex = value; } }
    
    private int totalGamesPlayed;
    public int TotalGamesPlayed { get { return totalGamesPlayed; }set{ totalGamesPlayed = value; } }
    
    private int gamesPlayedAfterFreeCoins;
    public int GamesPlayedAfterFreeCoins { get { return gamesPlayedAfterFreeCoins; }set{ gamesPlayedAfterFreeCoins = value; } }
    
    private int canRecieveFreeCoins;
    public int CanRecieveFreeCoins { get { return canRecieveFreeCoins; }set{ canRecieveFreeCoins = value; } }
    
    private int gamesPlayedAfterVideo;
    public int GamesPlayedAfterVideo { get { return gamesPlayedAfterVideo; }set{ gamesPlayedAfterVideo = value; } }
    
    private int canSeeNewVideo;
    public int CanSeeNewVideo { get { return canSeeNewVideo; }set{ canSeeNewVideo = value; } }
    
    /// <summary>
    /// The session game count is not persisted. It starts at 0 with each new instance, unlike
    /// TotalGamesPlayed, which is stored.
    /// </summary>
    private int gamesPlayedSession;
    public int GamesPlayedSession { get { return gamesPlayedSession; }set{ gamesPlayedSession = value; } }

    private int allCharsUnlocked;
    public int AllCharsUnlocked { get { return allCharsUnlocked; }set{ allCharsUnlocked = value; } }

    /// <summary>
    /// This is the only HaveCharacter field with a non-zero initializer, so character 00 counts as
    /// owned before any save data exists.
    /// </summary>
    private int haveCharacter00 = 1;
    public int HaveCharacter00 { get { return haveCharacter00; }set{ haveCharacter00 = value; } }

    private int haveCharacter01;
    public int HaveCharacter01 { get { return haveCharacter01; }set{ haveCharacter01 = value; } }

    private int haveCharacter02;
    public int HaveCharacter02 { get { return haveCharacter02; }set{ haveCharacter02 = value; } }

    private int haveCharacter03;
    public int HaveCharacter03 { get { return haveCharacter03; }set{ haveCharacter03 = value; } }

    private int haveCharacter04;
    public int HaveCharacter04 { get { return haveCharacter04; }set{ haveCharacter04 = value; } }

    private int haveCharacter05;
    public int HaveCharacter05 { get { return haveCharacter05; }set{ haveCharacter05 = value; } }

    private int haveCharacter06;
    public int HaveCharacter06 { get { return haveCharacter06; }set{ haveCharacter06 = value; } }

    private int haveCharacter07;
    public int HaveCharacter07 { get { return haveCharacter07; }set{ haveCharacter07 = value; } }

    private int haveCharacter08;
    public int HaveCharacter08 { get { return haveCharacter08; }set{ haveCharacter08 = value; } }

    private int haveCharacter09;
    public int HaveCharacter09 { get { return haveCharacter09; }set{ haveCharacter09 = value; } }

    private int haveCharacter10;
    public int HaveCharacter10 { get { return haveCharacter10; }set{ haveCharacter10 = value; } }

    private int haveCharacter11;
    public int HaveCharacter11 { get { return haveCharacter11; }set { haveCharacter11 = value; } }

    private int areAdsRemoved;
    public int AreAdsRemoved { get { return areAdsRemoved; }set{ areAdsRemoved = value; } }

    /// <summary>
    /// IsBannerLoaded is an in-memory flag only. It is not part of LoadData, SaveData or ResetData.
    /// </summary>
    private int isBannerLoaded;
    public int IsBannerLoaded { get { return isBannerLoaded; }set{ isBannerLoaded = value; } }

    private int char01InGamePurchased;
    public int Char01InGamePurchased { get { return char01InGamePurchased; } set { char01InGamePurchased = value; } }

    private int char02InGamePurchased;
    public int Char02InGamePurchased { get { return char02InGamePurchased; } set { char02InGamePurchased = value; } }

    private int char03InGamePurchased;
    public int Char03InGamePurchased { get { return char03InGamePurchased; } set { char03InGamePurchased = value; } }

    private int char04InGamePurchased;
    public int Char04InGamePurchased { get { return char04InGamePurchased; } set { char04InGamePurchased = value; } }

    private int char05InGamePurchased;
    public int Char05InGamePurchased { get { return char05InGamePurchased; } set { char05InGamePurchased = value; } }

    private int char06InGamePurchased;
    public int Char06InGamePurchased { get { return char06InGamePurchased; } set { char06InGamePurchased = value; } }

    private int char07InGamePurchased;
    public int Char07InGamePurchased { get { return char07InGamePurchased; } set { char07InGamePurchased = value; } }

    private int char08InGamePurchased;
    public int Char08InGamePurchased { get { return char08InGamePurchased; } set { char08InGamePurchased = value; } }

    private int char09InGamePurchased;
    public int Char09InGamePurchased { get { return char09InGamePurchased; } set { char09InGamePurchased = value; } }

    private int char10InGamePurchased;
    public int Char10InGamePurchased { get { return char10InGamePurchased; } set { char10InGamePurchased = value; } }

    private int char11InGamePurchased;
    public int Char11InGamePurchased { get { return char11InGamePurchased; } set { char11InGamePurchased = value; } }

    private int isRateUsDone;
    public int IsRateUsDone { get { return isRateUsDone; }set{ isRateUsDone = value; } }

    private int isRateUsCancelled;
    public int IsRateUsCancelled { get { return isRateUsCancelled; }set{ isRateUsCancelled = value; } }

    /// <summary>
    /// The raw int is kept only inside this class. The property maps it to a bool: any value above
    /// 0 reads as true, and a set stores exactly 1 or 0.
    /// </summary>
    private int achievement00;
    public bool Achievement00 { get { return achievement00 > 0; }set{ achievement00 = value ? 1 : 0; } }

    private int achievement01;
    public bool Achievement01 { get { return achievement01 > 0; } set { achievement01 = value ? 1 : 0; } }

    private int achievement02;
    public bool Achievement02 { get { return achievement02 > 0; } set { achievement02 = value ? 1 : 0; } }

    private int achievement03;
    public bool Achievement03 { get { return achievement03 > 0; } set { achievement03 = value ? 1 : 0; } }

    private int achievement04;
    public bool Achievement04 { get { return achievement04 > 0; } set { achievement04 = value ? 1 : 0; } }

    /// <summary>
    /// SelectedCharacter is persisted under "SelectedCharacter". FocusedCharacter below is
    /// memory-only, so it returns to 0 on each start.
    /// </summary>
    private int selectedCharacter = 0;
    public int SelectedCharacter { get {return selectedCharacter;} set{selectedCharacter = value;} }
    
    private int focusedCharacter = 0;
    public int FocusedCharacter { get {return focusedCharacter;} set{focusedCharacter = value;} }

    /// <summary>
    /// A scene Transform reference held only in memory. It is not saved, and it starts as null.
    /// </summary>
    private Transform character;
    public Transform Character { get {return character;} set{character = value;} }

    /// <summary>
    /// Public object references with no property wrapper and no persistence. They stay null until
    /// other code assigns them.
    /// </summary>
    public AudioManager audioManager;
    
    public ShopView shopView;
    
    public FreeGiftManager freeGiftManager;
    
    /// <summary>
    /// The flags from here through PlayerBuying describe runtime state only. None of them is saved
    /// or loaded, and all start as false or 0.
    /// </summary>
    private bool gameCenterAuth;
    public bool GameCenterAuth { get {return gameCenterAuth;} set{gameCenterAuth = value;} }
    
    private int playerConnectionAttemps;
    public int PlayerConnectionAttemps { get {return playerConnectionAttemps;} set{playerConnectionAttemps = value;} }
    
    private bool shouldShowLeaderboard;
    public bool ShouldShowLeaderboard { get {return shouldShowLeaderboard;} set{shouldShowLeaderboard = value;} }
    
    private bool showingAd;
    public bool ShowingAd { get {return showingAd;} set{showingAd = value;} }
    
    private bool playerBuying;
    public bool PlayerBuying { get {return playerBuying;} set{playerBuying = value;} }

    /// <summary>
    /// Persisted under "IsAudioEnabled". Both the default and the ResetData value are 1.
    /// </summary>
    private int isAudioEnabled = 1;
    public int IsAudioEnabled { get {return isAudioEnabled;} set{isAudioEnabled = value;} }

    /// <summary>
    /// The private field carries the PlayerPrefs key's name, while the public property is
    /// TimeCrossPromotion. LoadData and SaveData use the field directly, so either name may appear
    /// in a search.
    /// </summary>
    private long LastTimeCrossPromotion;
    public long TimeCrossPromotion { get {return LastTimeCrossPromotion;} set{LastTimeCrossPromotion = value;} }

    /// <summary>
    /// Stored with SetFloat under the field's own name, "LastCheckTimeCrossPromotion". It is
    /// exposed through the property CheckTimeCrossPromotion.
    /// </summary>
    private float LastCheckTimeCrossPromotion;
    public float CheckTimeCrossPromotion { get {return LastCheckTimeCrossPromotion;} set{LastCheckTimeCrossPromotion = value;} }

    /// <summary>
    /// The six icon fields start as string.Empty. Each is saved under a key equal to its field
    /// name, and exposed through a property with a different name.
    /// </summary>
    private string Icon00Url = string.Empty;
    public string UrlIcon00CrossPromotion { get {return Icon00Url;} set{Icon00Url = value;} }

    private string Icon01Url = string.Empty;
    public string UrlIcon01CrossPromotion { get {return Icon01Url;} set{Icon01Url = value;} }

    private string Icon02Url = string.Empty;
    public string UrlIcon02CrossPromotion { get {return Icon02Url;} set{Icon02Url = value;} }


    private string Icon00Name = string.Empty;
    public string NameIcon00CrossPromotion { get {return Icon00Name;} set{Icon00Name = value;} }

    private string Icon01Name = string.Empty;
    public string NameIcon01CrossPromotion { get {return Icon01Name;} set{Icon01Name = value;} }

    private string Icon02Name = string.Empty;
    public string NameIcon02CrossPromotion { get {return Icon02Name;} set{Icon02Name = value;} }
#endregion
}
