namespace BestHTTP.Forms
{
    /// <summary>
    /// Describes which type of <see cref="T:BestHTTP.Forms.IHTTPForm"/> a <see cref="T:BestHTTP.HTTPRequest"/> should use.
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// Usage is determined by its content.
        /// </summary>
        Automatic,
        /// <summary>
        /// Url encoded form usage.
        /// </summary>
        UrlEncoded,
        /// <summary>
        /// Multipart form usage.
        /// </summary>
        Multipart,
        /// <summary>
        /// Direct JSon form submit.
        /// </summary>
        RawJSon,
        /// <summary>
        /// Special encoding desgined for unity.
        /// </summary>
        Unity,
    }
}
