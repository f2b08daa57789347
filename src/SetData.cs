/*
 * Loads saved upgrade levels and cooking times into static game settings when the scene starts,
 * and gives a first launch its hearts. Awake calls InitValue, which reads each saved key into a
 * static field. Burger, sushi and other GameSetting values go through PlayerPrefsX, and the
 * Mexican, donut, cake shop and cream values go through those classes' own GetValues and GetTime
 * helpers. ResetGame deletes every saved key and runs InitValue again, so the statics fall back to
 * their defaults. LoadObjectBundle is a separate coroutine that stores an asset bundle from local
 * storage in GameSetting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameSupport;


public class SetData : MonoBehaviour
{

	/// <summary>
	/// Set to true on every enable. Nothing in this class sets it back to false.
	/// </summary>
	public static bool startGame ;
	/// <summary>
	/// Unity calls this after Awake for an object that starts active, and again each time the
	/// component is re-enabled.
	/// </summary>
	void OnEnable()
	{
		startGame = true;
	}

    void Awake(){
        // InitValue runs first, so the static settings hold saved values before the checks below
        // and before this object's Start.
        InitValue();
        // Only the key's presence is tested, not its value. Once TutorialDay1 exists, ShowDaily is
        // rewritten as 1 on every launch.
        if (PlayerPrefs.HasKey("TutorialDay1"))
        {
            DataSyncUtils.SetInt("ShowDaily", 1);
        }
        // The restaurant last shown on the map is opened again.
        GameSetting.idRestaurant = PlayerPrefs.GetInt("idRestaurant", 1);
        // A first start gets the full stock of hearts, once.
        if (!PlayerPrefs.HasKey(GameConstan.addHeartFisrtTime))
        {
            // The flag is written before the hearts are added, and only its presence is checked,
            // so the grant happens once. ResetGame's DeleteAll removes this key, which means the
            // next Awake grants the hearts again.
            PlayerPrefs.SetInt(GameConstan.addHeartFisrtTime, 1);
            GameConstan.AddHeart(TimerHeart.GetMaxHeart());
        }
    }

    void Start()
    {
        // The customer-type query runs in Start rather than Awake, and only when an IAPControler
        // instance is present in the scene.
        if (IAPControler.instance)
        {
            IAPControler.instance.GetTypeCustomer();
        }
    }
    
    
    //load values 
    public static void InitValue() {
        // Some keys differ from the field names. Round_Pan_Num is stored as "Pan1" and
        // Dish_Bugger_Num as "Disk1". SetInfoProduct writes these same keys, so both places must
        // change together. Upgrade levels default to 1 when the key is missing.
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1", 1);
		GameSetting.Dish_Bugger_Num =PlayerPrefsX.GetInt("Disk1", 1);
		GameSetting.MeatUp = PlayerPrefsX.GetInt("MeatUp", 1);
		GameSetting.BaconUp = PlayerPrefsX.GetInt("BaconUp", 1);
		GameSetting.BurgerUp = PlayerPrefsX.GetInt("BurgerUp", 1);
		GameSetting.TomatoUp = PlayerPrefsX.GetInt("TomatoUp",1);
		GameSetting.CokeUp = PlayerPrefsX.GetInt("CokeUp", 1);
		GameSetting.LettuceUp = PlayerPrefsX.GetInt("LettuceUp",1);
		GameSetting.CheeseUp = PlayerPrefsX.GetInt("CheeseUp",1);
		GameSetting.SodaUp =PlayerPrefsX.GetInt("SodaUp",1);

		// Burger cooking times default to 4 when unsaved. Round pan and coke purchases in
		// SetInfoProduct overwrite them with that popup's setNew value.
		GameSetting.TimeMeat =PlayerPrefsX.GetInt("TimeMeat",4);
		GameSetting.TimeSoda = PlayerPrefsX.GetInt("TimeSoda",4);
		
		//mexican

		MexicanData.BurritoUp = MexicanData.GetValues("BurritoUp");
		MexicanData.TacoUp = MexicanData.GetValues("TacoUp");
		MexicanData.CheeseUp = MexicanData.GetValues("CheeseUp");
		MexicanData.SaladUp = MexicanData.GetValues("SaladUp");
		MexicanData.SodaMachineUp = MexicanData.GetValues("SodaMachineUp");
		MexicanData.GuacamolMachineUp = MexicanData.GetValues("GuacamolMachineUp");
		MexicanData.TomatoUp = MexicanData.GetValues("TomatoUp");
		MexicanData.MeatTacoUp = MexicanData.GetValues("MeatTacoUp");
		MexicanData.MeatBurritoUp = MexicanData.GetValues("MeatBurritoUp");
		MexicanData.SodaUp =MexicanData.GetValues("SodaUp");
		MexicanData.GuacamolUp = MexicanData.GetValues("GuacamolUp");
		MexicanData.RiceUp = MexicanData.GetValues("RiceUp");
        // Cooking times use GetTime while upgrade levels use GetValues. This code does not choose
        // the defaults for this group.
        MexicanData.TimeBurrito = MexicanData.GetTime("TimeBurrito");
        MexicanData.TimeTaco = MexicanData.GetTime("TimeTaco");
        MexicanData.TimeMachineGuacamol = MexicanData.GetTime("TimeMachineGuacamol");
        MexicanData.TimeSoda = MexicanData.GetTime("TimeSoda");
		//donut
		DonutData.ChocolateIcingUp = DonutData.GetValues("ChocolateIcingUp");
		DonutData.ChocolateUp = DonutData.GetValues("ChocolateUp");
		DonutData.CoffeMachineUp = DonutData.GetValues("CoffeMachineUp");
		DonutData.CoffeUp = DonutData.GetValues("CoffeUp");
		DonutData.HoleMachineUp = DonutData.GetValues("HoleMachineUp");
		DonutData.JellyUp = DonutData.GetValues("JellyUp");
		DonutData.HoleUp = DonutData.GetValues("HoleUp");
		DonutData.SugarUp = DonutData.GetValues("SugarUp");
		DonutData.SwirlUp = DonutData.GetValues("SwirlUp");
		DonutData.VanillaUp = DonutData.GetValues("VanillaUp");

		//Sushi
		GameSetting.RiceUp = PlayerPrefsX.GetInt("RiceUp", 1);
		GameSetting.SeaweedUp = PlayerPrefsX.GetInt("SeaweedUp", 1);
		GameSetting.AvocadoUp = PlayerPrefsX.GetInt("AvocadoUp", 1);
        GameSetting.TunaUp = PlayerPrefsX.GetInt("TunaUp", 1);
		GameSetting.SalmonUp = PlayerPrefsX.GetInt("SalmonUp", 1);
		GameSetting.GingerUp = PlayerPrefsX.GetInt("GingerUp", 1);
		GameSetting.WasabiUp = PlayerPrefsX.GetInt("WasabiUp", 1);
		GameSetting.OnionUp = PlayerPrefsX.GetInt("OnionUp", 1);
		GameSetting.TeaUp = PlayerPrefsX.GetInt("TeaUp", 1);
		GameSetting.TeaMachineUp = PlayerPrefsX.GetInt("TeaMachineUp", 1);
		GameSetting.SoupUp = PlayerPrefsX.GetInt("SoupUp", 1);
		GameSetting.PanSushiUp = PlayerPrefsX.GetInt("PanSushiUp",1);
		GameSetting.PanSoupUp = PlayerPrefsX.GetInt("PanSoupUp", 1);
		// Sushi cooking times default to 7, which differs from the 4 used for burgers and the 5
		// used for the later groups.
		GameSetting.TimeRice = PlayerPrefsX.GetInt("TimeRice",7);
		GameSetting.TimeSoup = PlayerPrefsX.GetInt("TimeSoup",7);
		GameSetting.TimeTea = PlayerPrefsX.GetInt("TimeTea", 7);

		GameSetting.SoupUp2 = PlayerPrefsX.GetInt("SoupUp2", 1);
		GameSetting.Soda3Up = PlayerPrefsX.GetInt("Soda3Up", 1);
		GameSetting.FishUp = PlayerPrefsX.GetInt("FishUp", 1);
		GameSetting.ShrimpUp = PlayerPrefsX.GetInt("ShrimpUp", 1);
		GameSetting.LemondUp = PlayerPrefsX.GetInt("LemondUp", 1);
		GameSetting.SaladsUp = PlayerPrefsX.GetInt("SaladsUp", 1);
		GameSetting.MazineUp = PlayerPrefsX.GetInt("MazineUp", 1);
		GameSetting.CokeMachineUp = PlayerPrefsX.GetInt("CokeMachineUp", 1);
		GameSetting.Lettuce2Up = PlayerPrefsX.GetInt("Lettuce2Up", 1);
		GameSetting.SoupMachineUp = PlayerPrefsX.GetInt("SoupMachineUp", 1);
		// Shrimp, fish, coke machine and the second soup time all default to 5.
		GameSetting.TimeShrimp = PlayerPrefsX.GetInt("TimeShrimp", 5);
		GameSetting.TimeFish = PlayerPrefsX.GetInt("TimeFish", 5);
		GameSetting.TimeMachinCoke = PlayerPrefsX.GetInt("TimeMachinCoke", 5);
		GameSetting.TimeSoup2 = PlayerPrefsX.GetInt("TimeSoup2", 5);

		GameSetting.PeppersUp = PlayerPrefsX.GetInt("PeppersUp", 1);
		GameSetting.ChickenUp = PlayerPrefsX.GetInt("ChickenUp", 1);
		GameSetting.ChickenMachineUp = PlayerPrefsX.GetInt("ChickenMachineUp", 1);
		GameSetting.BunPizzaUp = PlayerPrefsX.GetInt("BunPizzaUp", 1);
		GameSetting.PepperoniUp = PlayerPrefsX.GetInt("PepperoniUp", 1);
		GameSetting.MozarellaUp = PlayerPrefsX.GetInt("MozarellaUp", 1);
		GameSetting.SauceUp = PlayerPrefsX.GetInt("SauceUp", 1);
		GameSetting.SodaPizzaUp = PlayerPrefsX.GetInt("SodaPizzaUp", 1);
		GameSetting.MushroomsUp = PlayerPrefsX.GetInt("MushroomsUp", 1);
		GameSetting.MSodaPizzaUp = PlayerPrefsX.GetInt("MSodaPizzaUp", 1);
		GameSetting.TimePizzaMachine = PlayerPrefsX.GetInt("TimePizzaMachine", 5);
		GameSetting.TimeChicken = PlayerPrefsX.GetInt("TimeChicken", 5);
		GameSetting.TimeSodaPizza = PlayerPrefsX.GetInt("TimeSodaPizza", 5);


		// The field DonutMachine7Up is stored under the key "DonutPan7", not under its own name.
		GameSetting.DonutMachine7Up = PlayerPrefsX.GetInt("DonutPan7", 1);
		GameSetting.Donut7Up = PlayerPrefsX.GetInt("Donut7Up", 1);
		GameSetting.Bun7Up = PlayerPrefsX.GetInt("Bun7Up", 1);
		GameSetting.Soda7Up = PlayerPrefsX.GetInt("Soda7Up", 1);
		GameSetting.MachineSoda7Up = PlayerPrefsX.GetInt("MachineSoda7Up", 1);
		GameSetting.Salad7Up = PlayerPrefsX.GetInt("Salad7Up", 1);

		GameSetting.Meat7Up = PlayerPrefsX.GetInt("Meat7Up", 1);
		GameSetting.Cheese7Up = PlayerPrefsX.GetInt("Cheese7Up", 1);
		GameSetting.Tomato7Up = PlayerPrefsX.GetInt("Tomato7Up", 1);
		GameSetting.Soup7Up = PlayerPrefsX.GetInt("Soup7Up", 1);
		GameSetting.MachineSoup7Up = PlayerPrefsX.GetInt("MachineSoup7Up", 1);
		// Cooking times for the "7" group also default to 5.
		GameSetting.TimeSoda7 = PlayerPrefsX.GetInt("TimeSoda7", 5);
		GameSetting.TimeBun7 = PlayerPrefsX.GetInt("TimeBun7", 5);
		GameSetting.TimeDonut7= PlayerPrefsX.GetInt("TimeDonut7", 5);
		GameSetting.TimeSoup7 = PlayerPrefsX.GetInt("TimeSoup7", 5);

		// Cake shop levels come from CakeShopData.GetValues, the same pattern used for the Mexican
		// and donut groups.
		CakeShopData.StrawBerryUp = CakeShopData.GetValues("StrawBerryUp");
		CakeShopData.ChocolateFlakeUp = CakeShopData.GetValues("ChocolateFlakeUp");
		CakeShopData.BlueBurryUp = CakeShopData.GetValues("BlueBurryUp");
		CakeShopData.PinkUp = CakeShopData.GetValues("PinkUp");
		CakeShopData.ChocolateIcingUp = CakeShopData.GetValues("ChocolateIcingUp");
		CakeShopData.WhiteUp = CakeShopData.GetValues("WhiteUp");
		CakeShopData.CreamUp = CakeShopData.GetValues("CreamUp");
		CakeShopData.CreamMachineUp = CakeShopData.GetValues("CreamMachineUp");
		CakeShopData.CanolliUp = CakeShopData.GetValues("CanolliUp");
		CakeShopData.VanillaUp = CakeShopData.GetValues("VanillaUp");


		// Cream shop levels load last, through CreamData.GetValues.
		CreamData.WaffleUp = CreamData.GetValues("WaffleUp");
		CreamData.CreamWaffleUp = CreamData.GetValues("CreamWaffleUp");
		CreamData.SauceUp = CreamData.GetValues("SauceUp");
		CreamData.CherryUp = CreamData.GetValues("CherryUp");
		CreamData.CookieUp = CreamData.GetValues("CookieUp");
		CreamData.CreamCookieUp = CreamData.GetValues("CreamCookieUp");
		CreamData.ChocolateUp = CreamData.GetValues("ChocolateUp");
		CreamData.SprinkesUp = CreamData.GetValues("SprinkesUp");
		CreamData.BeerMachineUp = CreamData.GetValues("BeerMachineUp");
		CreamData.BeerUp = CreamData.GetValues("BeerUp");
    }


	public void ResetGame(){
        // DeleteAll clears every saved key, including the first-run heart flag, the tutorial key
        // and idRestaurant. InitValue then refills the upgrade statics from defaults. startGame
        // and GameSetting.idRestaurant keep their values in memory until the next Awake.
        PlayerPrefs.DeleteAll();
		InitValue();
	}

    /// <summary>
    /// This is a coroutine, so it has an effect only when started with StartCoroutine. It waits for
    /// the load to finish. Only when error is null does it store the bundle; otherwise
    /// bundleMexican keeps whatever it held before.
    /// </summary>
    public IEnumerator LoadObjectBundle()
    {
        // The URL is built from persistentDataPath with a file scheme. With version 1, a bundle
        // already cached under that version is reused instead of being read again.
        GameSetting.wwwMexican = WWW.LoadFromCacheOrDownload("file:///" + Application.persistentDataPath + "/PATH_ASSETBUNDLE/mexican.android", 1);
        yield return GameSetting.wwwMexican;
        if (GameSetting.wwwMexican.error == null)
        {
            GameSetting.bundleMexican = GameSetting.wwwMexican.assetBundle;
            Debug.LogError("read complete");
        }
    }
}
