// Part of the player's tables (the Unity player stand-in; see Program): each restaurant's kitchen, orders and tutorials, and the endless parts, in its level scene.
using System.Collections.Generic;
using UnityEngine;

public static class LevelKitchens
{
    public static readonly (int Index, string Name, string[] Objects)[] Scenes = {  };

    public static readonly (string Field, string Value)[] Fields = {  };

    public static readonly (string Path, string[] Components)[] Prefabs = { };

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built.</summary>
    public static void Arrange(List<Component> made) { }
}
