namespace GameSupport
{
    /// <summary>
    /// What the shop was opened to buy; anything but NONE brings back the infinite-heart popup
    /// when the shop closes.
    /// </summary>
    public enum IAP_BUY_TYPE
    {
        NONE,
        HEART_INFINITE
    }
}
