/*
 * Holds the per-category key and sprite-name prefixes and the shared price, wait and time-price
 * tables, and wraps the saved per-item values: bought flag, equipped slot and a decoration level
 * counter. Writes go through DataSyncUtils and reads through PlayerPrefsX, with Key_Buy_Decorate,
 * Key_Use_Decorate or Key_Level_Decorate placed in front of each name.
 */
using UnityEngine;
using UnityEngine.UI;
public class ListKeyDecorate : MonoBehaviour
{
    public static ListKeyDecorate instance;
    public string keyLeft;
    public string keyRight;
    public string keyTable;
    public string keyFlower;
    public string keyMachine;


    public string nameImgLeft;
    public string nameImgRight;
    public string nameImgTable;
    public string nameImgFlower;
    public string nameImgMachine;

    /// <summary>
    /// Static arrays of three, one per item, shared by every instance; they start at zero, which
    /// LoadInforItem shows as "Free".
    /// </summary>
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];

    public int idRestaurant;
    public int MAX_LEVEL_DECORATE;
    public string KEY_TIME_WAIT = string.Empty;
    public string KEY_CLAIM = string.Empty;
    public string Key_Buy_Decorate = string.Empty;
    public string Key_Use_Decorate = string.Empty;
    public string Key_Level_Decorate = string.Empty;
    public void SetValues(string playerPrefName, int value)
    {
        DataSyncUtils.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }

    public string TableData = string.Empty;
    public DecorateManager popupDecorate;
    public BuyTimeDecorateControl popupBuyTime;
    /// <summary>
    /// Sets the shared instance that DecorateManager and others reach through
    /// ListKeyDecorate.instance.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    public int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
    }

    public int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName, 0);
    }
    
    public void SetImageUse(string playerPrefName, int value)
    {
        DataSyncUtils.SetInt(Key_Use_Decorate + playerPrefName, value);
    }

    /// <summary>
    /// Reads the level, adds value, writes it back, then refreshes the decoration panel only if a
    /// UIDecorateControl instance exists, and runs the achievement check.
    /// </summary>
    public void AddLevelDecorate(int value)
    {
        DataSyncUtils.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate, 0) + value);
        if (UIDecorateControl.instace)
            UIDecorateControl.instace.UpdateStatusProcess();
        AchievementControl.AchievementDecorate();
    }
    public int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
