/*
 * Reads the chosen level from GameSetting each time the screen is shown, and on Play turns that
 * level into a restaurant index. The same index picks both the SetData* method that prepares the
 * tables and the scene that GameSupportUI loads, so the two always agree. SetData* write the
 * shared GameSetting pan and dish counts, defaulting to 1 when a key is missing, and merge a
 * bundle's assets into dictionaries keyed by asset name. The static instance is set in Awake and
 * cleared on destroy.
 */
using System.Collections.Generic;
using GameSupport;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level-start screen the map opens for a chosen level (GameSetting.Num_Levels, goals read by
/// LoadData.LoadInfoGameplay): it shows the level and its goal, holds the booster toggles, and
/// Play starts the restaurant's gameplay scene. The static SetData* load a restaurant's pan and dish
/// levels (GameSetting's shared Round_Pan_Num, Square_Pan_Num, Dish_Bugger_Num, Dish_Hotdog_Num) and
/// fill its sprite and Spine tables from its loaded bundle before its gameplay or upgrade scene opens.
/// </summary>
public class LevelScreen : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points to this screen.
    /// </summary>
    public static LevelScreen instance;

    public Text txtLevel;
    public Text txtRestaurant;
    public Text txtGoal;
    public Text txtBoostDescription;
    public GameObject groupRecoment;
    public GameObject groupBoostDescription;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        // A newer LevelScreen may have replaced the instance since; clearing it unconditionally
        // would drop that newer one.
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Runs on every activation, so the texts follow whatever Num_Levels was set just before the
    /// screen opened.
    /// </summary>
    private void OnEnable()
    {
        txtLevel.text = GameSetting.Num_Levels.ToString();
        txtRestaurant.text = GameUtils.GetRestaurantNameMulti(GameSetting.Num_Levels);
        txtGoal.text = GameSetting.STAR1.ToString();
        // The recommendation group shows only when a booster is recommended for the level.
        groupRecoment.SetActive(GameSetting._boost_recoment != BOOST_RECOMENT.NONE);
        OnHideBoostDescription();
    }

    /// <summary>
    /// Play: fills the restaurant's tables and loads its gameplay scene (3 for the burger levels,
    /// then two scene numbers a restaurant).
    /// </summary>
    public void ClickPlay()
    {
        // The Unity bool check is also false for a destroyed SoundManager, so the click still
        // works without sound.
        if (SoundManager.instance)
        {
            SoundManager.instance.SoundButtonClick();
        }
        MyFirebaseTracking.MapClickPlayLevel();
        // The tables and the pan and dish counts must be filled before the scene loads. The two
        // flags are cleared so the gameplay scene runs as a normal level.
        SetData();
        GameSetting.isDecorate = false;
        GameSetting.isEndlessLv = false;
        GameSupportUI.OnLoadNextScene(GetSceneGameplay(GameSetting.Num_Levels));
    }

    public void ClickClose()
    {
        if (SoundManager.instance)
        {
            SoundManager.instance.SoundButtonClosed();
        }
        MyFirebaseTracking.Level_NotStart();
        gameObject.SetActive(false);
    }

    public void OnShowBoostDescription(BOOST_RECOMENT boost)
    {
        groupBoostDescription.SetActive(true);
        txtBoostDescription.text = GameUtils.GetBoosterNameByType(KindBoost.Boost1);
    }

    public void OnHideBoostDescription()
    {
        groupBoostDescription.SetActive(false);
    }

    /// <summary>
    /// The restaurant of a level: 0 burger (1-15), 1 cake shop (16-40), 2 Mexican, 3 donut,
    /// 4 deli, 5 sushi, 6 pizza, 7 seafood, 8 ice cream (221 on).
    /// </summary>
    public static int GetRestaurantIndex(int level)
    {
        // The first level of restaurants 1 to 8; levels below 16 stay at index 0.
        int[] firstLevels = { 16, 41, 71, 101, 131, 161, 191, 221 };
        int index = 0;
        // Counts how many thresholds the level has reached: level 40 reaches only 16 and gives 1,
        // level 41 gives 2, and level 300 passes all eight and gives 8. Zero or negative levels
        // give 0.
        while (index < firstLevels.Length && level >= firstLevels[index])
        {
            index++;
        }
        return index;
    }

    public static int GetSceneGameplay(int level)
    {
        // Two scene numbers for each restaurant: level 45 gives index 2, so the scene is
        // id_scene_gameplay + 4.
        return GameConstan.id_scene_gameplay + 2 * GetRestaurantIndex(level);
    }

    /// <summary>
    /// Fills the tables of the restaurant of GameSetting.Num_Levels.
    /// </summary>
    public static void SetData()
    {
        // Uses the same index as GetSceneGameplay, so the filled tables belong to the scene that
        // loads.
        switch (GetRestaurantIndex(GameSetting.Num_Levels))
        {
            case 0: SetDataBurger(); break;
            case 1: SetDataCakeShop(); break;
            case 2: SetDataMexican(); break;
            case 3: SetDataDonut(); break;
            case 4: SetDataDeli(); break;
            case 5: SetDataSushi(); break;
            case 6: SetDataPizza(); break;
            case 7: SetDataSeafood(); break;
            // GetRestaurantIndex returns 0 to 8, so the default is reached only for index 8.
            default: SetDataIcecream(); break;
        }
    }

    public static void SetDataBurger()
    {
        // A missing key gives 1, the level of a fresh player. This method sets neither
        // Square_Pan_Num nor Dish_Hotdog_Num, so those keep their earlier values.
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1", 1);
        FillSprites(GameSetting.bundleBurger, GameSetting.listBurger);
    }

    public static void SetDataCakeShop()
    {
        GameSetting.Round_Pan_Num = CakeShopData.GetValues("PanVanillaUp");
        // The cake shop has a single square pan level.
        GameSetting.Square_Pan_Num = 1;
        GameSetting.Dish_Bugger_Num = CakeShopData.GetValues("DishCakeUp");
        GameSetting.Dish_Hotdog_Num = CakeShopData.GetValues("DishCanolliUp");
        FillSprites(GameSetting.bundleCakeShop, GameSetting.listCake);
        FillSpines(GameSetting.bundleCakeShop, GameSetting.listSpineCake);
    }

    public static void SetDataMexican()
    {
        // MexicanData reads "Mexican" plus the name, e.g. "MexicanPanBurrito", with a default of
        // 1.
        GameSetting.Round_Pan_Num = MexicanData.GetValues("PanBurrito");
        GameSetting.Square_Pan_Num = MexicanData.GetValues("PanTaco");
        GameSetting.Dish_Bugger_Num = MexicanData.GetValues("DishBurrito");
        GameSetting.Dish_Hotdog_Num = MexicanData.GetValues("DishTaco");
        FillSprites(GameSetting.bundleMexican, GameSetting.listMexican);
        FillSpines(GameSetting.bundleMexican, GameSetting.listSpineMexican);
    }

    public static void SetDataDonut()
    {
        // Mixes plain keys with DonutData's values; the square pan is fixed at 1.
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("PanDonutUp", 1);
        GameSetting.Dish_Bugger_Num = DonutData.GetValues("DishDonut");
        GameSetting.Square_Pan_Num = 1;
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishCreamUp", 1);
        FillSprites(GameSetting.bundleDonut, GameSetting.listDonut);
        FillSpines(GameSetting.bundleDonut, GameSetting.listSpineDonut);
    }

    public static void SetDataDeli()
    {
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("SubwayPan", 1);
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("DonutPan7", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("SubwayDish", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishDonut7", 1);
        FillSprites(GameSetting.bundleSubway, GameSetting.listSubway);
    }

    public static void SetDataSushi()
    {
        // Fixed round pan level of 1 and no square pan (0); Dish_Hotdog_Num keeps its earlier
        // value.
        GameSetting.Round_Pan_Num = 1;
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DishSushiUp", 1);
        GameSetting.Square_Pan_Num = 0;
        FillSprites(GameSetting.bundleSushi, GameSetting.listSushi);
    }

    public static void SetDataPizza()
    {
        // Pizza uses only the square oven, so the round pan count is 0.
        GameSetting.Round_Pan_Num = 0;
        GameSetting.Dish_Bugger_Num = 1;
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("OvenPizza", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishPizza", 1);
        FillSprites(GameSetting.bundlePizza, GameSetting.listPizza);
    }

    public static void SetDataSeafood()
    {
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("FishPan", 1);
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("ShrimpPan", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("FishPlate", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("ShrimpPlate", 1);
        FillSprites(GameSetting.bundleSeafood, GameSetting.listSeafood);
        FillSpines(GameSetting.bundleSeafood, GameSetting.listSpineSeafood);
    }

    /// <summary>
    /// No pan or dish count is set here; the shared GameSetting values keep whatever an earlier
    /// SetData* call left.
    /// </summary>
    public static void SetDataIcecream()
    {
        FillSprites(GameSetting.bundleCream, GameSetting.listCream);
        FillSpines(GameSetting.bundleCream, GameSetting.listSpineCream);
    }

    /// <summary>
    /// A null bundle leaves the dictionary as it was. The indexer overwrites an entry with the same
    /// name where Add would throw, so repeated calls are fine; entries with other names from
    /// earlier loads stay, and if two sprites share a name, the last one wins.
    /// </summary>
    private static void FillSprites(AssetBundle bundle, Dictionary<string, Sprite> list)
    {
        if (bundle == null)
        {
            return;
        }
        foreach (Sprite sprite in bundle.LoadAllAssets<Sprite>())
        {
            list[sprite.name] = sprite;
        }
    }

    /// <summary>
    /// Same rules as FillSprites, for Spine skeleton data.
    /// </summary>
    private static void FillSpines(AssetBundle bundle, Dictionary<string, SkeletonDataAsset> list)
    {
        if (bundle == null)
        {
            return;
        }
        foreach (SkeletonDataAsset spine in bundle.LoadAllAssets<SkeletonDataAsset>())
        {
            list[spine.name] = spine;
        }
    }
}
