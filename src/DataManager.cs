using UnityEngine;

/// <summary>
/// Reward tables set in the Inspector (defaults below stand in when none are set) and the
/// back-key lock held while a scene loads.
/// </summary>
public class DataManager : SingletonPersistent<DataManager>
{
    public ModelReward reward6LevelsQuestWeekend = new ModelReward { coin = 500, boostCake = 1 };
    public ModelReward reward12LevelsQuestWeekend = new ModelReward { coin = 1000, whisk = 10, boostIce = 1 };
    public ModelReward reward7DaysDailyGoal = new ModelReward { coin = 1000, whisk = 10 };

    /// <summary>
    /// Cumulative thresholds for the booster of a hard daily task.
    /// </summary>
    public ModelReward rewardHardTypeDailyGoal = new ModelReward
    {
        boostCakePercent = 20, boostIcePercent = 40, boostServePercent = 60,
        boostX2Percent = 80, boostTimePercent = 90, boostPanPercent = 99
    };

    /// <summary>
    /// The shop's free daily gift: amounts and cumulative thresholds.
    /// </summary>
    public ModelReward rewardDailyRewardIAP = new ModelReward
    {
        coin = 200, coinPercent = 40, whisk = 2, whiskPercent = 55,
        boostIce = 1, boostIcePercent = 65, boostCake = 1, boostCakePercent = 75,
        boostServe = 1, boostServePercent = 85, boostPan = 1, boostPanPercent = 90,
        boostX2 = 1, boostX2Percent = 95, boostTime = 1, boostTimePercent = 99
    };

    /// <summary>
    /// True while the back key must be ignored (during a scene load).
    /// </summary>
    public static bool isBackKeyLocked { get; private set; }

    public static void OnLockBackKey()
    {
        isBackKeyLocked = true;
    }

    public static void OnUnlockBackKey()
    {
        isBackKeyLocked = false;
    }
}
