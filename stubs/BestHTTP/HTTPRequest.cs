// Stands in for BestHTTP's HTTPRequest: real HTTP over HttpClient, finished callback on the player loop (stand-in; see README).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP.Forms;

namespace BestHTTP
{
    /// <summary>HTTP verbs a request can use.</summary>
    public enum HTTPMethods
    {
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch,
        Merge,
        Options
    }

    /// <summary>Life of a request; the finished callback sees one of the last five.</summary>
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }

    /// <summary>
    /// One HTTP request. Send() starts it on a worker; the callback runs on the player loop
    /// (Engine.Post) with the response, or with null and State Error/Aborted/ConnectionTimedOut/TimedOut.
    /// Form fields go url-encoded; RawData, when set, is the body.
    /// </summary>
    public class HTTPRequest
    {
        static readonly HttpRequestOptionsKey<HTTPRequest> OwnerKey = new HttpRequestOptionsKey<HTTPRequest>("BestHTTP.HTTPRequest");
        static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            ConnectCallback = ConnectAsync
        }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        CancellationTokenSource abort;
        volatile bool connectTimedOut;
        int finished;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            Timeout = TimeSpan.FromSeconds(60);
            ConnectTimeout = TimeSpan.FromSeconds(20);
            State = HTTPRequestStates.Initial;
        }

        public Uri Uri { get; set; }
        public HTTPMethods MethodType { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public TimeSpan Timeout { get; set; }
        public TimeSpan ConnectTimeout { get; set; }
        public HTTPFormUsage FormUsage { get; set; }
        public byte[] RawData { get; set; }
        public HTTPRequestStates State { get; private set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public void AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            abort = new CancellationTokenSource();
            Task.Run(Run);
            return this;
        }

        /// <summary>Stops a request in flight; its callback then runs with State Aborted.</summary>
        public void Abort()
        {
            if (abort == null || State >= HTTPRequestStates.Finished) return;
            abort.Cancel();
        }

        async Task Run()
        {
            State = HTTPRequestStates.Processing;
            using (var timeout = new CancellationTokenSource(Timeout))
            using (var linked = CancellationTokenSource.CreateLinkedTokenSource(timeout.Token, abort.Token))
            {
                try
                {
                    HttpRequestMessage message = BuildMessage();
                    using (HttpResponseMessage reply = await Client.SendAsync(message, HttpCompletionOption.ResponseContentRead, linked.Token))
                    {
                        byte[] data = await reply.Content.ReadAsByteArrayAsync(linked.Token);
                        Finish(HTTPRequestStates.Finished, new HTTPResponse(reply, data), null);
                    }
                }
                catch (Exception ex)
                {
                    HTTPRequestStates state = abort.IsCancellationRequested ? HTTPRequestStates.Aborted
                        : connectTimedOut ? HTTPRequestStates.ConnectionTimedOut
                        : timeout.IsCancellationRequested ? HTTPRequestStates.TimedOut
                        : HTTPRequestStates.Error;
                    Finish(state, null, state == HTTPRequestStates.Aborted ? null : ex);
                }
            }
        }

        HttpRequestMessage BuildMessage()
        {
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            message.Options.Set(OwnerKey, this);
            HttpContent content = null;
            if (RawData != null)
            {
                content = new ByteArrayContent(RawData);
            }
            else if (fields.Count > 0)
            {
                // FormUsage is ignored in this stub, so fields always go url-encoded, unlike
                // BestHTTP, which sends them as multipart/form-data when FormUsage is Multipart.
                content = new FormUrlEncodedContent(fields);
            }
            foreach (var h in headers)
            {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    // A form sets its own body type; the header applies to RawData.
                    if (content is ByteArrayContent && RawData != null)
                    {
                        content.Headers.Remove("Content-Type");
                        content.Headers.TryAddWithoutValidation("Content-Type", h.Value);
                    }
                }
                else if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && content != null)
                {
                    content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            message.Content = content;
            return message;
        }

        void Finish(HTTPRequestStates state, HTTPResponse response, Exception exception)
        {
            if (Interlocked.Exchange(ref finished, 1) != 0) return;
            UnityEngine.Engine.Post(() =>
            {
                State = state;
                Response = response;
                Exception = exception;
                if (Callback != null) Callback(this, response);
            });
        }

        /// <summary>Opens the TCP connection within the request's ConnectTimeout, marking the request when it runs out.</summary>
        static async ValueTask<System.IO.Stream> ConnectAsync(SocketsHttpConnectionContext context, CancellationToken token)
        {
            HTTPRequest owner;
            context.InitialRequestMessage.Options.TryGetValue(OwnerKey, out owner);
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            using (var connect = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                if (owner != null) connect.CancelAfter(owner.ConnectTimeout);
                try
                {
                    await socket.ConnectAsync(context.DnsEndPoint, connect.Token);
                    return new NetworkStream(socket, true);
                }
                catch (OperationCanceledException) when (!token.IsCancellationRequested)
                {
                    socket.Dispose();
                    if (owner != null) owner.connectTimedOut = true;
                    throw new TimeoutException("Connection timed out: " + context.DnsEndPoint);
                }
                catch
                {
                    socket.Dispose();
                    throw;
                }
            }
        }
    }
}
