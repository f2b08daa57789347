/*
 * Posts a force-set claim for one email. The constructor stores the callback and runs OnInit to
 * create the request. It then adds user id, username, device id, login type and the email id as
 * form fields. The base class calls ParseData with the response body, which is parsed as an
 * APILoginResult and passed to the callback, or FAILED if parsing throws.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APIEmailForceSet : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "email_user_claim_force_set");
        public APIEmailForceSet(Action<RequestResult> callBack, int emailId) {
            this.callBack = callBack;
            this.OnInit();
		    // Fields must be added after OnInit, because AddField writes into the request object
		    // that OnInit creates.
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
            // An empty second part leaves a trailing slash, so the request goes to the endpoint
            // path followed by /.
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
