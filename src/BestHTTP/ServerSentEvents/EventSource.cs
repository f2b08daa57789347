#define CONSOLE_DEBUG

using System;

using BestHTTP.Extensions;

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Delegate for the <see cref="EventSource"/>'s events that carry a message.
    /// </summary>
    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Delegate for the <see cref="EventSource"/>'s OnError event.
    /// </summary>
    public delegate void OnErrorDelegate(EventSource eventSource, string error);
}
