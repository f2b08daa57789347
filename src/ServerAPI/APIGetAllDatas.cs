/*
 * Downloads stored user data, optionally limited to one category. The constructor builds the
 * request through OnInit and then posts only the user id and the cate value. ParseData reads the
 * body into an APIGetDataResult and passes it to the callback, or FAILED if parsing throws.
 */
using System;
using UnityEngine;

namespace ServerAPI
{
    public class APIGetAllDatas : APIRequesBase
    {
        readonly string API = string.Format("{0}/{1}", APIServerHandler.API_SERVER_URL, "user_get_user_data");
        public APIGetAllDatas(Action<RequestResult> callBack, string cate = "") {
            this.callBack = callBack;
            this.OnInit();
            // A null or empty cate becomes "-1", so calling with no category argument sends
            // cate=-1.
            if (String.IsNullOrEmpty(cate))
            {
                cate = "-1";
            }
		    // Added after OnInit, which creates the request these fields are written to.
		    this.AddField ("user_id", DataLoginUtils.SyncUserId.ToString());
		    this.AddField ("cate", cate);
        }

        protected override string API_URL
        {
            get { return API; }
            set { }
        }

        protected override string API_URL_REQUEST { get; set; }

        protected override void OnInit()
        {
            // The empty second part leaves a trailing slash after the endpoint path.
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
                APIGetDataResult apiGetDataResult = new APIGetDataResult();
                apiGetDataResult.Parse(value);
                this.callBack(new RequestResult(REQUEST_STATE.SUCESSED, apiGetDataResult));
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
