using UnityEngine;

/// <summary>
/// Sushi restaurant decoration: the item names of its five slots and the saved decoration level
/// ("DecorateSushiLevel", one per item bought).
/// </summary>
public class DecorateSushiData : MonoBehaviour
{
    public static string _nameChar = "char";
    public static string _namePicture = "picture";
    public static string _namePlant = "plant";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";

    const string Key_Level_Decorate = "DecorateSushiLevel";

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
