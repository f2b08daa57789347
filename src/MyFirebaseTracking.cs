/*
 * Builds and sends gameplay analytics events. Most public methods follow the same path: read the
 * level, tier and restaurant from GameSetting, saved PlayerPrefs values and the counters in
 * SupportTracking; put them in a string-keyed dictionary; then pass it under an event name to
 * MyFirebase.getInstance().TrackEvent and, in most cases, to FB.LogAppEvent with a value of 1.
 * LevelComplete also sends OneSignal tags and Firebase user properties, and it triggers the
 * BoostEarn, BoostSpent, BoostPurchase and LevelEndCombo reports. The shared state written here is
 * SupportTracking.levelPlayer (by LevelStart) and SupportTracking.LevelPlaySession (by
 * LevelComplete), and BoostSpent calls SupportTracking.BoostChange before it reads the spent
 * counts. Long per-dish rankings are split across B and C events by position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has no fields of its own. Reports are built from static members of GameSetting, GameConstan,
/// SupportTracking and SupportEndless, from saved PlayerPrefs values and from method arguments.
/// </summary>
public static class MyFirebaseTracking
{
    public static void FirstInteraction()
    {
    }
    //SCREEN-------------------------
    private static string SceneNameFromIndex(int BuildIndex)
    {
        // Strips the folder and the extension from the scene path of a build index. For example,
        // "Assets/Scenes/Menu.unity" finds the last '/', keeps "Menu.unity", then keeps the text
        // before the last '.', giving "Menu". The name part must contain a '.', because when dot
        // is -1, Substring(0, -1) throws ArgumentOutOfRangeException.
        string path = UnityEngine.SceneManagement.SceneUtility.GetScenePathByBuildIndex(BuildIndex);
        // When the path has no '/', slash is -1, so slash + 1 is 0 and the whole path is kept as
        // the name.
        int slash = path.LastIndexOf('/');
        string name = path.Substring(slash + 1);
        int dot = name.LastIndexOf('.');
        return name.Substring(0, dot);
    }
    /// <summary>
    /// Reports the screen to Firebase under the scene's file name rather than its build index. No
    /// Facebook event is sent for screens.
    /// </summary>
    public static void ScreenVisit(int SceneIndex)
    {
        string name = SceneNameFromIndex(SceneIndex);
        MyFirebase.getInstance().TrackScreen(name);
    }

    /////////////////////////////////Level ///////////////////////////////
    public static void LevelComplete()
    {
        var param = new Dictionary<string, object>();
        int dataLevel = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        // This one formatted level string is used for the LevelWin event, the OneSignal LEVEL tag
        // and the LEVEL user property, so all three match.
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        // Food coin is what remains after the separately tracked decoration, combo and tip coins
        // are subtracted from the level's coin total. For example, 500 coins with 40 from
        // decoration, 60 from combos and 30 from tips gives coin_by_food 370. Nothing clamps the
        // result, so it goes negative if those three parts add up to more than Current_Coins.
        int CalCoin = (GameSetting.Current_Coins - SupportTracking.coin_by_decorate - GameSetting.numCombo - GameSetting.numTip);
        // point is the coin total when LevelCoin() is true, and Current_Cus otherwise. This lets
        // one parameter carry whichever goal the level uses.
        int goldormeal = GameSetting.LevelCoin() ? GameSetting.Current_Coins : GameSetting.Current_Cus;
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        param["target_type"] = GameSetting.isFinish;
        param["point"] = goldormeal;
        param["target_value"] = GameSetting.STAR1;
        param["cus_out_hungry"] = SupportTracking.cus_out_hungry;
        param["item_fire"] = SupportTracking.item_fire;
        param["item_trash"] = SupportTracking.item_trash;
        param["needmoretime_count"] = SupportTracking.need_more_time_count;
        param["needmorecus_count"] = SupportTracking.need_more_cus_count;
        param["coin_by_food"] = CalCoin;
        param["coin_by_combo"] = GameSetting.numCombo;
        param["coin_by_tip"] = GameSetting.numTip;
        param["coin_by_decorate"] = SupportTracking.coin_by_decorate;
        param["whisk_decorate"] = GameSetting.WiskEarnDecorate;
        param["whisk_3star"] = SupportTracking.whisk_3star;
        param["needmore_secondchance"] = SupportTracking.need_more_second_chance;
        if (GameSetting.LevelCoin())
        {
            param["point"] = GameSetting.Current_Coins;

        }
        else
        {
            param["point"] = GameSetting.Current_Cus;
        }
        // The win goes first to Firebase and then to Facebook as LevelWin, both with the same
        // dictionary.
        MyFirebase.getInstance().TrackEvent("LevelWin", param);
        Facebook.Unity.FB.LogAppEvent("LevelWin", 1, param);
        // CheckLevelInRestaurant supplies the level's position inside its restaurant, and a
        // negative result skips the extra event. With idRestaurant 3 and position 5, the event is
        // named LevelWin_Id3_Level5 and carries the same parameters as LevelWin.
        int indexll = SupportTracking.CheckLevelInRestaurant();
        if (indexll >= 0)
        {
            string levellIndex = "LevelWin_Id" + GameSetting.idRestaurant + "_Level" + indexll;
            MyFirebase.getInstance().TrackEvent(levellIndex, param);
        }

        // The OneSignal LEVEL tag receives the same formatted string that goes out in the event.
        OneSignal.SendTag("LEVEL", level);
        // These four reports run only after the win events have been sent, and all three boost
        // reports are labelled GamePlay. BoostSpent first passes the active in-level boosters to
        // BoostChange, then reads the spent counts it sends.
        BoostEarn(BOOST_CHANCE_LOCATION.GamePlay);
        BoostSpent(BOOST_CHANCE_LOCATION.GamePlay);
        BoostPurchase(BOOST_CHANCE_LOCATION.GamePlay);
        LevelEndCombo("Win");
        // GameConstan.GetLevelOpen() is turned into one string, so the MAX_LEVEL user property and
        // the MAX_LEVEL OneSignal tag receive the same value.
        var property = GameConstan.GetLevelOpen().ToString();
        MyFirebase.getInstance().SetUserProperty("MAX_LEVEL", property);
        OneSignal.SendTag("MAX_LEVEL", property);

        // LevelPlaySession is incremented only here in this class, and the increment happens
        // before it is published as LEVEL_COUNT. If it starts at 0, the first win reports "1".
        SupportTracking.LevelPlaySession++;
        MyFirebase.getInstance().SetUserProperty("LEVEL_COUNT", SupportTracking.LevelPlaySession.ToString());

        MyFirebase.getInstance().SetUserProperty("LEVEL", level);
    }

    /// <summary>
    /// Sends LevelWinA, the detailed win breakdown: goal type, attempt and retry counts, booster
    /// use, upgrade and decoration counts, combo counts and service counts. It reads state only and
    /// changes none.
    /// </summary>
    public static void LevelCompleteA()
    {
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        int goldormeal = GameSetting.Current_Coins;
        // LevelGoalType is 0 for coin-goal levels and 1 when LevelCoin() is false.
        int leveltype = 0;
        if (!GameSetting.LevelCoin())
        {
            goldormeal = GameSetting.Current_Cus;
            leveltype = 1;
        }
        int attempt = 0;
        // Attempt is read from levelPlayer under the key "level_tier", e.g. "12_2" for level 12 at
        // tier 2. LevelStart creates that entry at 1 and adds 1 on each replay. A pair with no
        // entry reports 0.
        if (SupportTracking.levelPlayer.ContainsKey(GameSetting.Num_Levels + "_" + GameSetting.Num_Class))
        {
            attempt = SupportTracking.levelPlayer[GameSetting.Num_Levels + "_" + GameSetting.Num_Class];
        }
        // số retry

        int retry = SupportTracking.need_more_second_chance;
        // Retry always includes the second-chance count and adds only one of the two extension
        // counts. need_more_cus_count is used when it is above zero, otherwise
        // need_more_time_count. For example, second chance 1, cus 2 and time 3 give 3; second
        // chance 1, cus 0 and time 3 give 4.
        if (SupportTracking.need_more_cus_count > 0)
        {
            retry = SupportTracking.need_more_second_chance + SupportTracking.need_more_cus_count;
        }
        else
        {
            retry = SupportTracking.need_more_second_chance + SupportTracking.need_more_time_count;
        }


        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        param["LevelGoalType"] = leveltype;

        param["CoinReward"] = GameSetting.Current_Coins;
        param["WhiskReward"] = GameSetting.WiskEarnDecorate;
        param["Attempt"] = attempt;
        param["Retry"] = retry;
        // Boosters 1 to 3 are sent as 0/1 flags from the GameConstan toggles. Boosters 4 to 6 are
        // counts read from boost_spent under the enum name plus "_SPENT". Those keys must already
        // exist, or the dictionary indexer throws KeyNotFoundException.
        param["Booster1Used"] = GameConstan.doubleCoin == true ? 1 : 0;
        param["Booster2Used"] = GameConstan.notFire == true ? 1 : 0;
        param["Booster3Used"] = GameConstan.fastCooking == true ? 1 : 0;
        param["Booster4Used"] = SupportTracking.boost_spent[BOOST_TYPE.LOLLIPOP + "_SPENT"];
        param["Booster5Used"] = SupportTracking.boost_spent[BOOST_TYPE.HAPPY_HOUR + "_SPENT"];
        param["Booster6Used"] = SupportTracking.boost_spent[BOOST_TYPE.GROSERY + "_SPENT"];
        // Upgrade and decoration counts belong to the current restaurant, chosen by idRestaurant
        // through the two helpers at the end of the class. An id outside 1 to 9 yields 0 for both.
        param["UpgradeCount"] = GetUpgradeCout(GameSetting.idRestaurant);
        param["DecorationCount"] = GetDecorateCout(GameSetting.idRestaurant);
        param["3ComboCount"] = SupportTracking.count_combo3;
        param["4ComboCount"] = SupportTracking.count_combo4;
        param["5ComboCount"] = SupportTracking.count_combo5;
        param["OrderCompletedCount"] = SupportTracking.cus_serve;
        param["DishServedCount"] = SupportTracking.order_sever;
        param["CustomerImpatientCount"] = SupportTracking.cus_Sad;
        param["CustomerAngryCount"] = SupportTracking.cus_Angry;
        MyFirebase.getInstance().TrackEvent("LevelWinA", param);
        Facebook.Unity.FB.LogAppEvent("LevelWinA", 1, param);
    }

    public static void LevelCompleteB()
    {
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);



        // The B event carries only the identifying fields plus the dish ranks; every other
        // statistic goes in LevelWinA.
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        //food
        for (int i = 1; i < SupportTracking.id_food_serve.Count + 1; i++)
        {
            // Each rank is sent as i + "stDishRank" (1stDishRank, 2stDishRank, ...), with the
            // value stored under "food" + i. This event takes ranks 1 to 20 and LevelCompleteC
            // takes the rest. The loop expects keys food1 to foodN for N = id_food_serve.Count,
            // and a missing one throws.
            if (i <= 20)
            {
                string keyfood = (i) + "stDishRank";
                param[keyfood] = SupportTracking.id_food_serve["food" + i];

            }

        }
        MyFirebase.getInstance().TrackEvent("LevelWinB", param);
        Facebook.Unity.FB.LogAppEvent("LevelWinB", 1, param);
    }
    public static void LevelCompleteC()
    {
        // With 20 or fewer entries LevelWinB has already sent every rank, so no LevelWinC is sent.
        // With 23 entries this sends ranks 21, 22 and 23.
        if (SupportTracking.id_food_serve.Count <= 20)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);

        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        //food
        for (int i = 1; i < SupportTracking.id_food_serve.Count + 1; i++)
        {
            if (i > 20)
            {
                string keyfood = (i) + "stDishRank";
                param[keyfood] = SupportTracking.id_food_serve["food" + i];

            }

        }
        MyFirebase.getInstance().TrackEvent("LevelWinC", param);
        Facebook.Unity.FB.LogAppEvent("LevelWinC", 1, param);
    }

    public static void LevelStart()
    {
        // Endless runs are neither counted nor reported here. Level_StartEndless reports only
        // endless runs.
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        bool LevelReplay = false;
        // This "level_tier" key is the one the A, Lose and Quit reports read back as Attempt. The
        // first start of a pair stores 1 and reports levelReplayed false; each later start adds 1
        // and reports true.
        string idLevelClass = GameSetting.Num_Levels + "_" + GameSetting.Num_Class;
        if (SupportTracking.levelPlayer.ContainsKey(idLevelClass))
        {
            SupportTracking.levelPlayer[idLevelClass]++;
            LevelReplay = true;
        }
        else
        {
            SupportTracking.levelPlayer.Add(idLevelClass, 1);
        }
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        param["levelReplayed"] = LevelReplay;
        Facebook.Unity.FB.LogAppEvent("Level_Start", 1, param);
        MyFirebase.getInstance().TrackEvent("Level_Start", param);

    }

    /// <summary>
    /// Sends LevelLoseA with the same goal, attempt, retry, booster, upgrade and combo fields as
    /// LevelWinA, plus burn, trash and customer-leave counts. The two decoration bonus fields are
    /// always sent as 0.
    /// </summary>
    public static void LevelLoseA()
    {
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        int goldormeal = GameSetting.Current_Coins;
        int leveltype = 0;
        if (!GameSetting.LevelCoin())
        {
            goldormeal = GameSetting.Current_Cus;
            leveltype = 1;
        }
        int attempt = 0;
        // Uses the same "level_tier" lookup as LevelCompleteA, so Attempt counts the starts
        // recorded by LevelStart, including the one that ended in this loss.
        if (SupportTracking.levelPlayer.ContainsKey(GameSetting.Num_Levels + "_" + GameSetting.Num_Class))
        {
            attempt = SupportTracking.levelPlayer[GameSetting.Num_Levels + "_" + GameSetting.Num_Class];
        }
        // số retry
        int retry = SupportTracking.need_more_second_chance;
        // Same retry rule as LevelCompleteA: need_more_cus_count replaces need_more_time_count
        // whenever it is above zero.
        if (SupportTracking.need_more_cus_count > 0)
        {
            retry = SupportTracking.need_more_second_chance + SupportTracking.need_more_cus_count;
        }
        else
        {
            retry = SupportTracking.need_more_second_chance + SupportTracking.need_more_time_count;
        }

        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        param["LevelGoalType"] = leveltype;
        param["Attempt"] = attempt;
        param["Retry"] = retry;
        param["Booster1Used"] = GameConstan.doubleCoin == true ? 1 : 0;
        param["Booster2Used"] = GameConstan.notFire == true ? 1 : 0;
        param["Booster3Used"] = GameConstan.fastCooking == true ? 1 : 0;
        param["Booster4Used"] = SupportTracking.boost_spent[BOOST_TYPE.LOLLIPOP + "_SPENT"];
        param["Booster5Used"] = SupportTracking.boost_spent[BOOST_TYPE.HAPPY_HOUR + "_SPENT"];
        param["Booster6Used"] = SupportTracking.boost_spent[BOOST_TYPE.GROSERY + "_SPENT"];
        param["UpgradeCount"] = GetUpgradeCout(GameSetting.idRestaurant);
        param["DecorationCount"] = GetDecorateCout(GameSetting.idRestaurant);
        param["DecorationCoinBonus"] = 0;
        param["DecorationWhiskBonus"] = 0;
        // BurnCount, TrashCount and CustomerLeaveCount take SupportTracking.item_fire, item_trash
        // and cus_out_hungry, which LevelComplete sends as item_fire, item_trash and
        // cus_out_hungry.
        param["BurnCount"] = SupportTracking.item_fire;
        param["TrashCount"] = SupportTracking.item_trash;
        param["CustomerLeaveCount"] = SupportTracking.cus_out_hungry;
        param["3ComboCount"] = SupportTracking.count_combo3;
        param["4ComboCount"] = SupportTracking.count_combo4;
        param["5ComboCount"] = SupportTracking.count_combo5;

        MyFirebase.getInstance().TrackEvent("LevelLoseA", param);
        Facebook.Unity.FB.LogAppEvent("LevelLoseA", 1, param);
    }

    /// <summary>
    /// Sends the loss service counts plus dish ranks 1 to 15. The lose and quit reports split ranks
    /// at 15, while the win and endless reports split at 20.
    /// </summary>
    public static void LevelLoseB()
    {
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;

        param["OrderCompletedCount"] = SupportTracking.cus_serve;
        param["DishServedCount"] = SupportTracking.order_sever;
        param["CustomerImpatientCount"] = SupportTracking.cus_Sad;
        param["CustomerAngryCount"] = SupportTracking.cus_Angry;
        // food 
        for (int i = 1; i < SupportTracking.id_food_serve.Count + 1; i++)
        {
            // Same key scheme as LevelCompleteB ("1stDishRank" taking the value under "food1"),
            // limited to the first 15 ranks.
            if (i <= 15)
            {
                string keyfood = (i) + "stDishRank";
                param[keyfood] = SupportTracking.id_food_serve["food" + i];
            }

        }
        MyFirebase.getInstance().TrackEvent("LevelLoseB", param);
        Facebook.Unity.FB.LogAppEvent("LevelLoseB", 1, param);
    }
    public static void LevelLoseC()
    {
        // With 15 or fewer entries LevelLoseB has already sent every rank, so this returns. With
        // 18 entries it sends ranks 16, 17 and 18.
        if (SupportTracking.id_food_serve.Count <= 15)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);

        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        // food 
        for (int i = 1; i < SupportTracking.id_food_serve.Count + 1; i++)
        {
            if (i > 15)
            {
                string keyfood = (i) + "stDishRank";
                param[keyfood] = SupportTracking.id_food_serve["food" + i];
            }

        }
        MyFirebase.getInstance().TrackEvent("LevelLoseC", param);
        Facebook.Unity.FB.LogAppEvent("LevelLoseC", 1, param);
    }

    public static void LevelQuitA()
    {
        // Quit reports skip endless runs, as LevelStart does, so Attempt here always refers to a
        // pair that LevelStart could have counted.
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        int goldormeal = GameSetting.Current_Coins;
        int leveltype = 0;
        if (!GameSetting.LevelCoin())
        {
            goldormeal = GameSetting.Current_Cus;
            leveltype = 1;
        }
        int attempt = 0;
        if (SupportTracking.levelPlayer.ContainsKey(GameSetting.Num_Levels + "_" + GameSetting.Num_Class))
        {
            attempt = SupportTracking.levelPlayer[GameSetting.Num_Levels + "_" + GameSetting.Num_Class];
        }
        // Same retry rule as the win and lose reports: the second-chance count plus either
        // need_more_cus_count (when above zero) or need_more_time_count.
        int retry = SupportTracking.need_more_second_chance;
        if (SupportTracking.need_more_cus_count > 0)
        {
            retry = SupportTracking.need_more_second_chance + SupportTracking.need_more_cus_count;
        }
        else
        {
            retry = SupportTracking.need_more_second_chance + SupportTracking.need_more_time_count;
        }


        // The parameters match LevelLoseA field for field; only the event name LevelQuitA differs,
        // so the two can be compared directly.
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        param["LevelGoalType"] = leveltype;
        param["Attempt"] = attempt;
        param["Retry"] = retry;
        param["Booster1Used"] = GameConstan.doubleCoin == true ? 1 : 0;
        param["Booster2Used"] = GameConstan.notFire == true ? 1 : 0;
        param["Booster3Used"] = GameConstan.fastCooking == true ? 1 : 0;
        param["Booster4Used"] = SupportTracking.boost_spent[BOOST_TYPE.LOLLIPOP + "_SPENT"];
        param["Booster5Used"] = SupportTracking.boost_spent[BOOST_TYPE.HAPPY_HOUR + "_SPENT"];
        param["Booster6Used"] = SupportTracking.boost_spent[BOOST_TYPE.GROSERY + "_SPENT"];
        param["UpgradeCount"] = GetUpgradeCout(GameSetting.idRestaurant);
        param["DecorationCount"] = GetDecorateCout(GameSetting.idRestaurant);
        param["DecorationCoinBonus"] = 0;
        param["DecorationWhiskBonus"] = 0;
        param["BurnCount"] = SupportTracking.item_fire;
        param["TrashCount"] = SupportTracking.item_trash;
        param["CustomerLeaveCount"] = SupportTracking.cus_out_hungry;
        param["3ComboCount"] = SupportTracking.count_combo3;
        param["4ComboCount"] = SupportTracking.count_combo4;
        param["5ComboCount"] = SupportTracking.count_combo5;

        MyFirebase.getInstance().TrackEvent("LevelQuitA", param);
        Facebook.Unity.FB.LogAppEvent("LevelQuitA", 1, param);
    }
    public static void LevelQuitB()
    {
        // Endless runs are skipped here, as in LevelQuitA. Otherwise this sends the service counts
        // and the first 15 dish ranks as LevelQuitB.
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        param["OrderCompletedCount"] = SupportTracking.cus_serve;
        param["DishServedCount"] = SupportTracking.order_sever;
        param["CustomerImpatientCount"] = SupportTracking.cus_Sad;
        param["CustomerAngryCount"] = SupportTracking.cus_Angry;

        // food 
        for (int i = 1; i < SupportTracking.id_food_serve.Count + 1; i++)
        {
            // Ranks 1 to 15, using the same key scheme as the other B events.
            if (i <= 15)
            {
                string keyfood = (i) + "stDishRank";
                param[keyfood] = SupportTracking.id_food_serve["food" + i];
            }

        }
        MyFirebase.getInstance().TrackEvent("LevelQuitB", param);
        Facebook.Unity.FB.LogAppEvent("LevelQuitB", 1, param);

    }

    public static void LevelQuitC()
    {
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        // Both the endless guard and the 15-entry guard must pass. With 16 entries only
        // 16stDishRank is sent.
        if (SupportTracking.id_food_serve.Count <= 15)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);

        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        // food 
        for (int i = 1; i < SupportTracking.id_food_serve.Count + 1; i++)
        {
            if (i > 15)
            {
                string keyfood = (i) + "stDishRank";
                param[keyfood] = SupportTracking.id_food_serve["food" + i];
            }

        }
        MyFirebase.getInstance().TrackEvent("LevelQuitC", param);
        Facebook.Unity.FB.LogAppEvent("LevelQuitC", 1, param);
    }
    /// <summary>
    /// Reports a retry using the caller's typeReplay, costRetry and numReplay as RetryName,
    /// RetryCost and RetryAttempt. No SupportTracking counter is read or changed.
    /// </summary>
    public static void Level_Retry(string typeReplay, int costRetry, int numReplay)
    {
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        var param = new Dictionary<string, object>();
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        param["RetryName"] = typeReplay;
        param["RetryCost"] = costRetry;
        param["RetryAttempt"] = numReplay;
        Facebook.Unity.FB.LogAppEvent("Level_Retry", 1, param);

        MyFirebase.getInstance().TrackEvent("Level_Retry", param);
    }

    /// <summary>
    /// Sends Level_not_start to both services with no endless guard. GamePlayNotStart uses the same
    /// Firebase event name but skips endless runs and sends nothing to Facebook.
    /// </summary>
    public static void Level_NotStart()
    {
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        var param = new Dictionary<string, object>();
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        Facebook.Unity.FB.LogAppEvent("Level_not_start", 1, param);

        MyFirebase.getInstance().TrackEvent("Level_not_start", param);
    }
    public static void Level_StartEndless()
    {
        // Only endless runs get through, the opposite of the guard in LevelStart, and only the
        // restaurant id is sent.
        if (!GameSetting.isEndlessLv)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        param["id_res"] = GameSetting.idRestaurant;
        Facebook.Unity.FB.LogAppEvent("Level_StartEndless", 1, param);

        MyFirebase.getInstance().TrackEvent("Level_StartEndless", param);
    }
    public static void Level_NotStartEndless()
    {
        // Unlike Level_StartEndless, there is no isEndlessLv check, so this event is sent whatever
        // mode is set.
        var param = new Dictionary<string, object>();
        param["id_res"] = GameSetting.idRestaurant;
        Facebook.Unity.FB.LogAppEvent("Level_not_start_Endless", 1, param);

        MyFirebase.getInstance().TrackEvent("Level_not_start_Endless", param);
    }
    /// <summary>
    /// Complete Endless some infomation
    /// </summary>
    public static void LevelCompleteEndlessA()
    {
        var param = new Dictionary<string, object>();

        int coinReward = 0;
        int whiskReward = 0;
        // Rewards are looked up by endless level, so LevelEndless 1 reads entry 0 of
        // List_Reward_Coin and List_Reward_Gem. At 0 both rewards stay 0, and a level beyond the
        // end of either list throws.
        if (SupportEndless.LevelEndless > 0)
        {
            coinReward = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1];
            whiskReward = SupportEndless.List_Reward_Gem[SupportEndless.LevelEndless - 1];
        }
        param["id_res"] = GameSetting.idRestaurant;
        // LevelScore is the run's coin total. Endless results carry no goal type, attempt, retry
        // or toggle-booster fields; boosters 4 to 6 come from boost_spent as in the regular
        // reports.
        param["LevelScore"] = GameSetting.Current_Coins;
        param["CoinReward"] = coinReward;
        param["WhiskReward"] = whiskReward;
        param["Booster4Used"] = SupportTracking.boost_spent[BOOST_TYPE.LOLLIPOP + "_SPENT"];
        param["Booster5Used"] = SupportTracking.boost_spent[BOOST_TYPE.HAPPY_HOUR + "_SPENT"];
        param["Booster6Used"] = SupportTracking.boost_spent[BOOST_TYPE.GROSERY + "_SPENT"];
        param["UpgradeCount"] = GetUpgradeCout(GameSetting.idRestaurant);
        param["DecorationCount"] = GetDecorateCout(GameSetting.idRestaurant);
        param["DecorationCoinBonus"] = 0;
        param["DecorationWhiskBonus"] = 0;
        param["BurnCount"] = SupportTracking.item_fire;
        param["TrashCount"] = SupportTracking.item_trash;
        param["CustomerLeaveCount"] = SupportTracking.cus_out_hungry;
        param["3ComboCount"] = SupportTracking.count_combo3;
        param["4ComboCount"] = SupportTracking.count_combo4;
        param["5ComboCount"] = SupportTracking.count_combo5;
        param["OrderCompletedCount"] = SupportTracking.cus_serve;
        param["DishServedCount"] = SupportTracking.order_sever;
        param["CustomerImpatientCount"] = SupportTracking.cus_Sad;
        param["CustomerAngryCount"] = SupportTracking.cus_Angry;
        // The event names Level_CompleteA, B and C are distinct from LevelWinA, B and C, so
        // endless results are kept separate.
        MyFirebase.getInstance().TrackEvent("Level_CompleteA", param);
        Facebook.Unity.FB.LogAppEvent("Level_CompleteA", 1, param);
    }
    public static void LevelCompleteEndlessB()
    {
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        //food
        for (int i = 1; i < SupportTracking.id_food_serve.Count + 1; i++)
        {
            // Uses the same 20-rank split as LevelCompleteB, sending ranks 1 to 20 as
            // Level_CompleteB.
            if (i <= 20)
            {
                string keyfood = (i) + "stDishRank";
                param[keyfood] = SupportTracking.id_food_serve["food" + i];

            }

        }
        MyFirebase.getInstance().TrackEvent("Level_CompleteB", param);
        Facebook.Unity.FB.LogAppEvent("Level_CompleteB", 1, param);
    }
    public static void LevelCompleteEndlessC()
    {
        // With 20 or fewer entries Level_CompleteB has already sent every rank. Otherwise ranks
        // from 21 upward go out as Level_CompleteC.
        if (SupportTracking.id_food_serve.Count <= 20)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);

        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        //food
        for (int i = 1; i < SupportTracking.id_food_serve.Count + 1; i++)
        {
            if (i > 20)
            {
                string keyfood = (i) + "stDishRank";
                param[keyfood] = SupportTracking.id_food_serve["food" + i];

            }

        }
        MyFirebase.getInstance().TrackEvent("Level_CompleteC", param);
        Facebook.Unity.FB.LogAppEvent("Level_CompleteC", 1, param);
    }

    public static void LevelWinX2CoinByAds()
    {
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        // Uses the same food-coin subtraction as LevelComplete, so coin_by_food and the three
        // other coin parts still add back up to Current_Coins.
        int CalCoin = (GameSetting.Current_Coins - SupportTracking.coin_by_decorate - GameSetting.numCombo - GameSetting.numTip);
        // tier here is the raw LevelUp value saved for this level, without the +1 added in
        // LevelLose and the currency reports. A stored 2 therefore reports 2 here and 3 there.
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);

        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        param["coin_by_food"] = CalCoin;
        param["coin_by_combo"] = GameSetting.numCombo;
        param["coin_by_tip"] = GameSetting.numTip;
        param["coin_by_decorate"] = SupportTracking.coin_by_decorate;
        MyFirebase.getInstance().TrackEvent("LevelWinX2CoinByAds", param);
        Facebook.Unity.FB.LogAppEvent("LevelWinX2CoinByAds", 1, param);
    }
    public static void LevelLose()
    {
        var param = new Dictionary<string, object>();
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        int CalCoin = (GameSetting.Current_Coins - SupportTracking.coin_by_decorate - GameSetting.numCombo - GameSetting.numTip);
        // tier is the saved LevelUp value plus 1, so a level with nothing saved reports tier 1.
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0) + 1;
        int goldormeal = GameSetting.LevelCoin() ? GameSetting.Current_Coins : GameSetting.Current_Cus;
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        param["target_type"] = GameSetting.isFinish;
        param["point"] = goldormeal;
        // lose_by is GameSetting.typeError converted to text with ToString().
        param["lose_by"] = GameSetting.typeError.ToString();

        // LevelLose goes to Firebase only. Afterwards the spent and purchase boost reports and
        // LevelEndCombo("Lose") follow, with no BoostEarn report, unlike a win.
        MyFirebase.getInstance().TrackEvent("LevelLose", param);
        BoostSpent(BOOST_CHANCE_LOCATION.GamePlay);
        BoostPurchase(BOOST_CHANCE_LOCATION.GamePlay);
        LevelEndCombo("Lose");
    }
    //--------------------------------
    public static void WhiskChange(EVENT_NAME eventName, string desc = "", string detail = "", int amount = 0)
    {
        // A null desc or detail becomes the text "null", so these values are never null in the
        // dictionary. The default empty strings are left as they are.
        if (desc is null)
        {
            desc = "null";
        }
        if (detail is null)
        {
            detail = "null";
        }
        var param = new Dictionary<string, object>();
        // When Num_Levels is 0, the saved "Levels" value (default 1) supplies the level, and its
        // LevelUp entry supplies the tier. For example, Levels saved as 7 and LevelUp7 as 2 report
        // level 7 at tier 3.
        int levelGame = GameSetting.Num_Levels == 0 ? PlayerPrefs.GetInt("Levels", 1) : GameSetting.Num_Levels;
        string level = SupportTracking.FormatStringLevel(levelGame);
        int tier = PlayerPrefs.GetInt("LevelUp" + levelGame, 0) + 1;
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        param["change_type"] = eventName.ToString();
        param["desc"] = desc;
        param["detail"] = detail;
        param["value_change"] = amount;
        // value_after is whatever GameConstan.GetGem() returns at the time of the call, so it
        // reflects amount only if the caller has already applied the change.
        param["value_after"] = GameConstan.GetGem();
        MyFirebase.getInstance().TrackEvent("WhiskChange", param);
        Facebook.Unity.FB.LogAppEvent("WhiskChange", 1, param);
        // The WHISK OneSignal tag and the WHISK user property both carry the balance read at send
        // time.
        OneSignal.SendTag("WHISK", GameConstan.GetGem().ToString());
        var property = GameConstan.GetGem().ToString();
        MyFirebase.getInstance().SetUserProperty("WHISK", property);


        // Unity Analytics receives at most one call, chosen by sign and source. A positive amount
        // from BUY_BUNDLE_PACKS or BUY_WHISKS_PACKS is a purchase sent with desc; any other
        // positive amount is an earning; a negative amount is spending; zero sends nothing. For
        // example, 50 from BUY_WHISKS_PACKS goes only to Whisk_purchase_new.
        if (amount > 0 && eventName != EVENT_NAME.BUY_BUNDLE_PACKS && eventName != EVENT_NAME.BUY_WHISKS_PACKS)
        {
            UnityAnalyticsManager.Whisk_earning_new(amount);
        }
        if (amount < 0)
        {
            UnityAnalyticsManager.Whisk_spending_new(amount);
        }
        if (amount > 0)
        {
            if (eventName == EVENT_NAME.BUY_BUNDLE_PACKS || eventName == EVENT_NAME.BUY_WHISKS_PACKS)
            {
                UnityAnalyticsManager.Whisk_purchase_new(amount, desc);
            }
        }


    }
    public static void CoinChange(EVENT_COIN eventName, string desc = "", string detail = "", int amount = 0)
    {
        if (desc is null)
        {
            desc = "null";
        }
        if (detail is null)
        {
            detail = "null";
        }
        var param = new Dictionary<string, object>();
        // Same level and tier fallback as WhiskChange: saved "Levels" when Num_Levels is 0, and
        // LevelUp plus 1 for the tier.
        int levelGame = GameSetting.Num_Levels == 0 ? PlayerPrefs.GetInt("Levels", 1) : GameSetting.Num_Levels;
        string level = SupportTracking.FormatStringLevel(levelGame);
        int tier = PlayerPrefs.GetInt("LevelUp" + levelGame, 0) + 1;
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        param["change_type"] = eventName.ToString();
        param["desc"] = desc;
        param["detail"] = detail;
        param["value_change"] = amount;
        // value_after, the COIN tag and the COIN property all read GameConstan.GetCoin() at send
        // time, after any change the caller has already applied.
        param["value_after"] = GameConstan.GetCoin();
        MyFirebase.getInstance().TrackEvent("CoinChange", param);
        Facebook.Unity.FB.LogAppEvent("CoinChange", 1, param);
        OneSignal.SendTag("COIN", GameConstan.GetCoin().ToString());
        var property = GameConstan.GetCoin().ToString();
        MyFirebase.getInstance().SetUserProperty("COIN", property);
        // Same three-way split as WhiskChange, with BUY_PANTRY_PACK and BUY_STARTER_PACK as the
        // purchase sources. For example, -30 goes only to Coin_spending_new, and 100 from
        // BUY_STARTER_PACK goes only to Coin_purchase_new.
        if (amount > 0 && eventName != EVENT_COIN.BUY_PANTRY_PACK && eventName != EVENT_COIN.BUY_STARTER_PACK)
            UnityAnalyticsManager.Coin_earning_new(amount);

        if (amount < 0)
            UnityAnalyticsManager.Coin_spending_new(amount);
        if (amount > 0)
        {
            if (eventName == EVENT_COIN.BUY_PANTRY_PACK || eventName == EVENT_COIN.BUY_STARTER_PACK)
                UnityAnalyticsManager.Coin_purchase_new(amount, desc);
        }

    }

    public static void TicketChange(EVENT_TICKET eventName, string desc = "", string detail = "", int amount = 0)
    {
        if (desc is null)
        {
            desc = "null";
        }
        if (detail is null)
        {
            detail = "null";
        }
        var param = new Dictionary<string, object>();
        int levelGame = GameSetting.Num_Levels == 0 ? PlayerPrefs.GetInt("Levels", 1) : GameSetting.Num_Levels;
        string level = SupportTracking.FormatStringLevel(levelGame);
        int tier = PlayerPrefs.GetInt("LevelUp" + levelGame, 0) + 1;
        // id_res is 0 unless the change is BUY_1TICKET or PLAY_ENDLESS; those report
        // SupportEndless.indexRestaurant + 1, so index 0 reports restaurant 1.
        // GameSetting.idRestaurant is not used in this report.
        int id_res = 0;
        if (eventName == EVENT_TICKET.BUY_1TICKET || eventName == EVENT_TICKET.PLAY_ENDLESS)
        {
            id_res = SupportEndless.indexRestaurant + 1;
        }

        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = id_res;
        param["change_type"] = eventName.ToString();
        param["desc"] = desc;
        param["detail"] = detail;
        param["value_change"] = amount;
        // value_after, the TICKET tag and the TICKET property all read GetTicketEndless() at send
        // time. Ticket changes make no Unity Analytics call.
        param["value_after"] = SupportEndless.GetTicketEndless();
        MyFirebase.getInstance().TrackEvent("TicketChange", param);
        Facebook.Unity.FB.LogAppEvent("TicketChange", 1, param);
        OneSignal.SendTag("TICKET", SupportEndless.GetTicketEndless().ToString());
        var property = SupportEndless.GetTicketEndless().ToString();
        MyFirebase.getInstance().SetUserProperty("TICKET", property);

    }

    //--------------------------------
    public static void BoostEarn(BOOST_CHANCE_LOCATION location)
    {
        var param = new Dictionary<string, object>();
        // tier is the raw saved LevelUp value, without the +1 that BoostPurchase adds.
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        // Sends one parameter per BOOST_TYPE value, keyed by the lower-cased enum name, so
        // LOLLIPOP becomes "lollipop". The loop casts 0 to Length - 1 into BOOST_TYPE, which gives
        // the enum's names only if its values run from 0 with no gaps. Each name plus "_EARNED"
        // must be a key in boost_earned.
        int lengthTypes = System.Enum.GetValues(typeof(BOOST_TYPE)).Length;
        string key = string.Empty;
        for (int i = 0; i < lengthTypes; i++)
        {
            key = ((BOOST_TYPE)i).ToString().ToLower();
            int value = SupportTracking.boost_earned[(BOOST_TYPE)i + "_EARNED"];
            param[key] = value;
        }
        param["location"] = location.ToString();
        MyFirebase.getInstance().TrackEvent("BoostEarn", param);
        Facebook.Unity.FB.LogAppEvent("BoostEarn", 1, param);
    }
    public static void BoostPurchase(BOOST_CHANCE_LOCATION location)
    {
        var param = new Dictionary<string, object>();
        // Uses the same level and tier fallback as the currency reports (saved "Levels" when
        // Num_Levels is 0, LevelUp plus 1 for the tier), unlike BoostEarn and BoostSpent.
        int levelGame = GameSetting.Num_Levels == 0 ? PlayerPrefs.GetInt("Levels", 1) : GameSetting.Num_Levels;
        string level = SupportTracking.FormatStringLevel(levelGame);
        int tier = PlayerPrefs.GetInt("LevelUp" + levelGame, 0) + 1;
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        int lengthTypes = System.Enum.GetValues(typeof(BOOST_TYPE)).Length;
        string key = string.Empty;
        for (int i = 0; i < lengthTypes; i++)
        {
            key = ((BOOST_TYPE)i).ToString().ToLower();
            // Same enum walk as BoostEarn, reading boost_purchase under each name plus
            // "_PURCHASE".
            param[key] = SupportTracking.boost_purchase[(BOOST_TYPE)i + "_PURCHASE"];
        }
        param["location"] = location.ToString();
        MyFirebase.getInstance().TrackEvent("BoostPurchase", param);
        Facebook.Unity.FB.LogAppEvent("BoostPurchase", 1, param);
    }
    public static void BoostSpent(BOOST_CHANCE_LOCATION location)
    {
        var param = new Dictionary<string, object>();
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        int lengthTypes = System.Enum.GetValues(typeof(BOOST_TYPE)).Length;
        string key = string.Empty;
        // Before any counts are read, each active in-level toggle is passed to BoostChange as one
        // SPENT: notFire as TEFLON, doubleCoin as MONEY_MAKER and fastCooking as FLASH_FRY.
        // Calling BoostSpent twice for one level passes them to BoostChange twice.
        if (GameConstan.notFire)
        {
            SupportTracking.BoostChange(BOOST_CHANCE_TYPE.SPENT, BOOST_TYPE.TEFLON, 1);
        }
        if (GameConstan.doubleCoin)
        {
            SupportTracking.BoostChange(BOOST_CHANCE_TYPE.SPENT, BOOST_TYPE.MONEY_MAKER, 1);
        }
        if (GameConstan.fastCooking)
        {
            SupportTracking.BoostChange(BOOST_CHANCE_TYPE.SPENT, BOOST_TYPE.FLASH_FRY, 1);
        }
        // Reads boost_spent under each enum name plus "_SPENT" only after those BoostChange calls.
        for (int i = 0; i < lengthTypes; i++)
        {
            key = ((BOOST_TYPE)i).ToString().ToLower();
            param[key] = SupportTracking.boost_spent[(BOOST_TYPE)i + "_SPENT"];
        }
        param["location"] = location.ToString();
        MyFirebase.getInstance().TrackEvent("BoostSpent", param);
        Facebook.Unity.FB.LogAppEvent("BoostSpent", 1, param);
    }
    //------------------------------

    public static void MapShowLevelTarget()
    {
        var param = new Dictionary<string, object>();
        // Sent to Firebase only, with tier as the raw saved LevelUp value.
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        MyFirebase.getInstance().TrackEvent("MapShowLevelTarget", param);

    }
    //Level
    public static void MapClickPlayLevel()
    {
        var param = new Dictionary<string, object>();
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        // The three toggles are sent as 0/1 under teflon, money_maker and flash_fry, the same
        // boost names BoostSpent reports them under.
        int teflon = GameConstan.notFire ? 1 : 0;
        int money_maker = GameConstan.doubleCoin ? 1 : 0;
        int flash_fry = GameConstan.fastCooking ? 1 : 0;
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        param["teflon"] = teflon;
        param["money_maker"] = money_maker;
        param["flash_fry"] = flash_fry;
        MyFirebase.getInstance().TrackEvent("MapClickPlayLevel", param);
        Facebook.Unity.FB.LogAppEvent("MapClickPlayLevel", 1, param);
    }
    public static void GamePlayStartPlay()
    {
        // Endless runs are skipped. tier here comes from GameSetting.Num_Class rather than the
        // saved LevelUp value, and only Firebase receives the event.
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        var param = new Dictionary<string, object>();
        param["level"] = level;
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;

        MyFirebase.getInstance().TrackEvent("GamePlayStartPlay", param);
    }
    public static void GamePlayClickQuit()
    {
        // Endless runs are skipped. Firebase only, with tier as the raw saved LevelUp value.
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        MyFirebase.getInstance().TrackEvent("GamePlayClickQuit", param);
    }
    public static void GamePlayNotStart()
    {
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        var param = new Dictionary<string, object>();
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        // tier is sent from Num_Class. The Firebase event name Level_not_start is shared with
        // Level_NotStart, so both land under one event.
        param["tier"] = GameSetting.Num_Class;
        param["id_res"] = GameSetting.idRestaurant;
        MyFirebase.getInstance().TrackEvent("Level_not_start", param);
    }

    //----------

    public static void LevelEndCombo(string state)
    {
        // state is the caller's text: LevelComplete passes "Win" and LevelLose passes "Lose". The
        // three combo counters are sent as they stand.
        var param = new Dictionary<string, object>();
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        param["combo_3"] = SupportTracking.count_combo3;
        param["combo_4"] = SupportTracking.count_combo4;
        param["combo_5"] = SupportTracking.count_combo5;
        param["state"] = state;
        MyFirebase.getInstance().TrackEvent("LevelEndCombo", param);
        Facebook.Unity.FB.LogAppEvent("LevelEndCombo", 1, param);
    }
    public static void LevelEndStateCustomer(string state)
    {
        // Sends total_cus, cus_serve and cus_out_hungry from SupportTracking with the caller's
        // state, and tier as the raw saved LevelUp value.
        var param = new Dictionary<string, object>();
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        param["total_cus"] = SupportTracking.total_cus;
        param["cus_serve"] = SupportTracking.cus_serve;
        param["cus_hungry"] = SupportTracking.cus_out_hungry;
        param["state"] = state;
        MyFirebase.getInstance().TrackEvent("LevelEndStateCustomer", param);
        Facebook.Unity.FB.LogAppEvent("LevelEndStateCustomer", 1, param);
    }

    public static void LevelEndDishesOrder(string state)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        Dictionary<string, object> param2 = new Dictionary<string, object>();
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        string foodID = string.Empty;
        int foodNum = 0;
        // Splits id_food_order by position. Positions 0 to 14 look up food1 to food15 for the A
        // event; later positions look up food16 upward into param2 for the B event. TryGetValue
        // skips a missing key instead of throwing. With 17 entries, A gets food1 to food15 and B
        // gets food16 and food17.
        for (int i = 0; i < SupportTracking.id_food_order.Count; i++)
        {
            foodID = "food" + (i + 1);
            if (i < 15)
            {
                if (SupportTracking.id_food_order.TryGetValue(foodID, out foodNum))
                {
                    param[foodID] = foodNum;
                }
            }
            else
            {
                if (SupportTracking.id_food_order.TryGetValue(foodID, out foodNum))
                {
                    param2[foodID] = foodNum;
                }
            }

        }
        param["state"] = state;
        MyFirebase.getInstance().TrackEvent("LevelEndDishesOrderA", param);
        Facebook.Unity.FB.LogAppEvent("LevelEndDishesOrderA", 1, param);
        // The B event is always sent after A, even when param2 is empty; it then carries only
        // level, tier, id_res and state.
        LevelEndDishesOrder2(param2, state);
    }

    public static void LevelEndDishesOrder2(Dictionary<string, object> param, string state)
    {
        int tier = PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        string level = SupportTracking.FormatStringLevel(GameSetting.Num_Levels);
        // Adds the shared fields to the caller's dictionary itself, so the param2 passed in by
        // LevelEndDishesOrder is changed in place.
        param["level"] = level;
        param["tier"] = tier;
        param["id_res"] = GameSetting.idRestaurant;
        param["state"] = state;
        object food16;
        if (param.TryGetValue("food16", out food16))
        {
            Debug.LogError(food16);
        }
        MyFirebase.getInstance().TrackEvent("LevelEndDishesOrderB", param);
        Facebook.Unity.FB.LogAppEvent("LevelEndDishesOrderB", 1, param);
    }
    /// <summary>
    /// Maps restaurant ids 1 to 9 to the GetLevelDecorate() value of the matching decorate data
    /// class; any other id gives 0.
    /// </summary>
    static int GetDecorateCout(int idRes)
    {
        switch (idRes)
        {
            case 1:
                return DecorateBurgerData.GetLevelDecorate();
            case 2:
                return DecorateCakeData.GetLevelDecorate();
            case 3:
                return DecorateMexicanData.GetLevelDecorate();
            case 4:
                return DecorateDonutData.GetLevelDecorate();
            case 5:
                return DecorateSubwayData.GetLevelDecorate();
            case 6:
                return DecorateSushiData.GetLevelDecorate();
            case 7:
                return DecoratePizzaData.GetLevelDecorate();
            case 8:
                return DecorateSeafoodData.GetLevelDecorate();
            case 9:
                return DecorateCreamData.GetLevelDecorate();

            default:
                return 0;
        }
    }
    static int GetUpgradeCout(int idRes)
    {
        // Counts the upgrade keys of one restaurant whose stored PlayerPrefsX value is above 1. A
        // key left at the default 0, or at 1, is not counted, so stored values 0, 1, 2 and 3 give
        // 2.
        int numU = 0;
        switch (idRes)
        {
            case 1:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop1.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop1[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop2.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop2[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            // From id 3 to 6 the list number differs from the id: 3 reads ListKeyUpradeShop4, 4
            // reads Shop5, 5 reads Shop6 and 6 reads Shop3. Ids 1, 2, 7, 8 and 9 read the list
            // with their own number.
            case 3:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop4.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop4[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop5.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop5[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            case 5:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop6.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop6[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            case 6:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop3.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop3[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            case 7:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop7.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop7[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            case 8:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop8.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop8[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            case 9:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop9.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop9[i], 0) > 1)
                    {
                        numU++;
                    }
                }
                break;
            // Any id outside 1 to 9 leaves numU at 0.
            default:
                break;
        }
        return numU;
    }
}
