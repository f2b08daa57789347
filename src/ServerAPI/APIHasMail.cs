/*
 * Checks whether the user has email waiting. APIHasMail posts user id, username, login type and
 * device id, and its ParseData wraps the body in an APIHasEmailResult. That result runs the base
 * parse, then copies has_email as an integer into hasEmail.
 */
using System;
using UnityEngine;

[Serializable]
public class APIHasEmailResult : APIRequestResult
{
    public int hasEmail = 0;

    public APIHasEmailResult()
    {
    }

    /// <summary>
    /// A missing has_email key leaves hasEmail at 0, and any exception here is logged and
    /// swallowed. Either way hasEmail stays 0 and ParseData still reports SUCESSED.
    /// </summary>
    public override void Parse(string json)
    {
        base.Parse(json);
        try
        {
            if (jsonData["has_email"] != null)
            {
                hasEmail = jsonData["has_email"].AsInt;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("APIHasEmailResult Parse Data : " + e);
        }
    }
}

namespace ServerAPI
{
    public class APIHasMail : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "email_user_check_has_mail");

        public APIHasMail(Action<RequestResult> callBack) {
            this.callBack = callBack;
            this.OnInit();
            this.AddField("user_id", DataLoginUtils.SyncUserId.ToString());
            this.AddField("username", DataLoginUtils.GetUserName());
            this.AddField("login_type", DataLoginUtils.GetLoginType());
            this.AddField("device_id", DataLoginUtils.GetDeviceID());
        }

        protected override string API_URL
        {
            get { return API; }
            set { }
        }
        protected override string API_URL_REQUEST { get; set; }
        protected override void OnInit()
        {
            // Uses the endpoint path as is, without the trailing slash the other requests get from
            // formatting with an empty part.
            API_URL_REQUEST = API_URL;
            base.OnInit();
        }

        protected override void OnResponseFailure(string msg)
        {
            base.OnResponseFailure(msg);
        }

        protected override void OnResponseSuccess(string msg)
        {
            base.OnResponseSuccess(msg);
        }
        
        protected override void ParseData(string value)
        {
            try
            {
                APIHasEmailResult apiHasEmailResult = new APIHasEmailResult();
                apiHasEmailResult.Parse(value);
                this.callBack(new RequestResult(REQUEST_STATE.SUCESSED, apiHasEmailResult));
            }
            catch (Exception e)
            {
                this.callBack(new RequestResult(REQUEST_STATE.FAILED));
            }
        }
	

        /// <summary>
        /// Only forwards to the base Send, which starts the request built in OnInit.
        /// </summary>
        public override void Send()
        {
            base.Send();
        }

        protected override BestHTTP.HTTPMethods GetHTTPMethod()
        {
            return BestHTTP.HTTPMethods.Post;
        }
    }
}
