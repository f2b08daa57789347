/*
 * Holds game-wide settings as static members: tuning numbers, scene and level thresholds, store
 * product identifiers, preference key names, asset addresses and runtime flags that other scripts
 * read and set. Static helpers below keep player balances (coins, gems, hearts, stars, cards, XP
 * and boost counts). Most getters read through PlayerPrefsX.GetInt with a default, and most
 * setters write through DataSyncUtils.SetInt, while XP, per-level stars, missions and the language
 * read use PlayerPrefs directly. AddCoin and AddGem store the new balance, refresh whichever top
 * bar, upgrade and decorate instances are live, then call PlayerGameData.UpDataToCloud. BuyUpgrade
 * deducts both currencies in one call and reports the spend to achievements, daily tasks and
 * analytics.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Only RewardCallBack is an instance member. Every other member is reached through the type name,
/// so a value changed here is seen by every scene for the rest of the run.
/// </summary>
public class GameConstan
{
    public const int Test = 1;
    /// <summary>
    /// Matches the ten LANG_ codes declared further down, EN through CN.
    /// </summary>
    public const int NumLanguage = 10;

	public const string ID_COUNTRY = "IdCountry";
    //save time spin in SharePreference;
    public const string SPIN_TIME = "SpinTime";
    public const string databasePath = "URI=file:";
    /// <summary>
    /// Prefix of the URI form Unity uses on Android for files packed inside the APK, such as
    /// streaming assets.
    /// </summary>
    public const string path = "jar:file:";
    /// <summary>
    /// AddHeart checks only whether this preference key exists, never its value. When the key is
    /// present the heart cap is 5, otherwise it is 3.
    /// </summary>
    public const string keyBoostShopHeart = "BoostShopHeart";

    /// <summary>
    /// Ten entries rising by 100, from 100 to 1000. The array is static and mutable, so any script
    /// can change an entry and every other reader sees the change.
    /// </summary>
    public static int[] XP = new int[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
    /// <summary>
    /// Eleven entries, 3 to 8 and then 32 to 36. Like XP, the array is static and can be modified
    /// at runtime.
    /// </summary>
    public static int[] unlockFood = new int[] { 3, 4, 5, 6, 7, 8, 32, 33, 34, 35, 36 };

    /// <summary>
    /// Static rather than const, so it can be reassigned at runtime. Its value matches the last
    /// segment of LINK_DB, which is also static.
    /// </summary>
    public static string dataName = "KBandroid1_1_7.db";
    public static string dataPromoteName = "PromoteKCAndroid.db";
    public static string dataPlistName = "CookIT.plist";

    /// <summary>
    /// Unlike the const values around it, this one and the two burn times below are static, so
    /// gameplay code can change them for the rest of the run.
    /// </summary>
    public static float speedCus = 0.8f;
    public const float timeBurger = 7.0f;
    public static float TimeBurnItemBurger = 20f;
    public static float TimeBurnItem = 15f;
    public const int coinRecycleBin = 3;
    /// <summary>
    /// Runtime flags that are not persisted. Every launch starts with them false, and any script
    /// can flip them.
    /// </summary>
    public static bool IsGameWin = false;
    public static bool isWhatNewShow = false;
    public static bool notFire = false;
    public static bool fastCooking = false;
    public static bool doubleCoin = false;

    public const int timeMaxBonus = 20;
    public const int MaxUpgrade = 3;
    public const float timeGoldPopUp = 5f;

    public const int levelOpenBoost1 = 12;
    /// <summary>
    /// Boost 2 opens at level 6, before boost 1 at level 12, so the numbering does not follow
    /// unlock order.
    /// </summary>
    public const int levelOpenBoost2 = 6;
    public const int levelOpenBoost3 = 19;

    public const int levelOpenBoostCake = 8;
    public const int levelOpenBoostIce = 10;
    public const int levelOpenBoostServeFast = 15;

    public const int levelTutorialUpgrade = 5;
    /// <summary>
    /// Read as seconds, 1800 passed to convertTime gives "30:00".
    /// </summary>
    public const float timeCoutHeart = 1800;

    /// <summary>
    /// Scene indices run from 0 to 20 with no gaps. From 3 on they come in gameplay/upgrade pairs,
    /// with the upgrade scene always one above its gameplay scene. The suffixes go unsuffixed, then
    /// 1, then 3 to 9.
    /// </summary>
    public const int id_scene_download_data = 0;
    public const int id_scene_data_sync = 1;
    public const int id_scene_map = 2;
    public const int id_scene_gameplay = 3;
    public const int id_scene_upgrade = 4;
    public const int id_scene_gameplay_1 = 5;
    public const int id_scene_upgrade_1 = 6;
    public const int id_scene_gameplay_3 = 7;
    public const int id_scene_upgrade_3 = 8;
    public const int id_scene_gameplay_4 = 9;
    public const int id_scene_upgrade_4 = 10;
    public const int id_scene_gameplay_5 = 11;
    public const int id_scene_upgrade_5 = 12;
    public const int id_scene_gameplay_6 = 13;
    public const int id_scene_upgrade_6 = 14;
    public const int id_scene_gameplay_7 = 15;
    public const int id_scene_upgrade_7 = 16;
    public const int id_scene_gameplay_8 = 17;
    public const int id_scene_upgrade_8 = 18;
    public const int id_scene_gameplay_9 = 19;
    public const int id_scene_upgrade_9 = 20;

    /// <summary>
    /// First level of each restaurant. AddCoin and AddGem test GameSetting.Num_Levels against these
    /// in ascending order to choose the product-upgrade array to refresh. Restaurant 2 starts at
    /// 16, and from restaurant 3 each start is 30 levels after the last (41, 71, … 221).
    /// </summary>
    public const int levelRestaurant2 = 16;
    public const int levelRestaurant3 = 41;
    public const int levelRestaurant4 = 71;
    public const int levelRestaurant5 = 101;
    public const int levelRestaurant6 = 131;
    public const int levelRestaurant7 = 161;
    public const int levelRestaurant8 = 191;
    public const int levelRestaurant9 = 221;
    /// <summary>
    /// Same value as levelRestaurant9.
    /// </summary>
    public const int levelNewRestaurant = 221;

    public const int num_BgMap = 13;
    public const int time_run_animation_loading = 0;
    public const float timeDoubleTap = 0.3f;
    /*TOTAL LEVEL IN GAME*/
    public const int totalLevel = 250;
    /*EARN COINS OR  GEMS*/
    public const int gem_buyTime = 2;
    public const int gem_buyBoost = 5;
    public const string NumberVersionCode = "5";
    public const string NumberBuild = "TestModeBuild";
    public const string NumberVersion = "TestModeVersion";
    /// <summary>
    /// Package identifier. Every store product identifier below begins with it followed by a dot.
    /// </summary>
    public const string APP_BUNDLE_ID = "com.fenroza.cookit";
    /////////////COIN PACK///////////////
    public const string BUY_25_GEMS = "5Gems";
    public const string BUY_45_GEMS = "30Gems";
    public const string BUY_100_GEMS = "60Gems";
    public const string BUY_2500_COINS = "500Coins";
    public const string BUY_4500_COINS = "3000Coins";
    public const string BUY_10000_COINS = "6000Coins";    
    /////////////JUNIOR CHEF///////////////
    public const string BUY_JUNIOR_CHEF_PACK = "juniorpack";
    /////////////MASTER CHEF///////////////
    public const string BUY_MASTER_CHEF_PACK = "masterpack";
    /////////////SOUS CHEF///////////////
    public const string BUY_SOUS_CHEF_PACK = "sounspack";
    /////////////STARTER PACK///////////////
    public const string BUY_STARTER_PACK = "btnBuyStarterPack";
    /// <summary>
    /// Same value as BUY_STARTER_PACK, so code that looks these up by value cannot tell the sale
    /// pack from the normal one.
    /// </summary>
    public const string BUY_STARTER_PACK_SALE = "btnBuyStarterPack";
    /////////////COMBO PACK///////////////
    public const string BUY_5_HEARTS = "ButtonBuy";
    public const string BUY_GEM_PACK1 = "gempack1";
    public const string BUY_GEM_PACK2 = "gempack2";
    public const string BUY_GEM_PACK3 = "gempack3";
    /////////////BOOSTER PACK///////////////
    public const string BOOST_TIMER = "btn-info-timer";
    public const string BOOST_CUSTOMER = "btn-info-customer";
    public const string BOOST_BOOST1 = "btn-info-boost1";
    public const string BOOST_BOOST2 = "btn-info-boost2";
    public const string BOOST_BOOST3 = "btn-info-boost3";
    public const string BOOST_HEART = "btn-info-heart"; 
    /////////////BUNDLES///////////////
    public const string Beginner = "Beginner";
    public const string SweetBundle = "SweetBundle";
    public const string DeliciousBundle = "DeliciousBundle";
    public const string AppetizingBundle = "AppetizingBundle";
    public const string DaintyBundle = "DaintyBundle";
    public const string MichelanStarBundle = "MichelanStarBundle";
    public const string SpicyBundle = "SpicyBundle";

    public const string is_buy_starter_pack = "is_buy_starter_pack";
    public const string is_buy_life = "is_buy_life";
    /// <summary>
    /// The Res1 key sits under the unsuffixed name. Res2 to Res7 carry the number in both the name
    /// and the value.
    /// </summary>
    public const string is_show_congrast = "is_show_congrastRes1";
    public const string is_show_congrastRes2 = "is_show_congrastRes2";
    public const string is_show_congrastRes3 = "is_show_congrastRes3";
    public const string is_show_congrastRes4 = "is_show_congrastRes4";
    public const string is_show_congrastRes5 = "is_show_congrastRes5";
    public const string is_show_congrastRes6 = "is_show_congrastRes6";
    public const string is_show_congrastRes7 = "is_show_congrastRes7";
    public const string is_show_new_version = "is_show_new_version";
    
    /// ///////PRODUCT ADS///////////
    public const string STARTER_PACK = "com.fenroza.cookit.starterpack";
    /// <summary>
    /// Store product identifiers, each made of the package identifier plus a suffix. These strings
    /// must equal the ids configured in the store exactly.
    /// </summary>
    public const string STARTER_PACK_SALE = "com.fenroza.cookit.starterpacksale";
    /////////////COIN PACK///////////////
    public const string IAP_25_GEMS = "com.fenroza.cookit.gempack1";
    public const string IAP_45_GEMS = "com.fenroza.cookit.gempack2x1";
    public const string IAP_100_GEMS = "com.fenroza.cookit.gempack3x1";
    /////////////GEM PACK///////////////
    public const string IAP_GEM_PACK1 = "com.fenroza.cookit.gempack4";
    public const string IAP_GEM_PACK2 = "com.fenroza.cookit.gempack5x1";
    public const string IAP_GEM_PACK3 = "com.fenroza.cookit.gempack6x1";

    /// <summary>
    /// The X3 and X5 entries reuse the pack number of a base product's suffix. IAP_GEM_PACK1_X3
    /// (gempack1x3) pairs with IAP_25_GEMS (gempack1), and IAP_GEM_PACK2_X3 pairs with IAP_45_GEMS
    /// (gempack2x1).
    /// </summary>
    public const string IAP_GEM_PACK1_X3 = "com.fenroza.cookit.gempack1x3";
    public const string IAP_GEM_PACK1_X5 = "com.fenroza.cookit.gempack1x5";
    public const string IAP_GEM_PACK2_X3 = "com.fenroza.cookit.gempack2x3";
    public const string IAP_GEM_PACK2_X5 = "com.fenroza.cookit.gempack2x5";
    public const string IAP_GEM_PACK3_X3 = "com.fenroza.cookit.gempack3x3";
    public const string IAP_GEM_PACK3_X5 = "com.fenroza.cookit.gempack3x5";

    /// <summary>
    /// The combo variants continue the suffix numbering at 4 to 6, matching IAP_GEM_PACK1 to
    /// IAP_GEM_PACK3 (gempack4, gempack5x1, gempack6x1).
    /// </summary>
    public const string IAP_GEM_COMBO1_X3 = "com.fenroza.cookit.gempack4x3";
    public const string IAP_GEM_COMBO1_X5 = "com.fenroza.cookit.gempack4x5";
    public const string IAP_GEM_COMBO2_X3 = "com.fenroza.cookit.gempack5x3";
    public const string IAP_GEM_COMBO2_X5 = "com.fenroza.cookit.gempack5x5";
    public const string IAP_GEM_COMBO3_X3 = "com.fenroza.cookit.gempack6x3";
    public const string IAP_GEM_COMBO3_X5 = "com.fenroza.cookit.gempack6x5";

    /////////////COINS PACK///////////////
    public const string IAP_PANTRY_PACK = "com.fenroza.cookit.coinspack1";
    /////////////BUNDLES///////////////
    public const string IAP_BUNDLES1 = "com.fenroza.cookit.bundles1";
    public const string IAP_BUNDLES2 = "com.fenroza.cookit.bundles2";
    public const string IAP_BUNDLES3 = "com.fenroza.cookit.bundles3";
    public const string IAP_BUNDLES4 = "com.fenroza.cookit.bundles4";
    /////////////VIP PACK///////////////
    public const string IAP_VIP1 = "com.fenroza.cookit.vip1new";
    public const string IAP_VIP2 = "com.fenroza.cookit.vip2";
    public const string IAP_VIP3 = "com.fenroza.cookit.vip3new";

    //database
    public const string PATH_DATABASE = "PATH_DATABASE1_1_7";
    /// <summary>
    /// PATH_DATABASE's key carries the same 1_1_7 suffix as dataName and LINK_DB.
    /// </summary>
    public const string PATH_DATABASE_PROMOTE = "PATH_DATABASE_PROMOTE";

    public const string PATH_PLIST = "PATH_PLIST";
    public const string PATH_AUDIO = "PATH_AUDIO";
    public const string PATH_ASSETBUNDLE = "PATH_ASSETBUNDLE";

    public const string googleWebClientId = "YOUR_GOOGLE_WEB_CLIENT_ID.apps.googleusercontent.com";

    public const string LINK_PNG_COMING = "https://files.example/CiComing.png";
    public const string LINK_NEW_VERSION = "https://play.google.com/store/apps/details?id=com.fenroza.cookit";

    public const string LINK_PLIST = "https://files.example/Android/CookIT.plist";
    public const string LINK_AUDIO = "https://files.example/Audio.zip";
    public const string LINK_DBPROMOTE = "https://files.example/Android/PromoteKBAndroid.db";
    /// <summary>
    /// Static rather than const, unlike the addresses above it, so it can be replaced at runtime
    /// together with dataName.
    /// </summary>
    public static string LINK_DB = "https://files.example/Android/Version1.1.7/KBandroid1_1_7.db";

    /// <summary>
    /// Runtime counters and flags, not stored in preferences. They reset to these values on each
    /// launch.
    /// </summary>
    public static int num_click_comingSoon = 1;
    public static bool activeUpgrade = false;
    public static bool whenNoheart = false;
    public static bool watchAds1 = false;
    public static bool watchAds = false;
    public static bool watchAds3 = false;

    public const string keyUpCloudSyn = "keyUpCloudSyn";
    public const string keyBuyedIAP = "keyBuyedIAP";

    //PLIST
    public const string KEY_MenuOrder = "isUseBalancing";
    public const string KEY_NewVersionTitle = "NewVersionTitle";
    public const string KEY_NewVersionContent = "NewVersionContent";
    public const string KEY_VERSION_CODE = "Version";
    public const string KEY_FORCE_UPDATE = "ForceUpdate";
    public const string KEY_INDEX_GAME_END = "indexGameEnd";
    public const string KEY_INDEX_GAME_LOST = "indextGameLost";
    public const string KEY_INDEX_GAME_WIN = "IndextGameWin";
    public const string KEY_PLIST_ON = "ON";
    public const string KEY_PLIST_OFF = "OFF";
    public const string KEY_ALREADY_RATE_GAME = "isAlreadyRateGame";
    public const string KEY_SHOW_BTN_RATE_OnMap = "Reward5gem_showrate";
    public const string custom_popup_name = "custom_popup_name";
    public const string custom_popup_text = "custom_popup_text";
    public const string custom_popup_url = "custom_popup_url";
    public const string custom_popup_canShow = "CanshowCustomPopup";
    public const string custom_popup_yes = "custom_popup_yes";
    public const string custom_popup_no = "custom_popup_no";
    public const string showCustomPopUp = "ShowCustomPopUp";
    public const string showCustomPopUpInday = "ShowCustomPopUpInday";
    /// <summary>
    /// A mutable runtime value placed among constant key strings. It starts at 0 on each launch.
    /// </summary>
    public static int LevelUnlockWhenNoHeart = 0;
    public const string KEY_CONTENT_PLIST = "KEY_CONTENT_PLIST";

    public const string KEY_ADS_SHOW = "AdsShowEvery";
    public const string KEY_SP_SHOW = "SPShowEvery";
    public const string KEY_SBR_SHOW = "SBRShowEvery";
    public const string KEY_Number_Open_GameMenu = "NumberOpenGame";

    public const string Key_checkInternet = "isUsingReachability";
    public const string Key_DeviceIdTester = "DeviceIdTester";
    public const string TestMode_PN = "TestMode_PN";

    /*RATE SYSTEM*/
    public const string numberWatchAdsOnMapInDay = "numberWatchAdsOnMapInDay";
    public const string numberWatchAdsOnFreeCoinGemInDay = "numberWatchAdsOnFreeCoinGemInDay";
    public const string dayWatchAdsOnMapInDay = "dayWatchAdsOnMapInDay";
    public const string WatchAdsOnFreeCoinGemInDay = "WatchAdsOnFreeCoinGemInDay";

    public const string rewardChangeRestaurant = "rewardChangeRestaurant";
    public const string rateCounter1 = "rateCounter1";
    public const string rateCounter2 = "rateCounter2";
    public const string CanRate_ = "CanRate_";
    public const string RateSystem = "RateSystem";
    public const string rateTextStand = "rateTextStand";
    public const string rateText = "rateText";
    public const string AdsOnPause = "AdsOnPause"; 
    public const string AdsOnMenu = "AdsOnMenu";

    public const string numberGemReward = "numberGemReward";
    public const string numberCoinReward = "numberCoinReward";

    public const string disAbleTimeHeart = "disAbleTimeHeart";
    public const string timeCountedHeart = "timeCountHeart";

    public const string CongratualationText = "CongratualationText";
    public const string numberGemRewardCongRat = "numberGemRewardCongRat";
    public const string numberCoinRewardCongRat = "numberCoinRewardCongRat";

    public const string ContentWhatNew = "WhatNewText";
    public const string comingSoon = "ComingSoonText";
    public const string Key_ClickComingSoons = "ClickComingSoons";
    public const string LableWhatNew = "LableWhatNew";
    public const string LableComingSoon = "LableComingSoon";
    public const string TitleComing = "TitleComing";
    public const string ButtonText = "ButtonText";
    public const string TitleLogo = "TitleLogo";
    public const string LinkURL = "LinkURL";

    /// <summary>
    /// Flags that are not persisted. Each starts false when the game launches and stays set until
    /// some script clears it.
    /// </summary>
    public static bool isGemReward = false;
    public static bool isHeartReward = false;
    public static bool isSpinWheel = false;
    public static bool isFreeCoinsRW = false;
    public static bool isFreeGemRW = false;
    //============================FACEBOOKSAVEHIGHSCORE
    public const string highScore = "highScoreLevel";
    public const string highScoreMe = "highScoreLevelMe";
    public const string isLoginFB = "isLoginFB";
    public const string isReward5GemFB = "isReward5GemFB";
    public const string ConvertOldUser = "isConvertOldUser";
    public const int number_top_FB_leaderbroad = 3;

    public const string keyTitleCustompopup = "keyTitleCustompopup";
    public const string keyContentCustompopup = "keyContentCustompopup";
    public const string keyButtonYestompopup = "keyButtonYestompopup";
    public const string keyNoNoCustompopup = "keyNoNoCustompopup";

    public const string KeyPromocode = "KeyPromocode";
    public const string KeyDayBuyIapVip1 = "DayBuyVip1";
    public const string KeyDayBuyIapVip2 = "DayBuyVip2";
    public const string KeyDayBuyIapVip3 = "DayBuyVip3";

    public const string KeyTimeZone = "KeyTimeZone";
    public const string KeyTimeShowInterstitial = "KeyTimeShowInterstitial";

    /// <summary>
    /// Shared selection state that lives only in memory and starts false on each launch.
    /// </summary>
    public static bool gemChoose = false;
    public static bool coinChoose = false;
    public static bool boostChose = false;
    public static bool freeChose = false;
    public static bool bundlesChose = false;
    public const string addHeartFisrtTime = "addHeartFisrtTime";
    public const string pushOneSignal = "pushOneSignal";
    public const string score_level_1 = "score_level_1";
    public static bool HeatChoo = false;
    public static bool GemChoo = false;

    /////FONT/////
    public const int sizeFontButton = 1;
    /// <summary>
    /// All three font size constants are 1.
    /// </summary>
    public const int sizeFontContent = 1;
    public const int sizeFontTitle = 1;
    public static bool _isTestMode = false;
    /// <summary>
    /// AddHeart overwrites this on every call with 5 or 3, depending on keyBoostShopHeart. A value
    /// assigned elsewhere lasts only until the next AddHeart.
    /// </summary>
    public static int maxHeart = 5;
    /// <summary>
    /// Starts true, so code that reads it before any connectivity check treats the device as
    /// online.
    /// </summary>
    public static bool internetAvailable = true;
    public static bool ClosePupupRewardAdsFreeMenu = false;
    public static bool Earn1GemVideo = false;
    public static bool ClosePopupEarn1GemVideo = false;
    public static bool LostEndlessLV = false;

    /// <summary>
    /// GetLanguage and saveLanguage below use the separate key "Language", not this one.
    /// </summary>
    public const string PLAYERPREF_LANGUAGE = "DEFAULT_LANGUAGE";
    public const string LANG_EN = "EN";
    public const string LANG_DE = "DE";
    public const string LANG_ES = "ES";
    public const string LANG_FR = "FR";
    public const string LANG_IT = "IT";
    public const string LANG_JA = "JA";
    public const string LANG_KO = "KO";
    public const string LANG_PT = "PT";
    public const string LANG_RU = "RU";
    public const string LANG_CN = "CN";
    //=============================================Link URl

    public static string url_AssetCakeShop = "https://files.example/cakeshop.android";
    /// <summary>
    /// Static rather than const, so these addresses can be reassigned at runtime. Each one ends in
    /// the file name held by the matching nameAsset constant.
    /// </summary>
    public static string url_AssetMexican = "https://files.example/mexican.android";
    public static string url_AssetDonut = "https://files.example/donut.android";
    public static string url_AssetSubway = "https://files.example/subway.android";
    public static string url_AssetSeafood = "https://files.example/seafood.android";
    public static string url_AssetCream = "https://files.example/icream.android";

    public const string URL_SUBWAY = "https://files.example/legacy/subway.android";
    /// <summary>
    /// Holds the same value as nameAssetSubway, and nameMexican below equals nameAssetMexican.
    /// </summary>
    public const string nameSubway = "subway.android";

    public const string nameMexican = "mexican.android";

    /// <summary>
    /// Asset bundle file names. url_AssetCream ends in icream.android, the same as nameAssetCream,
    /// so the downloaded name and the stored name agree.
    /// </summary>
    public const string nameAssetCakeShop = "cakeshop.android";
    public const string nameAssetBurger = "burger.android";
    public const string nameAssetPizza = "pizza.android";
    public const string nameAssetSushi = "sushi.android";
    public const string nameAssetMexican = "mexican.android";
    public const string nameAssetDonut = "donut.android";
    public const string nameAssetSubway = "subway.android";
    public const string nameAssetSeafood = "seafood.android";
    public const string nameAssetCream = "icream.android";
    public const string nameAssetAudio = "audio.android";

    /// <summary>
    /// Static and therefore adjustable at runtime. The two reload and heart-ad times below are
    /// fixed constants.
    /// </summary>
    public static float _timeAds = 5f;
    public const float _timeReloadEndless = 120f;
    public const float _timeAdsForHeart = 30f;
    public static bool CloseGameobject = false;

    //*******************CurrencyReward

    public static int GetCoin()
    {
        // Reads key PlayerCoins and returns 0 when nothing is saved. SetCoin, AddCoin and
        // BuyUpgrade write the same key through DataSyncUtils.
        return PlayerPrefsX.GetInt("PlayerCoins", 0);
    }


    public static int GetGem()
    {
        // Key PlayerGems1, including the trailing 1. Any other script must use the same spelling
        // to share this balance.
        return PlayerPrefsX.GetInt("PlayerGems1", 0);
    }
    public static int GetCard()
    {
        // Returns 0 when no card count is stored. AddCard writes the same key.
        return PlayerPrefsX.GetInt("PlayerCard", 0);
    }
    public static int GetStar()
    {
		// Total star count under PlayerStar. This is separate from getStar(level), which reads one
		// level's stars from a key named after the level.
		return PlayerPrefsX.GetInt("PlayerStar", 0);
    }
    public static void AddStar(int number)
    {
		// Read-add-write: with 10 stars stored, AddStar(3) writes 13. No bound is applied, so a
		// negative number lowers the total.
		DataSyncUtils.SetInt("PlayerStar", GetStar() + number);
		// GetStar is called again after the write, so the STAR user property reports the new
		// total, 13 in the example above.
		MyFirebase.getInstance ().SetUserProperty ("STAR", GetStar().ToString ());
	} 
	public static void SetStar(int number)
	{
		// Overwrites the total without updating the STAR user property, unlike AddStar.
		DataSyncUtils.SetInt("PlayerStar", number);
	}

    public static int GetHeart()
    {
        // Returns 0 when no heart count has been stored yet.
        return PlayerPrefsX.GetInt("PlayerHeart", 0);
    }
    public static void SetCoin(int number)
    {
        // Overwrites the balance without refreshing any UI or calling
        // PlayerGameData.UpDataToCloud, unlike AddCoin.
        DataSyncUtils.SetInt("PlayerCoins", number);
    }
    /// <summary>
    /// number may be negative to spend coins, and the sum is stored with no clamping. refresh only
    /// gates the top-bar update; the upgrade refresh, the decorate refresh and the cloud upload
    /// always run.
    /// </summary>
    public static void AddCoin(int number, bool refresh = true)
    {
        // With 120 coins stored, AddCoin(30) computes and stores 150.
        int currentNum = GetCoin() + number;
        DataSyncUtils.SetInt("PlayerCoins", currentNum);

        // Skipped when refresh is false or when no TopBarMap instance is registered.
        if (refresh && TopBarMap.instance != null)
        {
            TopBarMap.instance.updateCoinGem();
        }

        // When UpgradeManage.intance is null, the whole upgrade refresh is skipped and only the
        // stored value and the later steps apply.
        if (UpgradeManage.intance != null)
        {
            // Each branch tests only an upper bound, because earlier branches already took the
            // lower levels. For Num_Levels 50, the tests for 16 and 41 fail and 50 < 71 passes, so
            // productUpgrade1 is refreshed.
            if (GameSetting.Num_Levels < levelRestaurant2)
            {
                // Levels below 16 use productUpgrade. updateState is called on every entry, and an
                // empty array just skips the loop.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant3)
            {
                // Levels 16 to 40 use productUpgrade8. The array suffixes do not follow restaurant
                // order.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade8.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade8[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant4)
            {
                // Levels 41 to 70 use productUpgrade1.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade1.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade1[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant5)
            {
                // Levels 71 to 100 use productUpgrade2.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade2.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade2[i].updateState();
                }

            }
            else if (GameSetting.Num_Levels < levelRestaurant6)
            {
                // Levels 101 to 130 use productUpgrade7.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade7.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade7[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant7)
            {
                // Levels 131 to 160 use productUpgrade4.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade4.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade4[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant8)
            {
                // Levels 161 to 190 use productUpgrade6.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade6.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade6[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant9)
            {
                // Levels 191 to 220 use productUpgrade5.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade5.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade5[i].updateState();
                }
            }
            else
            {
                // Levels 221 and above use productUpgrade9, which covers the last 30 levels up to
                // totalLevel 250.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade9.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade9[i].updateState();
                }
            }

            // Runs once, after every entry in the chosen array has had updateState called.
            UpgradeManage.intance.updateRecomentShow();
        }

        // Refreshes at most one decorate screen, the first live one found by
        // UpdateCoinGemDecorate.
        UpdateCoinGemDecorate();
        // Called last, after the local write, and also when refresh is false.
        PlayerGameData.UpDataToCloud();
    }

    /// <summary>
    /// Spends coins and gems in one call; pass 0 for a currency that is not used. Balances are
    /// written with no floor check, so the caller must confirm the player can afford the price
    /// first.
    /// </summary>
    public static void BuyUpgrade(int numberCoins, int numberGems, bool addToAchievements = true)
    {
        // With 500 coins stored and a 300-coin price, 200 is written.
        int currentCoins = GetCoin() - numberCoins;
        DataSyncUtils.SetInt("PlayerCoins", currentCoins);

        // The gem balance is reduced the same way, even when numberGems is 0, in which case the
        // same value is written back.
        int currentGems = GetGem() - numberGems;
        DataSyncUtils.SetInt("PlayerGems1", currentGems);

        // Adds numberCoins to achievement Type15 even when it is 0. DailyGoalPurchaseUpgrade runs
        // on every call, including gem-only purchases.
        AchievementControl.AddScoreAchiment(AchievementType.Type15, numberCoins, false);
        DailyTaskControl.DailyGoalPurchaseUpgrade();

        // Coin analytics run only for a positive coin spend.
        if (numberCoins > 0)
        {
            UnityAnalyticsManager.Coin_spending(numberCoins);
            // The amount is passed negated, so the event records a decrease. The item name comes
            // from the live product panel's nameItem text.
            if (SetInfoProduct.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInfoProduct.instance.nameItem.text, null, -numberCoins);
            }

            // This else-if chain is independent of the check above. Within the chain, only the
            // first non-null instance from SetInfoProduct1 to SetInforProduct9 is logged.
            if (SetInfoProduct1.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInfoProduct1.instance.nameItem.text, null, -numberCoins);
            }
            else if (SetInfoProduct2.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInfoProduct2.instance.nameItem.text, null, -numberCoins);
            }
            else if (SetInfoProduct4.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInfoProduct4.instance.nameItem.text, null, -numberCoins);
            }
            else if (SetInforProduct5.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInforProduct5.instance.nameItem.text, null, -numberCoins);
            }
            else if (SetInforProduct6.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInforProduct6.instance.nameItem.text, null, -numberCoins);
            }
            else if (SetInforProduct7.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInforProduct7.instance.nameItem.text, null, -numberCoins);
            }
            else if (SetInforProduct8.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInforProduct8.instance.nameItem.text, null, -numberCoins);
            }
            else if (SetInforProduct9.instance != null)
            {
                MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_UPGRADE, SetInforProduct9.instance.nameItem.text, null, -numberCoins);
            }
        }

        // Gem analytics and the gem share of the achievement run only for a positive gem spend.
        if (numberGems > 0)
        {
            UnityAnalyticsManager.Whisk_spending(numberGems);

            // Gems count toward Type15 at coin value: 4 gems times exchangeRate 25 adds 100. The
            // same type already received numberCoins above.
            AchievementControl.AddScoreAchiment(AchievementType.Type15, numberGems * exchangeRate, false);
        }
    }

    static void UpdateCoinGemDecorate()
    {
        // The checks are chained, so at most one of the three decorate managers is refreshed, in
        // this priority order.
        if (DecorateManager.instance != null)
        {
            DecorateManager.instance.UpdateCoinGem();
        }
        else if (DecorateMexican.instance != null)
        {
            DecorateMexican.instance.UpdateCoinGem();
        }
        else if (DecorateDonut.instance != null)
        {
            DecorateDonut.instance.UpdateCoinGem();
        }

    }

    public static void SetGem(int number)
    {
        // Overwrites the gem balance with no UI refresh and no cloud upload, unlike AddGem.
        DataSyncUtils.SetInt("PlayerGems1", number);
    }

    /// <summary>
    /// Follows the same flow as AddCoin, and also refreshes the NeedBuyCus and BoostFixError text.
    /// Those two refreshes run whatever the refresh flag says.
    /// </summary>
    public static void AddGem(int number, bool refresh = true)
    {
        // With 8 gems stored, AddGem(-3) writes 5. No lower bound is applied.
        int currentNum = GetGem() + number;
        DataSyncUtils.SetInt("PlayerGems1", currentNum);

        if (refresh && TopBarMap.instance != null)
        {
            TopBarMap.instance.updateCoinGem();
        }
        // Skipped when NeedBuyCus.intance is null. The same rule applies to BoostFixError below.
        if (NeedBuyCus.intance != null)
        {
            NeedBuyCus.intance.updateTextCoinGem();
        }
        if (BoostFixError.intance != null)
        {
            BoostFixError.intance.updateTextCoinGem();
        }
        // Uses the same level-to-array mapping as AddCoin. A change to the restaurant thresholds
        // or to the arrays must be made in both methods.
        if (UpgradeManage.intance != null)
        {
            if (GameSetting.Num_Levels < levelRestaurant2)
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant3)
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade8.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade8[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant4)
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade1.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade1[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant5)
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade2.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade2[i].updateState();
                }

            }
            else if (GameSetting.Num_Levels < levelRestaurant6)
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade7.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade7[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant7)
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade4.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade4[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant8)
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade6.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade6[i].updateState();
                }
            }
            else if (GameSetting.Num_Levels < levelRestaurant9)
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade5.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade5[i].updateState();
                }
            }
            else
            {
                for (int i = 0; i < UpgradeManage.intance.productUpgrade9.Length; i++)
                {
                    UpgradeManage.intance.productUpgrade9[i].updateState();
                }
            }
            // Runs once, after the chosen array has been refreshed.
            UpgradeManage.intance.updateRecomentShow();
        }
        UpdateCoinGemDecorate();
        // Like AddCoin, the upload comes after the local write and the UI refreshes.
        PlayerGameData.UpDataToCloud();
    }

    public static void AddHeart(int number)
    {
        // Checks PlayerPrefs directly, not PlayerPrefsX, and reads only whether the key exists.
        if (PlayerPrefs.HasKey(keyBoostShopHeart))
        {
            maxHeart = 5;
        }
        else
        {
            maxHeart = 3;
        }
        // With 2 hearts and no keyBoostShopHeart, AddHeart(4) gives 6, which the cap below cuts to
        // 3.
        int currentNum = GetHeart() + number;
        if (currentNum > maxHeart)
        {
            currentNum = maxHeart;
        }
        // A negative number can empty the hearts but not go below zero: 1 + (-3) = -2 is stored as
        // 0.
        if (currentNum <= 0)
        {
            currentNum = 0;
        }
        // After the two clamps the value lies in 0 to maxHeart, so this branch stores it. The
        // fallback to 5 covers only a value of 6 or more.
        if (currentNum < 6)
        {
            DataSyncUtils.SetInt("PlayerHeart", currentNum);
        }
        else
        {
            DataSyncUtils.SetInt("PlayerHeart", 5);
        }

        // Only the top bar is refreshed, and no cloud upload is called here, unlike AddCoin and
        // AddGem.
        if (TopBarMap.instance != null)
        {
            TopBarMap.instance.updateHeart();
        }

    }

    public static void AddCard(int numberCard)
    {
        // No clamping, so a negative numberCard can push the stored count below zero.
        int currentNumber = GetCard() + numberCard;
        DataSyncUtils.SetInt("PlayerCard", currentNumber);
    }

    public static void SetLevelOpen(int num)
    {
        DataSyncUtils.SetInt("Levels", num);
    }

    public static int GetLevelOpen()
    {
        // A player with nothing stored starts with level 1 open.
        return PlayerPrefsX.GetInt("Levels", 1);
    }

    public static int GetLevelUnlock()
    {

        // Returns 15 when no value is stored.
        return PlayerPrefsX.GetInt("LevelUnlock", 15);
    }

    public static void SetLevelUnlock(int num)
    {
        DataSyncUtils.SetInt("LevelUnlock", num);
    }

    public static void SetlevelUnlock(int levelSet)
    {
        // Writes the same key in the same way as SetLevelUnlock above, so the two calls are
        // interchangeable.
        DataSyncUtils.SetInt("LevelUnlock", levelSet);
    }

    public static void SetCurrent_XP(int number)
    {
        // Written with PlayerPrefs directly rather than through DataSyncUtils, and without a
        // PlayerPrefs.Save call.
        PlayerPrefs.SetInt("CurrentXP", number);
    }

    public static void AddCurrent_XP(int number)
    {
        // Read-add-write through the two helpers. 40 XP plus 25 stores 65, with no upper bound.
        int currentXP = GetCurrent_XP() + number;
        SetCurrent_XP(currentXP);
    }

    public static int GetCurrent_XP()
    {
        return PlayerPrefsX.GetInt("CurrentXP", 0);
    }

    public static string convertTime(float timeLeft)
    {
        // For 125 seconds, Floor(125 / 60) = 2, formatted as "02".
        string minutes = Mathf.Floor(timeLeft / 60).ToString("00");
        // The float remainder 125 % 60 = 5 is formatted as "05", giving "02:05". Fractional
        // seconds are rounded by the "00" format.
        string seconds = (timeLeft % 60).ToString("00");

        return minutes + ":" + seconds;
    }

    public static string convertTimeHourt(float timeLeft)
    {
        // For 3725 seconds, Floor(3725 / 3600) = 1, giving "01".
        string hour = Mathf.Floor(timeLeft / 3600).ToString("00");
        // 3725 % 3600 = 125, and Floor(125 / 60) = 2, giving "02".
        string minutes = Mathf.Floor((timeLeft % 3600) / 60).ToString("00");
        // 3725 % 60 = 5, so the result is "01:02:05". Hours are not capped at 24.
        string seconds = (timeLeft % 60).ToString("00");
        return hour + ":" + minutes + ":" + seconds;
    }

    public static int GetNumberNotFire()
    {
        // A player with nothing stored starts with 2. The double-coin, fast-cook, stop-time and
        // serve-fast counts use the same default.
        return PlayerPrefsX.GetInt("numberNotFire", 2);
    }

    public static void SetNumberNotFire(int number)
    {
        DataSyncUtils.SetInt("numberNotFire", number);
    }

    public static void AddNumberNotFire(int number)
    {
        int currentNum = GetNumberNotFire() + number;
        // The count stops at zero: 1 + (-3) = -2 is stored as 0.
        if (currentNum < 0)
        {
            currentNum = 0;
        }
        DataSyncUtils.SetInt("numberNotFire", currentNum);
    }

    public static void SetNumberDoubleCoin(int number)
    {
        DataSyncUtils.SetInt("numberDoubleCoin", number);
    }

    public static int GetNumberDoubleCoin()
    {
        return PlayerPrefsX.GetInt("numberDoubleCoin", 2);
    }

    public static void AddNumberDoubleCoin(int number)
    {
        int currentNum = GetNumberDoubleCoin() + number;
        // Clamped at zero in the same way as AddNumberNotFire.
        if (currentNum < 0)
        {
            currentNum = 0;
        }
        DataSyncUtils.SetInt("numberDoubleCoin", currentNum);
    }

    public static int GetNumberFastCook()
    {
        return PlayerPrefsX.GetInt("numberFastCook", 2);
    }

    public static void SetNumberFastCook(int number)
    {
        DataSyncUtils.SetInt("numberFastCook", number);
    }

    public static void AddNumberFastCook(int number)
    {
        int currentNum = GetNumberFastCook() + number;
        // Clamped at zero in the same way as AddNumberNotFire.
        if (currentNum < 0)
        {
            currentNum = 0;
        }
        DataSyncUtils.SetInt("numberFastCook", currentNum);
    }

    public static int GetNumberBoostStopTime()
    {
        // The stored key is BoostTimeCharacter.
        return PlayerPrefsX.GetInt("BoostTimeCharacter", 2);
    }

    public static void SetNumberBoostStopTime(int number)
    {
        DataSyncUtils.SetInt("BoostTimeCharacter", number);
    }

    public static void AddNumberBoostStopTime(int number)
    {
        // Unlike the three counts above, this sum is not clamped, so a large negative number
        // stores a negative count.
        DataSyncUtils.SetInt("BoostTimeCharacter", GetNumberBoostStopTime() + number);
    }

    public static int GetNumberBoostServeFast()
    {
        // The stored key is BoostFastFood.
        return PlayerPrefsX.GetInt("BoostFastFood", 2);
    }

    public static void SetNumberBoostServeFast(int number)
    {
        DataSyncUtils.SetInt("BoostFastFood", number);
    }

    public static void AddNumberBoostServeFast(int number)
    {
        // Not clamped, the same as AddNumberBoostStopTime.
        DataSyncUtils.SetInt("BoostFastFood", GetNumberBoostServeFast() + number);
    }

    public static int GetNumberCupcake()
    {
        // Unlike the boost counts, the cupcake count defaults to 0.
        return PlayerPrefsX.GetInt("NumberCupcake", 0);
    }

    public static void SetNumberCupcake(int number)
    {
        DataSyncUtils.SetInt("NumberCupcake", number);
    }

    public static void AddNumberCupcake(int number)
    {
        // Not clamped.
        DataSyncUtils.SetInt("NumberCupcake", GetNumberCupcake() + number);
    }

    /// <summary>
    /// SAVE GAME
    /// </summary>
    /// <param name="star"></param>
    /// <param name="level"></param>
    public static void isSaveStar(int star, string level)
    {
        // The level string itself is the preference key. PlayerPrefs.Save writes to disk at once,
        // not at application exit.
        PlayerPrefs.SetInt(level, star);
        PlayerPrefs.Save();
    }
    public static int getStar(string level)
    {
        // Returns 0 for a level that has no stored stars.
        return PlayerPrefs.GetInt(level, 0);
    }
    public static void isSaveSomeThing(string ID)
    {
        // The value equals the key, so only whether the key exists carries information, for
        // example to PlayerPrefs.HasKey.
        PlayerPrefs.SetString(ID, ID);
        PlayerPrefs.Save();
    }

    public static void setNumberMission(int number)
    {
        // The write is skipped if the result would be negative. 2 + (-3) = -1 leaves the count at
        // 2, unlike the boost counts, which clamp to 0.
        if ((getNumberMission() + number) >= 0)
        {
            // getNumberMission is read a second time here. Nothing changes the value between the
            // two reads.
            PlayerPrefs.SetInt("Text_mission_done", getNumberMission() + number);
            PlayerPrefs.Save();
        }
    }

    public static int getNumberMission()
    {
        return PlayerPrefs.GetInt("Text_mission_done", 0);
    }

    public static int GetLanguage()
    {
        // Read from PlayerPrefs directly, defaulting to 1, while saveLanguage writes the same key
        // through DataSyncUtils.
        return PlayerPrefs.GetInt("Language", 1);
    }

    public static void saveLanguage(int idLanguage)
    {
		DataSyncUtils.SetInt("Language", idLanguage);
    }

    public static void watchRewardVideoAds(GameObject gObject)
    {
        // The callback is passed as the method name string "RewardCallBack" along with the target
        // object. ShowRewardedVideoScript.instance must exist first, or the member access throws.
        ShowRewardedVideoScript.instance.ShowRewardedVideo(gObject, "RewardCallBack");
    }

    /// <summary>
    /// colorA is an int, so only 0 (fully transparent, the default) and 1 (opaque) are meaningful
    /// alpha values; values above 1 also act as opaque.
    /// </summary>
    public static void OnSetAlpha(Image img, int colorA = 0)
    {
        Color colorAlpha = new Color();
        // Image.color returns a struct copy, so alpha is changed on a local copy and then assigned
        // back. Setting .a directly on the property does not compile.
        colorAlpha = img.color;
        colorAlpha.a = colorA;
        img.color = colorAlpha;
    }
    void RewardCallBack()
    {
        // Opens the FreeCoinGem popup through its static instance.
        FreeCoinGem.instance.showPopup();
    }

    /// <summary>
    /// Shared list that starts empty on each launch. Whatever loads language entries fills it.
    /// </summary>
    public static List<objLanguages> objLanguage = new List<objLanguages>();

    /// <summary>
    /// Preference key names held in mutable static strings, so they can be reassigned at runtime.
    /// </summary>
    public static string valeSound = "SoundSetting";
    public static string valeMusic = "MusicSetting";

    /// <summary>
    /// Coin value of one gem, used only by BuyUpgrade in the shown code: 2 gems count as 50 toward
    /// achievement Type15.
    /// </summary>
    public static int exchangeRate = 25;

    public static bool IsDebugEnabled = true;
}
