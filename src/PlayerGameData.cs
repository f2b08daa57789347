/*
 * Gathers the player's progress from PlayerPrefs into one serializable snapshot, stores it as JSON
 * through Prime31.P31Prefs, and writes a snapshot back into PlayerPrefs when it is taken as the
 * newer copy. The parameterless constructor reads every value, and SaveData serializes the result.
 * LoadSave reads the JSON into AdsController.cloud_playerGameData and, through CompareProgress,
 * calls the parameterless SetGameData when that copy has more completed levels than the device.
 * That overload either applies the copy with SetGameData(PlayerGameData) and pushes it with
 * UpDataToCloudForce, or hands it to APIServerHandler. PlayerPrefsX adds default-aware reads over
 * PlayerPrefs.
 */
using System;
using UnityEngine;

/// <summary>
/// JsonUtility writes public fields under their names, so renaming a field stops it being read from
/// JSON saved under the old name.
/// </summary>
[Serializable]
public class PlayerGameData
{

    /// <summary>
    /// Holds the LastSavedDate pref, or the text NO_SAVE when that key was never written;
    /// SetGameData does not write it back.
    /// </summary>
    public string savedDate = string.Empty;

   
	public int 	totalPlayerCoins;

	public int 	totalPlayerGems;

	public int  numberLive;

	public int  numberStar;

	public int  completedLevels;
    
    public int levelUnlock;

	/// <summary>
	/// Index i holds the stars stored under key LevelUp(i+1), so LevelUp1 is index 0; the
	/// constructor sizes it to 250 entries.
	/// </summary>
	public int[] completeStarLevels;

	public int	numberBoostPan;
	public int	numberBoostOrganic;
	public int  numberBoostTefon;
	public int  numberBoostHappyHour;
	public int  numberLolliPop;
	public int	numberBoostGroceries;
    public int rewardChangeRestaurant;

    /// <summary>
    /// These six arrays line up by index with the matching key lists in KeyUpgrade. SetGameData
    /// writes entry i under key i, so a list that changes order or length shifts values onto other
    /// keys.
    /// </summary>
    public int[] UpgradeLevelItem;
	public int[] TimeClock;
    public int[] ahievementLevel;
	public int[] ahievementScore;
	public int[] decorate;
	public int[] endless;

	/// <summary>
	/// Strings from the DayBuyVip1 to DayBuyVip3 prefs, left empty when the key is absent.
	/// </summary>
	public string iapVip1;
	public string iapVip2;
	public string iapVip3;

	/// <summary>
	/// Each is -1 when its pref was never set.
	/// </summary>
	public int numberRewardipaVip1;
	public int numberRewardipaVip2;
	public int numberRewardipaVip3;
	/// <summary>
	/// Flags where 1 means set. SetGameData only ever copies a 1 across, so a flag already at 1 on
	/// the device is never cleared by older data.
	/// </summary>
	public int starterPack;
	public int rating;
	public int loginFB;
	public int liKeFb;
	public int followPinter;
	public int followIntar;
    /// <summary>
    /// A value of 1 marks this snapshot as already merged, and the parameterless SetGameData then
    /// skips it.
    /// </summary>
    public int isMergedDataCloud;

    public int LevelUpCupcake;

    public string fileName = "Cookit_Data";

    public PlayerGameData(bool getLocalData = false)
    {
    }

