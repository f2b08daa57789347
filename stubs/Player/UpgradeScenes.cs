// Part of the player's tables (the Unity player stand-in; see Program): the upgrade scenes (4, 6, ... 20).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class UpgradeScenes
{
    /// <summary>What every upgrade screen holds; the restaurant's tiles (Tile1..Tile10, ids 1..10 of its upgrade table) and
    /// popup follow. The burger screen runs the upgrade tutorial until its key is saved.</summary>
    static string[] Screen(string tile, params string[] more)
    {
        var common = new[] { "Canvas:Canvas", "SoundManager", "UIUpgrade", "UpgradeManage", "UIUpgradeHandle", "TopBarMap",
                             "-ItemInfo:PopupInfoUpgrade", "-Offer:UIPopupNotEnough", "-ConfirmIAP:ConfirmIAPupgrade", "-Shop:ShopManager,IAPInfo,BoostShopControler" };
        return common.Concat(Enumerable.Range(1, 10).Select(i => "Tile" + i + ":" + tile)).Concat(more).ToArray();
    }

    public static readonly (int Index, string Name, string[] Objects)[] Scenes =
    {
        (4, "UpgradeBurger", Screen("DragProductUpgrade,Image", "-Popup:SetInfoProduct", "TutorialUpgrade")),
        (6, "UpgradeCakeShop", Screen("DragUpgradeControl", "-Popup:SetInforUpgradeControl", "-PopupCake:SetInforProduct8")),
        (8, "UpgradeMexican", Screen("DragProductUpgrade1,Image", "-Popup:SetInfoProduct1")),
        (10, "UpgradeDonut", Screen("DragUpgradeControl", "-Popup:SetInforUpgradeControl", "-PopupDonut:SetInfoProduct2")),
        (12, "UpgradeSubway", Screen("DragProductUpgrade7,Image", "-Popup:SetInforProduct7")),
        (14, "UpgradeSushi", Screen("DragProductUpgrade4,Image", "-Popup:SetInfoProduct4")),
        (16, "UpgradePizza", Screen("DragProductUpgrade6,Image", "-Popup:SetInforProduct6")),
        (18, "UpgradeSeafood", Screen("DragProductUpgrade5,Image", "-Popup:SetInforProduct5")),
        (20, "UpgradeIceCream", Screen("DragUpgradeControl", "-Popup:SetInforUpgradeControl", "-PopupCream:SetInforProduct9")),
    };

    /// <summary>The item models of each tile: levels 1 to 3 and the finished item at index 4.</summary>
    static IEnumerable<(string, string)> Models(string type, params string[] fields) { return fields.Select(f => (type + "." + f, "5 Model:Image")); }

    public static readonly (string Field, string Value)[] Fields =
        Models("DragProductUpgrade", "Pan_BurgerLv", "DishBurger", "Bun_BurgerLv", "MeatLv", "TomatoLv", "CokeLv", "SodaLv", "ChesseLv", "LettuceLv", "BaconLv")
        .Concat(Models("DragProductUpgrade5", "FishPan", "ShrimpPan", "FishPlate", "ShrimpPlate", "Fish", "Shrimp", "Salads", "Mazine", "Coke", "ColaMachine",
                       "Lemon", "LettuceLv", "SoupMachine", "Soup"))
        .Concat(Models("DragProductUpgrade6", "OvenPizza", "DishPizza", "BunPizza", "Mozarella", "Peppers", "Sauce", "Coke", "ColaMachine", "Pepperoni",
                       "Mushrooms", "ChickenMachine", "Chicken"))
        .Concat(new[] { ("DragUpgradeControl.itemLevel", "3") }).ToArray();

    public static readonly (string Path, string[] Components)[] Prefabs = { };

    // The item of each tile, by its id (1..10) in the restaurant's upgrade table: the pan (its value a cook time), the dish
    // (a count), the foods (a price), the machine at 9 (a cook time).
    static readonly object[] Burger = { Product_Type.Round_Pan, Product_Type.Dish_Bugger, Product_Type.Burger, Product_Type.Meat, Product_Type.Bacon,
                                        Product_Type.Soda, Product_Type.Chesse, Product_Type.Lettuce, Product_Type.Coke, Product_Type.Tomato };
    static readonly object[] Mexican = { Product_Type1.Pan_Burrito, Product_Type1.Dish_Burrito, Product_Type1.Burrito, Product_Type1.Taco, Product_Type1.Cheese,
                                         Product_Type1.Tomato, Product_Type1.MeatTaco, Product_Type1.MeatBurrito, Product_Type1.GuacamoleMachine, Product_Type1.Salad };
    static readonly object[] Sushi = { Product_Type4.PanSushi, Product_Type4.DishSushi, Product_Type4.Rice, Product_Type4.Seaweed, Product_Type4.Tuna,
                                       Product_Type4.Salmon, Product_Type4.Avocado, Product_Type4.Wasabi, Product_Type4.TeaMachine, Product_Type4.Ginger };
    static readonly object[] Seafood = { Product_Type5.FishPan, Product_Type5.FishPlate, Product_Type5.Fish, Product_Type5.Shrimp, Product_Type5.Salad,
                                         Product_Type5.Mazine, Product_Type5.Cola, Product_Type5.Lemon, Product_Type5.ColaMachine, Product_Type5.Lettuce };
    static readonly object[] Pizza = { Product_Type6.OvenPizza, Product_Type6.DishPizza, Product_Type6.BunPizza, Product_Type6.Mozarella, Product_Type6.Peppers,
                                       Product_Type6.Sauce, Product_Type6.Cola, Product_Type6.Mushrooms, Product_Type6.ChickenMachine, Product_Type6.Pepperoni };
    static readonly object[] Subway = { Product_Type7.SubwayPan, Product_Type7.SubwayDish, Product_Type7.Bun, Product_Type7.Donut, Product_Type7.Meat,
                                        Product_Type7.Cola, Product_Type7.Salad, Product_Type7.Cheese, Product_Type7.ColaMachine, Product_Type7.Tomato };

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built: each tile's item, id, popup, price pulse and
    /// best icon (hidden until the item is at its best), the generic tiles' table and keys, the locked-item popup, the loading screen the back button instantiates and the shop the gem offers open.</summary>
    public static void Arrange(List<Component> made)
    {
        if (!made.OfType<UpgradeManage>().Any()) return;
        made.OfType<UpgradeManage>().Single().PopupInfo = made.OfType<PopupInfoUpgrade>().Single().gameObject;
        UIUpgradeHandle handle = made.OfType<UIUpgradeHandle>().Single();
        typeof(UIUpgradeHandle).GetField("prefabLoading", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(handle, Resources.Load<GameObject>("Prefab/loading"));
        typeof(UIUpgradeHandle).GetField("prefabIAPScreen", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(handle, made.OfType<ShopManager>().Single().gameObject);
        GameObject popup = made.First(c => c.name == "Popup").gameObject;
        Tiles<DragProductUpgrade>(made, Burger, (t, type, i) => { t._type = (Product_Type)type; t.idProduct = i; t.popupInfo = popup; t.iconBest.SetActive(false); t.animate = Pulse(t); });
        Tiles<DragProductUpgrade1>(made, Mexican, (t, type, i) => { t._type = (Product_Type1)type; t.idProduct = i; t.popupInfo = popup; t.iconBest.SetActive(false); t.animate = Pulse(t); });
        Tiles<DragProductUpgrade4>(made, Sushi, (t, type, i) => { t._type = (Product_Type4)type; t.idProduct = i; t.popupInfo = popup; t.iconBest.SetActive(false); t.animate = Pulse(t); });
        Tiles<DragProductUpgrade5>(made, Seafood, (t, type, i) => { t._type5 = (Product_Type5)type; t.idProduct = i; t.popupInfo = popup; t.iconBest.SetActive(false); t.animate = Pulse(t); });
        Tiles<DragProductUpgrade6>(made, Pizza, (t, type, i) => { t._type6 = (Product_Type6)type; t.idProduct = i; t.popupInfo = popup; t.iconBest.SetActive(false); t.animate = Pulse(t); });
        Tiles<DragProductUpgrade7>(made, Subway, (t, type, i) => { t._type = (Product_Type7)type; t.idProduct = i; t.popupInfo = popup; t.iconBest.SetActive(false); t.animate = Pulse(t); });

        // The cake shop, donut and ice cream screens use the generic tiles on their restaurant's table and synced keys.
        string[] keys = made.OfType<SetInforProduct8>().Any() ? KeyUpgrade.ListKeyUpradeShop2
            : made.OfType<SetInfoProduct2>().Any() ? KeyUpgrade.ListKeyUpradeShop5 : KeyUpgrade.ListKeyUpradeShop9;
        handle.TableUpgrade = made.OfType<SetInforProduct8>().Any() ? "UpgradeCakeShop" : made.OfType<SetInfoProduct2>().Any() ? "UpgradeDonut" : "UpgradeIceCream";
        Tiles<DragUpgradeControl>(made, keys, (t, key, i) =>
        {
            t.KeyUpgrade = (string)key;
            t.idProduct = i;
            t.typeUpgrade = t.KeyUpgrade.Contains("Dish") ? TypeUpgrade.Number : t.KeyUpgrade.Contains("Pan") || t.KeyUpgrade.Contains("Machine") ? TypeUpgrade.Time : TypeUpgrade.Price;
            t.btnPrice.gameObject.AddComponent<Image>();
            t.iconBest.SetActive(false);
        });
    }

    /// <summary>The price button's pulse, which a locked tile stops.</summary>
    static AnimationButton Pulse(Component tile)
    {
        var button = new GameObject("animate");
        button.transform.SetParent(tile.transform, false);
        return button.AddComponent<AnimationButton>();
    }

    static void Tiles<T>(List<Component> made, object[] items, Action<T, object, int> set) where T : Component
    {
        T[] tiles = made.OfType<T>().ToArray();
        for (int i = 0; i < tiles.Length; i++) set(tiles[i], items[i], i + 1);
    }
}
