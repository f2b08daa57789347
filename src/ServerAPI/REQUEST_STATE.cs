namespace ServerAPI
{
    /// <summary>
    /// Outcome of a game-server request as handed to its callback.
    /// </summary>
    public enum REQUEST_STATE
    {
        SUCESSED,
        FAILED
    }
}
