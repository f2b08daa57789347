using UnityEngine;

/// <summary>
/// Cake restaurant decoration: the item names of its five slots and the saved decoration level
/// ("DecorateCakeLevel", one per item bought).
/// </summary>
public class DecorateCakeData : MonoBehaviour
{
    public static string _nameBag = "bag";
    public static string _nameCrown = "crown";
    public static string _nameFlower = "flower";
    public static string _nameMachine = "machine";
    public static string _nameTable = "table";

    const string Key_Level_Decorate = "DecorateCakeLevel";

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
