/*
 * Reports that a forced email claim succeeded, posting to its own endpoint. After OnInit builds
 * the request, the constructor adds the same identity fields as the other email requests plus the
 * email id. A successful body is parsed in ParseData and handed to the callback with SUCESSED; any
 * exception while parsing yields FAILED instead.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APIEmailForceSetSuccess : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "email_user_claim_force_set_success");
        public APIEmailForceSetSuccess(Action<RequestResult> callBack, int emailId) {
            this.callBack = callBack;
            this.OnInit();
		    // AddField needs the httpRequest created by OnInit, so these calls must stay after it.
		    this.AddField ("user_id", DataLoginUtils.SyncUserId.ToString());
		    this.AddField ("username", DataLoginUtils.GetUserName());
		    this.AddField ("device_id", DataLoginUtils.GetDeviceID());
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
                // Created as an APILoginResult but passed on through its APIRequestResult type, so
                // callers must cast to reach the subclass members.
                APIRequestResult apiEmailGiftGetResult = new APILoginResult();
                apiEmailGiftGetResult.Parse(value);
                this.callBack(new RequestResult(REQUEST_STATE.SUCESSED, apiEmailGiftGetResult));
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
