// Stands in for Unity's WWW: local files read at once, http(s) fetched with HttpClient and completed on the player loop (stand-in; see README).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Yield it in a coroutine, or poll isDone. A local file (file://, jar:file://) is done on return.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private byte[] data = new byte[0];
        private AssetBundle bundle;
        private bool disposed;

        public string url { get; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public float progress => isDone ? 1f : 0f;
        public byte[] bytes => data;
        public string text => WebFetch.Decode(data);
        public override bool keepWaiting => !isDone;

        public WWW(string url)
        {
            this.url = url;
            WebFetch.Get(url, 0, (status, body, err) =>
            {
                if (disposed)
                {
                    return;
                }
                data = body ?? new byte[0];
                error = err == null ? null : (status > 0 ? status + " " + err : err);
                isDone = true;
            });
        }

        /// <summary>A new blank texture sized from the image (8x8 when the data is not an image).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(8, 8);
                tex.LoadImage(data);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            tex.LoadImage(data);
        }

        /// <summary>The downloaded bundle (its contents are blank placeholders); null on error.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isDone && error == null)
                {
                    bundle = AssetBundle.Open(url);
                }
                return bundle;
            }
        }

        public void Dispose()
        {
            disposed = true;
        }

        /// <summary>Nothing is cached here: each call reads or downloads the source again.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    /// <summary>Shared fetching for WWW and UnityWebRequest.</summary>
    internal static class WebFetch
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>done(status, body, error) runs on the player loop (at once for a local file); error is null on success, the reason phrase for an HTTP error status.</summary>
        internal static void Get(string url, int timeoutSeconds, Action<int, byte[], string> done)
        {
            string path = LocalPath(url);
            if (path != null)
            {
                if (File.Exists(path))
                {
                    done(200, File.ReadAllBytes(path), null);
                }
                else
                {
                    done(0, null, "Couldn't open file " + path);
                }
                return;
            }
            // This machine has no network but its own: a remote host is not looked up and answers as unreachable.
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || !(uri.IsLoopback || uri.Host == "localhost"))
            {
                Engine.Post(() => done(0, null, "Cannot resolve destination host"));
                return;
            }
            Task.Run(async () =>
            {
                int status = 0;
                byte[] body = null;
                string error = null;
                try
                {
                    using (CancellationTokenSource cts = new CancellationTokenSource(timeoutSeconds > 0 ? TimeSpan.FromSeconds(timeoutSeconds) : Timeout.InfiniteTimeSpan))
                    using (HttpResponseMessage response = await client.GetAsync(url, cts.Token))
                    {
                        status = (int)response.StatusCode;
                        body = await response.Content.ReadAsByteArrayAsync(cts.Token);
                        if (!response.IsSuccessStatusCode)
                        {
                            error = response.ReasonPhrase ?? response.StatusCode.ToString();
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    error = "Request timeout";
                }
                catch (Exception e)
                {
                    error = e.InnerException?.Message ?? e.Message;
                }
                Engine.Post(() => done(status, body, error));
            });
        }

        /// <summary>The file a file:// URL names; jar:file://A!/assets/B is taken as the file B in the folder A.</summary>
        internal static string LocalPath(string url)
        {
            string p;
            if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
            {
                p = url.Substring(11).Replace("!/assets/", "/");
            }
            else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                p = url.Substring(7);
            }
            else
            {
                return null;
            }
            p = Uri.UnescapeDataString(p);
            while (p.StartsWith("//"))
            {
                p = p.Substring(1);
            }
            if (p.Length > 2 && p[0] == '/' && p[2] == ':')
            {
                p = p.Substring(1);
            }
            return p;
        }

        internal static string Decode(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return "";
            }
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }
    }
}
