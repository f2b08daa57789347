using System;

/// <summary>
/// A reward bundle: coins, whisks, tickets, boosters and infinite-heart seconds. The *Percent
/// fields are cumulative roll thresholds (0..99) when the model is a reward table to draw from;
/// level, stars and tie are shown only.
/// </summary>
[Serializable]
public class ModelReward
{
    public int coin;
    public int whisk;
    public int tickets;
    public int boostCake;
    public int boostIce;
    public int boostServe;
    public int boostX2;
    public int boostTime;
    public int boostPan;
    public int infiniteHeart;
    public int level;
    public int stars;
    public int tie;

    public int coinPercent;
    public int whiskPercent;
    public int boostCakePercent;
    public int boostIcePercent;
    public int boostServePercent;
    public int boostX2Percent;
    public int boostTimePercent;
    public int boostPanPercent;
}
