// Stands in for the BestHTTP types that src/BestHTTP's fragments name: ConnectionBase, IFuture<T>, EventSource, Message (stand-in; see README).
using System;
using BestHTTP.Futures;

namespace BestHTTP
{
    /// <summary>A connection to a server; named by the fragments' recycled-connection delegate.</summary>
    public abstract class ConnectionBase
    {
    }
}

namespace BestHTTP.Futures
{
    /// <summary>A value that arrives later, as the fragments' future callbacks receive it.</summary>
    public interface IFuture<T>
    {
        FutureState state { get; }
        T value { get; }
        Exception error { get; }
    }
}

namespace BestHTTP.ServerSentEvents
{
    /// <summary>A server-sent events source; named by the fragments' event delegates.</summary>
    public class EventSource
    {
        public EventSource(Uri uri) { Uri = uri; }

        public Uri Uri { get; private set; }
    }

    /// <summary>One server-sent event.</summary>
    public class Message
    {
        public string Id { get; set; }
        public string Event { get; set; }
        public string Data { get; set; }

        public override string ToString() { return Data; }
    }
}
