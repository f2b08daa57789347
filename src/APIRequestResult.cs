/*
 * Base of the response classes: Parse reads the outer JSON envelope with status, msg and data, and
 * the subclasses call it first and then read their own keys from jsonData.
 */
using SimpleJSON;
using System;
using UnityEngine;

[Serializable]
public class APIRequestResult
{
    public string status;
    public string msg;
    public string data;
    public JSONNode jsonData;

    public APIRequestResult()
    {
        this.status = string.Empty;
        this.msg = string.Empty;
        this.data = string.Empty;
        this.jsonData = new JSONNode();
    }

    public virtual void Parse(string json)
    {
        try
        {
            JSONNode parseJson = JSON.Parse(json);
            if (parseJson["data"] != null)
            {
                // The data field carries JSON as a string, so its text is parsed a second time to
                // give the subclasses a node tree.
                this.jsonData = JSON.Parse(parseJson["data"].Value);
            }
            if (parseJson["status"] != null)
            {
                this.status = parseJson["status"];
            }
            if (parseJson["msg"] != null)
            {
                this.msg = parseJson["msg"];
            }
            if (parseJson["data"] != null)
            {
                this.data = parseJson["data"].Value;
            }
        }
        catch (Exception ex)
        {
            // A parse failure is only logged; fields set before the failing step keep their new
            // values, and the rest keep their previous ones.
            Debug.LogError("APIRequestResult Parse Data : " + ex);
        }
    }
}
