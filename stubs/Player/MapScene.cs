// Part of the player's tables (the Unity player stand-in; see Program): the map scene (2), its popups and the prefabs that they open.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MapScene
{
    public static readonly (int Index, string Name, string[] Objects)[] Scenes =
    {
        (2, "Map", new[] { "Canvas:Canvas", "LoadData", "MapController", "UIMapHandle", "CanvasPopupMap", "TopBarMap", "TimerHeart", "GridMapControl",
                           "TutorialMap", "EndlessMapControl", "DownloadAsset", "LoadingAssetBundle", "-UIDailyHappiness", "AvatarFB", "IAPControler",
                           "ShowInterstitialScript", "ShowRewardedVideoScript", "-UIQuestWeekendHandle" }),
    };

    public static readonly (string Field, string Value)[] Fields =
    {
        ("GridMapControl.idRes", "1"), ("GridMapControl.dragLevel", "15 Level:DragSelectLevel,Button"), ("GridMapControl.iconLevel", "3"),
        ("DragSelectLevel.star", "3"),
    };

    public static readonly (string Path, string[] Components)[] Prefabs = { };

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built.</summary>
    public static void Arrange(List<Component> made)
    {
        // The burger grid's level buttons are levels 1 to 15.
        foreach (GridMapControl grid in made.OfType<GridMapControl>())
            for (int i = 0; i < grid.dragLevel.Length; i++) grid.dragLevel[i].idLevel = i + 1;
    }
}
