using System.Collections.Generic;

/// <summary>
/// Order counters of the ice-cream restaurant: the level's menu (maxima and the pool of order ids)
/// that LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood9
{
    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxBeer;
    public static int[] ArrayMaxWaffle = new int[5];
    public static int[] ArrayMaxCookie = new int[4];

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public static void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
    }
}
