/// <summary>
/// Coins of the win bonus added to the level's coins, shown on the map's pantry counter.
/// </summary>
public static class AnimationWin
{
    public static int totalCoinBonus;
}
