/*
 * Fetches the data-sync-type config with a GET request. The constructor stores the callback and
 * runs OnInit, which sets the request URL and then lets the base class build the HTTP request; the
 * caller still has to call Send. The response body goes to ModelConfigSync, and the callback gets
 * that model, or FAILED if its construction throws.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    /// <summary>
    /// Lấy config data_sync_type.
    /// </summary>
    public class APIConfigDataSync : APIRequesBase
    {
        private readonly string API = string.Format("{0}/{1}", APIServerHandler.API_GET_CONFIG_URL, "config_data_sync_type");

        public APIConfigDataSync(Action<RequestResult> callBack)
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
            // Set before base.OnInit because the base reads API_URL_REQUEST to create the request
            // Uri; the result is the endpoint path followed by /cookit.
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
                ModelConfigSync modelConfigSync = new ModelConfigSync(value);
                callBack(new RequestResult(REQUEST_STATE.SUCESSED, modelConfigSync));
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
