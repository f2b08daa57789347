/*
 * Logs in with a Facebook identity through the cloud-username endpoint, which APILoginByGoogle
 * also posts to; login_type 1 marks the request as Facebook. The constructor runs OnInit first,
 * then adds the Facebook id as username, the full name, the access token as token, plus user id,
 * device id and the client and basic info JSON. The reply is parsed as an APILoginCloudResult.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APILoginByFacebook : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "user_login_by_cloud_username");

        public APILoginByFacebook(Action<RequestResult> callBack) {
            this.callBack = callBack;
            this.OnInit();

		    string clientInfoData = DataLoginUtils.GetClientDataInJson ();
            string basicInfoData = DataLoginUtils.GetBasicDataInJson();

            // Sent as the string "1"; the Google request sends "2" to the same endpoint.
            this.AddField("login_type", "1");
		    this.AddField("username", DataLoginUtils.FacebookId);
		    this.AddField("fullname", DataLoginUtils.SyncFullName);
		    this.AddField("token", DataLoginUtils.FacebookAccessToken);
		    this.AddField ("user_id", DataLoginUtils.SyncUserId.ToString());
            this.AddField("device_id", DataLoginUtils.GetDeviceID());
            this.AddField ("client_info", clientInfoData);
            this.AddField("basic_info", basicInfoData);
            // Logs the identifiers but not the token, at error level, so this line appears in
            // error logs on every Facebook login request.
            Debug.LogErrorFormat("APILoginByFacebook : username {0}  fullname {1} userid {2} device_id {3}",DataLoginUtils.FacebookId
                ,DataLoginUtils.SyncFullName ,DataLoginUtils.SyncUserId.ToString()
                , DataLoginUtils.GetDeviceID());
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

        /// <summary>
        /// Only forwards to the base Send, which starts the request built in OnInit.
        /// </summary>
        public override void Send()
        {
            base.Send();
        }
    }
}
