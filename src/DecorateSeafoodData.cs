using UnityEngine;

/// <summary>
/// Seafood restaurant decoration: the item names of its five slots and the saved decoration level
/// ("DecorateSeafoodLevel", one per item bought).
/// </summary>
public class DecorateSeafoodData : MonoBehaviour
{
    public static string _nameBottle = "bottle";
    public static string _nameChar = "char";
    public static string _namePicture = "picture";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";

    const string Key_Level_Decorate = "DecorateSeafoodLevel";

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
