using System.Collections.Generic;

/// <summary>
/// Order counters of the pizza restaurant: the level's menu (maxima and the pool of order ids) that
/// LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood6
{
    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxPizza, numPizza;
    public static int maxPizza1, numPizza1;
    public static int maxPizza2, numPizza2;
    public static int maxPizza3, numPizza3;
    public static int maxPizza4, numPizza4;
    public static int maxPizza5, numPizza5;
    public static int maxPizza6, numPizza6;
    public static int maxPizza7, numPizza7;
    public static int maxPizza8, numPizza8;
    public static int maxPizza9, numPizza9;
    public static int maxPizza10, numPizza10;
    public static int maxPizza11, numPizza11;
    public static int maxPizza12, numPizza12;
    public static int maxCoca, numCoca;
    public static int maxChicken, numChicken;

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public static void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
        numPizza = numPizza1 = numPizza2 = numPizza3 = numPizza4 = numPizza5 = numPizza6 = numPizza7 = numPizza8 = numPizza9 = numPizza10 = numPizza11 = numPizza12 = numCoca = numChicken = 0;
    }
}
