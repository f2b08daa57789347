/*
 * Fetches the user's email list. APIEmailGet posts user id, username, login type and device id,
 * and its ParseData wraps the body in an APIEmailGetResult. That result runs the base parse and
 * converts its data string into a list of EmailData with JsonHelper. It then calls ParseGiftData
 * on every entry, so each gift JSON string also becomes a GiftData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class APIEmailGetResult : APIRequestResult
{
    public List<EmailData> listEmailData = new List<EmailData>();

    public APIEmailGetResult()
    {
    }
    
    public override void Parse(string json)
    {
        base.Parse(json);
        // An empty data string is only logged; parsing still goes on, and any exception it causes
        // is caught below.
        if (String.IsNullOrEmpty(this.data))
        {
            Debug.LogError("data is empty APIMailGetResult");
        }
        // Exceptions are logged and kept inside Parse, so APIEmailGet still reports SUCESSED; if
        // the list conversion throws, listEmailData keeps its initial empty list.
        try
        {
            this.listEmailData = JsonHelper.FromListJson<EmailData>(this.data);
            for (int i = 0; i < this.listEmailData.Count; i++)
            {
                this.listEmailData[i].ParseGiftData();
            }

        }
        catch (Exception e)
        {
            Debug.LogError("APIMailGetResult Parse Data : " + e);
        }
    }
}

namespace ServerAPI
{
    public class APIEmailGet : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "email_user_get");
        public APIEmailGet(Action<RequestResult> callBack) {
            this.callBack = callBack;
            this.OnInit();
		    this.AddField ("user_id", DataLoginUtils.SyncUserId.ToString());
		    this.AddField ("username", DataLoginUtils.GetUserName());
		    this.AddField ("login_type", DataLoginUtils.GetLoginType());
		    this.AddField ("device_id", DataLoginUtils.GetDeviceID());
        }
        
        protected override string API_URL
        {
            get { return API; }
            set { }
        }

        protected override string API_URL_REQUEST { get; set; }

        protected override void OnInit()
        {
            // Uses the endpoint path unchanged, with no trailing slash.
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

        protected override void ParseData(string value) {
            try
            {
                APIEmailGetResult apiEmailGetResult = new APIEmailGetResult();
                apiEmailGetResult.Parse(value);
                this.callBack(new RequestResult(REQUEST_STATE.SUCESSED, apiEmailGetResult));
            }
            catch (Exception e)
            {
                this.callBack(new RequestResult(REQUEST_STATE.FAILED));
            }
        }

        /// <summary>
        /// Only forwards to the base Send.
        /// </summary>
        public override void Send()
        {
            base.Send();
        }

        protected override BestHTTP.HTTPMethods GetHTTPMethod() {
            return BestHTTP.HTTPMethods.Post;
        }
    }
}
