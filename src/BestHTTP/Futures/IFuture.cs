/*
 * Declares the processing states of a future and the callback shapes it uses for completion,
 * errors and values.
 */
using System;

namespace BestHTTP.Futures
{
    /// <summary>
    /// Processing states of a Future.
    /// </summary>
    public enum FutureState
    {
        Pending,
        Processing,
        Success,
        Error
    }

    /// <summary>
    /// Receives the whole future rather than only its value.
    /// </summary>
    public delegate void FutureCallback<T>     (IFuture<T> future);
    public delegate void FutureErrorCallback   (Exception error);
    public delegate void FutureValueCallback<T>(T value);
}
