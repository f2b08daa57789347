using System.Collections.Generic;

/// <summary>
/// Order counters of the sushi restaurant: the level's menu (maxima and the pool of order ids) that
/// LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood4
{
    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxSushi;
    public static int maxSushi1;
    public static int maxSushi2;
    public static int maxSushi3;
    public static int maxSushi4;
    public static int maxSushi5;
    public static int maxSushi6;
    public static int maxSushi7;
    public static int maxSushi8;
    public static int maxSushi9;
    public static int maxSushi10;
    public static int maxSushi11;
    public static int maxSushi12;
    public static int maxSushi13;
    public static int maxSushi14;
    public static int maxSushi15;
    public static int maxSushi16;
    public static int maxSoup;
    public static int maxSoup1;
    public static int maxSoup2;
    public static int maxTea;

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public static void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
    }
}
