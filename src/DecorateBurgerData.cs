using UnityEngine;

/// <summary>
/// Burger restaurant decoration: the item names of its five slots and the saved decoration level
/// ("DecorateBurgerLevel", one per item bought).
/// </summary>
public class DecorateBurgerData : MonoBehaviour
{
    public static string _nameCar = "car";
    public static string _nameChar = "char";
    public static string _nameFlower = "flower";
    public static string _nameMachine = "machine";
    public static string _nameTable = "table";

    const string Key_Level_Decorate = "DecorateBurgerLevel";

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
