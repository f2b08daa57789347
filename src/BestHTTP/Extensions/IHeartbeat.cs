using System;

namespace BestHTTP.Extensions
{
    /// <summary>
    /// Must be implemented to receive heartbeat updates from the <see cref="HeartbeatManager"/>.
    /// </summary>
    public interface IHeartbeat
    {
        /// <summary>
        /// Called by the heartbeat manager.
        /// </summary>
        /// <param name="dif">Elapsed time since the last call.</param>
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
