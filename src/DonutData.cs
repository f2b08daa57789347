using UnityEngine;

/// <summary>
/// Donut shop upgrade levels; values are stored under the "Donut" prefix plus
/// the given name.
/// </summary>
public static class DonutData
{
    public static int ChocolateIcingUp = 1;

    public static int ChocolateUp = 1;

    public static int CoffeMachineUp = 1;

    public static int CoffeUp = 1;

    public static int HoleMachineUp = 1;

    public static int JellyUp = 1;

    public static int HoleUp = 1;

    public static int SugarUp = 1;

    public static int SwirlUp = 1;

    public static int VanillaUp = 1;

    public static int GetValues(string playerPrefName)
    {
        // A missing upgrade value reads as 1, so level counting starts at one.
        return PlayerPrefsX.GetInt(string.Concat("Donut", playerPrefName), 1);
    }
}
