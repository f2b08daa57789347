namespace BestHTTP
{
    using BestHTTP.Extensions;

    /// <summary>
    /// All protocol that wants to work must implement this interface.
    /// </summary>
    public interface IProtocol
    {
        /// <summary>
        /// True, if the protocol is closed.
        /// </summary>
        bool IsClosed { get; }

        /// <summary>
        /// Called multiple times per frames, this function can send and/or receive data.
        /// </summary>
        void HandleEvents();
    }
}
