/*
 * Holds the fields a login response carries. Parse lets the base class unpack the envelope and the
 * inner data JSON, then copies each known key from jsonData into its field. A missing key leaves
 * the field at its initial value. An exception stops the copying silently, and fields set before
 * it keep their values.
 */
using System;

[Serializable]
public class APILoginResult : APIRequestResult
{
    public int NeedForcePush;
    public int NeedPull;
    public int ShowChoicePopup;
    public int NeedCreateNewDevice;
    public int UserId;
    public string FullName;
    public string AllDatas;
    public int IsCheckClientCloud;

    /// <summary>
    /// ShowChoicePopup and IsCheckClientCloud start at 0 as int defaults, and AllDatas stays null
    /// until all_data is present.
    /// </summary>
    public APILoginResult() : base()
    {
        NeedForcePush = 0;
        NeedPull = 0;
        NeedCreateNewDevice = 0;
        UserId = 0;
        FullName = string.Empty;
    }

    public override void Parse(string json)
    {
        base.Parse(json);
        try
        {
            // When jsonData is null, every field stays at its initial value.
            if (jsonData == null) return;
            if (jsonData["show_choice_popup"] != null)
            {
                ShowChoicePopup = jsonData["show_choice_popup"].AsInt;
            }
            if (jsonData["need_force_push"] != null)
            {
                NeedForcePush = jsonData["need_force_push"].AsInt;
            }
            if (jsonData["need_pull"] != null)
            {
                NeedPull = jsonData["need_pull"].AsInt;
            }
            if (jsonData["need_create_new_device"] != null)
            {
                NeedCreateNewDevice = jsonData["need_create_new_device"].AsInt;
            }
            if (jsonData["all_data"] != null)
            {
                AllDatas = jsonData["all_data"].Value;
            }
            if (jsonData["user_id"] != null)
            {
                UserId = jsonData["user_id"].AsInt;
            }
            if (jsonData["fullname"] != null)
            {
                FullName = jsonData["fullname"];
            }
            if (jsonData["is_check_client_cloud_sync"] != null)
            {
                IsCheckClientCloud = jsonData["is_check_client_cloud_sync"].AsInt;
            }
        }
        catch (Exception)
        {
        }
    }
}
