/*
 * Marks one email as read. OnInit creates the POST request, then the constructor attaches user id,
 * username, device id, login type and the email id as form fields. The body handed to ParseData is
 * parsed as a plain APIRequestResult and returned with SUCESSED, or FAILED if parsing throws.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APIEmailRead : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "email_user_read");
        public APIEmailRead(Action<RequestResult> callBack, int emailId) {
            this.callBack = callBack;
            this.OnInit();
            // These calls depend on OnInit having run, since AddField forwards to the request it
            // builds.
            this.AddField("user_id", DataLoginUtils.SyncUserId.ToString());
            this.AddField("username", DataLoginUtils.GetUserName());
            this.AddField("device_id", DataLoginUtils.GetDeviceID());
            this.AddField("login_type", DataLoginUtils.GetLoginType());
            this.AddField("email_id", emailId.ToString());
        }
        
        protected override string API_URL
        {
            get { return API; }
            set { }
        }

        protected override string API_URL_REQUEST { get; set; }

        protected override void OnInit()
        {
            API_URL_REQUEST = string.Format("{0}/{1}", API_URL, string.Empty);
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
                // Unlike the claim requests, the reply is parsed as a plain APIRequestResult
                // rather than an APILoginResult.
                APIRequestResult apiEmailReadResult = new APIRequestResult();
                apiEmailReadResult.Parse(value);
                this.callBack(new RequestResult(REQUEST_STATE.SUCESSED, apiEmailReadResult));
            }
            catch (Exception e)
            {
                this.callBack(new RequestResult(REQUEST_STATE.FAILED));
            }
        }

        protected override BestHTTP.HTTPMethods GetHTTPMethod() {
            return BestHTTP.HTTPMethods.Post;
        }
    }
}
