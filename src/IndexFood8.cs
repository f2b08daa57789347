using System.Collections.Generic;

/// <summary>
/// Order counters of the cake shop: the level's menu (maxima and the pool of order ids) that
/// LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood8
{
    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxCanolli, numCanolli;
    public static int maxCream, numCream;
    public static int[] ArrayMaxCake = new int[13];
    public static int[] ArrayNumCake = new int[13];

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public static void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
        numCanolli = numCream = 0;
        System.Array.Clear(ArrayNumCake, 0, ArrayNumCake.Length);
    }
}
