// Part of the player's tables (the Unity player stand-in; see Program): the level scenes (3, 5, ... 19): what every restaurant's level holds, and the burger restaurant's kitchen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class LevelScenes
{
    /// <summary>What every level holds: the manager, its bars (the map's top bar too, whose hearts and gems a purchase in
    /// the level refreshes) and art, three customer places, the in-level boosters
    /// (lollipop, groceries, happy hour) and their buy popups, the customer, combo and effect templates, the pause popup with its
    /// boosters, the win (x2 coins, lucky box) and loss screens, and the second chances (more customers, more time, a mistake
    /// forgiven). "-" objects are laid out by Arrange before they wake.</summary>
    private static readonly string[] Level =
    {
        "Canvas:Canvas", "GameManage", "TopBar", "TopBarMap", "UIGamePlay", "UIGamePlayHandle", "SoundManager", "BackgroudMusic", "ShowRewardedVideoScript",
        "ShowInterstitialScript", "Order 1:ListOrder,MenuOrder", "Order 2:ListOrder,MenuOrder", "Order 3:ListOrder,MenuOrder",
        "CupCake", "Lollipop:DragButtonCupcake", "Groceries:BoostServeFast", "HappyHour:BoostStopTime", "-BuyBoostCake", "-BuyBoostServeFast",
        "-BuyBoostStopTime", "-Customer:PlayerController", "-Combo:ComboController", "-CoinBonus:BonusController", "-FoodCupcake:MoveFoodCupCake", "-Star:StarEffect",
        "-Pause:PauseGameControll", "-NotFireBoost", "-BoostDoubleCoin", "-BoostFastCook", "-GameWin", "-AdGameWin", "-LuckyBox:LuckyBox,EventTrigger",
        "-GameLost", "-NeedBuyCus1:NeedBuyCus", "-NeedBuyTime1:NeedBuyCus", "-BoostFixError",
    };

    /// <summary>The burger levels also hold the booster tutorial of levels 8 and 10, which hides itself on the others.</summary>
    public static readonly (int Index, string Name, string[] Objects)[] Scenes =
    {
        (3, "Burger", Level.Concat(new[] { "ShowOrderBurger", "-Kitchen:FoodManage", "TutorialBoost:TutorialBoostGamePlay" }).ToArray()),
        (5, "CakeShop", Level), (7, "Mexican", Level), (9, "Donut", Level), (11, "Subway", Level), (13, "Sushi", Level),
        (15, "Pizza", Level), (17, "Seafood", Level), (19, "IceCream", Level),
    };

    public static readonly (string Field, string Value)[] Fields = { ("GameWin.stars", "3") };

    /// <summary>The quit prompt of the pause popup: its buttons go back to the map for a heart or play on.</summary>
    public static readonly (string Path, string[] Components)[] Prefabs = { ("Prefab/gamePlay/LostHeart", new[] { "PauseGameControll" }) };

    /// <summary>Lays out a level scene (keyed on its GameManage): the popups and templates the manager and its parts
    /// open, the customer places (three order slots in bubbles, a tip coin), the pause popup's boosters; and the burger
    /// kitchen (keyed on FoodManage).</summary>
    public static void Arrange(List<Component> made)
    {
        GameManage manage = made.OfType<GameManage>().FirstOrDefault();
        if (manage == null)
        {
            return;
        }
        GameObject canvas = made.OfType<Canvas>().First().gameObject;
        new GameObject("Panel").transform.SetParent(canvas.transform, false);
        manage.canvasParent = canvas;
        UIGamePlayHandle handle = Get<UIGamePlayHandle>(made);
        handle.prefabIAPScreen = Program.Prefab("Prefab/gamePlay/IAPScreen");
        handle.canvasIAPScreen = canvas;
        handle.PopupConfirmIAP = Program.Prefab("Map/ConfirmPopupIAP");
        manage.topBarMap = Get<TopBarMap>(made).gameObject;
        manage.pausePopup = Get<PauseGameControll>(made).gameObject;
        manage._gameWin = Get<GameWin>(made).gameObject;
        manage._gameLost = Get<GameLost>(made).gameObject;
        NeedBuyCus[] more = made.OfType<NeedBuyCus>().ToArray();
        manage._CusBuy = more[0].gameObject;
        manage._CusBuyTime = more[1].gameObject;
        more[1].isTime = true;
        manage._fixError = Get<BoostFixError>(made).gameObject;
        foreach (GameObject popup in new[] { manage._CusBuy, manage._CusBuyTime, manage._fixError }) popup.transform.SetParent(canvas.transform, false);
        manage.customerPrefab = Get<PlayerController>(made).gameObject;
        manage.comboPrefab = Get<ComboController>(made).gameObject;
        UIGamePlay.instance.coin_bonus = Get<BonusController>(made).gameObject;
        UIGamePlay.instance.food_cupcake = Get<MoveFoodCupCake>(made).gameObject;
        Get<DragButtonCupcake>(made).popupBuy = Get<BuyBoostCake>(made).gameObject;
        Get<BoostServeFast>(made).popupBuy = Get<BuyBoostServeFast>(made).gameObject;
        Get<BoostStopTime>(made).popupBuy = Get<BuyBoostStopTime>(made).gameObject;
        foreach (Component booster in made.Where(c => c is NotFireBoost || c is BoostDoubleCoin || c is BoostFastCook))
        {
            Under(booster, manage.pausePopup.transform);
        }
        Get<NotFireBoost>(made).itemBoost.gameObject.AddComponent<Button>();
        GameObject starEffect = new GameObject("StarEffect");
        starEffect.SetActive(false);
        Under(Get<StarEffect>(made), starEffect.transform);
        Get<LuckyBox>(made).transform.Find("iconLuckyBox").gameObject.AddComponent<EventTrigger>();

        ListOrder[] places = made.OfType<ListOrder>().ToArray();
        manage.ListOrders = places.Select(p => p.gameObject).ToArray();
        foreach (ListOrder place in places)
        {
            place.menuOrder = place.GetComponent<MenuOrder>();
            place.menuOrder.listFood = new Image[3];
            for (int k = 0; k < 3; k++)
            {
                GameObject bubble = new GameObject("Bubble " + (k + 1));
                bubble.transform.SetParent(place.transform, false);
                bubble.SetActive(false);
                place.menuOrder.listFood[k] = new GameObject("Food").AddComponent<Image>();
                place.menuOrder.listFood[k].transform.SetParent(bubble.transform, false);
            }
            place.coin = Make<CoinsEffect>("Coin", place.transform);
            new GameObject("Sound").AddComponent<AudioSource>().transform.SetParent(place.coin.transform, false);
            place.coin.StarEffect = starEffect;
            place.coin.Topbar = TopBar.instance.gameObject;
        }

        FoodManage food = made.OfType<FoodManage>().FirstOrDefault();
        if (food != null)
        {
            BurgerKitchen(food, manage);
        }
    }

    /// <summary>The burger kitchen: the ingredient buttons (toppings hidden until the level's FoodID1 shows them), four
    /// pans with their meat and clock, four dishes, the drink button and the glasses of each drink upgrade; the pans and
    /// dishes beyond the upgraded numbers are hidden; and the first days' tutorial.</summary>
    private static void BurgerKitchen(FoodManage food, GameManage manage)
    {
        Transform kitchen = food.transform;
        food.List_Burger = new Sprite[5];
        foreach (var (name, function) in new[] { ("Bun", DragButton.Function.Bun1), ("Meat", DragButton.Function.Meat), ("Cheese", DragButton.Function.Chesse),
                     ("Lettuce", DragButton.Function.Lectuce), ("Tomato", DragButton.Function.Tomato), ("Bacon", DragButton.Function.Bacon), ("Coke", DragButton.Function.Coke) })
        {
            DragButton button = Make<DragButton>(name, kitchen);
            button.FoodID = function;
            button.gameObject.SetActive(name == "Bun" || name == "Meat" || name == "Coke");
        }
        food.Chesse = kitchen.Find("Cheese").gameObject;
        food.Lettuce = kitchen.Find("Lettuce").gameObject;
        food.Tomato = kitchen.Find("Tomato").gameObject;
        food.Bacon = kitchen.Find("Bacon").gameObject;
        manage.Coke1 = kitchen.Find("Coke").gameObject;

        food.Meat = new Spine.Unity.SkeletonGraphic[4];
        food.SpineBurger = new Spine.Unity.SkeletonGraphic[4];
        manage.Round_Pan = new GameObject[4];
        manage.Clock_Round = new GameObject[4];
        manage.Meat = new GameObject[4];
        manage.ListDish_Bugger = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            DragButton pan = Make<DragButton>("Pan " + (i + 1), kitchen);
            pan.FoodID = DragButton.Function.PanMeat;
            food.Meat[i] = Make<Spine.Unity.SkeletonGraphic>("MeatSpine", pan.transform);
            manage.Meat[i] = food.Meat[i].gameObject;
            manage.Clock_Round[i] = Make<TimeCooking>("Clock", pan.transform).gameObject;
            manage.Round_Pan[i] = pan.gameObject;
            pan.gameObject.SetActive(i < Mathf.Max(GameSetting.Round_Pan_Num, 1));

            DragOderFood dish = Make<DragOderFood>("Dish " + (i + 1), kitchen);
            food.SpineBurger[i] = Make<Spine.Unity.SkeletonGraphic>("BurgerSpine", dish.transform);
            manage.ListDish_Bugger[i] = dish.gameObject;
            dish.gameObject.SetActive(i < Mathf.Max(GameSetting.Dish_Bugger_Num, 1));
        }

        // Drinks: one glass (CokeUp 1), two (CokeUp 2) or three (CokeUp 3), each filled by its clock.
        GameObject[] clocks = Enumerable.Range(0, 6).Select(i => Glass("Glass " + (i + 1), kitchen)).ToArray();
        manage.ClockCoke = clocks[0];
        Object.DestroyImmediate(manage.Soda); // the scene's blank: the first glass is the Soda
        manage.Soda = clocks[0].transform.parent.gameObject;
        manage.Soda.name = "Soda";
        manage.ClockCokeUp1 = clocks.Skip(1).Take(2).ToArray();
        manage.ClockCokeUp2 = clocks.Skip(3).ToArray();
        foreach (GameObject clock in manage.ClockCokeUp1.Concat(manage.ClockCokeUp2))
        {
            clock.transform.parent.gameObject.SetActive(GameSetting.CokeUp == (manage.ClockCokeUp1.Contains(clock) ? 2 : 3));
        }

        // The first days' tutorial, which FoodManage instantiates: a screen for each of its 29 steps, hidden until shown;
        // step 2's hand (shown at step 3, once the meat is done) puts the first pan's meat on the dish, step 4's dish serves.
        TutorialController tutorial = Make<TutorialController>("Tutorial", kitchen);
        foreach (GameObject blank in new[] { tutorial.btnPanT1, tutorial.btnDish1, tutorial.Coke }) Object.DestroyImmediate(blank); // the kitchen's, on enable
        tutorial.Tutorial = Enumerable.Range(0, 29).Select(i => new GameObject("Tutorial " + (i + 1))).ToArray();
        foreach (GameObject step in tutorial.Tutorial)
        {
            step.transform.SetParent(tutorial.transform, false);
            step.SetActive(false);
        }
        DragButton hand = Make<DragButton>("hand", tutorial.Tutorial[2].transform);
        hand.FoodID = DragButton.Function.PanMeat;
        hand.MeatCompletel = true;
        hand.enabled = false;
        Make<DragOderFood>("btnDish1", tutorial.Tutorial[4].transform).gameObject.SetActive(true);
        food.tutorialGamePlay = tutorial.gameObject;
        food.gameObject.SetActive(true);
    }

    /// <summary>A glass (a dish holding drink 8 once its clock is full) and its clock; returns the clock.</summary>
    private static GameObject Glass(string name, Transform kitchen)
    {
        DragOderFood glass = Make<DragOderFood>(name, kitchen);
        TimeCooking clock = Make<TimeCooking>("Clock", glass.transform);
        clock._foodOption = TimeCooking.FoodOption.Coke;
        return clock.gameObject;
    }

    private static T Get<T>(List<Component> made) where T : Component { return made.OfType<T>().First(); }

    /// <summary>An object of that component built hidden as the scene builds it (references filled) under parent.</summary>
    private static T Make<T>(string name, Transform parent) where T : Component
    {
        var c = (T)Engine.BuildScene("-" + name + ":" + typeof(T).Name)[0];
        c.transform.SetParent(parent, false);
        return c;
    }

    /// <summary>Puts a "-" object of the table under its parent, shown there.</summary>
    private static void Under(Component c, Transform parent)
    {
        c.transform.SetParent(parent, false);
        c.gameObject.SetActive(true);
    }
}
