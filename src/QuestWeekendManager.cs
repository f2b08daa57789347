/*
 * Tracks a weekend quest whose progress is a count of won levels, with gifts at 6 and 12 wins.
 * Start and end times and claim flags live in PlayerPrefs under fixed keys. Writes go through
 * DataSyncUtils, while reads go straight to PlayerPrefs. OnCheckAndShowQuestPopup starts a round
 * and stores its end time and the earliest next start. onResetData closes a round by paying out
 * any gift reached but not claimed, then clearing the progress state.
 */
using System;
using UnityEngine;

public class ModelRewardQuestWeekend
{
    public int coin;
    public int whisks;
    public int lollipop;
    public int boostFire;
    public int boostX2;
    public int boostFastCook;
    public int infiniteHeart;
}

public class QuestWeekendManager : Singleton<QuestWeekendManager>
{
    /// <summary>
    /// Missing key reads as 0 wins.
    /// </summary>
    public static int totalWinLevel
    {
        get
        {
            return PlayerPrefs.GetInt("TOTAL_WIN_LEVEL_QUEST_WEEKEND", 0);
        }
        set
        {
            DataSyncUtils.SetInt("TOTAL_WIN_LEVEL_QUEST_WEEKEND", value);
        }
    }

    /// <summary>
    /// Starts a round only when three things hold: the stored next-start time has passed, today is
    /// Friday to Sunday, and no round is already marked open.
    /// </summary>
    public bool OnCheckAndShowQuestPopup()
    {
        if (OnCheckNextQuestWeekend() && IsWeekend() && !CanShowQuestWeekend())
        {
            if (UIMapHandle.Instance)
            {
                UIMapHandle.Instance.OnShowQuestWeekend();
            }
            DataSyncUtils.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);
            // The end is computed from tomorrow and Thursday by GetNextWeekday and stored as
            // culture-formatted text.
            var end = GameSupport.TimeUtils.GetNextWeekday(DateTime.Now.AddDays(1), DayOfWeek.Thursday);

            DataSyncUtils.SetString("TIME_QUEST_WEEKEND", end.ToString());

            // Derived from the end time and stored as the moment OnCheckNextQuestWeekend will next
            // allow a round to start.
            var pause = GameSupport.TimeUtils.OnGetTomorrowByDate(end);
            DataSyncUtils.SetString("TIME_LEFT_NEXT_QUEST_WEEKEND", pause.ToString());

            return true;
        }
        return false;
    }

    /// <summary>
    /// True only on Friday to Sunday after the stored quest end time has already passed.
    /// </summary>
    public bool CanShowQuestWeekendPopup()
    {
        var today = DateTime.Now;
        bool quest = (today.DayOfWeek == DayOfWeek.Friday || today.DayOfWeek == DayOfWeek.Saturday || today.DayOfWeek == DayOfWeek.Sunday);
        if (quest)
        {
            DateTime time = GameSupport.TimeUtils.OnGetTimeQuestWeekend();
            TimeSpan ts = time - DateTime.Now;
            double seconds = (double)ts.TotalSeconds;
            if (seconds < 0)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool IsWeekend()
    {
        var today = DateTime.Now;
        bool quest = (today.DayOfWeek == DayOfWeek.Friday || today.DayOfWeek == DayOfWeek.Saturday || today.DayOfWeek == DayOfWeek.Sunday);
        return quest;
    }

    /// <summary>
    /// True while the stored end time is still in the future.
    /// </summary>
    public bool OnCheckQuestWeekend()
    {
        if (OnGetTimeLeft().TotalSeconds > 0)
        {
            return true;

        }
        return false;
    }

    public bool OnCheckNextQuestWeekend()
    {
        // With no stored key the default is the current time. ToString drops fractions of a
        // second, so the parsed value is at or just before now and the check normally passes.
        DateTime time = DateTime.Parse(PlayerPrefs.GetString("TIME_LEFT_NEXT_QUEST_WEEKEND", System.DateTime.Now.ToString()));
        TimeSpan ts = time - DateTime.Now;
        double seconds = (double)ts.TotalSeconds;
        if (seconds < 0)
        {
            return true;
        }
        return false;
    }

    public TimeSpan OnGetTimeLeft()
    {
        DateTime time = GameSupport.TimeUtils.OnGetTimeQuestWeekend();
        TimeSpan ts = time - DateTime.Now;
        return ts;
    }

    public bool CanShowQuestWeekend()
    {
        return PlayerPrefs.HasKey("FIRST_TIME_OPEN_QUEST_WEEKEND");
    }

    /// <summary>
    /// True only when both tiers are reached and both claim flags exist.
    /// </summary>
    public bool IsRecievedGift()
    {
        var gift12 = false;
        var gift6 = false;
        if (totalWinLevel >= 12 && PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_2"))
        {
            gift12 = true;
        }
        if (totalWinLevel >= 6 && PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"))
        {
            gift6 = true;
        }
        return gift12 && gift6;
    }

    /// <summary>
    /// Pays out each tier that was reached but not claimed, so a player with 12 unclaimed wins
    /// receives both rewards. It then clears progress and flags. TIME_LEFT_NEXT_QUEST_WEEKEND is
    /// kept, so the next-start gate still applies.
    /// </summary>
    public void onResetData()
    {
        if (totalWinLevel >= 12 && !PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_2"))
        {
            GameSupport.GameData.OnRewardByModelReward(DataManager.Instance.reward12LevelsQuestWeekend);
        }
        if (totalWinLevel >= 6 && !PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"))
        {
            GameSupport.GameData.OnRewardByModelReward(DataManager.Instance.reward6LevelsQuestWeekend);
        }
        totalWinLevel = 0;
        DataSyncUtils.DeleteKey("CLAIM_QUEST_WEEKEND_1");
        DataSyncUtils.DeleteKey("CLAIM_QUEST_WEEKEND_2");
        DataSyncUtils.DeleteKey("FIRST_TIME_OPEN_QUEST_WEEKEND");
        DataSyncUtils.DeleteKey("TIME_QUEST_WEEKEND");
    }
}
