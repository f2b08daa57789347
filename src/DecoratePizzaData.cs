using UnityEngine;

/// <summary>
/// Pizza restaurant decoration: the item names of its five slots and the saved decoration level
/// ("DecoratePizzaLevel", one per item bought).
/// </summary>
public class DecoratePizzaData : MonoBehaviour
{
    public static string _nameDrink = "drink";
    public static string _nameFood = "food";
    public static string _namePicture = "picture";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";

    const string Key_Level_Decorate = "DecoratePizzaLevel";

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
