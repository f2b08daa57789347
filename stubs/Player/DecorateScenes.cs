// Part of the player's tables (the Unity player stand-in; see Program): decorate mode's parts in the level scenes.
using System.Collections.Generic;
using UnityEngine;

public static class DecorateScenes
{
    public static readonly (int Index, string Name, string[] Objects)[] Scenes = {  };

    public static readonly (string Field, string Value)[] Fields = {  };

    public static readonly (string Path, string[] Components)[] Prefabs = { };

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built.</summary>
    public static void Arrange(List<Component> made) { }
}
