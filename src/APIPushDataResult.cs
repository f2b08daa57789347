/*
 * Parses the reply to a data push. After the base class unpacks the envelope, Parse copies the
 * sync time, the relogin and choice-popup flags and the two data strings from jsonData. Absent
 * keys keep their defaults: LastTimeSync is empty, the int flags are 0 and AllDatas and OtherDatas
 * are null. Exceptions are swallowed.
 */
using System;

[Serializable]
public class APIPushDataResult : APIRequestResult
{
    public int ShowChoicePopup;
    public int NeedRelogin;
    public string LastTimeSync;
    public string AllDatas;
    public string OtherDatas;

    public APIPushDataResult()
    {
        NeedRelogin = 0;
        LastTimeSync = string.Empty;
    }

    public override void Parse(string json)
    {
        base.Parse(json);
        try
        {
            if (jsonData == null) return;
            if (jsonData["last_time_sync"] != null)
            {
                LastTimeSync = jsonData["last_time_sync"].Value;
            }
            if (jsonData["need_relogin"] != null)
            {
                NeedRelogin = jsonData["need_relogin"].AsInt;
            }
            if (jsonData["show_choice_popup"] != null)
            {
                ShowChoicePopup = jsonData["show_choice_popup"].AsInt;
            }
            if (jsonData["all_data"] != null)
            {
                AllDatas = jsonData["all_data"].Value;
            }
            if (jsonData["other_info"] != null)
            {
                OtherDatas = jsonData["other_info"].Value;
            }
        }
        catch (Exception)
        {
        }
    }
}
