/// <summary>
/// Declares game-wide enums for achievements, boosts, purchases, events, products and UI states;
/// members without explicit values count up from 0, so Type1 is 0 and Type61 is 60, and inserting
/// or reordering a member shifts every later number.
/// </summary>
public enum AchievementType
{
    Type1,
    Type2,
    Type3,
    Type4,
    Type5,
    Type6,
    Type7,
    Type8,
    Type9,
    Type10,
    Type11,
    Type12,
    Type13,
    Type14,
    Type15,
    Type16,
    Type17,
    Type18,
    Type19,
    Type20,
    Type21,
    Type22,
    Type23,
    Type24,
    Type25,
    Type26,
    Type27,
    Type28,
    Type29,
    Type30,
    Type31,
    Type32,
    Type33,
    Type34,
    Type35,
    Type36,
    Type37,
    Type38,
    Type39,
    Type40,
    Type41,
    Type42,
    Type43,
    Type44,
    Type45,
    Type46,
    Type47,
    Type48,
    Type49,
    Type50,
    Type51,
    Type52,
    Type53,
    Type54,
    Type55,
    Type56,
    Type57,
    Type58,
    Type59,
    Type60,
    Type61
}

/// <summary>
/// Places where a boost chance arises, from GamePlay (0) to IAP (3).
/// </summary>
public enum BOOST_CHANCE_LOCATION
{
    GamePlay,
    Decorate,
    Endless,
    IAP
}

/// <summary>
/// Records whether a boost chance was earned, purchased or spent.
/// </summary>
public enum BOOST_CHANCE_TYPE
{
    EARNED,
    PURCHASE,
    SPENT
}

/// <summary>
/// Six boost kinds, from LOLLIPOP (0) to MONEY_MAKER (5).
/// </summary>
public enum BOOST_TYPE
{
    LOLLIPOP,
    HAPPY_HOUR,
    GROSERY,
    FLASH_FRY,
    TEFLON,
    MONEY_MAKER
}

/// <summary>
/// UNKNOWN is 0, so an unset BUY_LOCATION reads as UNKNOWN.
/// </summary>
public enum BUY_LOCATION
{
    UNKNOWN,
    LEVEL_SCREEN,
    IAP_POPUP,
    GAME_PAUSE,
    GAME_PLAY
}

/// <summary>
/// The member names follow different patterns, so match them exactly as written.
/// </summary>
public enum BoostLevelScreenName
{
    boostLvScreenName1,
    boostLevlScreenName2,
    boostLvScreenName3
}

public enum BoostStoreName
{
    boostName1,
    boostName2,
    boostName3
}

/// <summary>
/// COMBO_3 is 0, COMBO_4 is 1 and COMBO_5 is 2, so each value is the combo size minus 3.
/// </summary>
public enum COMBO_TYPE
{
    COMBO_3,
    COMBO_4,
    COMBO_5
}

public enum DailyTask
{
    daily_task_1_completion,
    daily_task_2_completion,
    daily_task_3_completion
}

public enum Decorate_Type
{
    LeftCounter,
    RightCounter,
    Flower,
    Table,
    Machine
}

/// <summary>
/// The members are lowercase and ordered differently from BOOST_TYPE, so the values do not line up:
/// lollipop is 1 here but LOLLIPOP is 0 there.
/// </summary>
public enum During_boost
{
    grocery,
    lollipop,
    happyHour
}

/// <summary>
/// NORMAL_INFO is 0 and is the default.
/// </summary>
public enum EMAIL_TYPE
{
    NORMAL_INFO,
    SEND_GIFT_ADD,
    IMPORTANT_INFO,
    FORCE_SET_DATA
}

