using UnityEngine;

/// <summary>
/// Cake shop upgrade levels; values are stored under the "CakeShop" prefix plus
/// the given name.
/// </summary>
public static class CakeShopData
{
    public static int StrawBerryUp = 1;

    public static int ChocolateFlakeUp = 1;

    public static int BlueBurryUp = 1;

    public static int PinkUp = 1;

    public static int ChocolateIcingUp = 1;

    public static int WhiteUp = 1;

    public static int CreamUp = 1;

    public static int CreamMachineUp = 1;

    public static int CanolliUp = 1;

    public static int VanillaUp = 1;

    public static int GetValues(string playerPrefName)
    {
        // A missing upgrade value reads as 1, so level counting starts at one.
        return PlayerPrefsX.GetInt(string.Concat("CakeShop", playerPrefName), 1);
    }
}
