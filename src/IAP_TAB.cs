namespace GameSupport
{
    /// <summary>
    /// Tab the shop opens on.
    /// </summary>
    public enum IAP_TAB
    {
        TAB_GEM,
        TAB_BOOST,
        TAB_BUNDLES,
        TAB_FREE
    }
}
