// Part of the player's tables (the Unity player stand-in; see Program): the map's shop, free rewards, settings, rating and news popups.
using System.Collections.Generic;
using UnityEngine;

public static class MapShopScene
{
    public static readonly (int Index, string Name, string[] Objects)[] Scenes = {  };

    public static readonly (string Field, string Value)[] Fields = {  };

    public static readonly (string Path, string[] Components)[] Prefabs = { };

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built.</summary>
    public static void Arrange(List<Component> made) { }
}
