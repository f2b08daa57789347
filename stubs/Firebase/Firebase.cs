// Stands in for Firebase (app, Analytics, RemoteConfig): app ready, events logged, remote config gives its defaults (stand-in; see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    /// <summary>The Firebase app; its dependencies are always available.</summary>
    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    /// <summary>One event parameter: a name with a long, double or string value.</summary>
    public class Parameter
    {
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }

        public string Name { get; private set; }
        public object Value { get; private set; }

        public override string ToString()
        {
            return Name + "=" + Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Analytics: every call is written to the log.</summary>
    public static class FirebaseAnalytics
    {
        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Debug.Log("FirebaseAnalytics collection enabled: " + enabled);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("FirebaseAnalytics event " + name + " " + string.Join(", ", parameters.Select(p => p.ToString())));
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("FirebaseAnalytics event " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Debug.Log("FirebaseAnalytics screen " + screenName + " (" + screenClass + ")");
        }

        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("FirebaseAnalytics user property " + name + "=" + property);
        }
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    /// <summary>What the last fetch did.</summary>
    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; }
    }

    /// <summary>One config value; an unknown key gives empty text.</summary>
    public struct ConfigValue
    {
        readonly string text;

        internal ConfigValue(string text) { this.text = text; }

        public string StringValue { get { return text ?? string.Empty; } }
    }

    /// <summary>
    /// Remote config with no server: GetValue gives the defaults set by the code; a fetch succeeds
    /// with nothing new, so activating it changes nothing.
    /// </summary>
    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        static readonly ConfigInfo info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

        public static ConfigInfo Info { get { return info; } }

        public static void SetDefaults(IDictionary<string, object> values)
        {
            lock (defaults)
            {
                foreach (var pair in values)
                {
                    defaults[pair.Key] = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                }
            }
            Debug.Log("FirebaseRemoteConfig defaults " + string.Join(", ", values.Select(p => p.Key + "=" + p.Value)));
        }

        public static ConfigValue GetValue(string key)
        {
            lock (defaults)
            {
                string text;
                return new ConfigValue(defaults.TryGetValue(key, out text) ? text : string.Empty);
            }
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            info.LastFetchStatus = LastFetchStatus.Success;
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            return false;
        }
    }
}
