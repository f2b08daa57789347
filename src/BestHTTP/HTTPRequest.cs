/*
 * Declares the callback signatures a request reports through, plus the retry-cause and protocol
 * enums.
 */
#define CONNECT_WITH_PROXY

using System;
using System.Collections.Generic;

using BestHTTP.Extensions;
using BestHTTP.Logger;

namespace BestHTTP
{
#pragma warning disable 1591

    /// <summary>
    /// Called before every header send. You can use it to redirect the request.
    /// </summary>
    public delegate void OnBeforeHeaderSendDelegate       (HTTPRequest req);

    /// <summary>
    /// Called when the whole content is downloaded.
    /// </summary>
    public delegate void OnRequestFinishedDelegate        (HTTPRequest originalRequest, HTTPResponse response);

    /// <summary>
    /// Progress callbacks pass the bytes handled so far together with the total length.
    /// </summary>
    public delegate void OnUploadProgressDelegate         (HTTPRequest originalRequest, long uploaded, long uploadLength);
    public delegate void OnDownloadProgressDelegate       (HTTPRequest originalRequest, long downloaded, long downloadLength);

    /// <summary>
    /// Returns a bool, so a handler gives an answer for each redirect target.
    /// </summary>
    public delegate bool OnBeforeRedirectionDelegate      (HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);

    public delegate void OnHeaderEnumerationDelegate      (string header, List<string> values);

    internal delegate void HTTPConnectionRecycledDelegate (ConnectionBase conn);

#pragma warning restore

    /// <summary>
    /// None is 0, so a default RetryCauses value means no retry cause.
    /// </summary>
    internal enum RetryCauses
    {
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate
    }

    /// <summary>
    /// Unknown is 0, so it is the default value.
    /// </summary>
    public enum SupportedProtocols
    {
        Unknown,
        HTTP,
        WebSocket,
        ServerSentEvents
    }
}
