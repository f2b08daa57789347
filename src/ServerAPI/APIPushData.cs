/*
 * Pushes the user's sync data to the server with a POST. The one-argument constructor only stores
 * the callback and creates the request, with no form fields. The other constructor adds the
 * identity fields, the data_sync JSON, the last sync time and the force flag. The reply is parsed
 * as an APIPushDataResult and passed to the callback.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APIPushData : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "user_sync_data");

        /// <summary>
        /// Creates a request with no form fields, so Send posts an empty form to the same endpoint.
        /// </summary>
        public APIPushData(Action<RequestResult> callBack)
        {
            this.callBack = callBack;
            this.OnInit();
        }
        public APIPushData(Action<RequestResult> callBack, string jsonData, int forceUpdateField = 0)
        {
            this.callBack = callBack;
            this.OnInit();
            this.AddField("user_id", DataLoginUtils.SyncUserId.ToString());
            this.AddField("username", DataLoginUtils.GetUserName());
            this.AddField("login_type", DataLoginUtils.GetLoginType());
            this.AddField("device_id", DataLoginUtils.GetDeviceID());
            this.AddField("data_sync", jsonData);
            this.AddField("last_time_sync", DataLoginUtils.SyncLastTime);
            // Sent as text, so the default 0 posts "0"; only a value of exactly 1 also attaches
            // client_info.
            this.AddField("is_force_update", forceUpdateField.ToString());
            if (forceUpdateField == 1)
            {
                this.AddField("client_info", DataLoginUtils.GetClientDataInJson());
            }
            // Logs the identity fields, the full sync JSON and the last sync time through
            // DebugHelper at error level on each construction.
            DebugHelper.LogErrorFormat("PushDataToServer | userId : {0} | username: {1}  | deviceid: {2} | dataSync: {3} | lastimeSync: {4} loginType{5} "
                , DataLoginUtils.SyncUserId,DataLoginUtils.GetUserName()
                , DataLoginUtils.GetDeviceID(), jsonData, DataLoginUtils.SyncLastTime, DataLoginUtils.GetLoginType());
        }

        protected override string API_URL
        {
            get { return API; }
            set { }
        }

        protected override string API_URL_REQUEST { get; set; }

        protected override void OnInit()
        {
            // Formatting with a lone placeholder yields API_URL unchanged, so there is no trailing
            // slash.
            API_URL_REQUEST = string.Format("{0}", API_URL);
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
                APIPushDataResult apiPushDataResult = new APIPushDataResult();
                apiPushDataResult.Parse(value);
                this.callBack(new RequestResult(REQUEST_STATE.SUCESSED, apiPushDataResult));
            }
            catch (Exception e)
            {
                // The callback receives FAILED before the exception is logged.
                this.callBack(new RequestResult(REQUEST_STATE.FAILED));
                DebugHelper.LogError("Parse Data Exception : " + e);
            }
        }

        protected override BestHTTP.HTTPMethods GetHTTPMethod()
        {
            return BestHTTP.HTTPMethods.Post;
        }
    }
}
