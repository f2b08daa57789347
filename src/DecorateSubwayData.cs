using UnityEngine;

/// <summary>
/// Subway restaurant decoration: the item names of its five slots and the saved decoration level
/// ("DecorateSubwayLevel", one per item bought).
/// </summary>
public class DecorateSubwayData : MonoBehaviour
{
    public static string _nameBox = "box";
    public static string _nameCandy = "candy";
    public static string _nameMachine = "machine";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";

    const string Key_Level_Decorate = "DecorateSubwayLevel";

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
