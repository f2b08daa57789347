/*
 * Holds the shared decoration tables and the persistence helpers for decorations. The three price
 * and wait arrays are indexed by item number minus one. Every read goes through PlayerPrefsX with
 * a default of 0, and every write goes through DataSyncUtils. Keys are a fixed prefix followed by
 * a category and item name, for example "DecorateDonut" plus "table2".
 */
using UnityEngine;

public class DecorateDonutData : MonoBehaviour
{
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];
    public static bool isDecorate = false;
    public static string _nameCandy = "candy";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";
    public static string _nameAnimal = "animal";
    /// <summary>
    /// Matches the literal prefix DecorateDonut uses when saving the wait-end times.
    /// </summary>
    public const string KEY_TIME_WAIT = "Dem5";
    public const int MAX_LEVEL_DECORATE = 12;
    public const string KEY_CLAIM_DONUT = "KEY_CLAIM_DONUT";

    private const string Key_Buy_Decorate = "DecorateDonut";
    private const string Key_Use_Decorate = "DecorateDonutUse";
    private const string Key_Level_Decorate = "DecorateDonutLevel";

    void Start()
    {

    }
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
    }
    public static void SetValues(string playerPrefName, int value)
    {
        DataSyncUtils.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }
    public static int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName, 0);
    }
    public static void SetImageUse(string playerPrefName, int value)
    {
        DataSyncUtils.SetInt(Key_Use_Decorate + playerPrefName, value);
    }

    /// <summary>
    /// Read-modify-write on the decoration level. The progress UI is refreshed only if its instance
    /// exists, and the achievement check runs every time.
    /// </summary>
    public static void AddLevelDecorate(int value)
    {
        DataSyncUtils.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate, 0) + value);
        if (UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdateStatusProcess();
        }
        AchievementControl.AchievementDecorate();
    }
    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
