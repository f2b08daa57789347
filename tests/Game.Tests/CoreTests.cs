using System;
using System.IO;
using GameSupport;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the core classes: day boundaries of TimeUtils, and DataSyncUtils writes that are
/// saved and queued for the server sync.
/// </summary>
public class CoreTests : GameTest
{
    [Fact]
    public void TomorrowIsTheNextMidnight()
    {
        // A second before midnight and midnight itself both give the next day's midnight, so the
        // time of day never shifts the result.
        Assert.Equal(new DateTime(2026, 3, 11), TimeUtils.OnGetTomorrowByDate(new DateTime(2026, 3, 10, 23, 59, 59)));
        Assert.Equal(new DateTime(2026, 3, 11), TimeUtils.OnGetTomorrowByDate(new DateTime(2026, 3, 10, 0, 0, 0)));
    }

    [Fact]
    public void NextWeekdayIncludesTheStartDay()
    {
        DateTime thursday = new DateTime(2026, 3, 12);
        // A start day that is already the wanted weekday is returned as it is; only later days
        // move on to the next week.
        Assert.Equal(thursday, TimeUtils.GetNextWeekday(thursday, DayOfWeek.Thursday));
        // From Friday 13 March the next Thursday is six days on, 19 March.
        Assert.Equal(new DateTime(2026, 3, 19), TimeUtils.GetNextWeekday(thursday.AddDays(1), DayOfWeek.Thursday));
    }

    [Fact]
    public void DeadlineIsPastOnlyOnceReached()
    {
        // Tomorrow's midnight is still ahead, so it is not past; one second ago already is.
        Assert.False(TimeUtils.IsPastDay(TimeUtils.OnGetTomorrowByDate(DateTime.Now)));
        Assert.True(TimeUtils.IsPastDay(DateTime.Now.AddSeconds(-1)));
    }

    [Fact]
    public void AchievementResetTimeReadsTheStoredTimestamp()
    {
        DataSyncUtils.SetString("TIME_ACHIEVEMENT", TimeUtils.OnGetTomorrowTimestamp().ToString());
        Assert.Equal(TimeUtils.OnGetTomorrowByDate(DateTime.Now), TimeUtils.OnGetTimeAchievement());
    }

    [Fact]
    public void UnsetEventTimersHavePassed()
    {
        // With no stored time these timers read as already passed, so an unset timer never blocks.
        Assert.True(TimeUtils.OnGetTimeQuestWeekend() < DateTime.Now);
        Assert.True(TimeUtils.OnGetTimeRotationalSaleIAP() < DateTime.Now);
    }

    [Fact]
    public void SyncedWriteSurvivesReloadAndIsQueued()
    {
        DataSyncUtils.SetInt("CoreTestsCoins", 250);
        Assert.Contains("CoreTestsCoins", ChangeLogHelper.GetChangeLogItemJson());

        // The reload rebuilds everything from disk, so both the value and its change-log entry
        // must have been written out, not only held in memory.
        Engine.Reset(DataPath, PersistentPath);

        Assert.Equal(250, PlayerPrefs.GetInt("CoreTestsCoins"));
        Assert.Contains("CoreTestsCoins", LocalStorage.GetGlobalString("CHANGE_LOG_STORAGE"));
    }

    [Fact]
    public void SyncedDeleteRemovesTheKey()
    {
        DataSyncUtils.SetString("CoreTestsTime", "x");
        DataSyncUtils.DeleteKey("CoreTestsTime");

        Engine.Reset(DataPath, PersistentPath);

        Assert.False(PlayerPrefs.HasKey("CoreTestsTime"));
    }
}
