using UnityEngine;

/// <summary>
/// Cream restaurant decoration: the item names of its five slots and the saved decoration level
/// ("DecorateCreamLevel", one per item bought).
/// </summary>
public class DecorateCreamData : MonoBehaviour
{
    public static string _nameAnimal = "animal";
    public static string _nameCandy = "candy";
    public static string _nameFlower = "flower";
    public static string _namePicture = "picture";
    public static string _nameTable = "table";

    const string Key_Level_Decorate = "DecorateCreamLevel";

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
