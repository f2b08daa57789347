// Stands in for BestHTTP's HTTPResponse: status, headers and body of a finished request (stand-in; see README).
using System.Net.Http;
using System.Text;

namespace BestHTTP
{
    /// <summary>What the server answered: status code and message, body as bytes or UTF-8 text.</summary>
    public class HTTPResponse
    {
        string text;

        internal HTTPResponse(HttpResponseMessage reply, byte[] data)
        {
            StatusCode = (int)reply.StatusCode;
            Message = reply.ReasonPhrase ?? string.Empty;
            Data = data ?? new byte[0];
        }

        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
        public byte[] Data { get; private set; }

        public string DataAsText
        {
            get { return text ?? (text = Encoding.UTF8.GetString(Data)); }
        }
    }
}
