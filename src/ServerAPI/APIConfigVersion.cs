/*
 * Fetches the current config version with a GET request and hands the parsed ModelConfigVersion to
 * the callback. The constructor stores the callback before OnInit, and OnInit fixes the URL before
 * the base class builds the request. The request only starts when the caller invokes Send.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    /// <summary>
    /// Lấy phiên bản config hiện tại
    /// </summary>
    public class APIConfigVersion : APIRequesBase
    {
        private readonly string API = string.Format("{0}/{1}", APIServerHandler.API_GET_CONFIG_URL, "config_md5");

        public APIConfigVersion(Action<RequestResult> callBack)
        {
            this.callBack = callBack;
            this.OnInit();
        }

        protected override string API_URL
        {
            get { return API; }
            set { }
        }

        protected override string API_URL_REQUEST { get; set; }

        protected override void OnInit()
        {
            API_URL_REQUEST = string.Format("{0}/{1}", API_URL, "cookit");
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
                // JsonUtility fills only the fields it finds in the body; a body that is not valid
                // JSON throws, and the catch below turns that into FAILED.
                ModelConfigVersion modelConfigVersion = JsonUtility.FromJson<ModelConfigVersion>(value);
                callBack(new RequestResult(REQUEST_STATE.SUCESSED, modelConfigVersion));
            }
            catch (Exception e)
            {
                callBack(new RequestResult(REQUEST_STATE.FAILED));
            }
        }

        protected override BestHTTP.HTTPMethods GetHTTPMethod()
        {
            return BestHTTP.HTTPMethods.Get;
        }
    }
}
