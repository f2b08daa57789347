/*
 * Serves as the base for the server requests in this document: it wraps one BestHTTP request and
 * turns its completion into a RequestResult for the stored callback. A subclass stores the
 * callback and, in its OnInit override, sets API_URL_REQUEST before calling base.OnInit. The base
 * then builds the request with the subclass's HTTP method, a 3-second timeout and url-encoded
 * forms; fields are added afterwards and Send starts it. On completion, OnRequestFinished sends
 * failures to OnResponseFailure and a non-empty successful body to OnResponseSuccess, which hands
 * it to ParseData.
 */
using System;
using BestHTTP;

namespace ServerAPI
{
    public class APIRequesBase
    {
        protected HTTPRequest httpRequest;
        protected HTTPResponse httpResponse;
        /// <summary>
        /// One value, in seconds, used for both the connect timeout and the overall request
        /// timeout.
        /// </summary>
        readonly float TIME_OUT_REQUEST = 3f;

        protected virtual string API_URL { get; set; }
        protected virtual Action<RequestResult> callBack { get; set; }
        protected virtual string API_URL_REQUEST { get; set; }
        protected virtual string status { get; set; }

        /// <summary>
        /// Calls the virtual OnInit from the constructor; the derived classes shown use the
        /// parameterless constructor instead and call OnInit themselves after storing the callback.
        /// </summary>
        public APIRequesBase(Action<RequestResult> callBack)
        {
            this.callBack = callBack;
            this.OnInit();
        }
        public APIRequesBase()
        {

        }

        /// <summary>
        /// Runs when BestHTTP completes the request. Each state handled here ends in exactly one
        /// call to OnResponseFailure or OnResponseSuccess, while states not listed in the switch
        /// produce no call at all.
        /// </summary>
        private void OnRequestFinished(HTTPRequest httpRequest, HTTPResponse httpResponse)
        {
            switch (httpRequest.State)
            {
                //There was an error.
                case HTTPRequestStates.Error:
                    status = "Request Finished with Error! " + (httpRequest.Exception != null ? (httpRequest.Exception.Message + "\n" + httpRequest.Exception.StackTrace) : "No Exception");
                    OnResponseFailure("State Error");
                    break;

                //The server set up a connection, but didn't sent the whole content during Timeout, or there were really slow.
                case HTTPRequestStates.TimedOut:
                    status = "Processing the request Timed Out!";
                    OnResponseFailure("State TimedOut");
                    DebugHelper.LogError(status);
                    break;

                case HTTPRequestStates.ConnectionTimedOut:
                    status = "Connection Timed Out!";
                    OnResponseFailure("State Connection Timed Out!");
                    DebugHelper.LogError(status);
                    break;

                // The request aborted, initiated by the user.
                case HTTPRequestStates.Aborted:
                    if (httpRequest.Exception != null)
                    {
                        OnResponseFailure(httpRequest.Exception.Message);
                    }
                    else
                    {
                        DebugHelper.LogError("OnRequestFinished : " +httpRequest.State );
                        OnResponseFailure("Request Aborted!");
                    }

                    status = "Request Aborted!";
                    UnityEngine.Debug.LogWarning(status);
                    break;

                //Finished Successfully!
                case HTTPRequestStates.Finished:
                    if (httpResponse == null)
                    {
                        OnResponseFailure("httpResponse is null");

                    }
                    else if (!httpResponse.IsSuccess)
                    {
                        // A non-success status code reaches the callback with a null message; the
                        // status code, message and body only go into the log text built next.
                        OnResponseFailure(null);
                        status = string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
                                                      httpRequest.Response.StatusCode,
                                                      httpRequest.Response.Message,
                                                      httpRequest.Response.DataAsText);
                        DebugHelper.LogError(status);

                    }
                    else if (String.IsNullOrEmpty(httpResponse.DataAsText))
                    {
                        OnResponseFailure("httpResponse.DataAsText is null");
                    }
                    else
                    {
                        OnResponseSuccess(httpResponse.DataAsText);
                    }
                    break;
            }
        }
                
        protected virtual void OnResponseSuccess(string value)
        {
            // ParseData runs before the log line, so the subclass's callback fires first. The base
            // ParseData does nothing, so a success is never reported unless a subclass overrides
            // it.
            this.ParseData(value);
            if (!String.IsNullOrEmpty(value))
            {
                DebugHelper.LogError("OnResponseSuccess " + this.GetType() + ":" + value);
            }
            else
            {
                DebugHelper.LogError("OnResponseSuccess " + this.GetType() + ": value is null");
            }
        }
        protected virtual void OnResponseFailure(string msg)
        {
            // Failures reach the callback directly with FAILED and the message, which may be null,
            // without going through ParseData.
            this.callBack(new RequestResult(REQUEST_STATE.FAILED, msg));
            if (!String.IsNullOrEmpty(msg))
            {
                DebugHelper.LogError("OnResponseFailure " + this.GetType() + ":" + msg);
            }
            else
            {
                DebugHelper.LogError("OnResponseFailure " + this.GetType() + ": value is null");
            }
        }

        protected virtual void ParseData(string value) { }

        protected virtual HTTPMethods GetHTTPMethod()
        {
            return HTTPMethods.Post;
        }
        protected virtual void OnInit()
        {
            // Reads API_URL_REQUEST and the virtual GetHTTPMethod, so both must be ready before
            // this runs; a null or malformed URL makes the Uri constructor throw.
            this.httpRequest = new HTTPRequest(new Uri(API_URL_REQUEST), GetHTTPMethod(), new OnRequestFinishedDelegate(OnRequestFinished));
            this.httpRequest.Timeout = TimeSpan.FromSeconds(TIME_OUT_REQUEST);
            this.httpRequest.ConnectTimeout = TimeSpan.FromSeconds(TIME_OUT_REQUEST);
            this.httpRequest.FormUsage = BestHTTP.Forms.HTTPFormUsage.UrlEncoded;
            this.httpRequest.AddHeader("Content-Type", "application/json");
           
        }

        public virtual void Send()
        {
            httpRequest.Send();
        }

        public virtual void Abort()
        {
            httpRequest.Abort();
        }

        /// <summary>
        /// Works only after OnInit has created httpRequest, which is why every subclass constructor
        /// calls it after OnInit.
        /// </summary>
        public void AddField(string fieldName, string fieldValue)
        {
            httpRequest.AddField(fieldName, fieldValue);
        }
    }
}
