// Stands in for the Facebook SDK (Facebook.Unity): a local sign-in stand-in, no network (stand-in; see README).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED
    }

    /// <summary>Standard app event names.</summary>
    public static class AppEventName
    {
        public const string ActivatedApp = "fb_mobile_activate_app";
    }

    /// <summary>
    /// The SDK's entry point. Init succeeds; login answers a fixed local test identity
    /// (LocalUserId) and stays logged in until LogOut; Graph calls answer "me" with that
    /// identity's id and name, "me/friends" with the invited friends, other reads with an empty
    /// "data" list, writes with an empty object; app requests go to the friends that the
    /// GAME_FB_INVITE_IDS setting names (comma-separated ids), who take them, and come back
    /// cancelled without it; the deferred app link is the GAME_FB_DEFERRED_LINK setting, none
    /// without it; events are logged. Callbacks run on the player loop.
    /// </summary>
    public static class FB
    {
        public const string LocalUserId = "local-test-user";
        public const string LocalUserName = "Local Test User";
        public const string InviteIdsSetting = "GAME_FB_INVITE_IDS";
        public const string DeferredLinkSetting = "GAME_FB_DEFERRED_LINK";

        public static string AppId { get { return "local-test-app"; } }

        public static bool IsInitialized { get; private set; }

        static FB()
        {
            Engine.Resetting += () => IsInitialized = false;
        }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// onHideUnity is taken but never called here, while the SDK calls it when its own dialogs
        /// hide or show the game; the init callback still arrives later on the player loop, not
        /// during this call.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Engine.Post(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null) onInitComplete();
            });
        }

        /// <summary>
        /// Only writes a log line here, whereas the SDK sends an app activation event to Facebook.
        /// </summary>
        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        /// <summary>
        /// No login dialog is shown and the user can never cancel or be refused: every call
        /// succeeds at once with the local identity. The new token keeps the permissions already
        /// granted and adds the requested ones, so asking for read and then publish permissions
        /// leaves both on the token.
        /// </summary>
        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var granted = new List<string>();
            if (AccessToken.CurrentAccessToken != null) granted.AddRange(AccessToken.CurrentAccessToken.Permissions);
            if (permissions != null) granted.AddRange(permissions.Where(p => !granted.Contains(p)));
            AccessToken.CurrentAccessToken = new AccessToken("local-test-token", LocalUserId, granted);
            var data = new Dictionary<string, object> { { "user_id", LocalUserId }, { "access_token", "local-test-token" } };
            Answer(callback, new Result(data));
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// formData is ignored here, so a POST or DELETE changes nothing and answers an empty
        /// object, while the SDK sends the form fields with the request.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Debug.Log("FB.API " + method + " " + query);
            if (!IsLoggedIn)
            {
                Answer(callback, new Result(null) { Error = "Not logged in" });
                return;
            }
            var data = new Dictionary<string, object>();
            string path = query.Split('?')[0].Trim('/');
            if (path == "me")
            {
                string fields = "id,name";
                foreach (string pair in query.Contains("?") ? query.Substring(query.IndexOf('?') + 1).Split('&') : new string[0])
                {
                    if (pair.StartsWith("fields=")) fields = Uri.UnescapeDataString(pair.Substring(7));
                }
                foreach (string field in fields.Split(','))
                {
                    if (field == "id") data["id"] = LocalUserId;
                    if (field == "name") data["name"] = LocalUserName;
                }
            }
            else if (method == HttpMethod.GET)
            {
                data["data"] = path == "me/friends" ? InvitedIds().Select(id => (object)new Dictionary<string, object> { { "id", id } }).ToList() : new List<object>();
            }
            Answer(callback, new Result(data));
        }

        /// <summary>
        /// No request dialog is shown, and the to, filters, excludeIds, maxRecipients and data
        /// arguments are ignored; only the GAME_FB_INVITE_IDS setting decides who receives the
        /// request.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Debug.Log("FB.AppRequest " + title + ": " + message);
            if (InvitedIds().Length > 0)
            {
                Answer(callback, new Result(new Dictionary<string, object> { { "to", string.Join(",", InvitedIds()) } }));
                return;
            }
            Answer(callback, new Result(new Dictionary<string, object> { { "cancelled", true } }) { Cancelled = true });
        }

        static string[] InvitedIds()
        {
            return (Environment.GetEnvironmentVariable(InviteIdsSetting) ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Only logs the event, the value to sum and the parameters as JSON here; the SDK reports
        /// them to Facebook's app event analytics.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB.LogAppEvent " + logEvent + " " + valueToSum + " " + (parameters != null ? Utilities.ToJson(parameters) : string.Empty));
        }

        static void Answer<T>(FacebookDelegate<T> callback, Result result) where T : IResult
        {
            if (callback != null) Engine.Post(() => callback((T)(IResult)result));
        }

        /// <summary>Mobile-only calls.</summary>
        public static class Mobile
        {
            public static ShareDialogMode ShareDialogMode { get; set; }

            /// <summary>Answers the link of the GAME_FB_DEFERRED_LINK setting, or that the app was not opened from one.</summary>
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                string link = Environment.GetEnvironmentVariable(DeferredLinkSetting);
                if (string.IsNullOrEmpty(link))
                {
                    Debug.Log("FB.Mobile.FetchDeferredAppLinkData: no deferred link");
                    Answer(callback, new Result(new Dictionary<string, object>()));
                    return;
                }
                Debug.Log("FB.Mobile.FetchDeferredAppLinkData: " + link);
                Answer(callback, new Result(new Dictionary<string, object> { { "url", link } }) { Url = link, TargetUrl = link });
            }
        }
    }
}
