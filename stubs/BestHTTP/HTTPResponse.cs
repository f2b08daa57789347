// Stands in for BestHTTP's HTTPResponse: status, headers and body of a finished request (stand-in; see README).
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace BestHTTP
{
    /// <summary>What the server answered: status code and message, headers, body as bytes or UTF-8 text.</summary>
    public class HTTPResponse
    {
        string text;

        internal HTTPResponse(HttpResponseMessage reply, byte[] data)
        {
            StatusCode = (int)reply.StatusCode;
            Message = reply.ReasonPhrase ?? string.Empty;
            Data = data ?? new byte[0];
            Headers = new Dictionary<string, List<string>>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var h in reply.Headers.Concat(reply.Content.Headers))
            {
                List<string> values;
                if (!Headers.TryGetValue(h.Key, out values)) Headers[h.Key] = values = new List<string>();
                values.AddRange(h.Value);
            }
        }

        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
        public byte[] Data { get; private set; }
        public Dictionary<string, List<string>> Headers { get; private set; }

        public string DataAsText
        {
            get { return text ?? (text = Encoding.UTF8.GetString(Data)); }
        }

        public string GetFirstHeaderValue(string name)
        {
            List<string> values;
            return Headers.TryGetValue(name, out values) && values.Count > 0 ? values[0] : null;
        }
    }
}
