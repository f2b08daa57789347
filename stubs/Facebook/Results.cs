// Stands in for the Facebook SDK's result types, AccessToken and Utilities (Facebook.Unity) (stand-in; see README).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
        string TargetUrl { get; }
    }

    /// <summary>The one result class behind every result interface.</summary>
    internal class Result : ILoginResult, IGraphResult, IAppRequestResult, IAppLinkResult
    {
        public Result(IDictionary<string, object> data)
        {
            ResultDictionary = data ?? new Dictionary<string, object>();
            RawResult = data != null ? Utilities.ToJson(data) : string.Empty;
        }

        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; set; }
        /// <summary>
        /// Never filled by this stub, because every Graph answer here is a dictionary, so it stays
        /// null; the SDK fills it when a query returns an image.
        /// </summary>
        public Texture2D Texture { get; set; }
        public string Url { get; set; }
        public string TargetUrl { get; set; }
    }

    /// <summary>The signed-in user's token; CurrentAccessToken is null when logged out.</summary>
    public class AccessToken
    {
        public AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = new List<string>(permissions);
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class Utilities
    {
        public static string ToJson(IDictionary<string, object> dictionary)
        {
            return JsonConvert.SerializeObject(dictionary);
        }

        /// <summary>True when the key is present and its value is a T (or converts to one).</summary>
        public static bool TryGetValue<T>(IDictionary<string, object> dictionary, string key, out T value)
        {
            object raw;
            value = default(T);
            if (dictionary == null || !dictionary.TryGetValue(key, out raw) || raw == null) return false;
            if (raw is T)
            {
                value = (T)raw;
                return true;
            }
            try
            {
                value = (T)Convert.ChangeType(raw, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