    /// <summary>
    /// Each value is read with a default for a missing key: upgrade levels 1, cook times 7,
    /// achievement, decoration and endless entries 0, VIP reward counts -1 and LevelCupcake 1. The
    /// LevelUp keys use PlayerPrefs.GetInt without a default, which returns 0 when the key is
    /// absent.
    /// </summary>
    public PlayerGameData()
    {
        savedDate = UnityEngine.PlayerPrefs.GetString("LastSavedDate", "NO_SAVE");

        totalPlayerCoins = GameConstan.GetCoin();
        totalPlayerGems = GameConstan.GetGem();
        numberLive = GameConstan.GetHeart();
        numberStar = GameConstan.GetStar();

        completedLevels = PlayerPrefsX.GetInt("Levels", 0);
        levelUnlock = GameConstan.GetLevelUnlock();
        completeStarLevels = new int[250];

        // The loop runs i from 1 to 250 because the keys are numbered from 1; writing to index i-1
        // keeps the array zero-based.
        for (int i = 1; i < 251; i++)
        {
            completeStarLevels[i - 1] = UnityEngine.PlayerPrefs.GetInt("LevelUp" + i);
        }

        numberBoostPan = GameConstan.GetNumberNotFire();
        numberBoostOrganic = GameConstan.GetNumberDoubleCoin();
        numberBoostTefon = GameConstan.GetNumberFastCook();
        numberBoostHappyHour = GameConstan.GetNumberBoostStopTime();
        numberLolliPop = GameConstan.GetNumberCupcake();
        numberBoostGroceries = GameConstan.GetNumberBoostServeFast();
        rewardChangeRestaurant = PlayerPrefsX.GetInt("rewardChangeRestaurant", 1);
        // Arrays are sized from the key lists at read time, so the JSON carries as many entries as
        // those lists have at that moment.
        UpgradeLevelItem = new int[KeyUpgrade.ListAllKeyUprade.Length];
        for (int i = 0; i < KeyUpgrade.ListAllKeyUprade.Length; i++)
        {
            UpgradeLevelItem[i] = PlayerPrefsX.GetInt(KeyUpgrade.ListAllKeyUprade[i], 1);
        }

        TimeClock = new int[KeyUpgrade.ListKeyTime.Length];
        for (int i = 0; i < KeyUpgrade.ListKeyTime.Length; i++)
        {
            TimeClock[i] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyTime[i], 7);
        }

