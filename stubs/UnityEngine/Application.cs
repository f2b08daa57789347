// Stands in for Unity's Application: the player's folders, platform (a desktop player), version, reachability, OpenURL, Quit (engine stand-in; see README).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath { get; private set; } = "";
        public static string persistentDataPath { get; private set; } = "";
        public static string streamingAssetsPath { get; set; } = "";

        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        public static string version { get; set; } = Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.1.7";
        public static string productName { get; set; } = "CookGame";
        public static string identifier { get; set; } = "com.example.cookgame";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
        public static bool isPlaying { get { return true; } }

        internal static void SetPaths(string data, string persistent)
        {
            dataPath = data ?? "";
            persistentDataPath = persistent ?? "";
            streamingAssetsPath = Path.Combine(dataPath, "StreamingAssets");
        }

        /// <summary>As on a phone, the game leaves for the page and comes back: OnApplicationPause(true), then (false), next frame.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            Engine.Post(() =>
            {
                Engine.Broadcast("OnApplicationPause", true);
                Engine.Broadcast("OnApplicationPause", false);
            });
        }

        public static void Quit() { Engine.Quit(); }
        public static void Quit(int exitCode) { Engine.Quit(); }
    }
}
