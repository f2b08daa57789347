// Part of the player's tables (the Unity player stand-in; see Program): each restaurant's kitchen, orders and tutorials, and the endless parts, in its level scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class LevelKitchens
{
    /// <summary>The endless parts every level scene holds: the stage manager, its results, loss, continue and quit popups.</summary>
    private static readonly string[] Endless = { "EndlessManager", "-FinishEndless", "-GameLostEndless", "-BuyEndless", "-QuitEndless", "-ComboEndless" };

    /// <summary>Each restaurant's kitchen (its art manager and order class), the dishes its clocks fill, and its
    /// tutorial; hidden until Arrange has laid them out (their Awake and OnEnable read the layout).</summary>
    public static readonly (int Index, string Name, string[] Objects)[] Scenes =
    {
        (3, "Burger", Endless),
        (5, "CakeShop", Endless.Concat(new[] { "-Kitchen:ShowOrderCake,FoodManager8", "-Cream:DragOrderFood8", "-CreamMachine:TimeCooking8", "-TutorialRes8" }).ToArray()),
        (7, "Mexican", Endless.Concat(new[] { "-Kitchen:ShowOrderMexican,FoodManage1", "-TutorialRes2" }).ToArray()),
        (9, "Donut", Endless.Concat(new[] { "-Kitchen:ShowOrderDonut,FoodManage2", "-Coffee:DragOderFood2", "-CoffeeMachine:TimeCooking2", "-TutorialRes3" }).ToArray()),
        (11, "Subway", Endless.Concat(new[] { "-Kitchen:ShowOrderSubway,FoodManager7", "-TutorialRes7" }).ToArray()),
        (13, "Sushi", Endless.Concat(new[] { "-Kitchen:FoodManage4", "-TutorialRes4" }).ToArray()),
        (15, "Pizza", Endless.Concat(new[] { "-Kitchen:ShowOrderPizza,FoodManager6", "-TutorialRes6" }).ToArray()),
        (17, "Seafood", Endless.Concat(new[] { "-Kitchen:ShowOrderSeafood,FoodManager5", "-Soda:DragOrderFood5", "-SodaMachine:TimeCooking5", "-TutorialRestaurant1" }).ToArray()),
        (19, "IceCream", Endless.Concat(new[] { "-Kitchen:FoodManager9", "-TutorialRes9" }).ToArray()),
    };

    public static readonly (string Field, string Value)[] Fields =
    {
        ("FoodManager8.cakeSpine", "4"), ("TutorialRes8.Tutorial", "14"), ("TimeCooking8._timeNum", "5"),
        ("FoodManage2.SpineVanillaCook", "4"), ("FoodManage2.SpineSocolaCook", "4"), ("TimeCooking2._timeNum", "5"),
        ("FoodManager5.ListFoodFish", "4"), ("FoodManager5.ListFoodLobster", "4"), ("FoodManager5.ListSodaMachine", "3"),
        ("FoodManager5.SpineDishFish", "6"), ("FoodManager5.SpineDishLobster", "6"), ("FoodManager5.SpineFishCook", "6"),
        ("FoodManager5.SpineLobsterCook", "6"), ("TutorialRestaurant1.Tutorial", "28"), ("TimeCooking5._timeNum", "5"),
        ("LoadingAnimation.ListFood", "5"), ("LoadingAnimation.listSpineFood", "5"),
    };

    public static readonly (string Path, string[] Components)[] Prefabs = { };

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built: the endless popups' references, the
    /// drink machines in their dishes, the order pictures on the customer places' slots; then the kitchen wakes.</summary>
    public static void Arrange(List<Component> made)
    {
        GameObject finish = made.OfType<FinishEndless>().Select(c => c.gameObject).FirstOrDefault();
        GameObject lost = made.OfType<GameLostEndless>().Select(c => c.gameObject).FirstOrDefault();
        foreach (EndlessManager manager in made.OfType<EndlessManager>())
        {
            Program.Set(manager, "popupFinish", finish);
            Program.Set(manager, "popupExit", made.OfType<QuitEndless>().First().gameObject);
        }
        foreach (TopBar bar in made.OfType<TopBar>()) bar.gameLostEndless = lost ?? bar.gameLostEndless;
        foreach (BuyEndless offer in made.OfType<BuyEndless>()) Program.Set(offer, "GameLost", lost);
        // Each reward count stands in its own row of the reward group (a row whose count is 0 is hidden).
        foreach (FinishEndless popup in made.OfType<FinishEndless>())
            foreach (string row in new[] { "txtCoin", "txtGem", "txtHappy", "txtLolli", "txtServer", "txtTicket" })
            {
                var line = new GameObject(row.Substring(3));
                line.transform.SetParent(((GameObject)Program.Get(popup, "groupReward")).transform, false);
                ((Text)Program.Get(popup, row)).transform.SetParent(line.transform, false);
            }

        // The drink machines: a clock in its dish, which it fills again after each serve.
        Machine<DragOrderFood8, TimeCooking8>(made, c => c._foodOption = TimeCooking8.FoodOption.Coke);
        Machine<DragOderFood2, TimeCooking2>(made, c => c._foodOption = TimeCooking2.FoodOption.Coffe);
        Machine<DragOrderFood5, TimeCooking5>(made, c => c._foodOption = TimeCooking5.FoodOption.Coke);
        foreach (DragOrderFood5 soda in made.OfType<DragOrderFood5>())
        {
            GameManage manage = made.OfType<GameManage>().First();
            Object.DestroyImmediate(manage.Soda); // the scene's blank: the soda machine's dish is the Soda
            manage.Soda = soda.gameObject;
        }
        foreach (FoodManager5 seafood in made.OfType<FoodManager5>()) seafood.tutorialGamePlay1 = made.OfType<TutorialRestaurant1>().First().gameObject;
        // The cake shop's pans (each with its clock) and dishes, as many shown as upgraded: its tutorial points at the first.
        foreach (FoodManager8 cake in made.OfType<FoodManager8>())
        {
            GameManage manage = made.OfType<GameManage>().First();
            manage.Round_Pan = Stations<DragButton8>("Pan", cake.transform, GameSetting.Round_Pan_Num);
            manage.ListDish_Bugger = Stations<DragOrderFood8>("Dish", cake.transform, GameSetting.Dish_Bugger_Num);
            foreach (GameObject pan in manage.Round_Pan) Engine.BuildScene("-Clock:TimeCooking8")[0].transform.SetParent(pan.transform, false);
        }

        // The order pictures of the restaurants whose order class shows them on the slots (found through MenuOrder).
        foreach (Image slot in made.OfType<MenuOrder>().SelectMany(m => m.listFood ?? new Image[0]))
        {
            if (made.Any(c => c is ShowOrderCake)) slot.gameObject.AddComponent<CakeImage>().cakes = Pictures(slot, "Cake", 12);
            if (made.Any(c => c is ShowOrderPizza)) slot.gameObject.AddComponent<PizzaOrder>().pizzas = Pictures(slot, "Pizza", 12);
            if (made.Any(c => c is ShowOrderSubway)) SceneBuilder.FillReferences(slot.gameObject.AddComponent<SubwayOrder>(), made);
        }

        string[] kitchen = { "ShowOrderCake", "ShowOrderMexican", "ShowOrderDonut", "ShowOrderSubway", "ShowOrderPizza", "ShowOrderSeafood", "FoodManage4", "FoodManager9",
                             "DragOrderFood8", "DragOderFood2", "DragOrderFood5", "TutorialRes8", "TutorialRes2", "TutorialRes3", "TutorialRes7", "TutorialRes4", "TutorialRes6", "TutorialRes9" };
        foreach (Component c in made.Where(c => kitchen.Contains(c.GetType().Name)).ToList()) c.gameObject.SetActive(true);
    }

    /// <summary>Puts each scene's clock of type TClock into the scene's dish of type TDish, as its drink machine.</summary>
    private static void Machine<TDish, TClock>(List<Component> made, System.Action<TClock> option) where TDish : Component where TClock : Component
    {
        TDish dish = made.OfType<TDish>().FirstOrDefault();
        foreach (TClock clock in made.OfType<TClock>().Where(c => dish != null))
        {
            option(clock);
            clock.transform.SetParent(dish.transform, false);
            clock.gameObject.SetActive(true);
        }
    }

    /// <summary>Four stations of that component under the kitchen, named name 1, name 2, ...; as many shown as upgraded (one at least).</summary>
    private static GameObject[] Stations<T>(string name, Transform kitchen, int shown) where T : Component
    {
        var stations = new GameObject[4];
        for (int i = 0; i < stations.Length; i++)
        {
            stations[i] = Engine.BuildScene("-" + name + " " + (i + 1) + ":" + typeof(T).Name)[0].gameObject;
            stations[i].transform.SetParent(kitchen, false);
            stations[i].SetActive(i < Mathf.Max(shown, 1));
        }
        return stations;
    }

    /// <summary>count pictures under an order slot, named name 1, name 2, ... (the order's id picks which one shows).</summary>
    private static GameObject[] Pictures(Image slot, string name, int count)
    {
        var pictures = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            pictures[i] = new GameObject(name + " " + (i + 1));
            pictures[i].transform.SetParent(slot.transform, false);
            pictures[i].SetActive(false);
        }
        return pictures;
    }
}
