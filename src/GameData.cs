using UnityEngine;

namespace GameSupport
{
    /// <summary>
    /// Global game state: the last game's result, the player's level, the coin pantry and the
    /// daily-goal streak (both saved), and rewards credited from a ModelReward.
    /// </summary>
    public static class GameData
    {
        /// <summary>
        /// State of the last game, read on the map (e.g. WIN, FAIL) and in endless mode.
        /// </summary>
        public static GameState gameState;

        /// <summary>
        /// Set when coins went into the pantry, so the map plays the count-up once and clears it.
        /// </summary>
        public static bool changeCoinPantry;

        /// <summary>
        /// True while the gameplay settings come from the level table (LoadInfoGameplay) rather
        /// than from the endless stage settings.
        /// </summary>
        public static bool isCallDBExactly { get; private set; }

        /// <summary>
        /// The current language code (e.g. "EN", "JA").
        /// </summary>
        public static string language
        {
            get { return LocalizationText.GetLanguage(); }
        }

        /// <summary>
        /// Coins saved up in the pantry pack until it is bought or reset.
        /// </summary>
        public static int totalCoinPantry
        {
            get { return PlayerPrefs.GetInt("TOTAL_COIN_PANTRY", 0); }
            set { DataSyncUtils.SetInt("TOTAL_COIN_PANTRY", value); }
        }

        /// <summary>
        /// Levels won today, cleared when the daily-happiness day ends.
        /// </summary>
        public static int countTotalWinLevel
        {
            get { return PlayerPrefs.GetInt("COUNT_TOTAL_WIN_LEVEL", 0); }
            set { DataSyncUtils.SetInt("COUNT_TOTAL_WIN_LEVEL", value); }
        }

        /// <summary>
        /// Days in a row with the daily goal completed (the 7-day chest opens at 7).
        /// </summary>
        public static int totalDaysCompleteDailyGoal
        {
            get { return PlayerPrefs.GetInt("TOTAL_DAYS_COMPLETE_DAILY_GOAL", 0); }
            set { DataSyncUtils.SetInt("TOTAL_DAYS_COMPLETE_DAILY_GOAL", value); }
        }

        public static void CallDBExactly()
        {
            isCallDBExactly = true;
            CallMenus(true);
        }

        public static void UnCallDBExactly()
        {
            isCallDBExactly = false;
            CallMenus(false);
        }

        /// <summary>
        /// The order classes keep to the level's menu rows (IndexFood*.isCall) only while the settings
        /// come from the level table; an endless run orders from its whole menu.
        /// </summary>
        private static void CallMenus(bool call)
        {
            IndexFood.isCall = IndexFood1.isCall = IndexFood2.isCall = IndexFood3.isCall = IndexFood4.isCall = call;
            IndexFood6.isCall = IndexFood7.isCall = IndexFood8.isCall = IndexFood9.isCall = call;
        }

        /// <summary>
        /// The highest level the player has reached.
        /// </summary>
        public static int OnGetLevel()
        {
            return GameConstan.GetLevelOpen();
        }

        /// <summary>
        /// Credits every part of the reward without showing a gift box.
        /// </summary>
        public static void OnRewardByModelReward(ModelReward modelReward)
        {
            if (modelReward == null)
            {
                return;
            }
            if (modelReward.coin > 0)
            {
                GameConstan.AddCoin(modelReward.coin, false);
            }
            if (modelReward.whisk > 0)
            {
                GameConstan.AddGem(modelReward.whisk, false);
            }
            if (modelReward.boostIce > 0)
            {
                GameConstan.AddNumberBoostStopTime(modelReward.boostIce);
            }
            if (modelReward.boostCake > 0)
            {
                GameConstan.AddNumberCupcake(modelReward.boostCake);
            }
            if (modelReward.boostServe > 0)
            {
                GameConstan.AddNumberBoostServeFast(modelReward.boostServe);
            }
            if (modelReward.boostPan > 0)
            {
                GameConstan.AddNumberNotFire(modelReward.boostPan);
            }
            if (modelReward.boostX2 > 0)
            {
                GameConstan.AddNumberDoubleCoin(modelReward.boostX2);
            }
            if (modelReward.boostTime > 0)
            {
                GameConstan.AddNumberFastCook(modelReward.boostTime);
            }
            if (modelReward.infiniteHeart > 0)
            {
                TimerHeart.OnAddSeconds(modelReward.infiniteHeart);
            }
            if (modelReward.tickets > 0)
            {
                SupportEndless.AddTicketEndless(modelReward.tickets);
            }
        }
    }
}
