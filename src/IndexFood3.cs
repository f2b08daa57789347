using System.Collections.Generic;

/// <summary>
/// Order counters of the donut restaurant: the level's menu (maxima and the pool of order ids) that
/// LoadData fills from its Menu table, and the counts of what customers ordered so far.
/// </summary>
public class IndexFood3
{
    public static IndexFood3 instance = new IndexFood3();

    public static bool isCall = true;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int maxHole, numHole;
    public static int maxCoffe, numCoffe;
    public static int[] ArrayMaxVanilla = new int[6];
    public static int[] ArrayNumVanilla = new int[6];
    public static int[] ArrayMaxChocolate = new int[6];
    public static int[] ArrayNumChocolate = new int[6];

    /// <summary>
    /// Starts a new round: the pool of order ids is refilled from the saved menu and the counts go
    /// back to zero.
    /// </summary>
    public void ResetRandom()
    {
        listOrderFood = listOrderFoodSave == null ? new List<int>() : new List<int>(listOrderFoodSave);
        numHole = numCoffe = 0;
        System.Array.Clear(ArrayNumVanilla, 0, ArrayNumVanilla.Length);
        System.Array.Clear(ArrayNumChocolate, 0, ArrayNumChocolate.Length);
    }
}
