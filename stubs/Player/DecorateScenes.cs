// Part of the player's tables (the Unity player stand-in; see Program): decorate mode's parts in the level scenes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class DecorateScenes
{
    /// <summary>Each restaurant's decorations, as ListKeyDecorate holds them: its level scene, the item keys of its slots
    /// (left counter, right counter, table, flower, machine; "none" where it has no such slot), their image names, its
    /// SQLite table, time-key prefix, gift-box id and full level. The save keys are "Decorate" + Name (+ "Use", "Level").</summary>
    static readonly (string Name, int Index, string[] Keys, string[] Images, string Table, string Time, int Id, int Max)[] Restaurants =
    {
        ("Burger", 3, new[] { "car", "char", "table", "flower", "machine" }, null, "DecorateBurger", "Dem1", 1, 15),
        ("Cake", 5, new[] { "bag", "crown", "table", "flower", "machine" }, null, "DecorateCakeShop", "Dem2", 2, 15),
        ("Mexican", 7, new[] { "animal", "char", "table", "tree", "picture" }, new[] { "animal", "char", "chair", "plant", "pic" }, "DecorateMexican", "Dem4", 4, 15),
        ("Donut", 9, new[] { "candy", "none", "table", "tree", "animal" }, new[] { "candy", "none", "chair", "plant", "animal" }, "DecorateDonut", "Dem5", 5, 12),
        ("Subway", 11, new[] { "box", "candy", "table", "tree", "machine" }, null, "DecorateSubway", "Dem6", 6, 15),
        ("Sushi", 13, new[] { "char", "picture", "table", "tree", "plant" }, null, "DecorateSushi", "Dem3", 3, 15),
        ("Pizza", 15, new[] { "drink", "picture", "table", "tree", "food" }, null, "DecoratePizza", "Dem7", 7, 15),
        ("Seafood", 17, new[] { "bottle", "picture", "table", "tree", "char" }, null, "DecorateSeafood", "Dem8", 8, 15),
        ("Cream", 19, new[] { "animal", "picture", "table", "candy", "flower" }, null, "DecorateIceCream", "Dem9", 9, 15),
    };

    public static readonly (int Index, string Name, string[] Objects)[] Scenes = Restaurants.Select(r => (r.Index, r.Name,
        new[] { "Decorate" + r.Name + ":ListKeyDecorate", "UIDecorateControl", "RecomentDecorate", "-PopupDecorate:DecorateManager",
                "-PopupConvert:ConvertDecorate", "-PopupBuyTime:BuyTimeDecorateControl", "-OpenDecorateDone" }
            .Concat(r.Index == 3 ? new[] { "-TutorialDecorate" } : new string[0]).ToArray())).ToArray();

    public static readonly (string Field, string Value)[] Fields = { ("TutorialDecorate.Tutorial", "5") };

    public static readonly (string Path, string[] Components)[] Prefabs = { };

    const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

    /// <summary>UIDecorateControl's slot images, in the order of Restaurants' keys.</summary>
    static readonly (string Field, Decorate_Type Type)[] Slots =
    {
        ("_leftCounter", Decorate_Type.LeftCounter), ("_rightCounter", Decorate_Type.RightCounter), ("_table", Decorate_Type.Table),
        ("_flower", Decorate_Type.Flower), ("_machine", Decorate_Type.Machine),
    };

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built: the restaurant's keys, the shop
    /// popup's three item cards, and each decoration slot with its tap spot (child 0), build timer (child 1) and the box
    /// that a finished build leaves (beside the timer, which hides when it ends).</summary>
    public static void Arrange(List<Component> made)
    {
        ListKeyDecorate keys = made.OfType<ListKeyDecorate>().FirstOrDefault();
        UIDecorateControl screen = made.OfType<UIDecorateControl>().FirstOrDefault();
        if (keys == null || screen == null) return;
        var r = Restaurants.First(x => "Decorate" + x.Name == keys.name);
        string[] images = r.Images ?? r.Keys;
        keys.keyLeft = r.Keys[0]; keys.keyRight = r.Keys[1]; keys.keyTable = r.Keys[2]; keys.keyFlower = r.Keys[3]; keys.keyMachine = r.Keys[4];
        keys.nameImgLeft = images[0]; keys.nameImgRight = images[1]; keys.nameImgTable = images[2]; keys.nameImgFlower = images[3]; keys.nameImgMachine = images[4];
        keys.Key_Buy_Decorate = "Decorate" + r.Name;
        keys.Key_Use_Decorate = "Decorate" + r.Name + "Use";
        keys.Key_Level_Decorate = "Decorate" + r.Name + "Level";
        keys.KEY_CLAIM = "KEY_CLAIM_" + r.Name.ToUpper();
        keys.KEY_TIME_WAIT = r.Time;
        keys.TableData = r.Table;
        keys.idRestaurant = r.Id;
        keys.MAX_LEVEL_DECORATE = r.Max;

        DecorateManager shop = keys.popupDecorate;
        shop.ListImageItem = new Image[3];
        shop.txtPriceCoin = new Text[3];
        shop.txtPriceGem = new Text[3];
        shop.groupCoin = new GameObject[3];
        shop.groupGem = new GameObject[3];
        shop.check = Enumerable.Range(0, 4).Select(i => Child(shop.transform, "Check" + i)).ToArray();
        for (int i = 0; i < 3; i++)
        {
            GameObject card = Child(shop.transform, "Item" + (i + 1));
            shop.ListImageItem[i] = Child(card.transform, "Image").AddComponent<Image>();
            shop.groupCoin[i] = Child(card.transform, "Coin");
            shop.txtPriceCoin[i] = Child(shop.groupCoin[i].transform, "PriceCoin" + (i + 1)).AddComponent<Text>();
            shop.groupGem[i] = Child(card.transform, "Gem");
            shop.txtPriceGem[i] = Child(shop.groupGem[i].transform, "PriceGem" + (i + 1)).AddComponent<Text>();
        }

        ((GameObject)typeof(UIDecorateControl).GetField("boxTopBar", Private).GetValue(screen)).AddComponent<Image>();
        TopBar bar = made.OfType<TopBar>().FirstOrDefault();
        if (bar != null) screen.topBar = bar.gameObject;
        FoodManage kitchen = made.OfType<FoodManage>().FirstOrDefault();
        TutorialDecorate tutorial = made.OfType<TutorialDecorate>().FirstOrDefault();
        if (kitchen != null && tutorial != null) kitchen.tutorialDecorate = tutorial.gameObject;

        for (int i = 0; i < Slots.Length; i++)
        {
            var (field, type) = Slots[i];
            if (r.Keys[i] == "none") continue;
            Image slot = (Image)typeof(UIDecorateControl).GetField(field).GetValue(screen);
            GameObject spot = Child(slot.transform, type.ToString());
            spot.SetActive(false);
            GameObject timer = Child(slot.transform, "Timer" + type);
            timer.SetActive(false);
            var count = timer.AddComponent<CountTimeDecorateControl>();
            count.imgBox = Child(slot.transform, "Box" + type).AddComponent<Button>();
            count.imgBox.gameObject.SetActive(false);
            SceneBuilder.FillReferences(count, made);
            count._type_decorate = type;
            typeof(CountTimeDecorateControl).GetField("imgParent", Private).SetValue(count, slot);
            spot.AddComponent<Image>();
            var click = spot.AddComponent<ClickDecorateControl>();
            click._type = type;
            if (r.Index == 3 && type == Decorate_Type.LeftCounter) spot.AddComponent<ClickDecorateBurger>();
            spot.SetActive(true);
        }
    }

    static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }
}
