// Stands in for Unity's Screen, Input and SystemInfo: a desktop player's plain values, no real input (stand-in; see README).
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>A 1920x1080 landscape screen unless SetResolution changes it.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    /// <summary>No device input: no keys held, no touches, the pointer at the origin.</summary>
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition => default(Vector3);
    }

    public static class SystemInfo
    {
        private static string id;

        /// <summary>Stable for this machine and user: a hash of their names.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return id;
            }
        }

        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "Desktop (" + RuntimeInformation.OSArchitecture + ")";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }
}