/// <summary>
/// Reasons for a coin change; UNKNOW is 0, so an unset value falls there, and ENDLESS_LEVEL is 23.
/// </summary>
public enum EVENT_COIN
{
    UNKNOW,
    DOUBLE_COIN,
    SOCIAL_NETWORK_REWARD,
    DAILY_TASK,
    DAILY_TASK_7_DAYS,
    BUY_DECORATE_ITEM,
    DECORATE_GIFT_BOX,
    UNLOCK_ENDLESS,
    WIN_LEVEL,
    DAILY_HAPINESS_REWARD,
    LUCKY_BOX_REWARD,
    DAILY_BONUS,
    PROMOTE_CODE,
    FINISH_TUTORIAL_LOSE,
    DAILY_FREE_GIFT,
    SPIN_WHEEL,
    BUY_PANTRY_PACK,
    LOGIN_REWARD,
    EMAIL_GIFT_REWARD,
    EMAIL_FORCE_SET,
    BUY_UPGRADE,
    BUY_STARTER_PACK,
    SYNC_DATA_SET,
    ENDLESS_LEVEL
}

/// <summary>
/// UNKNOW is 0 and BUY_3_TICKET is 34; shared names carry different numbers than in EVENT_COIN, for
/// example SYNC_DATA_SET is 28 here but 22 there.
/// </summary>
public enum EVENT_NAME
{
    UNKNOW,
    LUCKY_BOX_REWARD,
    RATE_REWARD,
    DAILY_HAPPINESS,
    ACHIEVEMENT,
    DAILY_GOAL,
    SPINWHEEL_REWARD,
    BUY_SPIN_AGAIN,
    TRIAL_MEMBERSHIP,
    MEMBERSHIP_REWARD,
    STARTER_PACK_REWARD,
    BUY_WHISKS_PACKS,
    BUY_BUNDLE_PACKS,
    DECORATE_USING_REWARD,
    DECORATE_BUYING_REWARD,
    BUY_DECORATE,
    DAILY_FREE_GIFT,
    BUY_BOOST,
    SOCIAL_NETWORK_REWARD,
    TIME_QUEST_REWARD,
    UPGRADE_LOLLIPOP_TRUCK,
    UPGRADE,
    BUY_NMT,
    BUY_NMC,
    BUY_NSC,
    ADD_PROMOTE_CODE,
    BUY_HEART,
    ENDLESS_LEVEL_REWARD,
    SYNC_DATA_SET,
    EMAIL_GIFT_REWARD,
    EMAIL_FORCE_SET,
    BUY_TIME_DECORATE,
    BUY_SUBSCRIPTION_PACKS,
    BUY_TICKET,
    BUY_3_TICKET
}

/// <summary>
/// Ticket change reasons with UNKNOW at 0; BUY_3_TICKET is 9 here.
/// </summary>
public enum EVENT_TICKET
{
    UNKNOW,
    PLAY_ENDLESS,
    BUY_1TICKET,
    DAILY_BONUS,
    DAILY_TASK,
    SPINE_WHEEL,
    UNLOCK_ENDLESS,
    BUY_BUNDLE_PACKS,
    BUY_SUBSCRIPTION_PACKS,
    BUY_3_TICKET,
    EMAIL_FORCE_SET,
    PROMOTE_CODE,
    EMAIL_GIFT_REWARD
}

/// <summary>
/// Direction of a change: ADD is 0 and MINUS is 1.
/// </summary>
public enum EVENT_TYPE
{
    ADD,
    MINUS
}

/// <summary>
/// Holds a single member, LOGIN, with value 0.
/// </summary>
public enum GAME_EVENT
{
    LOGIN
}

