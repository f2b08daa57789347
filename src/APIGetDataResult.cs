/*
 * Reads the all_data string from the inner data JSON into AllDatas, after the base class has
 * filled status, msg and data.
 */
using System;

[Serializable]
public class APIGetDataResult : APIRequestResult
{
    public string AllDatas;

    public override void Parse(string json)
    {
        base.Parse(json);
        try
        {
            if (jsonData == null) return;
            if (jsonData["all_data"] != null)
            {
                AllDatas = jsonData["all_data"].Value;
            }
        }
        catch (Exception)
        {
        }
    }
}
