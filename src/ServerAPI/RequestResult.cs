namespace ServerAPI
{
    /// <summary>
    /// What a game-server request hands to its callback: the outcome and, on success, the parsed
    /// result (an APIRequestResult or model), on failure the reason text when there is one.
    /// </summary>
    public class RequestResult
    {
        public REQUEST_STATE state;
        public object data;

        public RequestResult(REQUEST_STATE state, object data = null)
        {
            this.state = state;
            this.data = data;
        }
    }
}
