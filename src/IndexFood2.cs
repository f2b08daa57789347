using System.Collections.Generic;

/// <summary>
/// Order counters of the mexican restaurant: the level's menu (maxima and the pool of order ids)
/// that LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood2
{
    public static IndexFood2 instance = new IndexFood2();

    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxBurrito, numBurrito;
    public static int maxBurrito1, numBurrito1;
    public static int maxBurrito2, numBurrito2;
    public static int maxTaco, numTaco;
    public static int maxTaco1, numTaco1;
    public static int maxTaco2, numTaco2;
    public static int maxTaco3, numTaco3;
    public static int maxTaco4, numTaco4;
    public static int maxTaco5, numTaco5;
    public static int maxTaco6, numTaco6;
    public static int maxTaco7, numTaco7;
    public static int maxGuacamol, numGuacamol;
    public static int maxCoca, numCoca;

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
        numBurrito = numBurrito1 = numBurrito2 = numTaco = numTaco1 = numTaco2 = numTaco3 = numTaco4 = numTaco5 = numTaco6 = numTaco7 = numGuacamol = numCoca = 0;
    }
}
