/*
 * Claims the gift attached to one email by POST. The constructor first builds the request through
 * OnInit and then attaches user id, username, device id, login type and email id. When the base
 * class delivers a non-empty body, ParseData reads it into an APILoginResult for the callback. If
 * Parse throws, the callback gets FAILED instead.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APIEmailGift : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "email_user_claim_gift");
        public APIEmailGift(Action<RequestResult> callBack, int emailId) {
            this.callBack = callBack;
            this.OnInit();
		    // Placed after OnInit because the form fields go into the request object that OnInit
		    // creates.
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
            // Formatting with string.Empty still appends the separator, giving the endpoint path
            // plus a trailing slash.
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
