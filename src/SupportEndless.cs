/*
 * Holds static state and PlayerPrefs-backed helpers for endless mode across nine restaurants
 * indexed 0 to 8, from Burger to Cream. For a restaurant index it gives a reward-table suffix, a
 * localized display name, an unlock flag key and a best-score key. It keeps seven-slot arrays per
 * endless level for goals, timing and rewards, which other code fills and reads. It also decides
 * from campaign stars and level progress whether a restaurant's endless mode is available, and
 * stores the ticket count. The name and score helpers read the shared static indexRestaurant
 * rather than a parameter, so it must be set before calling them.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupportEndless : MonoBehaviour
{
    public const string NUM_TICKET_ENDLESS = "NUM_TICKET_ENDLESS";
    public const string KEY_OPEN_ENDLESS = "KEY_OPEN_ENDLESS";
    public static bool hasVipEndless = false;// check show coin ex

	public const int NumTicketAddUnlockBurger = 3;
    public const int NumTicketAddUnlock = 1;
    //Check unlock Restarant
    public const string OPEN_ENDLESS_BURGER = "OPEN_ENDLESS_BURGER";
    public const string OPEN_ENDLESS_CAKE = "OPEN_ENDLESS_CAKE";
    public const string OPEN_ENDLESS_MEXICAN = "OPEN_ENDLESS_MEXICAN";
    public const string OPEN_ENDLESS_DONUT = "OPEN_ENDLESS_DONUT";
    public const string OPEN_ENDLESS_SUBWAY = "OPEN_ENDLESS_SUBWAY";
    public const string OPEN_ENDLESS_SUSHI = "OPEN_ENDLESS_SUSHI";
    public const string OPEN_ENDLESS_PIZZA = "OPEN_ENDLESS_PIZZA";
    public const string OPEN_ENDLESS_SEAFOOD = "OPEN_ENDLESS_SEAFOOD";
    public const string OPEN_ENDLESS_CREAM = "OPEN_ENDLESS_CREAM";

    //Best Score
    public const string BEST_SCORE_BURGER = "BEST_SCORE_BURGER";
    public const string BEST_SCORE_CAKE = "BEST_SCORE_CAKE";
    public const string BEST_SCORE_MEXICAN = "BEST_SCORE_MEXICAN";
    public const string BEST_SCORE_DONUT = "BEST_SCORE_DONUT";
    public const string BEST_SCORE_SUBWAY = "BEST_SCORE_SUBWAY";
    public const string BEST_SCORE_SUSHI = "BEST_SCORE_SUSHI";
    public const string BEST_SCORE_PIZZA = "BEST_SCORE_PIZZA";
    public const string BEST_SCORE_SEAFOOD = "BEST_SCORE_SEAFOOD";
    public const string BEST_SCORE_CREAM = "BEST_SCORE_CREAM";


    // Info Info_Restaurant
    private static int num_full_star_burger = 45;
    private static int num_full_star_cake = 75;
    private static int num_full_star_other = 90;
    //Level Unclock Restaurant
    private static int start_lv_default = 41;
    private static int num_level_default = 30;
    public static int PriceUnlock = 149;
    public static int PriceCoinUnlock = 499;

    /// <summary>
    /// The shared current restaurant, read by CheckNameRestaurant, GetNameRestaurant and the
    /// high-score pair.
    /// </summary>
    public static int indexRestaurant = 0;// index restaurant

    //COIN EARN AMOUNT
    public const string COIN_EARN_ENDLESS = "COIN_EARN_ENDLESS";


    // indexRestaurantLol
    public const string KEY_INDEX_RESTAURANT = "KEY_INDEX_RESTAURANT";

    // Level Endless
    public const string KEY_LEVEL_ENDLESS = "KEY_LEVEL_ENDLESS";
    //price buy
    public static int priceBuyX1 = 199;
    public static int priceBuyX3 = 549;
    ////// Config Restaurant Endless
    // Endless Config
    // List Goal LEVEL 1=>7
    public static int[] List_Goal_Endless = new int[7];
    public static int[] List_Time_Cus = new int[7];
    public static int[] List_Time_Init_Cus = new int[7];
    public static int[] List_Time_Burn = new int[7];
    public static int[] List_Coin_Init_Vip = new int[7];

    // Endless Reward
    public static int[] List_Reward_Coin = new int[7];
    public static int[] List_Reward_Gem = new int[7];
    public static int[] List_Reward_HappyHour = new int[7];
    public static int[] List_Reward_Groceries = new int[7];
    public static int[] List_Reward_Lollipop = new int[7];
    public static int[] List_Reward_Ticket = new int[7];


    public enum State_Endless
    {
        NONE, PREPARE, START, STOP, PAUSE
    }
    /// <summary>
    /// Typed as the top-level State_Endless through global::, which is a different type from the
    /// nested enum declared just above.
    /// </summary>
    public static global::State_Endless StateEndless;// default Normal
    public static int LevelEndless = 0;// Level current is play

    public static int GoalEndless = 0;// Goal is reach
    public static int Id_Restaurant_Click = 0;// id rest nhan vao
    /// <summary>
    /// Indexed like the other reward arrays; RewardEndlessMap uses it only for the level-7 coin
    /// bonus.
    /// </summary>
    public static int[] List_Reward_Percent_Coin = new int[7];
    public static bool isTutorial = false;

    #region CONFIG
    /// <summary>
    /// Sums the stored "LevelUp" values over the restaurant's level range and compares the total to
    /// its threshold. Index 0 sums levels 1 to 15 against 45, and index 1 sums 16 to 40 against 75.
    /// Index 3 sums 41 + 30*1 = 71 to 100 against 90. A negative id keeps the 1 to 15 range but
    /// uses the threshold of 90.
    /// </summary>
    public static bool GetStarRestaurant(int idRestaurant)
    {
        int total = 0;
        int firstLevel = 1, lastLevel = 15;
        if (idRestaurant == 1)
        {
            firstLevel = 16; lastLevel = 40;
        }
        else if (idRestaurant > 1)
        {
            firstLevel = start_lv_default + num_level_default * (idRestaurant - 2);
            lastLevel = firstLevel + num_level_default - 1;
        }
        
        for (int i = firstLevel; i <= lastLevel; i++)
        {
            total += PlayerPrefs.GetInt("LevelUp" + i, 0);
        }
 
        if (idRestaurant == 0)
        {
            if (total >= num_full_star_burger)
                return true;
        }
        else if (idRestaurant == 1)
        {
            if (total >= num_full_star_cake)
                return true;
        }
        else
        {
            if (total >= num_full_star_other)
                return true;
        }

        return false;
    }
    // Check name restaurant endless
    public static string CheckNameRestaurant()
    {
        switch (indexRestaurant)
        {
            case 0:
                return "Burger";
            case 1:
                return "Cake";
            case 2:
                return "Mexican";
            case 3:
                return "Donut";
            case 4:
                return "Subway";
            case 5:
                return "Sushi";
            case 6:
                return "Pizza";
            case 7:
                return "Seafood";
            case 8:
                return "Cream";
        }
        return string.Empty;
    }
    /// <summary>
    /// Japanese uses a separate set of text keys from every other language. Any index outside 0 to
    /// 8 returns an empty string.
    /// </summary>
    public static string GetNameRestaurant()
    {
        switch (indexRestaurant)
        {
            case 0:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_124");
                return LocalizationText.GetText("981");
            case 1:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_125");
                return LocalizationText.GetText("982");
            case 2:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_127");
                return LocalizationText.GetText("984");
            case 3:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_128");
                return LocalizationText.GetText("985");
            case 4:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_129");
                return LocalizationText.GetText("986");
            case 5:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_126");
                return LocalizationText.GetText("983");
            case 6:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_130");
                return LocalizationText.GetText("987");
            case 7:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_131");
                return LocalizationText.GetText("988");
            case 8:
                if (LocalizationText.GetLanguage() != "JA")
                    return LocalizationText.GetText("ui_132");
                return LocalizationText.GetText("989");

        }
        return string.Empty;
    }
    /// <summary>
    /// Availability from campaign progress. Burger opens when the current level is past 15 with at
    /// least 17 stars over levels 1 to 15, when the unlocked level is past 15, or when
    /// KEY_OPEN_ENDLESS is 1. Cake needs a current level past 40. Index 2 and up need a level past
    /// 40 + (id-1)*30, that is 70 for index 2 and 100 for index 3, which is the end of each one's
    /// own range. Negative ids return false.
    /// </summary>
    public static bool GetLevelRestaurant(int idRestaurant)
    {
        int _levelCurrentPlay = GameConstan.GetLevelOpen();
        if (idRestaurant == 0)
        {
            if ((_levelCurrentPlay > 15 && GetStarBurger() >= 17) || GameConstan.GetLevelUnlock() > 15 || PlayerPrefs.GetInt(SupportEndless.KEY_OPEN_ENDLESS) == 1)
                return true;
        }
        else if (idRestaurant == 1)
        {
            if (_levelCurrentPlay > 40)
                return true;
        }
        else if (idRestaurant >= 2)
        {
            int _lv_unLock = (SupportEndless.start_lv_default - 1) + ((idRestaurant - 1) * SupportEndless.num_level_default);
            if (_levelCurrentPlay > _lv_unLock)
                return true;
        }

        return false;
    }
    /// <summary>
    /// Same sum as GetStarRestaurant(0) over levels 1 to 15, but returned as a raw total without a
    /// threshold.
    /// </summary>
    public static int GetStarBurger()
    {
        int _star = 0;
        for (int i = 1; i < 16; i++)
        {
            _star += PlayerPrefs.GetInt("LevelUp" + i);
        }
        return _star;
    }
    // Check  restaurant have unlock Endless
    public static bool CheckUnlockEndless(int idRestaurant)
    {
        bool _openRest = false;
        switch (idRestaurant)
        {
            case 0:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_BURGER) == 1)
                    _openRest = true;
                break;
            case 1:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_CAKE) == 1)
                    _openRest = true;
                break;
            case 2:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_MEXICAN) == 1)
                    _openRest = true;
                break;
            case 3:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_DONUT) == 1)
                    _openRest = true;
                break;
            case 4:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_SUBWAY) == 1)
                    _openRest = true;
                break;
            case 5:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_SUSHI) == 1)
                    _openRest = true;
                break;
            case 6:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_PIZZA) == 1)
                    _openRest = true;
                break;
            case 7:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_SEAFOOD) == 1)
                    _openRest = true;
                break;
            case 8:
                if (PlayerPrefs.GetInt(OPEN_ENDLESS_CREAM) == 1)
                    _openRest = true;
                break;
        }
        return _openRest;
    }


    //set key unlock
    public static void SetKeyUnlockEndless(int idRestaurant)
    {
        switch (idRestaurant)
        {
            case 0:
                DataSyncUtils.SetInt(OPEN_ENDLESS_BURGER, 1);
                break;
            case 1:
                DataSyncUtils.SetInt(OPEN_ENDLESS_CAKE, 1);
                break;
            case 2:
                DataSyncUtils.SetInt(OPEN_ENDLESS_MEXICAN, 1);
                break;
            case 3:
                DataSyncUtils.SetInt(OPEN_ENDLESS_DONUT, 1);
                break;
            case 4:
                DataSyncUtils.SetInt(OPEN_ENDLESS_SUBWAY, 1);
                break;
            case 5:
                DataSyncUtils.SetInt(OPEN_ENDLESS_SUSHI, 1);
                break;
            case 6:
                DataSyncUtils.SetInt(OPEN_ENDLESS_PIZZA, 1);
                break;
            case 7:
                DataSyncUtils.SetInt(OPEN_ENDLESS_SEAFOOD, 1);
                break;
            case 8:
                DataSyncUtils.SetInt(OPEN_ENDLESS_CREAM, 1);
                break;
        }
    }

    #endregion

    #region HIGHT_SCORE
    //getset hitght score endless mode
    public static void SetHightScoreEndless(int score)
    {
        switch (indexRestaurant)
        {
            case 0:
                DataSyncUtils.SetInt(BEST_SCORE_BURGER, score);
                break;
            case 1:
                DataSyncUtils.SetInt(BEST_SCORE_CAKE, score);
                break;
            case 2:
                DataSyncUtils.SetInt(BEST_SCORE_MEXICAN, score);
                break;
            case 3:
                DataSyncUtils.SetInt(BEST_SCORE_DONUT, score);
                break;
            case 4:
                DataSyncUtils.SetInt(BEST_SCORE_SUBWAY, score);
                break;
            case 5:
                DataSyncUtils.SetInt(BEST_SCORE_SUSHI, score);
                break;
            case 6:
                DataSyncUtils.SetInt(BEST_SCORE_PIZZA, score);
                break;
            case 7:
                DataSyncUtils.SetInt(BEST_SCORE_SEAFOOD, score);
                break;
            case 8:
                DataSyncUtils.SetInt(BEST_SCORE_CREAM, score);
                break;

        }
    }


    //get hight score endless
    public static int GetHightScoreEndless()
    {
        switch (indexRestaurant)
        {
            case 0:
                return PlayerPrefs.GetInt(BEST_SCORE_BURGER, 0);
            case 1:
                return PlayerPrefs.GetInt(BEST_SCORE_CAKE, 0);
            case 2:
                return PlayerPrefs.GetInt(BEST_SCORE_MEXICAN, 0);
            case 3:
                return PlayerPrefs.GetInt(BEST_SCORE_DONUT, 0);
            case 4:
                return PlayerPrefs.GetInt(BEST_SCORE_SUBWAY, 0);
            case 5:
                return PlayerPrefs.GetInt(BEST_SCORE_SUSHI, 0);
            case 6:
                return PlayerPrefs.GetInt(BEST_SCORE_PIZZA, 0);
            case 7:
                return PlayerPrefs.GetInt(BEST_SCORE_SEAFOOD, 0);
            case 8:
                return PlayerPrefs.GetInt(BEST_SCORE_CREAM, 0);
        }
        return 0;
    }
    #endregion
    #region TICKET
    //set ticket endless
    public static void SetTicketEndless(int numberSet)
    {
        DataSyncUtils.SetInt(NUM_TICKET_ENDLESS, numberSet);
    }
    /// <summary>
    /// Reads the stored count, adds numberAdd and writes the sum back. A negative numberAdd lowers
    /// the count, and the analytics call fires only for positive additions.
    /// </summary>
    public static void AddTicketEndless(int numberAdd)
    {
        DataSyncUtils.SetInt(NUM_TICKET_ENDLESS, (GetTicketEndless() + numberAdd));
        if (numberAdd > 0)
            UnityAnalyticsManager.Buffet_ticket_collected();
    }

    //get ticket endless
    public static int GetTicketEndless()
    {
        return PlayerPrefs.GetInt(NUM_TICKET_ENDLESS, 0);
    }
    #endregion
}
