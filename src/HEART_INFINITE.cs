namespace GameSupport
{
    /// <summary>
    /// Whether infinite hearts are running (NONE: hearts are spent as usual).
    /// </summary>
    public enum HEART_INFINITE
    {
        NONE,
        INFINITE
    }
}
