/*
 * Each key is "Mexican" plus the given name. GetValues returns 1 and GetTime returns 5 when the
 * key is missing, the same values the static fields start with. SetValues writes through
 * DataSyncUtils to the same prefixed key.
 */
using UnityEngine;

/// <summary>
/// Mexican restaurant upgrade levels and cook times; values are stored under the "Mexican" prefix plus
/// the given name.
/// </summary>
public static class MexicanData
{
    public static int BurritoUp = 1;

    public static int TacoUp = 1;

    public static int CheeseUp = 1;

    public static int SaladUp = 1;

    public static int SodaMachineUp = 1;

    public static int GuacamolMachineUp = 1;

    public static int TomatoUp = 1;

    public static int MeatTacoUp = 1;

    public static int MeatBurritoUp = 1;

    public static int SodaUp = 1;

    public static int GuacamolUp = 1;

    public static int RiceUp = 1;

    public static int TimeBurrito = 5;

    public static int TimeTaco = 5;

    public static int TimeMachineGuacamol = 5;

    public static int TimeSoda = 5;

    public static int GetTime(string playerPrefName)
    {
        // GetTime("TimeTaco") reads "MexicanTimeTaco", one of the keys KeyUpgrade.ListKeyTime
        // lists.
        return PlayerPrefsX.GetInt(string.Concat("Mexican", playerPrefName), 5);
    }

    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(string.Concat("Mexican", playerPrefName), 1);
    }

    /// <summary>
    /// SetValues("PanTaco", 2) writes to "MexicanPanTaco", the key GetValues("PanTaco") reads.
    /// </summary>
    public static void SetValues(string playerPrefName, int value)
    {
        DataSyncUtils.SetInt(string.Concat("Mexican", playerPrefName), value);
    }
}
