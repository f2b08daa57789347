// Stands in for Simple Android Notifications (Assets.SimpleAndroidNotifications): notifications are only logged (stand-in; see README).
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>What a local notification shows and when.</summary>
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }

    /// <summary>Schedules local notifications; here each one is written to the log.</summary>
    public static class NotificationManager
    {
        public static void SendCustom(NotificationParams notificationParams)
        {
            Debug.Log("Notification #" + notificationParams.Id + " in " + notificationParams.Delay + ": " + notificationParams.Title + " - " + notificationParams.Message);
        }
    }
}