        ahievementLevel = new int[KeyUpgrade.ListKeyAchievement.Length];
        for (int i = 0; i < KeyUpgrade.ListKeyAchievement.Length; i++)
        {
            ahievementLevel[i] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyAchievement[i], 0);
        }

        ahievementScore = new int[KeyUpgrade.ListKeyAchievementScore.Length];
        for (int i = 0; i < KeyUpgrade.ListKeyAchievementScore.Length; i++)
        {
            ahievementScore[i] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyAchievementScore[i], 0);
        }

        decorate = new int[KeyUpgrade.ListKeyDecorate.Length];
        for (int i = 0; i < KeyUpgrade.ListKeyDecorate.Length; i++)
        {
            decorate[i] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyDecorate[i], 0);
        }

        endless = new int[KeyUpgrade.ListKeyEndless.Length];
        for (int i = 0; i < KeyUpgrade.ListKeyEndless.Length; i++)
        {
            endless[i] = PlayerPrefsX.GetInt(KeyUpgrade.ListKeyEndless[i], 0);
        }

        starterPack = PlayerPrefsX.GetInt("is_buy_starter_pack", 0);
        rating = PlayerPrefsX.GetInt("isAlreadyRateGame", 0);
        loginFB = PlayerPrefsX.GetInt("isReward5GemFB", 0);
        liKeFb = PlayerPrefsX.GetInt("LikeFB", 0);
        followPinter = PlayerPrefsX.GetInt("Pinterest", 0);
        followIntar = PlayerPrefsX.GetInt("Twitter", 0);
        iapVip1 = string.Empty;

        if (PlayerPrefs.HasKey("DayBuyVip1"))
        {
            iapVip1 = PlayerPrefs.GetString("DayBuyVip1");
        }

        iapVip2 = string.Empty;

        if (PlayerPrefs.HasKey("DayBuyVip2"))
        {
            iapVip2 = PlayerPrefs.GetString("DayBuyVip2");
        }

        iapVip3 = string.Empty;

        if (PlayerPrefs.HasKey("DayBuyVip3"))
        {
            iapVip3 = PlayerPrefs.GetString("DayBuyVip3");
        }

        numberRewardipaVip1 = PlayerPrefsX.GetInt("com.fenroza.cookit.vip1new", -1);
        numberRewardipaVip2= PlayerPrefsX.GetInt("com.fenroza.cookit.vip2", -1);
        numberRewardipaVip3 = PlayerPrefsX.GetInt("com.fenroza.cookit.vip3new", -1);
        isMergedDataCloud = PlayerPrefs.GetInt("is_merged_cloud_data", 0);

        LevelUpCupcake = PlayerPrefs.GetInt("LevelCupcake",1);
    }

    public static void UpDataToCloud()
    {
    }

    /// <summary>
    /// Acts only with internet. When already authenticated it saves directly; otherwise it asks
    /// Social.localUser to sign in and saves in the callback only on success. A failed sign-in or a
    /// missing connection leaves nothing saved and reports nothing back.
    /// </summary>
    public static void UpDataToCloudForce()
    {
        Debug.LogError("Start UpDataToCloud");
        if (SkeletonIRVExample.HasInternet())
        {
            if (GPGS_CloudSave.Instance.Authenticated)
            {

                GPGS_CloudSave.Instance.SaveToCloud();
            }
            else
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        GPGS_CloudSave.Instance.SaveToCloud();
                    }
                });
            }
        }
    }



    /// <summary>
    /// Overwrites the single PlayerGameData entry with the full JSON; nothing is merged with what
    /// was stored there before.
    /// </summary>
    public static void SaveData(PlayerGameData _playerData)
    {
      
        string newPlayerGameData = JsonUtility.ToJson(_playerData);
        Prime31.P31Prefs.setString("PlayerGameData", newPlayerGameData);
    }


    /// <summary>
    /// A missing or empty entry gives a snapshot built with the bool constructor, so its fields
    /// stay at their defaults and completedLevels is 0; the later guards stop there. Otherwise
    /// isDataOnCloud is set to 1 and the JSON fills AdsController.cloud_playerGameData.
    /// </summary>
    public static void LoadSave()
    {

        string newPlayerGameData = Prime31.P31Prefs.getString("PlayerGameData");
        if(string.IsNullOrEmpty(newPlayerGameData))
        {
            AdsController.cloud_playerGameData = new PlayerGameData(false);
        }
        else
        {
            AdsController.isDataOnCloud = 1;
            AdsController.cloud_playerGameData = JsonUtility.FromJson<PlayerGameData>(newPlayerGameData);
        }
        CompareProgress(AdsController.cloud_playerGameData);
    }

    /// <summary>
    /// Copies a snapshot into PlayerPrefs key by key. Each array block sits in its own try, so a
    /// null or short array stops only that block and keeps the keys written before the fault. For
    /// example, a TimeClock of 3 entries against 5 time keys writes the first 3 and leaves the last
    /// 2 as they were.
    /// </summary>
    public static void SetGameData(PlayerGameData playerGameData)
    {
        Debug.LogError("SetGameData playerGameData");

        PlayerPrefs.SetInt("PlayerCoins", playerGameData.totalPlayerCoins);
        PlayerPrefs.SetInt("PlayerGems1", playerGameData.totalPlayerGems);
        PlayerPrefs.SetInt("PlayerHeart", playerGameData.numberLive);

        PlayerPrefs.SetInt("PlayerStar", playerGameData.numberStar);

        PlayerPrefs.SetInt("Levels", playerGameData.completedLevels);
        PlayerPrefs.SetInt("LevelUnlock", playerGameData.levelUnlock);
        PlayerPrefs.SetInt("rewardChangeRestaurant", playerGameData.rewardChangeRestaurant);
        try
        {
            for (int i = 1; i < 251; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + i, playerGameData.completeStarLevels[i - 1]);
            }
        }
        catch (Exception)
        {
        }

        PlayerPrefs.SetInt("numberNotFire", playerGameData.numberBoostPan);
        PlayerPrefs.SetInt("numberDoubleCoin", playerGameData.numberBoostOrganic);
        PlayerPrefs.SetInt("numberFastCook", playerGameData.numberBoostTefon);
        PlayerPrefs.SetInt("BoostTimeCharacter", playerGameData.numberBoostHappyHour);
        PlayerPrefs.SetInt("NumberCupcake", playerGameData.numberLolliPop);
        PlayerPrefs.SetInt("BoostFastFood", playerGameData.numberBoostGroceries);

        // Each purchase and social flag is only ever raised to 1 and never lowered, so an older
        // snapshot cannot undo it.
        if (playerGameData.starterPack == 1)
        {
            PlayerPrefs.SetInt("is_buy_starter_pack", 1);
        }

        if (playerGameData.rating == 1)
        {
            PlayerPrefs.SetInt("isAlreadyRateGame", 1);
        }

        if (playerGameData.loginFB == 1)
        {
            PlayerPrefs.SetInt("isReward5GemFB", 1);
        }

        if (playerGameData.liKeFb == 1)
        {
            PlayerPrefs.SetInt("LikeFB", 1);
        }

        if (playerGameData.followPinter == 1)
        {
            PlayerPrefs.SetInt("Pinterest", 1);
        }

        if (playerGameData.followIntar == 1)
        {
            PlayerPrefs.SetInt("Twitter", 1);
        }

        try
        {

            for (int i = 0; i < KeyUpgrade.ListAllKeyUprade.Length; i++)
            {
                PlayerPrefs.SetInt(KeyUpgrade.ListAllKeyUprade[i], playerGameData.UpgradeLevelItem[i]);
            }

            // After the upgrade levels are copied, Pan1, Disk1 and DonutDishDonut are raised to 2
            // when they are stored as 1 or missing; a stored 3 stays 3. These checks sit in the
            // same try as the loop, so an exception in the loop skips them.
            if (PlayerPrefsX.GetInt("Pan1", 1) == 1)
            {
                PlayerPrefs.SetInt("Pan1", 2);
            }
            if (PlayerPrefsX.GetInt("Disk1", 1) == 1)
            {
                PlayerPrefs.SetInt("Disk1", 2);
            }
            if (PlayerPrefsX.GetInt("DonutDishDonut", 1) == 1)
            {
                PlayerPrefs.SetInt("DonutDishDonut", 2);
            }
        }
        catch (Exception)
        {
        }

        try
        {

            for (int i = 0; i < KeyUpgrade.ListKeyTime.Length; i++)
            {
                PlayerPrefs.SetInt(KeyUpgrade.ListKeyTime[i], playerGameData.TimeClock[i]);
            }
        }
        catch (Exception)
        {
        }

        try
        {

            for (int i = 0; i < KeyUpgrade.ListKeyAchievement.Length; i++)
            {
                // The Length check runs inside the loop, so an empty array writes nothing. A null
                // array throws on Length, and the catch ends the block.
                if (playerGameData.ahievementLevel.Length > 0)
                {
                    PlayerPrefs.SetInt(KeyUpgrade.ListKeyAchievement[i], playerGameData.ahievementLevel[i]);
                }
            }
        }
        catch (Exception)
        {
        }

        try
        {

            for (int i = 0; i < KeyUpgrade.ListKeyAchievementScore.Length; i++)
            {
                if (playerGameData.ahievementScore.Length > 0)
                {
                    PlayerPrefs.SetInt(KeyUpgrade.ListKeyAchievementScore[i], playerGameData.ahievementScore[i]);
                }
            }
        }
        catch (Exception)
        {
        }

        try
        {

            for (int i = 0; i < KeyUpgrade.ListKeyDecorate.Length; i++)
            {
                if (playerGameData.decorate.Length > 0)
                {
                    PlayerPrefs.SetInt(KeyUpgrade.ListKeyDecorate[i], playerGameData.decorate[i]);
                }
            }
        }
        catch (Exception)
        {
        }

        try
        {

            for (int i = 0; i < KeyUpgrade.ListKeyEndless.Length; i++)
            {
                if (playerGameData.endless.Length > 0)
                {
                    PlayerPrefs.SetInt(KeyUpgrade.ListKeyEndless[i], playerGameData.endless[i]);
                }
            }
        }
        catch (Exception)
        {
        }

        Debug.Log("run in here");
        // The VIP strings are written even when empty, so an empty value in the snapshot replaces
        // a purchase date already on the device.
        try
        {
            //vip1
            PlayerPrefs.SetString("DayBuyVip1", playerGameData.iapVip1);
            PlayerPrefs.SetString("DayBuyVip2", playerGameData.iapVip2);

            PlayerPrefs.SetInt("com.fenroza.cookit.vip1new", playerGameData.numberRewardipaVip1);
            PlayerPrefs.SetInt("com.fenroza.cookit.vip2", playerGameData.numberRewardipaVip2);

            //vip3

            PlayerPrefs.SetString("DayBuyVip3", playerGameData.iapVip3);
            PlayerPrefs.SetInt("com.fenroza.cookit.vip3new", playerGameData.numberRewardipaVip3);

            Debug.LogError("save cloudsyn vip cucess");

        }
        catch (Exception)
        {
            Debug.LogError("save cloudsyn vip not cucess");
        }



        // Reads back the Levels value written above, so the tutorial state follows the applied
        // snapshot.
        int levelComplete = PlayerPrefsX.GetInt("Levels", 1);
        Debug.LogError("levelComplete="+ levelComplete);
        GameUtils.SetTutorialByLevel(levelComplete);

        Debug.LogError("tutorial upgrade=" + PlayerPrefs.HasKey("TutorialUpgrade"));
        try
        {
            // The cupcake level comes from AdsController.cloud_playerGameData, not from the
            // parameter. A 0 becomes 1, and if that access throws, 1 is stored instead.
            if (AdsController.cloud_playerGameData.LevelUpCupcake == 0)
                AdsController.cloud_playerGameData.LevelUpCupcake = 1;
            PlayerPrefs.SetInt("LevelCupcake", AdsController.cloud_playerGameData.LevelUpCupcake);
        }
        catch (Exception)
        {
            PlayerPrefs.SetInt("LevelCupcake", 1);

        }
        // The upgrade levels and cook times that SetData copied at launch are loaded again.
        SetData.InitValue();
    }

    /// <summary>
    /// Applies the shared cloud snapshot at most once. It returns when there is no snapshot, when
    /// it is marked merged, or when it has no completed levels. With SyncUserId 0 it writes the
    /// snapshot locally, marks it merged through DataSyncUtils and forces a cloud save; otherwise
    /// the choice is passed to APIServerHandler.
    /// </summary>
    public static void SetGameData()
    {
        Debug.LogError("SetGameData");
        if (AdsController.cloud_playerGameData == null)
            return;

        Debug.LogError("SetGameData isMergedDataCloud : "  + AdsController.cloud_playerGameData.isMergedDataCloud);
        Debug.LogError("SetGameData completedLevels : " + AdsController.cloud_playerGameData.completedLevels);
        if (AdsController.cloud_playerGameData.isMergedDataCloud == 1 || AdsController.cloud_playerGameData.completedLevels == 0)
            return;

        Debug.LogError("SetGameDataLevel  : " + AdsController.cloud_playerGameData.completedLevels);
        if (DataLoginUtils.SyncUserId == 0)
        {
            Debug.LogError("Set CloudSync Data");
            SetGameData(AdsController.cloud_playerGameData);
            DataSyncUtils.SetInt("is_merged_cloud_data", 1);
            UpDataToCloudForce();
        }
        else
        {
            SingletonPersistent<APIServerHandler>.Instance.DoChooseCloudSyncDataAction(AdsController.cloud_playerGameData);
        }
    }

    /// <summary>
    /// Only a strictly higher completedLevels than the device's Levels triggers a merge, and equal
    /// counts keep the local data. For example, cloud 12 against local 10 calls SetGameData, while
    /// 10 against 10 does nothing.
    /// </summary>
    private static void CompareProgress(PlayerGameData playerGameDataFromCloud)
    {
        if (playerGameDataFromCloud.completedLevels > PlayerPrefs.GetInt("Levels"))
        {
            SetGameData();
        }
    }

    /// <summary>
    /// Returns at once unless the session is already authenticated, so it saves only for a
    /// signed-in session that also has internet.
    /// </summary>
    public static void UpDataToCloudReset()
    {
        if (!GPGS_CloudSave.Instance.Authenticated)
            return;

        if (SkeletonIRVExample.HasInternet())
        {
            if (GPGS_CloudSave.Instance.Authenticated)
            {
                GPGS_CloudSave.Instance.SaveToCloud();
            }
            else
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        GPGS_CloudSave.Instance.SaveToCloud();
                    }
                });
            }
        }
    }
}

