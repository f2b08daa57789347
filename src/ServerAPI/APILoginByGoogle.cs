/*
 * Logs in with a Google identity through the same cloud-username endpoint as Facebook, marked by
 * login_type 2. After OnInit creates the request, the constructor posts the Google id as username,
 * the full name and the Google auth code as token. It also posts the user id, device id, and the
 * client and basic info JSON. The reply is parsed as an APILoginCloudResult.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APILoginByGoogle : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "user_login_by_cloud_username");

        public APILoginByGoogle(Action<RequestResult> callBack) {
            this.callBack = callBack;
            this.OnInit();

            string clientInfoData = DataLoginUtils.GetClientDataInJson();
            string basicInfoData = DataLoginUtils.GetBasicDataInJson();
            
		    this.AddField("login_type", "2");
		    this.AddField("username", DataLoginUtils.GoogleId);
		    this.AddField("fullname", DataLoginUtils.SyncFullName);
		    // The token field carries GoogleAuthCode here, where the Facebook request puts
		    // FacebookAccessToken.
		    this.AddField("token", DataLoginUtils.GoogleAuthCode);
		    this.AddField ("user_id", DataLoginUtils.SyncUserId.ToString());
            this.AddField("device_id", DataLoginUtils.GetDeviceID());
            this.AddField ("client_info", clientInfoData);
            this.AddField("basic_info",basicInfoData);
        }
        
        protected override string API_URL
        {
            get { return API; }
            set { }
        }

        protected override string API_URL_REQUEST { get; set; }

        protected override void OnInit()
        {
            // Formatting with an empty part leaves a trailing slash after the endpoint path.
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
                // Parsed into the same APILoginCloudResult type the Facebook request uses; if
                // Parse throws, the callback gets FAILED instead.
                APILoginCloudResult apiLoginFacebookResult = new APILoginCloudResult();
                apiLoginFacebookResult.Parse(value);
                this.callBack(new RequestResult(REQUEST_STATE.SUCESSED, apiLoginFacebookResult));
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
