/*
 * Logs in by device id. The constructor builds the request through OnInit, then posts the device
 * id, the stored user id and two JSON strings from DataLoginUtils: client info and basic info. The
 * reply is parsed as an APILoginResult and sent to the callback with SUCESSED, or FAILED if
 * parsing throws.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APILoginByDevice : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "user_login_by_device_id");
        public APILoginByDevice(Action<RequestResult> callBack) {
            this.callBack = callBack;
            this.OnInit();

		    // Both JSON strings are built before any field is added, and each is posted whole as a
		    // single form field.
		    string clientInfoData = DataLoginUtils.GetClientDataInJson ();
            string basicInfoData = DataLoginUtils.GetBasicDataInJson();
            this.AddField("device_id", DataLoginUtils.GetDeviceID());
		    this.AddField ("user_id", DataLoginUtils.SyncUserId.ToString());
		    this.AddField ("client_info", clientInfoData);
            this.AddField("basic_info", basicInfoData);
        }
        
        protected override string API_URL
        {
            get { return API; }
            set { }
        }

        protected override string API_URL_REQUEST { get; set; }

        protected override void OnInit()
        {
            // Formatting with an empty part gives the endpoint path plus a trailing slash.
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
                APILoginResult apiLoginDeviceResult = new APILoginResult();
                apiLoginDeviceResult.Parse(value);
                this.callBack(new RequestResult(REQUEST_STATE.SUCESSED, apiLoginDeviceResult));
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
