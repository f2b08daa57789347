/// <summary>
/// Reward tier of a daily-goal task (coins and diamonds).
/// </summary>
public enum DailyReward
{
    Coin500Diamond1,
    Coin800Diamond1,
    Coin1000Diamond2
}
