/*
 * Extends the login result with cloud-login flags. base.Parse fills the login fields first, then
 * this Parse reads four more keys from the same jsonData. A key that is absent keeps its default,
 * and any exception is dropped.
 */
using System;

[Serializable]
public class APILoginCloudResult : APILoginResult
{
    /// <summary>
    /// This is a separate field from the base class's ShowChoicePopup; both are filled from
    /// show_choice_popup, the base one inside base.Parse.
    /// </summary>
    public int ShowChoicePopup;
    public int ReloginAsNew;
    public string OtherDatas;
    public int IsFirstLoginCloud;

    public APILoginCloudResult() : base()
    {
        ShowChoicePopup = 0;
        ReloginAsNew = 0;
    }

    public override void Parse(string json)
    {
        base.Parse(json);
        try
        {
            if (jsonData["show_choice_popup"] != null)
            {
                ShowChoicePopup = jsonData["show_choice_popup"].AsInt;
            }
            if (jsonData["relogin_cloud_as_new"] != null)
            {
                ReloginAsNew = jsonData["relogin_cloud_as_new"].AsInt;
            }
            if (jsonData["other_info"] != null)
            {
                OtherDatas = jsonData["other_info"].Value;
            }
            if (jsonData["is_first_login_cloud"] != null)
            {
                IsFirstLoginCloud = jsonData["is_first_login_cloud"].AsInt;
            }
        }
        catch (Exception)
        {
        }
    }
}
