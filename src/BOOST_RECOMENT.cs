namespace GameSupport
{
    /// <summary>
    /// The booster recommended on the level screen; NONE when there is none.
    /// </summary>
    public enum BOOST_RECOMENT
    {
        NONE,
        PAN
    }
}
