using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's top bar: coins, gems, hearts with the refill or infinite-heart countdown, the
/// buy-heart popup and the upgrade badge.
/// </summary>
public class TopBarMap : MonoBehaviour
{
    public static TopBarMap instance;

    /// <summary>
    /// Set by effects that change the purse from outside the map; the next frame refreshes.
    /// </summary>
    public static bool isUpdateTopBar;

    public Text txtCoins;
    public Text txtGems;
    public Text txtHeart;
    public Text txtTimeHeart;
    public GameObject imgCoin;
    public GameObject imgGem;
    public GameObject imgHeartInfinite;
    public GameObject buyHeart;
    public GameObject iconUpgrade;

    /// <summary>
    /// The countdown shown beside the hearts ("Full", mm:ss to the next heart, or the
    /// infinite-heart time left); UIPopupHeartInfinite copies it.
    /// </summary>
    public string count = "";

    // Restaurant page (GameSetting.idRestaurant 1..9) to its KeyUpgrade list number.
    private static readonly int[] upgradeListOfRestaurant = { 1, 1, 2, 4, 5, 6, 3, 7, 8, 9 };

    private float timeCheck;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        updateCoinGem();
        updateHeart();
        CheckUpgrade();
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private void Update()
    {
        if (isUpdateTopBar)
        {
            isUpdateTopBar = false;
            updateCoinGem();
        }
        timeCheck += Time.unscaledDeltaTime;
        if (timeCheck >= 1f)
        {
            timeCheck = 0f;
            updateHeart();
        }
    }

    public void updateCoinGem()
    {
        txtCoins.text = GameConstan.GetCoin().ToString();
        txtGems.text = GameConstan.GetGem().ToString();
    }

    /// <summary>
    /// Shows the heart count and the countdown (TimerHeart keeps both up to date).
    /// </summary>
    public void updateHeart()
    {
        bool infinite = TimerHeart.CanInfiniteHeart();
        imgHeartInfinite.SetActive(infinite);
        txtHeart.gameObject.SetActive(!infinite);
        txtHeart.text = GameConstan.GetHeart().ToString();
        if (infinite)
        {
            count = FormatTime(TimerHeart.GetSecondsInfinite());
        }
        else if (GameConstan.GetHeart() >= TimerHeart.GetMaxHeart())
        {
            count = "Full";
        }
        else
        {
            count = FormatTime(TimerHeart.GetSecondsNextHeart());
        }
        txtTimeHeart.text = count;
    }

    public void OnUpdateInfiniteHeart()
    {
        updateHeart();
    }

    /// <summary>
    /// Shows the upgrade badge while an upgrade of the restaurant in view is below level 3.
    /// </summary>
    public void CheckUpgrade()
    {
        int id = Mathf.Clamp(GameSetting.idRestaurant, 0, upgradeListOfRestaurant.Length - 1);
        string[] keys = GetUpgradeKeys(upgradeListOfRestaurant[id]);
        bool canUpgrade = false;
        for (int i = 0; i < keys.Length; i++)
        {
            if (PlayerPrefsX.GetInt(keys[i], 0) < 3)
            {
                canUpgrade = true;
                break;
            }
        }
        iconUpgrade.SetActive(canUpgrade);
    }

    /// <summary>
    /// Map videos rest for the given minutes: the day and the time they come back are saved.
    /// </summary>
    public void saveTimeAdsOnMap(int minutes)
    {
        PlayerPrefs.SetInt("day_wacth_ads", DateTime.Now.Day);
        PlayerPrefs.SetString("timeAdsOnMap", DateTime.Now.AddMinutes(minutes).ToString("o"));
        PlayerPrefs.Save();
    }

    private static string[] GetUpgradeKeys(int list)
    {
        switch (list)
        {
            case 2: return KeyUpgrade.ListKeyUpradeShop2;
            case 3: return KeyUpgrade.ListKeyUpradeShop3;
            case 4: return KeyUpgrade.ListKeyUpradeShop4;
            case 5: return KeyUpgrade.ListKeyUpradeShop5;
            case 6: return KeyUpgrade.ListKeyUpradeShop6;
            case 7: return KeyUpgrade.ListKeyUpradeShop7;
            case 8: return KeyUpgrade.ListKeyUpradeShop8;
            case 9: return KeyUpgrade.ListKeyUpradeShop9;
            default: return KeyUpgrade.ListKeyUpradeShop1;
        }
    }

    private static string FormatTime(int seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds);
        return time.TotalHours >= 1 ? string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds)
            : string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
    }
}
