/*
 * Holds a restaurant cooking game's shared state in public static fields. This includes level
 * goals and timers, upgrade levels and prices for each restaurant, endless-mode counters, purchase
 * rewards, ad-gating counters, and loaded sprites, Spine skeletons and asset bundles. Popup
 * helpers ask whichever UI handler singleton is alive (map, upgrade or gameplay) to show a view,
 * or load a prefab from Resources and place it under "Canvas". Other helpers read PlayerPrefs for
 * tutorial and upgrade status, schedule Android local notifications, gate interstitials per ad
 * location, and classify the current level by its isFinish code.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using System.Data;
using UnityEngine.UI;

/// <summary>
/// Every member is static, so callers reach the state as GameSetting.X without a scene instance.
/// The values stay in memory across scene loads because they belong to the type, not to any
/// GameObject.
/// </summary>
public class GameSetting : MonoBehaviour
{

    // Dont't intersitial -------------------------------------------
    public static bool isNotCloseAds = false;
    public static bool isNotCloseAdsSpin = false;
    public static bool isPlayAnimClaim = false;

    public static int TurnOnSnow = 0;
    public static int chooseBoost = 0;


    // Param Boost
    public static int Square_Pan_Num;
    public static int Round_Pan_Num;
    public static int Dish_Bugger_Num;
    public static int Dish_Hotdog_Num;
    public static float TimeMeat;
    public static float TimeSausage;
    public static float TimeSoda;
    public static float TimeFried;
    public static int XP_COINS;
    public static int CUS_NUM;
    // Param Level
    public static int COINS_LEVEL;
    public static int TIME_LEVEL;
    public static int STAR;
    public static int STAR1;
    public static int STAR2;
    public static int STAR3;
    public static int TIME_CUS;
    public static int TIME_COOK_MEAT;
    public static int TIME_COOK_SAUSAGE;
    public static int TIME_COOK_SODA;

    /// <summary>
    /// LEVEL BONUS
    /// </summary>
    public static int rewardBonus;
    public static int currentBonusLv;
    public static bool isBonusLevel;
    public const string keyLevelBonus = "keyLevelBonus";

    // Setting Coin Current 
    public static int Current_Coins;
    public static int Current_XP;
    public static int Current_Heart;
    public static int Current_Gems;
    public static int Current_Cus;
    public static int NUM_FOOD;

    public static float[] ListTimeCus;
    public static float[] ListTimeCusRandom;
    /// <summary>
    /// Current level number. isFullUpgradeResCurrent maps it to a restaurant index by range, and
    /// HasTutorial compares it with the first level of a restaurant.
    /// </summary>
    public static int Num_Levels;
    public static int Num_Class;

    /// <summary>
    /// Goal code of the current level, read by the Level* predicates below. One code can match
    /// several of them: 20 counts as no-burn, no-trash, timer and hard at once, while 19 counts as
    /// no-burn, no-trash and hard but not timer.
    /// </summary>
    public static int isFinish;
    public static int NumCard;
    public static bool rateBoxShow;
    public static bool DailyUpgrade;

    // id Food in  restaurent
    public static int FoodID1;
    public static int FoodID2;
    public static int FoodID3;

    /// ------------------ Nha Hang 1 ----------------------
    public static int FriedUp;
    public static int MachineUp;
    public static int LettuceUp;
    public static int CheeseUp;
    public static int SodaUp;
    public static int CokeUp;
    public static int ChetkupUp;
    public static int TomatoUp;
    public static int SausageUp;
    public static int MeatUp;
    public static int HotdogUp;
    public static int BurgerUp;
    public static int BaconUp;
    public static int CountBurger;
    public static bool unlock_aLl_level = false;
    public static bool deleteTutorialMap = false;
    public static int PriceMeat;
    public static int PriceSausage;
    public static int PriceHotdog;
    public static int PriceBurger;
    public static int PriceTomato;
    public static int PriceLettuce;
    public static int PriceChesse;
    public static int PriceKetchup;
    public static int PriceSoda;
    public static int PricePotato;
    public static int PriceBacon;
    // ---------------- Nha Hang 2 ----------------
    public static int PriceDonut;
    public static int PriceDonutTopping1;
    public static int PriceDonutTopping2;
    public static int PriceDonutTopping3;
    public static int PriceCream;
    public static int PriceVanilla;
    public static int PriceStrawberry;
    public static int PriceChocolate;
    public static int PriceTopping1;
    public static int PriceTopping2;
    public static int PriceTopping3;
    public static int PriceCoffe;
    public static int PriceDonutMini;
    public static int DonutUp;
    public static int DonutTopping1Up;
    public static int DonutTopping2Up;
    public static int DonutTopping3Up;
    public static int CreamUp;
    public static int VanillaUp;
    public static int StrawberryUp;
    public static int ChocolateUp;
    public static int Topping1Up;
    public static int Topping2Up;
    public static int Topping3Up;
    public static int CoffeUp;
    public static int CoffeMachineUp;

    // --------------- Nha Hang 3 ------------------------
    // ---- tên nhà hàng 3----
    public static GameSupport.BOOST_RECOMENT _boost_recoment;
    public static int PriceRice;
    public static int PriceSeaWeed;
    public static int PriceAvocado;
    public static int PriceTuna;
    public static int PriceSalmon;
    public static int PriceGinger;
    public static int PriceWasabi;
    public static int PriceOnion;
    public static int PriceTea;
    public static int PriceSoup;


    public static int RiceUp;
    public static int SeaweedUp;
    public static int AvocadoUp;
    public static int TunaUp;
    public static int SalmonUp;
    public static int GingerUp;
    public static int WasabiUp;
    public static int OnionUp;
    public static int TeaUp;
    public static int TeaMachineUp;
    public static int SoupUp;
    public static int PanSushiUp;
    public static int PanSoupUp;
    public static int TimeRice;
    public static int TimeSoup;
    public static int TimeTea;

    // ---- tên nhà hàng 4 ---

    public static int PriceFish;
    public static int PriceShrimp;
    public static int PriceSoup2;
    public static int PriceSalads;
    public static int PriceLemond;
    public static int PriceMazine;
    public static int PriceCoke;
    public static int PriceLettuce2;

    public static int SoupUp2;
    public static int Soda3Up;
    public static int FishUp;
    public static int ShrimpUp;
    public static int LemondUp;
    public static int SaladsUp;
    public static int MazineUp;
    public static int CokeMachineUp;
    public static int Lettuce2Up;
    public static int SoupMachineUp;
    public static int Cokeup;
    // ---- tên nhà hàng 5 ---
    public static int PricePeppers;
    public static int PriceChicken;
    public static int PricePepperoni;
    public static int PriceMozarella;
    public static int PriceMushrooms;
    public static int PriceSauce;
    public static int PriceBunPizza;
    public static int PriceSodaPizza;

    public static int PeppersUp;
    public static int ChickenUp;
    public static int ChickenMachineUp;
    public static int BunPizzaUp;
    public static int PepperoniUp;
    public static int MozarellaUp;
    public static int SauceUp;
    public static int SodaPizzaUp;
    public static int MushroomsUp;
    public static int MSodaPizzaUp;
    // Nhung topping chay ngay ngay
    public static bool ActiveCrust;
    public static bool ActiveMorazella;
    public static bool ActivePeppers;
    public static bool ActivePepperoni;
    public static bool ActiveMushrooms;
    public static bool ActiveSauce;
    // ---- tên nhà hàng 6 ---
    public static int PriceDonut7;
    public static int PriceSalad7;
    public static int PriceTomato7;
    public static int PriceMeat7;
    public static int PriceCheese7;
    public static int PriceBun7;
    public static int PriceSoup7;
    public static int PriceSoda7;

    public static int Donut7Up;
    public static int DonutMachine7Up;
    public static int Salad7Up;
    public static int Tomato7Up;
    public static int Meat7Up;
    public static int Cheese7Up;
    public static int Bun7Up;
    public static int Soup7Up;
    public static int MachineSoup7Up;
    public static int Soda7Up;
    public static int MachineSoda7Up;
    public static int BunMachine7Up;
    //----------------------IAP------------------------------

    //----- Starter Pack
    public static string priceStaterPack;
    public static string priceOfferStaterPack;
    //--------Pack 1 ----
    public static float moneyPack1;
    //--------Pack 2 ----
    public static float moneyPack2;
    //--------Pack 3 ----
    public static float moneyPack3;
    //--------Pack 4 ----
    public static float moneyPack4;
    //--------Pack 5 ----
    public static float moneyPack5;
    //--------Pack 6 ----
    public static float moneyPack6;
    //--------Starter Pack ----
    public static float moneyStarterPack;
    public static float moneyPantry;
    //--------Starter Pack ----
    public static float moneyStarterPackSale;

    // placeholders (no data ships them): the lucky box's whisks (0, 1), coins (3), boosters (5 to 8), and the odds of each in %
    public static int[] rewardLuckyBox = new int[] { 5, 10, 0, 100, 0, 1, 1, 1, 1 };
    public static int[] percentRewardLuckyBox = new int[] { 10, 5, 30, 10, 10, 10, 10, 10, 5 };
    public static List<int> rewardDailyRewardIAP = new List<int>();
    public static List<int> percentRewardIAP = new List<int>();
    public static int percentSaleBoost = 10;

    // reward buyBundles
    public static int[] rewardIAPBundles1 = new int[]{250, 0, 1, 0, 1, 0, 0, 0};
    public static int[] rewardIAPBundles2 = new int[]{500, 0, 2, 0, 0, 2, 2, 0};
    public static int[] rewardIAPBundles3 = new int[]{2750, 7, 7, 7, 7, 7, 7, 0};
    public static int[] rewardIAPBundles4 = new int[]{10000, 24, 24, 24, 24, 24, 24, 0};
    public static int[] rewardIAPVip1 = new int[]{30, 0, 0, 0, 0, 0, 0, 1};
    public static int[] rewardIAPVip2 = new int[]{300, 0, 0, 0, 0, 0, 0, 1};
    public static int[] rewardIAPVip3 = new int[]{300, 0, 0, 0, 0, 0, 0, 1};
    public static int[] rewardIAPNormal = new int[]{2000, 0, 0, 0, 0, 0, 0, 15};
    public static List<int> rewardQuestWeekend1 = new List<int>();
    public static List<int> rewardQuestWeekend2 = new List<int>();

    /// <summary>
    /// Thông số game Endless
    /// </summary>

    public static bool isFBLogin = false;
    public static bool isLoadComplete = false;
    public static string IAP_Currency;
    public static bool is_IAP_Screen = false;
    /// <summary>
    /// Default restaurant id. GetIdResOpened declares a local variable with this same name, so that
    /// method neither reads nor writes this field.
    /// </summary>
    public static int idRestaurant = 1;
    public static int PlayerCoins = 0;
    public static int PlayerGems = 3;

    public static bool HasOffer1 = false;


    //--------------
    public static int TimeBurger = 7;
    public static int TimeHotdog = 7;
    public static int TimeDonut = 7;
    public static int TimeCream = 7;
    public static int TimeMachineCoffe = 7;
    public static int TimeFish = 5;
    public static int TimeShrimp = 5;
    public static int TimeMachinCoke = 5;
    public static int TimeSoup2 = 5;
    public static int TimePizzaMachine = 5;
    public static int TimeChicken = 5;
    public static int TimeSodaPizza = 5;
    public static int TimeDonut7 = 5;
    public static int TimeSoda7 = 5;
    public static int TimeBun7 = 5;
    public static int TimeSoup7 = 5;


    public static bool isEndlessLv = false;
    public static int gemSkipGame = 5;
    public static int levelEndless = 0;
    public static int rewardEl1 = 0;
    public static int rewardEl2 = 0;
    public static int rewardEl3 = 0;
    public static int rewardEl4 = 0;
    public static int rewardEl5 = 0;
    public static int rewardEl6 = 0;

    public static int totalCusEl1 = 0;
    public static int totalCusEl2 = 0;
    public static int totalCusEl3 = 0;
    public static int totalCusEl4 = 0;
    public static int totalCusEl5 = 0;
    public static int totalCusEl6 = 0;

    public static List<int> listTimeInitCusEl1;
    public static List<int> listTimeInitCusEl2;
    public static List<int> listTimeInitCusEl3;
    public static List<int> listTimeInitCusEl4;
    public static List<int> listTimeInitCusEl5;
    public static List<int> listTimeInitCusEl6;

    public static List<int> listTimeWaitFoodEl1;
    public static List<int> listTimeWaitFoodEl2;
    public static List<int> listTimeWaitFoodEl3;
    public static List<int> listTimeWaitFoodEl4;
    public static List<int> listTimeWaitFoodEl5;
    public static List<int> listTimeWaitFoodEl6;
    public static List<int> listIdFoodEl1;
    public static List<int> listIdFoodEl2;
    public static List<int> listIdFoodEl3;
    // couter customers
    public static int numberCusEl1 = 0;
    public static int numberCusEl2 = 0;
    public static int numberCusEl3 = 0;
    public static int numberCusEl4 = 0;
    public static int numberCusEl5 = 0;
    public static int numberCusEl6 = 0;

    // total reward when endless 
    public static int rewardGemEl = 0;
    public static int numBuyEl = 0;
    public static int numCusDone = 0;
    public static int numCoiBuyEl = 0;

    // total reward coin+gem when end env
    // the first continue's price, 50 customers served or fewer / more (BuyEndless's prices)
    public static int Coin1Endless = 20;
    public static int Coin2Endless = 40;
    // placeholders: whisks earned by waves of 25 customers (GameLostEndless.CaculateGemEarn)
    public static int Gem1Endless = 1;
    public static int Gem2Endless = 6;
    public static bool hasBurn = false;
    public static bool hasBin = false;
    public static bool showSpinedaily;

    // reward when combo
    public static int rewardCombo3;
    public static int rewardCombo4;
    public static int rewardCombo5;
    public static int numCombo;
    public static int numTip;

    public static int numCoinFood;
    public static int numDoubleCoin;
    public static int numCoinBin;
    public static bool isBoostHeart = false;

    // trang thai cua game
    public enum GameState
    {
        isPlaying,// dang play game
        isPause,// dpussng 
        isGameover// het gioi han thoi gian
    }

    public enum TypeError
    {
        NoTrash,
        NoBurn,
        NoCusLeave,
        NoEnoughGoal
    }

    public static GameState _gameState = GameState.isPlaying;
    /// <summary>
    /// Written only as a side effect when LevelNoBurn, LevelNoTrash or LevelNoCusMove returns true.
    /// When isFinish matches more than one of them (19 and 20 match the first two), the value left
    /// here comes from whichever ran last.
    /// </summary>
    public static TypeError typeError;
    /// <summary>
    /// ShowAdIntertitial returns false while GameConstan.GetLevelOpen() is below this level, before
    /// it looks at time or counters.
    /// </summary>
    public static int minLevelShowInterstitial = 25;
    /// <summary>
    /// Minimum whole seconds since the time stored under "KeyTimeShowInterstitial" before
    /// ShowAdIntertitial counts a request at any location.
    /// </summary>
    public static int minSecondShowInterstitial = 120;
    public static bool isTestGame = false; // test Game


    public static bool gameControll = false;
    //-------------------------------------------------------------
    // Account Info
    public static string userID;
    public static string userName;
    public static string ogscoresId;

    // Player Data -- Is Loaded from exsiting data
    public static int PercentTimeBar = 100;
    public static bool isTester = false; // test Game

    // Setting Info 
    public static bool isCompleteDownloadPlist = false;
	public static bool isResetCloudSyn = false;
    //-----------------------------------------------------
    public static float timeCoutCombo;
    /// <summary>
    /// Seven entries each, all zero until assigned, so valid indexes run 0 to 6 and index 7 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int[] CoinDaily = new int[7];
    public static int[] GemDaily = new int[7];
    public static int[] BoostDaily = new int[7];
    // Ui Quest
    public static int NumberSBR;


    public static int Price_Coin;
    public static int Price_Gem;

    public static int iapCoin1 = 2500;
    public static int iapCoin2 = 4500;
    public static int iapCoin3 = 10000;

    public static int iapGem1 = 25;
    public static int iapGem2 = 45;
    public static int iapGem3 = 100;

    public static int iapCoinPack1;
    public static int iapCoinPack2;
    public static int iapCoinPack3;

    public static int iapGemPack1;
    public static int iapGemPack2;
    public static int iapGemPack3;
    public static int priceBuyNMC1 = 20;
    public static int priceBuyNMC2 = 50;
    public static int priceBuyNMC3 = 90;
    public static int priceBuyNMC4 = 140;
    public static int priceBuyNMC5 = 200;
    public static int priceBuyNMT1 = 20;
    public static int priceBuyNMT2 = 50;
    public static int priceBuyNMT3 = 90;
    public static int priceBuyNMT4 = 140;
    public static int priceBuyNMT5 = 200;
    public static int priceBuyNSC1 = 20;
    public static int priceBuyNSC2 = 50;
    public static int priceBuyNSC3 = 90;
    public static int priceBuyNSC4 = 140;
    public static int priceBuyNSC5 = 200;

    public static int iapCoinStarterPack;
    public static int iapGemStarterPack;
    public static int iapBoost1StartPack;
    public static int iapBoost2StartPack;
    public static int iapBoost3StartPack;
    public static int rewardBoost1Pantry;
    public static int rewardBoost2Pantry;
    public static int iapCoinPackGem1;
    public static int iapGemPackGem1;
    public static int iapCoinPackGem2;
    public static int iapGemPackGem2;
    public static int iapCoinPackGem3;
    public static int iapGemPackGem3;
    public static bool hasPromo = false;
    public static ModelReward modelRewardProme;

    public static int CouterAds = 0;
    public static int addTimeAds = 0;
    public static bool isShowSubcription = false;
    // kiem tra neu co internet
    public static bool liveGame = false;
    public static bool isHasInternet;
    public static int numTypeError = 0;
    public static bool isShowVipPrivate = false;
    // Cac bien dem so lan da show moi loai
    public static bool isShowInterstitialPause = false;
    public static bool isShowInterstitialWin = false;
    public static bool isShowInterstitialAfterShop = false;
 
    public static bool isGetAllLevels = false;
    public static bool isLoginFBLoad = false;
    /// <summary>
    /// Per-location request counters, indexed by casting a LocationAds value to int. The array is
    /// sized to the enum's value count, so the cast lands in range only while those values run 0 to
    /// count-1 without gaps. ShowAdIntertitial increments a slot and NumberCoutShowAdIntertitial
    /// reads it.
    /// </summary>
    public static int[] CoutNumberLocation = new int[System.Enum.GetValues(typeof(LocationAds)).Length];

    // So lần tối thiểu được phép show tại mỗi vị trí
    public static int[] ConditionShowInterNumber = new int[System.Enum.GetValues(typeof(LocationAds)).Length];

    // Có được phép show interstitial tại vị trí này hay không?
    public static int[] ConditionShowInter = new int[System.Enum.GetValues(typeof(LocationAds)).Length];

 
    public static Sprite AvataMe;

    public static List<string> localPriceArray = new List<string>();
    public static Dictionary<string, object> parameters = new Dictionary<string, object>();
    public static int flyItem = 0;
    public static AudioClip soundMenu;
    public static AudioClip soundPlayBurger;
    public static AudioClip soundPlayMexican;
    public static AudioClip soundPlaySushi;
    public static AudioClip soundPlaySeafood;
    public static AudioClip soundPlayPizza;
    public static int isRateBox;
    //Asset Bunder
    public static Dictionary<string, Sprite> listBurger = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listCake = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listSushi = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listPizza = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listMexican = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listDonut = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listSubway = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listSeafood = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> listCream = new Dictionary<string, Sprite>();

    public static Dictionary<string, SkeletonDataAsset> listSpineSeafood = new Dictionary<string, SkeletonDataAsset>();
    public static Dictionary<string, SkeletonDataAsset> listSpineCake = new Dictionary<string, SkeletonDataAsset>();
    public static Dictionary<string, SkeletonDataAsset> listSpineMexican = new Dictionary<string, SkeletonDataAsset>();
    public static Dictionary<string, SkeletonDataAsset> listSpineDonut = new Dictionary<string, SkeletonDataAsset>();
    public static Dictionary<string, SkeletonDataAsset> listSpineCream = new Dictionary<string, SkeletonDataAsset>();


    public static float cameraWith;
    public static bool isDecorate;

    public static WWW wwwSubway;
    public static WWW wwwGirl;

    public static WWW wwwMexican;
    public static AssetBundle bundleGirl;
    public static AssetBundle bundleCakeShop;
    public static AssetBundle bundleMexican;
    public static AssetBundle bundleDonut;
    public static AssetBundle bundleSubway;
    public static AssetBundle bundleSeafood;
    public static AssetBundle bundleCream;
    public static AssetBundle bundleAudio;
    public static AssetBundle bundleBurger;
    public static AssetBundle bundlePizza;
    public static AssetBundle bundleSushi;
    public static AssetBundleCreateRequest req;
    public static bool isDownloadDB;
    public static int timeStopBoost = 10;
    public static int hardLevel = 0;
    // ------ top bar ------
    // placeholders: the free coins and whisks of the social buttons, and the whisks of one in-level booster
    public static int rewardGemConnect = 5;
    public static int rewardGemLike = 3;
    public static int rewardGemFollowPinter = 3;
    public static int rewardGemFollowIntar = 3;
    public static int rewardCoinInvite = 150;
    public static int rewardCoinLike = 150;
    public static int rewardCoinFollowPinter = 150;
    public static int rewardCoinFollowIntar = 150;

    public static int PriceBoostIce = 5;
    public static int PriceBoostCake = 5;
    public static int PriceBoostServer = 5;
    public static int priceBoostNoBurn;
    public static int priceBoostFastCook;
    public static int priceBoostDoubleCoin;

    public static int PriceBoostIceX3;
    public static int PriceBoostCakeX3;
    public static int PriceBoostServerX3;
    public static int priceBoostNoBurnX3;
    public static int priceBoostFastCookX3;
    public static int priceBoostDoubleCoinX3;

    #region  Wisk Decorate
    public static int WiskEarnDecorate;
    public static int PercentWisk1;
    public static int PercentWisk2;
    public static int PercentCoinAll1;
    public static int PercentCoinAll2;
    public static int PercentCoinItem1;
    public static int PercentCoinItem2;
    public static int PercentTotalWisk;
    public static int PercentTotalCoin;
    public static bool isDecorateFull = false; // Decorate 4 item
    public static bool isDecorateItem = false; // Decorate 1 iten Coin +150%
    public static bool isLockAddPercent;
    public static int coinConvert = 0;
    public static int gemConvert = 0;
    public static int countAddPercent = 0;
    public static bool isBuyNM = false;
    #endregion

    //	Get Server
    public static int unlockCupidLv = 13;
    public static int downloadRemoteServer = 1;
    #region Smart NoAds
    public static float timeDelayWatchAds = 3f;

    public static int NumberWatchAds = 3;
    public static float timeDelayAdWin = 300f;
    #endregion
    #region  Model IAP dynamic Ads
    public static bool _isShowAdsOrSpOnMap = false, _isIap = false, _callBoostShop = false;
    public static bool inGamePlay = false;
    public static bool useBoost1 = false, useBoost2 = false, useBoost3 = false;
    public static bool isInternetPlugin = true;
    #endregion

    public static int totalCoinPantryLevel1 = 5000;
    public static int totalCoinPantryLevel2 = 10000;

    // Flags
    public static bool CheckShowLv = true;



    public static int CheckOffer = 0;
    public static bool HasOffer = false;

    public static bool endScaleGift = false;
    public static float FirstTimeOffer = 0f;
    public static bool isTapStarterPack = false;
    public static bool isShowLastChange;




    /// <summary>
    /// Asks the first live handler, in the order map, upgrade, gameplay, to show its no-internet
    /// view, and stops there. If no handler instance exists, the call does nothing. OnShowShop
    /// tries the same handlers in a different order: map, gameplay, upgrade.
    /// </summary>
    public static void showNoInternetPopup()
    {
        if (UIMapHandle.Instance)
        {
            UIMapHandle.Instance.OnShowNoInternet();
        }
        else if (UIUpgradeHandle.Instance)
        {
            UIUpgradeHandle.Instance.OnShowNoInternet();
        }
        else if (UIGamePlayHandle.Instance)
        {
            UIGamePlayHandle.Instance.OnShowNoInternet();
        }
    }

    public static void PopupNotEnoughGem(){}

    public static void NotEnoughGem()
    {
    }

    public static void NotEnoughCoin()
    {
    }

    public static void PopupNotEnoughCoin(){}

    public static void showHasNewVersionAskToUpdatePopup()
    {
    }

    public static void showHasNewVersionForceUpdatePopup()
    {
    }

    public static void customPopup(string title, string content, string url)
    {
    }

    public static void PopupAlertConfirm(string title, string content, string nameButton)
    {
    }

    public static void PopupRestore(string title, string content, string nameButton)
    {
    }

    public static void PopupRestoreLife(string title, string content, string nameButton)
    {
    }

    public static void PopupRestoreSP(string title, string content, string nameButton)
    {
    }

    public static int showCountDown = 1;
    public static void PopupFreeAddHeart()
    {
    }

    public static void ShowPopupNoRewardAds()
    {
    }

    /// <summary>
    /// Unlike ShowPopupNoRewardAds, this variant opens the "Prefab/ComeBackPopup" view through
    /// showPopupEarn.
    /// </summary>
    public static void ShowPopupNoRewardAds1()
    {
        showPopupEarn();
    }

    public static void ShowPopupUpgrade()
    {
    }

    /// <summary>
    /// Builds an Android local notification titled with Application.productName that fires
    /// numberMinutes from now; 90 gives a delay of 1.5 hours. The id is random from 0 to
    /// int.MaxValue - 1 because Unity's integer Random.Range excludes its maximum, so two calls
    /// almost never share an id. Use showLocalNotificationID when the caller needs to control the
    /// id.
    /// </summary>
    public static void showLocalNotification(string content, float numberMinutes)
    {
		var notification = new Assets.SimpleAndroidNotifications.NotificationParams
		{
			Id = UnityEngine.Random.Range(0,int.MaxValue),
			Delay = System.TimeSpan.FromMinutes(numberMinutes),
			Title = Application.productName,
			Message = content,
			Ticker = "Ticker",
			Sound = true,
			Vibrate = true,
			Light = true,
			SmallIcon = Assets.SimpleAndroidNotifications.NotificationIcon.Heart,
			SmallIconColor = new Color(0, 0.5f, 0),
			LargeIcon = "app_icon"
		};
		// The notification is only handed to the library's NotificationManager here. This method
		// keeps no copy of the id, so the caller cannot refer to it later.
		Assets.SimpleAndroidNotifications.NotificationManager.SendCustom (notification);
    }

	/// <summary>
	/// Same parameters as showLocalNotification except that the caller supplies the id. A caller
	/// can therefore reuse a known id from one call to the next.
	/// </summary>
	public static void showLocalNotificationID(string content, float numberMinutes, int IdPush)
	{
		var notification = new Assets.SimpleAndroidNotifications.NotificationParams
		{
			Id = IdPush,
			Delay = System.TimeSpan.FromMinutes(numberMinutes),
			Title = Application.productName,
			Message = content,
			Ticker = "Ticker",
			Sound = true,
			Vibrate = true,
			Light = true,
			SmallIcon = Assets.SimpleAndroidNotifications.NotificationIcon.Heart,
			SmallIconColor = new Color(0, 0.5f, 0),
			LargeIcon = "app_icon"
		};
		Assets.SimpleAndroidNotifications.NotificationManager.SendCustom (notification);
	}


    public static void ScheduleNotification(float numberMinutes, string content)
    {
    }

    public static void RegisterForNotification()
    {
    }

    /// <summary>
    /// Parses the plist text stored in PlayerPrefs under "KEY_CONTENT_PLIST" into a dictionary,
    /// then copies the ToString text of the entry named nameKey into PlayerPrefs under that same
    /// key and reads it back. The result is always a string, and the value stays cached in
    /// PlayerPrefs. The dictionary indexer throws KeyNotFoundException when nameKey is absent, and
    /// the cast throws InvalidCastException when the plist root is not a dictionary.
    /// </summary>
    public static string getValueFromKeyInPlist(string nameKey)
    {
        Dictionary<string, object> mDictPlist = (Dictionary<string, object>)PlistCS.Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
        PlayerPrefs.SetString(nameKey, mDictPlist[nameKey].ToString());
        string result = PlayerPrefs.GetString(nameKey);
        return result;
    }

    /// <summary>
    /// Opens the shop on its gem tab with no callback, going through OnShowShop's network check.
    /// </summary>
    public static void gemPopupShow()
    {
        OnShowShop(GameSupport.IAP_TAB.TAB_GEM, null);
    }

    /// <summary>
    /// Goes through ShopShow, which also opens TAB_GEM, so this lands on the same tab as
    /// gemPopupShow.
    /// </summary>
    public static void coinsPopupShow()
    {
        ShopShow();
    }

    /// <summary>
    /// Opens the shop at iapTab, but only after SkeletonIRVExample.isNetVerified() passes.
    /// Otherwise it shows the no-internet popup and skips the callback. Handlers are tried in the
    /// order map, gameplay, upgrade, and only the first live one is called. Each handler receives
    /// null rather than callBack, and callBack runs here right after that call returns, even if no
    /// handler existed.
    /// </summary>
    public static void OnShowShop(GameSupport.IAP_TAB iapTab, System.Action callBack = null)
    {

        if (!SkeletonIRVExample.isNetVerified())
        {
            showNoInternetPopup();
        }
        else
        {
            if (UIMapHandle.Instance)
            {
                UIMapHandle.Instance.OnShowShop(iapTab, null);
            }
            else if (UIGamePlayHandle.Instance)
            {
                UIGamePlayHandle.Instance.OnShowShop(iapTab, null);
            }
            else if (UIUpgradeHandle.Instance)
            {
                UIUpgradeHandle.Instance.OnShowShop(iapTab, null);
            }

            if (callBack != null)
            {
                callBack.Invoke();
            }
        }
    }
    /// <summary>
    /// Opens the shop directly on the boost tab. BuyBoost instead sets a flag and opens the gem
    /// tab.
    /// </summary>
    public static void BoostShopShow()
    {
        OnShowShop(GameSupport.IAP_TAB.TAB_BOOST, null);
    }

    public static void ShopShow()
    {
        OnShowShop(GameSupport.IAP_TAB.TAB_GEM, null);
    }

    /// <summary>
    /// Opens the shop on the bundles tab through the same network check as the other shop helpers.
    /// </summary>
    public static void OnShowBundleTab()
    {
        OnShowShop(GameSupport.IAP_TAB.TAB_BUNDLES, null);
    }

    /// <summary>
    /// Marks the gem choice in GameConstan and clears the boost, free and bundle choices. It then
    /// instantiates the confirm-purchase popup from the map handler's prefab if that handler is
    /// alive. Otherwise it takes the gameplay handler's prefab, which requires
    /// UIGamePlayHandle.Instance to be set or the call throws NullReferenceException.
    /// </summary>
    public static void ShowConfirmIAP(bool isNotEnoughWhisks = true)
    {
        GameConstan.gemChoose = true;
        GameConstan.boostChose = false;
        GameConstan.freeChose = false;
        GameConstan.bundlesChose = false;
        GameObject CubeNoti;
        if (UIMapHandle.Instance)
        {
            CubeNoti = Instantiate(UIMapHandle.Instance.PopupConfirmIAP);

        }
        else
        {
            CubeNoti = Instantiate(UIGamePlayHandle.Instance.PopupConfirmIAP);
        }

        // Parented under "Canvas" first; when a GameManage instance exists, it is moved under
        // "Canvas/Panel" instead.
        CubeNoti.transform.parent = GameObject.Find("Canvas").transform;
        if (GameManage.instance)
        {
            CubeNoti.transform.parent = GameObject.Find("Canvas/Panel").transform;
        }
        // Local position and scale are set after parenting because assigning transform.parent
        // keeps the world transform, which would leave the popup offset under its new parent. The
        // zero scale leaves it invisible until something scales it up.
        CubeNoti.transform.localPosition = new Vector3(0, 0, 0);
        CubeNoti.transform.localScale = new Vector3(0,0,0);
        ConfirmPopupIAP confirm = CubeNoti.GetComponent<ConfirmPopupIAP>();
        // isNotEnoughWhisks is passed through unchanged. Calls without an argument pass true.
        confirm.OnSetData(isNotEnoughWhisks);

        SoundManager.instance.Sound_Not_Enough();
    }


    /// <summary>
    /// Shows the starter-pack offer centred on the canvas. It returns at once when
    /// "is_buy_starter_pack" exists in PlayerPrefs, whatever value that key holds.
    /// </summary>
    public static void ShowSPScale()
    {
        if (PlayerPrefs.HasKey("is_buy_starter_pack")) return;

        // Set before Instantiate because Unity runs the new object's Awake and OnEnable inside
        // Instantiate, so its scripts can already read this flag there.
        StarterPackControler.isScalePopup = true;

        GameObject sp = GameObject.Instantiate(Resources.Load("Prefab/StarterPack") as GameObject);
        sp.transform.parent = GameObject.Find("Canvas").transform;
        sp.transform.localScale = Vector3.one;
        sp.transform.localPosition = new Vector3(0,0,0);
        sp.name = "StarterPack";

    }

    /// <summary>
    /// Same as ShowSPScale, including the purchase check and the name "StarterPack", except that
    /// isScalePopup is false and the popup starts at local y 781 instead of the centre.
    /// </summary>
    public static void ShowSPTruot()
    {
        if (PlayerPrefs.HasKey("is_buy_starter_pack")) return;
       
        StarterPackControler.isScalePopup = false;
        GameObject sp = GameObject.Instantiate(Resources.Load("Prefab/StarterPack") as GameObject);
        sp.transform.parent = GameObject.Find("Canvas").transform;
        sp.transform.localScale = Vector3.one;
        sp.transform.localPosition = new Vector3(0, 781, 0);
        sp.name = "StarterPack";
    }

    /// <summary>
    /// Loads "Prefab/ComeBackPopup", puts it under "Canvas" and centres it at unit scale. Nothing
    /// stops a second call from adding a second copy.
    /// </summary>
    public static void showPopupEarn()
    {
        GameObject Earn = GameObject.Instantiate(Resources.Load("Prefab/ComeBackPopup") as GameObject);
        Earn.transform.parent = GameObject.Find("Canvas").transform;
        Earn.transform.localPosition = new Vector3(0, 0, 0);
		Earn.transform.localScale = Vector3.one;
    }


    /// <summary>
    /// Loads "Prefab/NoAdsPopup" and places it centred at unit scale under "Canvas".
    /// </summary>
    public static void NoAdsShow()
    {
        GameObject NoAds = GameObject.Instantiate(Resources.Load("Prefab/NoAdsPopup") as GameObject);
        NoAds.transform.parent = GameObject.Find("Canvas").transform;
        NoAds.transform.localPosition = Vector3.zero;
        NoAds.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Stores roughly the minutes left until midnight on TopBarMap's ad timer, as 60 × (24 − hour)
    /// − minute with seconds ignored. At 22:15 this gives 60 × 2 − 15 = 105, and just after
    /// midnight it gives 1440.
    /// </summary>
    public static void SavetimeShowAds()
    {
        int timeHour = System.DateTime.Now.Hour;
        int timeMinute = System.DateTime.Now.Minute;
        int timeSecond = System.DateTime.Now.Second;

        addTimeAds = 60 * (24 - timeHour) - timeMinute;
        // Debug builds and GameConstan test mode override the value with 1 minute.
        if (Debug.isDebugBuild || GameConstan._isTestMode)
            addTimeAds = 1;
        // Requires TopBarMap.instance to exist, so this is only callable while that object is in
        // the scene.
        TopBarMap.instance.saveTimeAdsOnMap(addTimeAds);
    }

    /// <summary>
    /// Places the buy-heart prefab under "Canvas" at its centre. The prefab's own scale is kept,
    /// because only the position is set.
    /// </summary>
    public static void ShowBuyHeart()
    {
        GameObject BoostR = GameObject.Instantiate(Resources.Load("Prefab/gamePlay/BuyHeart") as GameObject);
        BoostR.transform.parent = GameObject.Find("Canvas").transform;
        BoostR.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Unlike ShowBuyHeart, this goes under "Canvas/Panel", so that path must exist in the current
    /// scene.
    /// </summary>
    public static void ShowLostHeart()
    {
        GameObject LostRe = GameObject.Instantiate(Resources.Load("Prefab/gamePlay/LostHeart") as GameObject);
        LostRe.transform.parent = GameObject.Find("Canvas/Panel").transform;
        LostRe.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Places the level-lost prefab under "Canvas" at local y −25 with unit scale.
    /// </summary>
    public static void ShowGameLost()
    {
        GameObject LevelLose = GameObject.Instantiate(Resources.Load("Prefab/gamePlay/GameLose") as GameObject);
        LevelLose.transform.parent = GameObject.Find("Canvas").transform;
        LevelLose.transform.localPosition = new Vector3(0, -25, 0);
        LevelLose.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Instantiates the RewardRate prefab under "Canvas", centred at unit scale, and activates it
    /// in case the prefab was saved inactive.
    /// </summary>
    public static void ShowRewardRate()
    {
        GameObject rate = GameObject.Instantiate(Resources.Load("Prefab/RewardRate")) as GameObject;
        rate.transform.parent = GameObject.Find("Canvas").transform;
        rate.transform.localPosition = Vector3.zero;
        rate.transform.localScale = Vector3.one;
        rate.SetActive(true);
    }

    /// <summary>
    /// Same placement and activation as ShowRewardRate, but for the "Prefab/Rating" prefab.
    /// </summary>
    public static void RatingShow()
    {
        GameObject Rating = GameObject.Instantiate(Resources.Load("Prefab/Rating")) as GameObject;
        Rating.transform.parent = GameObject.Find("Canvas").transform;
        Rating.transform.localPosition = Vector3.zero;

        Rating.transform.localScale = Vector3.one;
        Rating.SetActive(true);
    }

    /// <summary>
    /// Checks the network with SkeletonIRVExample.HasInternet() and sets GameConstan.boostChose
    /// before opening the shop. ShopShow then runs OnShowShop, which checks again with
    /// isNetVerified() and opens the gem tab, not the boost tab.
    /// </summary>
    public static void BuyBoost()
    {
        if (SkeletonIRVExample.HasInternet())
        {
            GameConstan.boostChose = true;
            ShopShow();
        }
        else
        {
            showNoInternetPopup();
        }
    }

    /// <summary>
    /// True while any of fifteen tutorial classes reports an active tutorial through its static
    /// isTutorial flag. Flags are checked in a fixed order, and the first true one returns at once.
    /// </summary>
    public static bool isTutorial()
    {
        if (TutorialRestaurant1.isTutorial) return true;
        if (TutorialController.isTutorial) return true;
        if (TutorialRes2.isTutorial) return true;
        if (TutorialBurn.isTutorial) return true;
        if (TutorialNoel.isTutorial) return true;
        if (TutorialVipEndless.isTutorial) return true;
        // Res 3,4,6,7, 8, 9
        if (TutorialRes3.isTutorial) return true;
        if (TutorialRes4.isTutorial) return true;
        if (TutorialRes6.isTutorial) return true;
        if (TutorialRes7.isTutorial) return true;
        if (TutorialRes8.isTutorial) return true;
        if (TutorialRes9.isTutorial) return true;
        // BOOSTER
        if (TutorialBoostGamePlay.isTutorial) return true;

        if (TutorialCustomer.isTutorial) return true;
        if (TutorialTrash.isTutorial) return true;
        return false;
    }

    /// <summary>
    /// The later restaurant tutorials only count on the first level of their restaurant: 41, 71,
    /// 101 or 161. "TutorialDay1" counts on any level.
    /// </summary>
    public static bool HasTutorial()
    {
        // Checks go through different tutorial classes' HasTutorial methods. TutorialSeafoodDay1
        // and TutorialSubwayDay1 both use level 101, so either key makes the result true on that
        // level.
        if (TutorialRestaurant1.HasTutorial("TutorialSeafoodDay1") && Num_Levels == 101)
        {
            return true;
        }
        // This check has no level condition, so this key makes the result true on every level.
        if (TutorialController.HasTutorial("TutorialDay1"))
        {
            return true;
        }
        if (TutorialController.HasTutorial("TutorialDay1Res3") && Num_Levels == 41)
        {
            return true;
        }
        if (TutorialController.HasTutorial("TutorialDay1Res4") && Num_Levels == 71)
        {
            return true;
        }
        if (TutorialRes6.HasTutorial("TutorialPizzaDay1") && Num_Levels == 161)
        {
            return true;
        }
        if (TutorialRes7.HasTutorial("TutorialSubwayDay1") && Num_Levels == 101)
        {
            return true;
        }
        return false;
    }

    public static void LogEvent(string eventStr, float numberPush)
    {
    }

    /// <summary>
    /// True when every upgrade key in KeyUpgrade.ListKeyUpradeShopN, N being indexRes, holds 3 or
    /// more in PlayerPrefs. A missing key reads as 0, so it counts as not full. With levels {3, 3,
    /// 2} the loop stops at the third key and the result is false. An empty key list, or any
    /// indexRes outside 1 to 8, returns true because isfullP starts true.
    /// </summary>
    public static bool isFullUpgradeInRestaurant(int indexRes)
    {
        bool isfullP = true;
        switch (indexRes)
        {
            case 1:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop1.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop1[i]) < 3)
                    {
                        isfullP = false;
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop2.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop2[i]) < 3)
                    {
                        isfullP = false;
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop3.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop3[i]) < 3)
                    {
                        isfullP = false;
                        break;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop4.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop4[i]) < 3)
                    {
                        isfullP = false;
                        break;
                    }
                }
                break;
            case 5:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop5.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop5[i]) < 3)
                    {
                        isfullP = false;
                        break;
                    }
                }
                break;
            case 6:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop6.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop6[i]) < 3)
                    {
                        isfullP = false;
                        break;
                    }
                }
                break;
            case 7:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop7.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop7[i]) < 3)
                    {
                        isfullP = false;
                        break;
                    }
                }
                break;
            case 8:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop8.Length; i++)
                {
                    if (PlayerPrefs.GetInt(KeyUpgrade.ListKeyUpradeShop8[i]) < 3)
                    {
                        isfullP = false;
                        break;
                    }
                }
                break;
            default:
                break;
        }

        return isfullP;
    }

    /// <summary>
    /// Maps Num_Levels to a restaurant index by range: below 16 → 1, 16–40 → 2, 41–70 → 4, 71–100 →
    /// 5, 101–130 → 6, 131–160 → 3, 161–190 → 7, and 191 or above → 8. Level 120, for example,
    /// checks index 6. The indexes do not rise with the level ranges, so changing a range means
    /// changing its index too.
    /// </summary>
    public static bool isFullUpgradeResCurrent()
    {
        if (Num_Levels < 16)
        {
            if (isFullUpgradeInRestaurant(1)) return true;
        }
        else if (Num_Levels < 41)
        {
            if (isFullUpgradeInRestaurant(2)) return true;
        }
        else if (Num_Levels < 71)
        {
            if (isFullUpgradeInRestaurant(4)) return true;
        }
        else if (Num_Levels < 101)
        {
            if (isFullUpgradeInRestaurant(5)) return true;
        }
        else if (Num_Levels < 131)
        {
            if (isFullUpgradeInRestaurant(6)) return true;
        }
        else if (Num_Levels < 161)
        {
            if (isFullUpgradeInRestaurant(3)) return true;
        }
        else if (Num_Levels < 191)
        {
            if (isFullUpgradeInRestaurant(7)) return true;
        }
        else
        {
            if (isFullUpgradeInRestaurant(8)) return true;
        }
        return false;
    }

    //----------------------------------------------------------
    public static bool LevelNoBurn()
    {
        // Codes 4, 8, 11, 13, 15, 18, 19 and 20 make the level a no-burn level and set typeError
        // to NoBurn. Any other code returns false and leaves typeError untouched.
        switch (isFinish)
        {
            case 8:
                typeError = TypeError.NoBurn;
                return true;
            case 11:
                typeError = TypeError.NoBurn;
                return true;
            case 13:
                typeError = TypeError.NoBurn;
                return true;
            case 15:
                typeError = TypeError.NoBurn;
                return true;
            case 18:
                typeError = TypeError.NoBurn;
                return true;
            case 19:
                typeError = TypeError.NoBurn;
                return true;
            case 20:
                typeError = TypeError.NoBurn;
                return true;
            case 4:
                typeError = TypeError.NoBurn;
                return true;
            default:
                return false;
        }
    }

    public static bool LevelNoTrash()
    {
        // Codes 5, 7, 12, 14, 16, 17, 19 and 20 make the level a no-trash level and set typeError
        // to NoTrash. Codes 19 and 20 also match LevelNoBurn.
        switch (isFinish)
        {
            case 12:
                typeError = TypeError.NoTrash;
                return true;
            case 14:
                typeError = TypeError.NoTrash;
                return true;
            case 16:
                typeError = TypeError.NoTrash;
                return true;
            case 17:
                typeError = TypeError.NoTrash;
                return true;
            case 19:
                typeError = TypeError.NoTrash;
                return true;
            case 20:
                typeError = TypeError.NoTrash;
                return true;
            case 7:
                typeError = TypeError.NoTrash;
                return true;
            case 5:
                typeError = TypeError.NoTrash;
                return true;

            default:
                return false;
        }
    }

    public static bool LevelNoCusMove()
    {
        // Codes 3, 6, 15, 16, 17 and 18 mean no customer may leave and set typeError to
        // NoCusLeave. Every other code returns false without writing typeError.
        switch (isFinish)
        {
            case 15:
            case 16:
            case 17:
            case 18:
            case 3:
                typeError = TypeError.NoCusLeave;
                return true;
            case 6:
                typeError = TypeError.NoCusLeave;
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Coin-goal codes are 1 to 8 and 15 to 18. This predicate never writes typeError.
    /// </summary>
    public static bool LevelCoin()
    {
        switch (isFinish)
        {
            case 1:
                return true;
            case 2:
                return true;
            case 3:
                return true;
            case 4:
                return true;
            case 5:
                return true;
            case 6:
                return true;
            case 7:
            case 8:
            case 15:
            case 16:
            case 17:
            case 18:
                return true;
            default:
                return false;
        }
    }

    public static bool LevelDish()
    {
        // With only a default branch, this returns false for every isFinish value.
        switch (isFinish)
        {
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns false for every level.
    /// </summary>
    public static bool LevelHeart()
    {
        return false;

    }

    public static bool LevelTimer()
    {
        // Timer codes are 2, 4, 5, 6, 10, 13, 14, 17, 18 and 20. This predicate never writes
        // typeError.
        switch (isFinish)
        {
            case 2:
            case 4:
            case 5:
            case 6:
            case 10:
            case 13:
            case 14:
            case 17:
            case 18:
            case 20:
                return true;
            default:
                return false;
        }
    }

    public static bool LevelHard()
    {
        // Codes 15 to 20 are hard levels. Each of these codes also matches at least one of the
        // no-burn, no-trash and no-customer-leave predicates.
        switch (isFinish)
        {
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Approximates the whole days from Spanday1 to Spanday2 using only year, month and day; times
    /// of day are ignored. Gaps spanning two or more months are reported as a flat 30.
    /// </summary>
    public static int GetNumberDay(System.DateTime Spanday1, System.DateTime Spanday2)
    {
        int daytotal = 0;
        // date1 holds the day of the later date (Spanday2) and date2 the day of the earlier one,
        // the reverse of the parameter numbering.
        int date1 = Spanday2.Day;
        int date2 = Spanday1.Day;
        if (Spanday1.Year != Spanday2.Year)
        {
            // Across a year change, only December to January is counted exactly: Dec 28 to Jan 3
            // gives 3 + 31 − 28 = 6. Every other year change, including a Spanday2 in an earlier
            // year, gives 30.
            if (Spanday2.Month == 1 && Spanday1.Month == 12)
            {
                daytotal = date1 + 31 - date2;
            }
            else
            {
                daytotal = 30;
            }
        }
        else
        {
            if (Spanday1.Month == Spanday2.Month)
            {
                // Within one month this is the plain day difference. It is negative when Spanday2
                // is the earlier date.
                daytotal = date1 - date2;
            }
            else
            {
                // Two or more months apart in the same year gives a flat 30.
                if (Spanday2.Month >= Spanday1.Month + 2)
                {
                    daytotal = 30;
                }
                else
                {
                    if (Spanday2.Month == Spanday1.Month + 1)
                    {
                        // For consecutive months, the length of Spanday1's month comes from this
                        // table. Jan 30 to Feb 2 gives 2 + 31 − 30 = 3, and Apr 29 to May 1 gives
                        // 1 + 30 − 29 = 2.
                        if (Spanday1.Month == 1 || Spanday1.Month == 3 || Spanday1.Month == 5 || Spanday1.Month == 7 || Spanday1.Month == 8 || Spanday1.Month == 10 || Spanday1.Month == 12)
                        {
                            daytotal = date1 + 31 - date2;
                        }
                        else if (Spanday1.Month == 2)
                        {
                            // February always counts as 28 days, so Feb 28 to Mar 1 in a leap year
                            // gives 1 instead of 2.
                            daytotal = date1 + 28 - date2;
                        }
                        else
                        {
                            daytotal = date1 + 30 - date2;
                        }
                    }
                    else
                    {
                        // Reached only when Spanday2's month comes before Spanday1's in the same
                        // year, which returns 1.
                        daytotal = 1;
                    }
                }
            }
        }
        return daytotal;
    }

    /// <summary>
    /// Treats a width/height ratio below 1.65 as a tablet-shaped screen. 2048×1536 gives 1.33
    /// (true) and 1920×1080 gives 1.78 (false). Any portrait screen, whose ratio is below 1, also
    /// returns true.
    /// </summary>
    public static bool ScreenIpad()
    {
        float ratioScreen = (float)Screen.width / (float)Screen.height;
        if (ratioScreen < 1.65f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Cloud sync is pushed only once GameConstan.GetLevelOpen() reaches 11.
    /// </summary>
    public static bool PushCloudSyn()
    {
        if (GameConstan.GetLevelOpen() >= 11)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decides whether an interstitial may show at a location. It returns false below
    /// minLevelShowInterstitial and when the PlayerPrefsX key "keyBuyedIAP" is 1. Otherwise it
    /// compares now with the time under "KeyTimeShowInterstitial", and only when the gap check
    /// passes does it count the request and test the location's enable flag and divisor. The method
    /// reads that key but never writes it, so the gap runs from whatever time is stored there.
    /// </summary>
    public static bool ShowAdIntertitial(LocationAds localtionShow)
    {
		if (GameConstan.GetLevelOpen() < minLevelShowInterstitial) {
			return false;
		}
		if (PlayerPrefsX.GetInt ("keyBuyedIAP", 0) == 1) {
			return false;
		}
        System.DateTime nextTime;
        if (PlayerPrefs.HasKey("KeyTimeShowInterstitial"))
        {
            // DateTime.Parse uses the current culture, so the stored text must be in a format that
            // culture can read, or this throws FormatException.
            nextTime = System.DateTime.Parse(PlayerPrefs.GetString("KeyTimeShowInterstitial"));
        }
        else
        {
            nextTime = System.DateTime.Now;
        }
        // Whole seconds since the stored time, truncated toward zero. With no stored key, both
        // times are DateTime.Now read moments apart, so this is 0 and the first-ever request
        // passes. A stored time more than a second in the future gives a negative number and
        // fails.
        int totalSecond = (int)(System.DateTime.Now - nextTime).TotalSeconds;

        // A value of exactly 0 also passes when the stored time is within the same second as now.
        if (totalSecond == 0 || totalSecond >= minSecondShowInterstitial)
        {
            
            // The counter grows whenever the gap check passes, even at a disabled location.
            // Disabled calls therefore still shift which later call lands on a multiple.
            CoutNumberLocation[(int)localtionShow]++;
            if (isShowInterLocalIn(localtionShow))
            {
                // Shows on every Nth counted request, where N is ConditionShowInterNumber for the
                // location. With N = 3, counts 1 and 2 give false and count 3 gives true.
                if ((NumberCoutShowAdIntertitial(localtionShow) % ConditionShowInterNumber[(int)localtionShow]) == 0)
                {
                    return true;
                }
            }
        }else
        {
            return false;
        }
		return false;
	}

	/// <summary>
	/// Positive means enabled. Zero, the value the array starts with, and negatives mean disabled.
	/// </summary>
	public static bool isShowInterLocalIn(LocationAds localtionShow)
	{
		if (ConditionShowInter[(int)localtionShow] > 0)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Returns the raw counter ShowAdIntertitial has built up for this location since the app
    /// started. The array is never saved, so the count resets each session.
    /// </summary>
    public static int NumberCoutShowAdIntertitial(LocationAds localtionShow)
    {
        return CoutNumberLocation[(int)localtionShow];
    }
	

	/// <summary>
	/// Maps the unlocked level from GameConstan.GetLevelUnlock() to a restaurant id only on exact
	/// matches at the 30-level steps. For example, 100 gives 4, but 101 or 99 falls through to 1,
	/// as does any value not listed.
	/// </summary>
	public static int GetIdResOpened ()
	{
		int idRestaurant = 1;
		int LvOpen = GameConstan.GetLevelUnlock ();
		if (LvOpen == 15) {
			idRestaurant = 1;
		} else if (LvOpen == 40) {
			idRestaurant = 2;
		} else if (LvOpen == 70) {
			idRestaurant = 3;
		} else if (LvOpen == 100) {
			idRestaurant = 4;
		} else if (LvOpen == 130) {
			idRestaurant = 5;
		} else if (LvOpen == 160) {
			idRestaurant = 6;
		} else if (LvOpen == 190) {
			idRestaurant = 7;
		} else if (LvOpen == 220) {
			idRestaurant = 8;
		} else if (LvOpen == 250) {
			idRestaurant = 9;
		}

		return idRestaurant;
	}
}
