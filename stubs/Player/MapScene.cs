// Part of the player's tables (the Unity player stand-in; see Program): the map scene (2), its popups and the prefabs that they open.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MapScene
{
    public static readonly (int Index, string Name, string[] Objects)[] Scenes =
    {
        (2, "Map", new[] { "Canvas:Canvas", "LoadData", "MapController", "UIMapHandle", "CanvasPopupMap", "TopBarMap", "TimerHeart", "-GridMapControl",
                           "TutorialMap", "EndlessMapControl", "DownloadAsset", "LoadingAssetBundle", "-UIDailyHappiness", "AvatarFB", "IAPVipController",
                           "ShowInterstitialScript", "ShowRewardedVideoScript", "-UIQuestWeekendHandle", "-QuestWeekend:UIQuestWeekend", "AdsController",
                           "-DailyBonus", "DailyData", "AchievementData", "DailyGoal:AchievementControl,Canvas", "DailyTask:DailyTaskControl,Canvas", "DailyTaskProgress",
                           "-Missions:MisionManage", "WheelScene", "SpinWheel", "-BuyHeart", "-RewardHeart", "-PopupGoalEndless", "-RewardEndlessMap", "LevelScreen",
                           "-PopupFaceBook", "Navigation:ScrollNavication", "-UIAchievementAlert", "-UIDailyTaskAlert",
                           "Teflon:NotFireBoost", "DoubleCoin:BoostDoubleCoin", "FastCook:BoostFastCook", "-BuyTeflon:BuyBoostShop", "-BuyDoubleCoin:BuyBoostShop", "-BuyFastCook:BuyBoostShop",
                           "-BuyCoinGem:ConfirmPopupIAP" }),
        (21, "Wheel", new[] { "Canvas:Canvas", "WheelScene", "SpinWheel", "AdsController", "ShowRewardedVideoScript" }),
    };

    public static readonly (string Field, string Value)[] Fields =
    {
        ("GridMapControl.idRes", "1"), ("GridMapControl.dragLevel", "15 Level:DragSelectLevel,Button"), ("GridMapControl.iconLevel", "3"),
        ("DragSelectLevel.star", "3"),
        ("DailyBonus.txtDay", "7 Day:Text"), ("DailyBonus.txtReward", "7 Reward:Text"), ("DailyBonus.imgToday", "7"), ("DailyBonus.checkDone", "7"),
        ("DailyBonus.bgDailyDay", "7 Tile:Image,Button"), ("DailyBonus.imgClaim", "7 Claim:Image"), ("DailyBonus.numberReward", "7"),
        ("DailyTaskControl.btnActive", "2"), ("DailyTaskProgress.imgCheck", "7 Check:Image"), ("DailyTaskProgress.txtDay", "7 Day:Text"),
        ("AchievementItem.star", "3"), ("UIDailyHappiness.itemDone", "5"),
        ("BuyBoostShop.itemBoost", "5 Item:ItemBoostShop"), ("BuyBoostShop.cost", "15"), ("EndlessMapControl.listBtnEndless", "9 -Endless:Button"), ("PopupGoalEndless.List_Img_Restaurant", "9"),
        ("WheelScene.txtSpinSlot", "4 Slot:Text"), ("WheelScene.txtSpinReward", "9 Reward:Text"),
    };

    public static readonly (string Path, string[] Components)[] Prefabs =
    {
        ("Map/DailyItem", new[] { "DailyItem" }), ("Map/AchievementItem", new[] { "AchievementItem" }), ("Map/RewardGemAchi", new[] { "RewardGemAchi" }),
        ("Map/MissionInfo", new[] { "MissionInfo" }),
        ("Map/UIRewardSushi", new[] { "UIRewardSushi" }),
        ("UI/EmailBox", new[] { "EmailController" }), ("UI/EmailItem", new[] { "EmailItem" }), ("UI/Login", new[] { "UILoginController" }),
        ("Prefab/Map/PopupInfiniteHeart", new[] { "UIPopupHeartInfinite" }), ("Prefab/gamePlay/BuyHeart", new[] { "BuyHeart" }),
        ("Prefab/Map/PopudNeeddIE", new[] { "PopupNotIE" }),
        ("UI/ChooseProfile", new[] { "UIChooseProfileData" }), ("UI/AccountNotice", new[] { "UIAccountNotice" }),
        ("Map/Grid2", new[] { "GridMapControl" }), ("Map/Grid3", new[] { "GridMapControl" }), ("Map/Grid4", new[] { "GridMapControl" }),
        ("Map/Grid5", new[] { "GridMapControl" }), ("Map/Grid6", new[] { "GridMapControl" }), ("Map/Grid7", new[] { "GridMapControl" }),
        ("Map/Grid8", new[] { "GridMapControl" }), ("Map/Grid9", new[] { "GridMapControl" }),
    };

    /// <summary>The object of the built scene holding a T, or the one given when there is none.</summary>
    private static GameObject Find<T>(List<Component> made, GameObject otherwise) where T : Component { return made.OfType<T>().FirstOrDefault()?.gameObject ?? otherwise; }

    /// <summary>The i-th booster purchase popup of the built scene, set to sell that booster.</summary>
    private static GameObject BuyPopup(List<Component> made, int i, KindBoost kind, GameObject otherwise)
    {
        BuyBoostShop popup = made.OfType<BuyBoostShop>().ElementAtOrDefault(i);
        if (popup == null) return otherwise;
        popup.kindBoost = kind;
        return popup.gameObject;
    }

    /// <summary>One side of the profile choice: its texts and its button, under an object of that name.</summary>
    private static ChooseProfileItem Profile(Component popup, string name)
    {
        var side = new GameObject(name);
        side.transform.SetParent(popup.transform, false);
        Text Label(string field)
        {
            var text = new GameObject(field).AddComponent<Text>();
            text.transform.SetParent(side.transform, false);
            return text;
        }
        var button = new GameObject("btnChoose").AddComponent<Button>();
        button.transform.SetParent(side.transform, false);
        return new ChooseProfileItem { txtLevel = Label("txtLevel"), txtWhisk = Label("txtWhisk"), txtCoin = Label("txtCoin"),
                                       txtTimeSync = Label("txtTimeSync"), txtDevice = Label("txtDevice"), btnChoose = button };
    }

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built: the other restaurants' grids, the prefabs
    /// that the map's popups and UIManager copy (rows, mail, login, gift box), the profile choice's two sides, the panels behind the daily
    /// goal's tabs, the wheel's popups (hidden until it opens) and its button's label and icon, the heart popups, the level
    /// screen with its booster tiles and their packs' whisk-shortage prompt, the restaurant switcher, the VIP icon's button and the popups that stand inside others.</summary>
    public static void Arrange(List<Component> made)
    {
        // The burger grid's level buttons are levels 1 to 15; the other restaurants' grids (prefabs Map/Grid2 to 9) hold
        // 25 (cake shop, 16-40) or 30 levels each, from the first level of their restaurant.
        foreach (GridMapControl grid in made.OfType<GridMapControl>())
        {
            if (grid.name.StartsWith("Grid") && int.TryParse(grid.name.Substring(4), out int id)) grid.idRes = id;
            int first = grid.idRes <= 2 ? 1 + 15 * (grid.idRes - 1) : 30 * grid.idRes - 49;
            int count = grid.idRes == 1 ? 15 : grid.idRes == 2 ? 25 : 30;
            DragSelectLevel[] levels = grid.dragLevel;
            grid.dragLevel = Enumerable.Range(0, count).Select(i => i < levels.Length ? levels[i] : Object.Instantiate(levels[0], grid.transform)).ToArray();
            for (int i = 0; i < count; i++)
            {
                grid.dragLevel[i].idLevel = first + i;
                grid.dragLevel[i].name = "Level " + (first + i);
            }
        }
        foreach (Component c in made)
        {
            switch (c)
            {
                case LoadData loader:
                    loader.gridMap1 = Find<GridMapControl>(made, loader.gridMap1);
                    loader.gridMap = Enumerable.Range(1, 9).Select(id => id == 1 ? loader.gridMap1 : Program.Prefab("Map/Grid" + id)).ToArray();
                    new GameObject("Map").transform.SetParent(Find<Canvas>(made, loader.gameObject).transform, false);
                    break;
                case UIManager ui:
                    ui.uiEmailBox = Program.Prefab("UI/EmailBox");
                    ui.uiLogin = Program.Prefab("UI/Login");
                    break;
                case UIChooseProfileData choose:
                    choose.chooseLocalItem = Profile(choose, "Local");
                    choose.chooseServerItem = Profile(choose, "Server");
                    break;
                case EmailController email:
                    email.emailItemPrefab = Program.Prefab("UI/EmailItem").GetComponent<EmailItem>();
                    break;
                case DailyData daily:
                    daily.prefabItemDailyGoal = Program.Prefab("Map/DailyItem");
                    break;
                case AchievementData achievements:
                    achievements.prefabItemAchievement = Program.Prefab("Map/AchievementItem");
                    break;
                case AchievementItem row:
                    typeof(AchievementItem).GetField("gemIcon", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(row, Program.Prefab("Map/RewardGemAchi"));
                    break;
                case MisionManage missions:
                    // The (legacy) missions panel stands open on the map; its rows are copies of the row prefab.
                    missions._misson = Program.Prefab("Map/MissionInfo");
                    missions.gameObject.SetActive(true);
                    break;
                case DailyTaskControl tasks:
                    tasks.achivement = Find<AchievementControl>(made, tasks.achivement);
                    tasks.dailyTask = tasks.gameObject;
                    break;
                case WheelScene wheel:
                    wheel.wheel.SetActive(false);
                    wheel.congratsPopUp.SetActive(false);
                    new GameObject("Label").AddComponent<Text>().transform.SetParent(wheel.spineMore.transform, false);
                    new GameObject("Gem").AddComponent<Image>().transform.SetParent(wheel.spineMore.transform, false);
                    break;
                case BuyHeart buyHeart:
                    buyHeart.RewardHeartPopUp = Find<RewardHeart>(made, buyHeart.RewardHeartPopUp);
                    buyHeart.watchVideoForHeart.gameObject.AddComponent<Image>();
                    break;
                case TopBarMap topBar:
                    topBar.buyHeart = Find<BuyHeart>(made, topBar.buyHeart);
                    break;
                case LevelScreen screen:
                    // Woken with the map (its instance is where the weekend quest hangs its gift box), hidden until a level is chosen.
                    screen.gameObject.SetActive(false);
                    break;
                case MapController map:
                    map.levelScreen = Find<LevelScreen>(made, map.levelScreen);
                    break;
                case NotFireBoost teflon:
                    teflon.transform.SetParent(Find<LevelScreen>(made, null)?.transform, false);
                    teflon.popupBuy = BuyPopup(made, 0, KindBoost.Boost1, teflon.popupBuy);
                    break;
                case BoostDoubleCoin doubleCoin:
                    doubleCoin.transform.SetParent(Find<LevelScreen>(made, null)?.transform, false);
                    doubleCoin.popupBuy = BuyPopup(made, 1, KindBoost.Boost2, doubleCoin.popupBuy);
                    break;
                case BoostFastCook fastCook:
                    fastCook.transform.SetParent(Find<LevelScreen>(made, null)?.transform, false);
                    fastCook.popupBuy = BuyPopup(made, 2, KindBoost.Boost3, fastCook.popupBuy);
                    break;
                case BuyBoostShop buyBoost:
                    // A pack bought with too few whisks swaps to the map's whisk-shortage prompt, which opens the whisk shop.
                    buyBoost.buyCoinGem = Find<ConfirmPopupIAP>(made, buyBoost.buyCoinGem);
                    break;
                case ConfirmPopupIAP prompt:
                    prompt.OnSetData();
                    break;
                case CanvasPopupMap popups:
                    popups.popupChangeRestaurant = Program.Prefab("Map/UIRewardSushi");
                    popups.popupFB = Find<PopupFaceBook>(made, popups.popupFB);
                    break;
                case UIQuestWeekend quest:
                    // The quest's progress and gifts stand on the level screen (the gift box it opens hangs there).
                    quest.transform.SetParent(Find<LevelScreen>(made, null)?.transform, false);
                    quest.gameObject.SetActive(true);
                    break;
                case ScrollNavication navigation:
                    // The restaurant switcher's panel: one item a restaurant, hidden until the switcher's button opens it.
                    navigation.panelNavi.SetActive(false);
                    for (int id = 1; id <= 9; id++)
                    {
                        var item = (ItemNavication)Engine.BuildScene("Restaurant " + id + ":ItemNavication")[0];
                        item.indexResNavi = id;
                        item.transform.SetParent(navigation.panelNavi.transform, false);
                    }
                    break;
                case EndlessMapControl endless:
                    endless.popupRewardEndless = Find<RewardEndlessMap>(made, endless.popupRewardEndless);
                    break;
                case IAPVipController vip:
                    // The VIP icon: its button opens the VIP offer or pays the day's reward into a gift box on the canvas.
                    vip.canvas = Find<Canvas>(made, vip.canvas);
                    vip.btnButton.onClick.AddListener(vip.ClickButton);
                    break;
            }
        }
    }
}
