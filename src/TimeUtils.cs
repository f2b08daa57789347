using System;
using UnityEngine;

namespace GameSupport
{
    /// <summary>
    /// Date helpers on local device time: day boundaries, weekdays and the stored event timers.
    /// "Tomorrow" is the next midnight; a stored time "is past" once now has reached it.
    /// </summary>
    public static class TimeUtils
    {
        /// <summary>
        /// The first date on or after start that falls on the given weekday (start itself when it
        /// does), keeping start's time of day.
        /// </summary>
        public static DateTime GetNextWeekday(DateTime start, DayOfWeek day)
        {
            int daysToAdd = ((int)day - (int)start.DayOfWeek + 7) % 7;
            return start.AddDays(daysToAdd);
        }

        /// <summary>
        /// Midnight at the start of the day after date.
        /// </summary>
        public static DateTime OnGetTomorrowByDate(DateTime date)
        {
            return date.Date.AddDays(1);
        }

        /// <summary>
        /// Unix time in seconds of the next local midnight.
        /// </summary>
        public static long OnGetTomorrowTimestamp()
        {
            return new DateTimeOffset(OnGetTomorrowByDate(DateTime.Now)).ToUnixTimeSeconds();
        }

        /// <summary>
        /// True once now has reached the given time (e.g. a stored next-day deadline).
        /// </summary>
        public static bool IsPastDay(DateTime date)
        {
            return DateTime.Now >= date;
        }

        /// <summary>
        /// True when the given time has passed.
        /// </summary>
        public static bool OnCompareDeltaTime(DateTime date)
        {
            return (date - DateTime.Now).TotalSeconds <= 0;
        }

        /// <summary>
        /// Parses a stored date string; an empty or unreadable one gives now.
        /// </summary>
        public static DateTime OnGetDateTimeByKey(string value)
        {
            DateTime date;
            if (!string.IsNullOrEmpty(value) && DateTime.TryParse(value, out date))
            {
                return date;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Next reset of the daily achievements (TIME_ACHIEVEMENT, a timestamp); unset means the
        /// next midnight.
        /// </summary>
        public static DateTime OnGetTimeAchievement()
        {
            if (!PlayerPrefs.HasKey("TIME_ACHIEVEMENT"))
            {
                return OnGetTomorrowByDate(DateTime.Now);
            }
            return GetTimestamp("TIME_ACHIEVEMENT");
        }

        /// <summary>
        /// When the shop's free daily gift opens again (TIME_DAILY_REWARD_IAP_BOX, a timestamp);
        /// unset means it is open.
        /// </summary>
        public static DateTime OnGetTimeDailyRewardIAP()
        {
            return GetTimestamp("TIME_DAILY_REWARD_IAP_BOX");
        }

        /// <summary>
        /// When the rotational sale opens again (TIME_ROTATIONAL_SALE_IAP); unset means it is open.
        /// </summary>
        public static DateTime OnGetTimeRotationalSaleIAP()
        {
            return GetDate("TIME_ROTATIONAL_SALE_IAP");
        }

        /// <summary>
        /// End of the running weekend quest (TIME_QUEST_WEEKEND); unset means none is running.
        /// </summary>
        public static DateTime OnGetTimeQuestWeekend()
        {
            return GetDate("TIME_QUEST_WEEKEND");
        }

        static DateTime GetTimestamp(string key)
        {
            long seconds;
            if (long.TryParse(PlayerPrefs.GetString(key, string.Empty), out seconds))
            {
                return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
            }
            return DateTime.MinValue;
        }

        static DateTime GetDate(string key)
        {
            DateTime date;
            if (DateTime.TryParse(PlayerPrefs.GetString(key, string.Empty), out date))
            {
                return date;
            }
            return DateTime.MinValue;
        }
    }
}