/// <summary>
/// Helpers over PlayerPrefs that store bools as 0/1 ints and longs as strings, and that return the
/// caller's default when a key is absent.
/// </summary>
public class PlayerPrefsX
{

    public static void SetBool(string name, bool booleanValue)
    {
        UnityEngine.PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }


    /// <summary>
    /// Only a stored 1 is true; a stored 2 or a missing key gives false.
    /// </summary>
    public static bool GetBool(string name)
    {
        return UnityEngine.PlayerPrefs.GetInt(name) == 1 ? true : false;
    }


    public static bool GetBool(string name, bool defaultValue)
    {
        if (UnityEngine.PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }
        return defaultValue;
    }

    public static void SetInt64(string name, long longValue)
    {
        UnityEngine.PlayerPrefs.SetString(name, longValue.ToString());
    }


    /// <summary>
    /// Longs are kept as decimal strings because PlayerPrefs has no 64-bit int. A stored string
    /// that is not a number makes Convert.ToInt64 throw.
    /// </summary>
    public static long GetInt64(string name, long defaultValue)
    {
        return Convert.ToInt64(UnityEngine.PlayerPrefs.GetString(name, defaultValue.ToString()));
    }

    /// <summary>
    /// HasKey decides the result, so a stored 0 returns 0 rather than the default; callers get
    /// values such as 1 or 7 only for keys that were never written.
    /// </summary>
    public static int GetInt(string name, int defaultValue)
    {
        if (UnityEngine.PlayerPrefs.HasKey(name))
        {
            return UnityEngine.PlayerPrefs.GetInt(name);
        }
        return defaultValue;
    }

    public static float GetFloat(string name, float defaultValue)
    {
        if (UnityEngine.PlayerPrefs.HasKey(name))
        {
            return UnityEngine.PlayerPrefs.GetFloat(name);
        }
        return defaultValue;
    }

}
