using UnityEngine;

/// <summary>
/// Static price tables and save-key helpers for this restaurant's decorations.
/// </summary>
public class DecorateMexicanData : MonoBehaviour
{
    #region Key DecorateMexican
    /// <summary>
    /// Prefix for the end-of-wait time keys; the timer popup strips it by its length.
    /// </summary>
    public const string KEY_TIME_WAIT = "Dem4";
    public const int MAX_LEVEL_DECORATE = 15;
    public const string KEY_CLAIM_MEXICAN = "KEY_CLAIM_MEXICAN";

    const string Key_Buy_Decorate = "DecorateMexican";
    const string Key_Use_Decorate = "DecorateMexicanUse";
    const string Key_Level_Decorate = "DecorateMexicanLevel";

    /// <summary>
    /// Three items per slot; whatever fills these arrays must do it before a shop panel opens.
    /// </summary>
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];

    public static bool isDecorate = false;
    public static string _nameAnimal = "animal";
    public static string _nameChar = "char";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";
    public static string _namePicture = "picture";

    /// <summary>
    /// The buy flag is 0 when the item isn't owned, and the purchase code writes 1.
    /// </summary>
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
    /// Saves the new level, then refreshes the progress UI if it exists, then checks achievements.
    /// </summary>
    public static void AddLevelDecorate(int value)
    {
        DataSyncUtils.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate, 0) + value);
        if (UIDecorateControl.instace)
            UIDecorateControl.instace.UpdateStatusProcess();
        AchievementControl.AchievementDecorate();
    }

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
    #endregion

    void Start()
    {

    }
}
