using System;
using ServerAPI;

/// <summary>
/// Asks the game server how many unread mails wait in the player's inbox (the map's mail badge).
/// </summary>
public class EmailManager : Singleton<EmailManager>
{
    /// <summary>
    /// Calls back with the unread count; not called when the server cannot answer.
    /// </summary>
    public void HasEmailItem(Action<int> callBack)
    {
        new APIHasMail((RequestResult result) =>
        {
            APIHasEmailResult hasEmail = result.data as APIHasEmailResult;
            if (result.state == REQUEST_STATE.SUCESSED && hasEmail != null && hasEmail.status == APIServerHandler.STATUS_SUCCESS)
            {
                callBack(hasEmail.hasEmail);
            }
        }).Send();
    }
}
