/*
 * Builds fixed arrays of PlayerPrefs key names once, when the class is first used. Some arrays are
 * written out, and others come from Prefixed (a restaurant prefix on each name), from DecorateKeys
 * (keys generated per decoration slot) or from the names of AchievementType. ListAllKeyUprade
 * joins the nine per-restaurant arrays in order, and the other lists stand on their own. Static
 * initializers run top to bottom, so every array a field reads must be declared above that field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// PlayerPrefs keys carried by the cloud save: upgrade levels (all, and per restaurant), cook
/// times, achievements, decorations and endless mode.
/// </summary>
public static class KeyUpgrade
{
    // Upgrade-level keys by restaurant. The numbering is the one the callers use: 1 Burger, 2 Cake,
    // 3 Sushi, 4 Mexican, 5 Donut, 6 Subway, 7 Pizza, 8 Seafood, 9 Cream.
    public static readonly string[] ListKeyUpradeShop1 = { "Pan1", "Disk1", "BurgerUp", "MeatUp", "TomatoUp", "BaconUp", "CokeUp", "SodaUp", "CheeseUp", "LettuceUp" };

    /// <summary>
    /// Stored with the "CakeShop" prefix, so the first entry is "CakeShopPanVanillaUp".
    /// </summary>
    public static readonly string[] ListKeyUpradeShop2 = Prefixed("CakeShop", "PanVanillaUp", "DishCakeUp", "DishCanolliUp", "StrawBerryUp", "ChocolateFlakeUp",
        "BlueBurryUp", "PinkUp", "ChocolateIcingUp", "WhiteUp", "CreamUp", "CreamMachineUp", "CanolliUp", "VanillaUp");

    /// <summary>
    /// Sushi keys have no prefix; "DishSushiUp" is the key LevelScreen.SetDataSushi reads directly.
    /// </summary>
    public static readonly string[] ListKeyUpradeShop3 = { "PanSushiUp", "PanSoupUp", "DishSushiUp", "RiceUp", "SoupUp", "SeaweedUp", "TunaUp", "SalmonUp",
        "AvocadoUp", "WasabiUp", "GingerUp", "OnionUp", "TeaUp", "TeaMachineUp" };

    /// <summary>
    /// Prefixed with "Mexican", the same prefix MexicanData adds, so "MexicanPanBurrito" is the key
    /// behind MexicanData.GetValues("PanBurrito").
    /// </summary>
    public static readonly string[] ListKeyUpradeShop4 = Prefixed("Mexican", "PanBurrito", "PanTaco", "DishBurrito", "DishTaco", "BurritoUp", "TacoUp",
        "TomatoUp", "MeatBurritoUp", "MeatTacoUp", "CheeseUp", "SaladUp", "SodaUp", "RiceUp", "GuacamolUp", "SodaMachineUp", "GuacamolMachineUp");

    /// <summary>
    /// Prefixed with "Donut", so "DishDonut" is stored as "DonutDishDonut".
    /// </summary>
    public static readonly string[] ListKeyUpradeShop5 = Prefixed("Donut", "DishDonut", "ChocolateIcingUp", "ChocolateUp", "CoffeMachineUp", "CoffeUp",
        "HoleMachineUp", "JellyUp", "HoleUp", "SugarUp", "SwirlUp", "VanillaUp");

    /// <summary>
    /// Unprefixed; the first four are the pan and dish keys that LevelScreen.SetDataDeli reads.
    /// </summary>
    public static readonly string[] ListKeyUpradeShop6 = { "SubwayPan", "DonutPan7", "SubwayDish", "DishDonut7", "Bun7Up", "Donut7Up", "Salad7Up", "Meat7Up",
        "MachineSoda7Up", "Soda7Up", "Cheese7Up", "Tomato7Up", "MachineSoup7Up", "Soup7Up" };

    /// <summary>
    /// "OvenPizza" and "DishPizza" are the oven and dish keys that LevelScreen.SetDataPizza reads.
    /// </summary>
    public static readonly string[] ListKeyUpradeShop7 = { "OvenPizza", "DishPizza", "BunPizzaUp", "MozarellaUp", "PeppersUp", "SauceUp", "MSodaPizzaUp",
        "SodaPizzaUp", "MushroomsUp", "PepperoniUp", "ChickenMachineUp", "ChickenUp" };

    /// <summary>
    /// The first four are the pan and plate keys that LevelScreen.SetDataSeafood reads.
    /// </summary>
    public static readonly string[] ListKeyUpradeShop8 = { "FishPan", "ShrimpPan", "FishPlate", "ShrimpPlate", "FishUp", "ShrimpUp", "SaladsUp", "MazineUp",
        "CokeMachineUp", "Soda3Up", "LemondUp", "Lettuce2Up", "SoupMachineUp", "SoupUp2" };

    public static readonly string[] ListKeyUpradeShop9 = Prefixed("IceCream", "WaffleUp", "CreamWaffleUp", "SauceUp", "CherryUp", "CookieUp", "CreamCookieUp",
        "ChocolateUp", "SprinkesUp", "BeerMachineUp", "BeerUp");

    /// <summary>
    /// The order is Shop1 to Shop9. If this field moved above any of them, that array would still
    /// be null here and Concat would throw while the class initializes.
    /// </summary>
    public static readonly string[] ListAllKeyUprade = ListKeyUpradeShop1.Concat(ListKeyUpradeShop2).Concat(ListKeyUpradeShop3).Concat(ListKeyUpradeShop4)
        .Concat(ListKeyUpradeShop5).Concat(ListKeyUpradeShop6).Concat(ListKeyUpradeShop7).Concat(ListKeyUpradeShop8).Concat(ListKeyUpradeShop9).ToArray();

    /// <summary>
    /// Cook-time keys written when a pan or machine is upgraded.
    /// </summary>
    public static readonly string[] ListKeyTime = new[] { "TimeMeat", "TimeSoda", "TimeRice", "TimeSoup", "TimeTea", "TimeShrimp", "TimeFish", "TimeMachinCoke",
        "TimeSoup2", "TimePizzaMachine", "TimeChicken", "TimeSodaPizza", "TimeSoda7", "TimeBun7", "TimeDonut7", "TimeSoup7" }
        .Concat(Prefixed("Mexican", "TimeBurrito", "TimeTaco", "TimeMachineGuacamol", "TimeSoda"))
        .Concat(Prefixed("IceCream", "TimeCookie", "TimeWaffle", "TimeBeer")).ToArray();

    /// <summary>
    /// Claimed tiers ("LevelDone" + type) and untiered totals ("Score" + type) of every achievement.
    /// </summary>
    public static readonly string[] ListKeyAchievement = Enum.GetNames(typeof(AchievementType)).Select(n => "LevelDone" + n).ToArray();

    /// <summary>
    /// Built from the same enum names in the same order, so index i here and index i in
    /// ListKeyAchievement belong to one achievement.
    /// </summary>
    public static readonly string[] ListKeyAchievementScore = Enum.GetNames(typeof(AchievementType)).Select(n => "Score" + n).ToArray();

    /// <summary>
    /// Decoration keys: "Decorate<Res>" + slot + item (bought), "Decorate<Res>Use" + slot (shown
    /// item) and "Decorate<Res>Level", for the slots of each restaurant's decoration data.
    /// </summary>
    public static readonly string[] ListKeyDecorate = DecorateKeys("Donut", "candy", "table", "tree", "animal")
        .Concat(DecorateKeys("Mexican", "char", "picture", "table", "tree", "animal"))
        .Concat(new[] { "Burger", "Cake", "Subway", "Sushi", "Pizza", "Seafood", "Cream" }.Select(r => "Decorate" + r + "Level")).ToArray();

    public static readonly string[] ListKeyEndless =
    {
        SupportEndless.NUM_TICKET_ENDLESS, SupportEndless.KEY_OPEN_ENDLESS,
        SupportEndless.OPEN_ENDLESS_BURGER, SupportEndless.OPEN_ENDLESS_CAKE, SupportEndless.OPEN_ENDLESS_MEXICAN,
        SupportEndless.OPEN_ENDLESS_DONUT, SupportEndless.OPEN_ENDLESS_SUBWAY, SupportEndless.OPEN_ENDLESS_SUSHI,
        SupportEndless.OPEN_ENDLESS_PIZZA, SupportEndless.OPEN_ENDLESS_SEAFOOD, SupportEndless.OPEN_ENDLESS_CREAM,
        SupportEndless.BEST_SCORE_BURGER, SupportEndless.BEST_SCORE_CAKE, SupportEndless.BEST_SCORE_MEXICAN,
        SupportEndless.BEST_SCORE_DONUT, SupportEndless.BEST_SCORE_SUBWAY, SupportEndless.BEST_SCORE_SUSHI,
        SupportEndless.BEST_SCORE_PIZZA, SupportEndless.BEST_SCORE_SEAFOOD, SupportEndless.BEST_SCORE_CREAM
    };

    /// <summary>
    /// Prefixed("Mexican", "PanTaco") gives { "MexicanPanTaco" }; ToArray runs the lambda once, so
    /// the field holds a fixed array.
    /// </summary>
    static string[] Prefixed(string prefix, params string[] names)
    {
        return names.Select(n => prefix + n).ToArray();
    }

    // Three items a slot, as the decoration prices (PriceCoin[3]) allow.
    static IEnumerable<string> DecorateKeys(string restaurant, params string[] slots)
    {
        string buy = "Decorate" + restaurant;
        foreach (string slot in slots)
        {
            // Each slot gives three bought keys and one use key: DecorateKeys("Donut", "candy")
            // yields "DecorateDonutcandy1" to "DecorateDonutcandy3", then "DecorateDonutUsecandy",
            // then "DecorateDonutLevel". Slot names go in as given, with no separator.
            for (int item = 1; item <= 3; item++)
            {
                yield return buy + slot + item;
            }
            yield return buy + "Use" + slot;
        }
        // The level key comes once after all slots, so the Donut call with four slots yields 4 × 4
        // + 1 = 17 keys and the Mexican call with five slots yields 21.
        yield return buy + "Level";
    }
}
