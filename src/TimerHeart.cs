using System;
using GameSupport;
using UnityEngine;

/// <summary>
/// Heart refill and infinite hearts. Below the maximum one heart comes back every
/// GameConstan.timeCoutHeart seconds, counted from the start time kept in "timeCountHeart" (unix
/// seconds); infinite hearts last until the time kept in "disAbleTimeHeart", and while they run no
/// heart is spent.
/// </summary>
public class TimerHeart : MonoBehaviour
{
    public static TimerHeart intance;

    public static HEART_INFINITE heartInfinite = HEART_INFINITE.NONE;

    private float timeCheck;

    private void Awake()
    {
        intance = this;
    }

    private void Start()
    {
        LoadTimeBurn();
    }

    private void Update()
    {
        // Once a second is enough: the refill and the infinite time are counted in seconds.
        timeCheck += Time.unscaledDeltaTime;
        if (timeCheck >= 1f)
        {
            timeCheck = 0f;
            LoadTimeBurn();
        }
    }

    private void OnDestroy()
    {
        if (intance == this)
        {
            intance = null;
        }
    }

    /// <summary>
    /// Catches up with the time passed (also while the game was closed): adds the hearts refilled
    /// since the stored start time and ends infinite hearts whose time is over.
    /// </summary>
    public void LoadTimeBurn()
    {
        CanInfiniteHeart();
        RefillHearts();
    }

    /// <summary>
    /// True while infinite hearts run; keeps heartInfinite in step with the stored end time.
    /// </summary>
    public static bool CanInfiniteHeart()
    {
        bool infinite = GetSecondsInfinite() > 0;
        heartInfinite = infinite ? HEART_INFINITE.INFINITE : HEART_INFINITE.NONE;
        return infinite;
    }

    /// <summary>
    /// Seconds of infinite hearts left (0 when none).
    /// </summary>
    public static int GetSecondsInfinite()
    {
        long end = GetTime(GameConstan.disAbleTimeHeart);
        return (int)Math.Max(0, end - Now());
    }

    /// <summary>
    /// Adds infinite-heart time: after the running time if any, else from now.
    /// </summary>
    public static void OnAddSeconds(int seconds)
    {
        if (seconds <= 0)
        {
            return;
        }
        long end = Math.Max(Now(), GetTime(GameConstan.disAbleTimeHeart)) + seconds;
        DataSyncUtils.SetString(GameConstan.disAbleTimeHeart, end.ToString());
        PlayerPrefs.Save();
        heartInfinite = HEART_INFINITE.INFINITE;
        if (TopBarMap.instance != null)
        {
            TopBarMap.instance.OnUpdateInfiniteHeart();
        }
    }

    /// <summary>
    /// Spends one heart (quitting or losing a level) unless infinite hearts run. Leaving a full
    /// stock starts the refill clock.
    /// </summary>
    public static void Sub_1Heart()
    {
        if (CanInfiniteHeart())
        {
            return;
        }
        int hearts = GameConstan.GetHeart();
        if (hearts <= 0)
        {
            return;
        }
        if (hearts >= GetMaxHeart() || !PlayerPrefs.HasKey(GameConstan.timeCountedHeart))
        {
            DataSyncUtils.SetString(GameConstan.timeCountedHeart, Now().ToString());
        }
        GameConstan.AddHeart(-1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Seconds until the next heart comes back; 0 when the stock is full.
    /// </summary>
    public static int GetSecondsNextHeart()
    {
        if (GameConstan.GetHeart() >= GetMaxHeart() || !PlayerPrefs.HasKey(GameConstan.timeCountedHeart))
        {
            return 0;
        }
        long passed = Now() - GetTime(GameConstan.timeCountedHeart);
        return (int)Math.Max(0, (long)GameConstan.timeCoutHeart - passed);
    }

    /// <summary>
    /// 5 hearts with the heart booster bought, else 3 (the cap GameConstan.AddHeart applies).
    /// </summary>
    public static int GetMaxHeart()
    {
        return PlayerPrefs.HasKey(GameConstan.keyBoostShopHeart) ? 5 : 3;
    }

    private static void RefillHearts()
    {
        int hearts = GameConstan.GetHeart();
        int max = GetMaxHeart();
        if (hearts >= max)
        {
            if (PlayerPrefs.HasKey(GameConstan.timeCountedHeart))
            {
                DataSyncUtils.DeleteKey(GameConstan.timeCountedHeart);
            }
            return;
        }
        long now = Now();
        if (!PlayerPrefs.HasKey(GameConstan.timeCountedHeart))
        {
            DataSyncUtils.SetString(GameConstan.timeCountedHeart, now.ToString());
            return;
        }
        long start = GetTime(GameConstan.timeCountedHeart);
        long interval = (long)GameConstan.timeCoutHeart;
        long gained = (now - start) / interval;
        if (gained <= 0)
        {
            return;
        }
        // The clock is moved before the hearts are added, so a refresh that the new count
        // triggers finds nothing more to add.
        if (hearts + gained >= max)
        {
            DataSyncUtils.DeleteKey(GameConstan.timeCountedHeart);
        }
        else
        {
            // The part of an interval already passed counts towards the next heart.
            DataSyncUtils.SetString(GameConstan.timeCountedHeart, (start + gained * interval).ToString());
        }
        GameConstan.AddHeart((int)Math.Min(gained, max));
        PlayerPrefs.Save();
    }

    private static long GetTime(string key)
    {
        long value;
        return long.TryParse(PlayerPrefs.GetString(key, ""), out value) ? value : 0;
    }

    private static long Now()
    {
        return DateTimeOffset.Now.ToUnixTimeSeconds();
    }
}
