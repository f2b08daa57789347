// Stands in for the BestHTTP types that src/BestHTTP's fragments name: ConnectionBase, IFuture<T>, EventSource, Message (stand-in; see README).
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
    }
}

namespace BestHTTP.ServerSentEvents
{
    /// <summary>A server-sent events source; named by the fragments' event delegates.</summary>
    public class EventSource
    {
    }

    /// <summary>One server-sent event.</summary>
    public class Message
    {
    }
}
