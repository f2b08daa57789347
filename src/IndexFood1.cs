using System.Collections.Generic;

/// <summary>
/// Order counters of the seafood restaurant: the level's menu (maxima and the pool of order ids)
/// that LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood1
{
    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxFish, numFish;
    public static int maxFish1, numFish1;
    public static int maxFish2, numFish2;
    public static int maxFish3, numFish3;
    public static int maxFish4, numFish4;
    public static int maxShrimp, numShrimp;
    public static int maxShrimp1, numShrimp1;
    public static int maxShrimp2, numShrimp2;
    public static int maxShrimp3, numShrimp3;
    public static int maxShrimp4, numShrimp4;
    public static int maxCoca, numCoca;
    public static int maxSoup, numSoup;

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public static void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
        numFish = numFish1 = numFish2 = numFish3 = numFish4 = numShrimp = numShrimp1 = numShrimp2 = numShrimp3 = numShrimp4 = numCoca = numSoup = 0;
    }
}
