using System.Collections.Generic;

/// <summary>
/// Order counters of the burger restaurant: the level's menu (maxima and the pool of order ids)
/// that LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood
{
    public static IndexFood instance = new IndexFood();

    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxBurger, numBurger;
    public static int maxBurger1, numBurger1;
    public static int maxBurger2, numBurger2;
    public static int maxBurger3, numBurger3;
    public static int maxBurger4, numBurger4;
    public static int maxBurger5, numBurger5;
    public static int maxCoca, numCoca;

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
        numBurger = numBurger1 = numBurger2 = numBurger3 = numBurger4 = numBurger5 = numCoca = 0;
    }
}