/// <summary>
/// Purchase product keys, with the X3 and X5 variants next to their base packs; IAP_VIP2 is 43.
/// </summary>
public enum IAPType
{
    IAP_25_GEMS,
    IAP_45_GEMS,
    IAP_100_GEMS,
    IAP_2500_COINS,
    IAP_4500_COINS,
    IAP_10000_COINS,
    IAP_JUNIOR_CHEF_PACK,
    IAP_MASTER_CHEF_PACK,
    IAP_SOUS_CHEF_PACK,
    IAP_GEM_PACK1,
    IAP_GEM_PACK2,
    IAP_GEM_PACK3,
    STARTER_PACK,
    IAP_5_HEARTS,
    IAP_COIN_PACK1_X3,
    IAP_COIN_PACK1_X5,
    IAP_COIN_PACK2_X3,
    IAP_COIN_PACK2_X5,
    IAP_COIN_PACK3_X3,
    IAP_COIN_PACK3_X5,
    IAP_GEM_PACK1_X3,
    IAP_GEM_PACK1_X5,
    IAP_GEM_PACK2_X3,
    IAP_GEM_PACK2_X5,
    IAP_GEM_PACK3_X3,
    IAP_GEM_PACK3_X5,
    IAP_COIN_COMBO1_X3,
    IAP_COIN_COMBO1_X5,
    IAP_COIN_COMBO2_X3,
    IAP_COIN_COMBO2_X5,
    IAP_COIN_COMBO3_X3,
    IAP_COIN_COMBO3_X5,
    IAP_GEM_COMBO1_X3,
    IAP_GEM_COMBO1_X5,
    IAP_GEM_COMBO2_X3,
    IAP_GEM_COMBO2_X5,
    IAP_GEM_COMBO3_X3,
    IAP_GEM_COMBO3_X5,
    IAP_BUNDLES_1,
    IAP_BUNDLES_2,
    IAP_BUNDLES_3,
    IAP_BUNDLES_4,
    IAP_VIP1,
    IAP_VIP2
}

/// <summary>
/// Records where the store was opened, with None at 0 when no place is recorded.
/// </summary>
public enum IAP_State
{
    None,
    IAP_store_clicked_on_map_UI,
    IAP_store_opened_during_gameplay,
    IAP_store_opened_level_screen,
    IAP_store_opened_upgrade_screen,
    IAP_store_opened_customization_screen
}

public enum IAP_TYPE
{
    WHISKS_PACK,
    BUNDLE_PACK,
    SUBSCRIPTION_PACK
}

public enum ID_FOOD_TYPE
{
    Order,
    Hungry,
    Serve
}

/// <summary>
/// The explicit values start at 1, so default(IronSourceBannerPosition), which is 0, matches
/// neither TOP nor BOTTOM.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}

/// <summary>
/// None comes last with value 10, so default(KindBoost) is BoostTimer and not None; a test for "no
/// boost" has to compare against None explicitly.
/// </summary>
public enum KindBoost
{
    BoostTimer,
    BoostCustomer,
    Boost1,
    Boost2,
    Boost3,
    BoostHeart,
    BoostIce,
    BoostCake,
    BoostServeFast,
    TicketEndless,
    None
}

/// <summary>
/// NONE is 0, and the two success states follow it.
/// </summary>
public enum LOGIN_STATE
{
    NONE,
    LOGIN_SOCIAL_SUCCESS,
    LOGIN_SERVER_SUCESS
}

/// <summary>
/// DEVICE is 0 and is the default.
/// </summary>
public enum LOGIN_TYPE
{
    DEVICE,
    FACEBOOK,
    GOOGLE
}

/// <summary>
/// Property names numbered from position (0) to color (9).
/// </summary>
public enum LeanProp
{
    position,
    localPosition,
    x,
    y,
    z,
    localX,
    localY,
    localZ,
    scale,
    color
}

public enum LocationAds
{
    Win,
    Pause,
    AfterShop,
    ClosedSetting
}

/// <summary>
/// NotDetermined is 0, so it is the default.
/// </summary>
public enum OSNotificationPermission
{
    NotDetermined,
    Denied,
    Authorized
}

/// <summary>
/// Each Product_Type enum numbers its own members from 0, so Tomato is 4 here but 7 in
/// Product_Type1.
/// </summary>
public enum Product_Type
{
    Round_Pan,
    Dish_Bugger,
    Burger,
    Meat,
    Tomato,
    Coke,
    Soda,
    Chesse,
    Lettuce,
    Bacon
}

