using System.Collections.Generic;

/// <summary>
/// Order counters of the subway restaurant: the level's menu (maxima and the pool of order ids)
/// that LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood7
{
    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxSubway, numSubway;
    public static int maxSubway1, numSubway1;
    public static int maxSubway2, numSubway2;
    public static int maxSubway3, numSubway3;
    public static int maxSubway4, numSubway4;
    public static int maxSubway5, numSubway5;
    public static int maxSubway6, numSubway6;
    public static int maxSubway7, numSubway7;
    public static int maxCoca, numCoca;
    public static int maxDonut, numDonut;
    public static int maxSoup, numSoup;

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public static void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
        numSubway = numSubway1 = numSubway2 = numSubway3 = numSubway4 = numSubway5 = numSubway6 = numSubway7 = numCoca = numDonut = numSoup = 0;
    }
}
