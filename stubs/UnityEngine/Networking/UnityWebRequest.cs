// Stands in for Unity's UnityEngine.Networking (UnityWebRequest, DownloadHandler): a GET over HttpClient, completed on the player loop (stand-in; see README).
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private UnityWebRequestAsyncOperation operation;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        /// <summary>Seconds; 0 means no timeout.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        /// <summary>Starts the request once; yield the operation (or poll isDone) for the answer.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be reused");
            }
            operation = new UnityWebRequestAsyncOperation(this);
            // The method property is not consulted, so every request is fetched as a GET, unlike
            // Unity, which sends the verb set on the request.
            WebFetch.Get(url, timeout, (status, body, err) =>
            {
                responseCode = status;
                isHttpError = status >= 400;
                isNetworkError = err != null && !isHttpError;
                error = err == null ? null : (isHttpError ? "HTTP/1.1 " + status + " " + err : err);
                if (downloadHandler != null)
                {
                    downloadHandler.data = body ?? new byte[0];
                }
                isDone = true;
                operation.Complete();
            });
            return operation;
        }

        /// <summary>
        /// This does nothing here; Unity's Dispose releases the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; }

        internal void Complete()
        {
            Finish();
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text => WebFetch.Decode(data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