/// <summary>
/// Sixteen members, numbered from Pan_Burrito (0) to Rice (15).
/// </summary>
public enum Product_Type1
{
    Pan_Burrito,
    Pan_Taco,
    Dish_Burrito,
    Dish_Taco,
    Burrito,
    Taco,
    Cheese,
    Tomato,
    MeatTaco,
    MeatBurrito,
    GuacamoleMachine,
    Salad,
    Guacamole,
    Soda,
    SodaMachine,
    Rice
}

/// <summary>
/// Twelve members, numbered from PanDonut (0) to Holes (11).
/// </summary>
public enum Product_Type2
{
    PanDonut,
    DishDonut,
    Vanilla,
    Chocolate,
    ChocolateIcing,
    Sugar,
    Jelly,
    Swirl,
    CoffeMachine,
    Coffe,
    HoleMachine,
    Holes
}

/// <summary>
/// Fourteen members; Rice is 2 here but 15 in Product_Type1.
/// </summary>
public enum Product_Type4
{
    PanSushi,
    DishSushi,
    Rice,
    Seaweed,
    Tuna,
    Salmon,
    Avocado,
    Wasabi,
    Ginger,
    PanSoup,
    Soup,
    Onion,
    Tea,
    TeaMachine
}

/// <summary>
/// Fourteen members, numbered from FishPan (0) to Soup (13).
/// </summary>
public enum Product_Type5
{
    FishPan,
    ShrimpPan,
    FishPlate,
    ShrimpPlate,
    Fish,
    Shrimp,
    Mazine,
    Cola,
    ColaMachine,
    SoupMachine,
    Salad,
    Lemon,
    Lettuce,
    Soup
}

/// <summary>
/// Cola, ColaMachine, SoupMachine, Salad and Soup have the same numbers here as in Product_Type5
/// (7, 8, 9, 10 and 13).
/// </summary>
public enum Product_Type7
{
    SubwayPan,
    DonutPan,
    SubwayDish,
    DonutDish,
    Bun,
    Donut,
    Meat,
    Cola,
    ColaMachine,
    SoupMachine,
    Salad,
    Cheese,
    Tomato,
    Soup
}

/// <summary>
/// Fourteen members, numbered from PanCake (0) to Canolli (13).
/// </summary>
public enum Product_Type8
{
    PanCake,
    PanCanolli,
    DishCake,
    DishCanolli,
    Vanilla,
    PinkIcing,
    ChocolateIcing,
    WhiteIcing,
    Strawberry,
    ChocolateFlake,
    Blueburry,
    Cream,
    CreamMachine,
    Canolli
}

/// <summary>
/// Fourteen members, numbered from WafflePan (0) to Beer (13).
/// </summary>
public enum Product_Type9
{
    WafflePan,
    WaffleDish,
    Waffle,
    CreamWaffle,
    Sauce,
    Cherry,
    CookieDough,
    CookiePan,
    CookieDish,
    CreamCookie,
    Chocolate,
    Sprinkes,
    BeerMachine,
    Beer
}

/// <summary>
/// LOCAL is 0, SERVER is 1 and CLOUDSYNC is 2.
/// </summary>
public enum STORAGE_TYPE
{
    LOCAL,
    SERVER,
    CLOUDSYNC
}

/// <summary>
/// Normal is 0, so it is the default endless state.
/// </summary>
public enum State_Endless
{
    Normal,
    Decorate,
    Upgrade
}

public enum SubscriptionType
{
    chef,
    masterChef
}

/// <summary>
/// Number is 0 and Time is 2, so TimeAndNumber (3) is a separate member and not a bit combination
/// of the two.
/// </summary>
public enum TypeUpgrade
{
    Number,
    Price,
    Time,
    TimeAndNumber
}

/// <summary>
/// NoneClick is 0, so it is the default.
/// </summary>
public enum Type_Click
{
    NoneClick,
    ClickLevel,
    ClickDecorate,
    ClickEndless
}
