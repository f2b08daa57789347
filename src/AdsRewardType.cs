namespace GameSupport
{
    /// <summary>
    /// What a rewarded video pays for.
    /// </summary>
    public enum AdsRewardType
    {
        Heart,
        Spin,
        X2
    }
}
