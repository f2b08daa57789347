namespace BestHTTP.Authentication
{
    /// <summary>
    /// Known types of HTTP Authentications.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        /// Unknwon, custom scheme type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Basic type.
        /// </summary>
        Basic,

        /// <summary>
        /// Digest type.
        /// </summary>
        Digest
    }
}
