/*
 * Drives one tappable kitchen item: each instance carries a Function value, and a pointer press
 * moves shared dish or pan state held on the GameManage found by tag. On enable it reads cook
 * times from a local SQLite table into GameSetting and sets up soda clocks. Half a second after
 * Start it reads this item's price the same way. Every database read goes through ConnectDB and
 * then LoadPrice, which opens and closes the connection for each query and leaves the value in
 * Price. Burnt meat leaves its pan through the bin paths, either a press in OnPointerDown or a
 * double tap counted by CheckDoubleClick, and may end the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Mono.Data.Sqlite;
using System.IO;
using System.Linq;

public class DragButton : MonoBehaviour, IPointerDownHandler {
	/// <summary>
	/// Replaced with a new connection by each ConnectDB call and closed again at the end of
	/// LoadPrice.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	/// <summary>
	/// MeatCompletel and burn are set outside this class. A PanMeat press checks MeatCompletel
	/// first, so a pan flagged both ways is served rather than trashed.
	/// </summary>
	public bool MeatCompletel = false,
		SucsageComplete = false,
		burn = false;
	/// <summary>
	/// PanMeatID is the pan index this button clears: it keys "Meat"+PanMeatID in
	/// SetState_Round_Pan and indexes Clock_Round and Meat.
	/// </summary>
	public int PanSucsageID,
		PanMeatID;
	/// <summary>
	/// Rebuilt empty on every OnEnable, then given the single entry "Coke" = 0.
	/// </summary>
	public Dictionary<string,int> StateCoke;
	string nameAnim,nameMeat;
	/// <summary>
	/// Static, so the value chosen by the most recent LoadTimeCook call applies to every instance.
	/// </summary>
	public static float TimeSpineGlass =  1f;
	/// <summary>
	/// Tap counter for the double-tap check. It is only ever raised by 1 or reset to 0.
	/// </summary>
	float clicked = 0f;
	string path = string.Empty;
	float clickdelay = 0.5f;
	public enum Function {
		Lectuce,
		Tomato,
		Bacon,
		Chesse,
		Meat,
		Bun1,
		FoodOder,
		PanMeat,
		Coke
	}
	public Function FoodID;
    /// <summary>
    /// Picks the database file, copies it into place when it is absent, and leaves _conn open for
    /// the caller. A path stored under the PlayerPrefs key wins over the computed path, but only if
    /// that file exists. Any exception is logged and swallowed.
    /// </summary>
    public void ConnectDB() {
		try {
			// iPhone and Android builds use persistentDataPath; every other platform keeps the database
			// next to Application.dataPath.
			if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
				path = Application.dataPath + "/" + GameConstan.dataName;
			} else {
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			// When the file is absent, the bundled copy is read from the jar URL inside the app
			// package and written out. The empty loop blocks the calling frame until the WWW
			// download finishes.
			if (!File.Exists(path)) {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) { }
                File.WriteAllBytes(path, load.bytes);
			}
			if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && File.Exists(PlayerPrefs.GetString ("PATH_DATABASE1_1_7"))) {
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE1_1_7"));
			} else {
				_conn = new SqliteConnection("URI=file:" + path);
			}
			_conn.Open();
		} catch (System.Exception ex) {
			Debug.Log (ex.ToString()); 
		}
	}
    protected int Price;
    /// <summary>
    /// tim gia theo id va vi tri
    /// </summary>
    /// <param name="id"></param>
    /// <param name="index"></param>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        string querryString = "select * from UpgradeBurger where IdProduct=@IdProduct and Rank=@Rank";
        _cmd = new SqliteCommand(querryString, _conn);
        _cmd.Parameters.AddWithValue("@IdProduct", id.ToString());
        _cmd.Parameters.AddWithValue("@Rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            Price = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Runs before Start, so cook times and soda clocks are set before the delayed price load.
    /// </summary>
    void OnEnable() {
		StateCoke = new Dictionary<string, int> ();
		LoadTimeCook ();
		// The dictionary was just recreated, so the key is never present here and the first branch
		// runs.
		if (!StateCoke.ContainsKey("Coke")) {
			StateCoke.Add("Coke",0);
		} else {
			StateCoke.Add("Coke",0);
		}
		// Relies on TimeSoda, which LoadTimeCook has just written.
		CokeUpgrade ();
	}
	
	protected int TimeCook = 5;
	/// <summary>
	/// Both lookups share the Price field, so each result is copied out before the next call
	/// overwrites it. The pan count becomes a zero-based rank: Round_Pan_Num 3 reads rank 2.
	/// </summary>
	void LoadTimeCook() {
		LoadPrice(9,GameSetting.CokeUp);	
		GameSetting.TimeSoda = Price;
		LoadPrice(1,GameSetting.Round_Pan_Num - 1);		
		GameSetting.TimeMeat = Price;
		// CokeUp 1 gives 0.3 s and 2 gives 0.65 s. Any other value, including 0 or 3, gives 1.2 s.
		if (GameSetting.CokeUp == 1) {
			TimeSpineGlass = 0.3f;
		} else if(GameSetting.CokeUp == 2) {
			TimeSpineGlass = 0.65f;
		} else {
			TimeSpineGlass = 1.2f;
		}
	}
	/// <summary>
	/// Copies this item's price into the matching GameSetting field. PanMeat and FoodOder fall
	/// through to default and load nothing.
	/// </summary>
	void LoadPriceItem() {
		switch(FoodID) {
			case Function.Bun1 :
				LoadPrice (3, GameSetting.BurgerUp);
				GameSetting.PriceBurger = Price;
				break;
			case Function.Meat :
				LoadPrice (4, GameSetting.MeatUp);
				GameSetting.PriceMeat = Price;
				break;
			case Function.Tomato:
				LoadPrice (10, GameSetting.TomatoUp);
				GameSetting.PriceTomato = Price;
				break;
			case Function.Lectuce:
				LoadPrice (8, GameSetting.LettuceUp);
				GameSetting.PriceLettuce = Price;
				break;
			case Function.Bacon:
				LoadPrice (5, GameSetting.BaconUp);
				GameSetting.PriceBacon = Price;
				break;
			case Function.Chesse:
				LoadPrice (7, GameSetting.CheeseUp);
				GameSetting.PriceChesse = Price;
				break;
			case Function.Coke:
				LoadPrice (6, GameSetting.SodaUp);
				GameSetting.PriceSoda = Price;
				break;
			default:
			break;
		}
	}
	/// <summary>
	/// With BurgerUp 2 and MeatUp 1 the names become "Burger_2" and "B1_", so dish animations read
	/// "Burger_2_7" and so on, and the raw patty is "B1_0". Invoke finds LoadPriceItem by its name
	/// string, so renaming that method stops the price load.
	/// </summary>
	void Start() {
		nameAnim = "Burger_" + GameSetting.BurgerUp;
		nameMeat = "B" + GameSetting.MeatUp + "_";
		Invoke ("LoadPriceItem",0.5f);
	}
	protected GameManage _manage;
	/// <summary>
	/// Finds the GameManage on the object tagged "GameController" on first use and caches it.
	/// </summary>
	protected GameManage Manage {
		get {
			if (_manage == null) {
				_manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			}
			return _manage;
		}
	}
	static System.Action bwm;
    /// <summary>
    /// Each press moves one dish to its next state. Dish states go 0→1 via Bun1 and 1→2 via
    /// PanMeat. From 2, Lettuce gives 3, Tomato 7, Bacon 5 and Cheese 9. Then Tomato takes 3→4,
    /// Lettuce 7→4, Cheese 5→6 and Bacon 9→6. Each move also sets idFood on the dish's DragOderFood
    /// and restarts its Spine animation with a new suffix. Presses made while decorating are
    /// ignored.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
		if (GameSetting.isDecorate) return;
		switch(FoodID) {
			case Function.Chesse:
			// Both states are tested on each dish before moving on, so the lowest-index dish in
			// either state is taken. With dish 0 at state 2 and dish 1 at state 5, dish 0 becomes
			// 9.
			for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
				{
					if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 5)
					{
						Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 4;
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 6;
					
						SoundManager.instance.Sound_Tomato();
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_5";

                        FoodManage.instance.SpineBurger[i].Initialize(true);
					GameManage.instance.CheckTaskDisk();

						break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)					
                    {
						Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 2;
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 9;

						SoundManager.instance.Sound_Tomato();
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_4";
                        FoodManage.instance.SpineBurger[i].Initialize(true);
					GameManage.instance.CheckTaskDisk();

                        break;
					}
				}
				// The tutorial step advances even when no dish matched.
				if (TutorialController.isTutorial) {
					TutorialController.instance.SetStep(4);
				}
				break;
			// Coke presses do nothing here.
			case Function.Coke : 
				break;
			case Function.Bun1 : 
				// Only one bun per press: the first dish at state 0 is activated and the loop
				// stops.
				for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
				{
					if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
					{
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
						FoodManage.instance.SpineBurger[i].gameObject.SetActive(true);
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_7";

						FoodManage.instance.SpineBurger[i].Initialize(true);
						SoundManager.instance.Sound_Salad();
	
						break;
					}
				}
				if (TutorialController.isTutorial) {
					TutorialController.instance.SetStep(1);
				}
				break;
			case Function.Bacon : 
				for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
				{
					if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
					{
						Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 99;
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;					
						
						SoundManager.instance.Sound_Tomato();
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_2";

                        FoodManage.instance.SpineBurger[i].Initialize(true);
					GameManage.instance.CheckTaskDisk();

					break;
                }
					else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 9)
                    {
						Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 4;
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 6;
					
						SoundManager.instance.Sound_Tomato();
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_5";

                        FoodManage.instance.SpineBurger[i].Initialize(true);
					GameManage.instance.CheckTaskDisk();

						break;
                    }
				}
				break;
			case Function.Lectuce : 
				for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
				{
					if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
					{
						Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 3;
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
					
						SoundManager.instance.Sound_Salad();
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_3";

                        FoodManage.instance.SpineBurger[i].Initialize(true);
					GameManage.instance.CheckTaskDisk();

						break;
                }
					else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
						Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 5;
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
					
						SoundManager.instance.Sound_Salad();
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_6";

                        FoodManage.instance.SpineBurger[i].Initialize(true);
					GameManage.instance.CheckTaskDisk();

						break;
                    }
				}
				break;
			case Function.Tomato :
				
				for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
				{
					if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 3)
					{
						Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 5;
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
						
						SoundManager.instance.Sound_Tomato();
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_6";

                        FoodManage.instance.SpineBurger[i].Initialize(true);
					GameManage.instance.CheckTaskDisk();

						break;
                }
					else if(Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
						Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 99;
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 7;
					
						SoundManager.instance.Sound_Tomato();
						FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_8";

                        FoodManage.instance.SpineBurger[i].Initialize(true);
					GameManage.instance.CheckTaskDisk();

						break;
                    }
				}
				
				break;
			case Function.Meat:
				// Fills the first free pan (state 0) and starts its clock. With TimeMeat 10 the
				// clock gets 10, or 5 under fastCooking.
				for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
				{
					if (Manage.SetState_Round_Pan["Meat" + i] == 0)
					{
						Manage.SetState_Round_Pan["Meat" + i] = 1;
						FoodManage.instance.Meat[i].gameObject.SetActive(true);
						FoodManage.instance.Meat[i].startingAnimation =  nameMeat + "0";
						FoodManage.instance.Meat[i].startingLoop = true;
				
						FoodManage.instance.Meat[i].Initialize(true);
						Manage.Clock_Round[i].SetActive(true);

						// Outside the tutorial the clock pops in from zero scale. In the tutorial
						// it keeps its current scale, and the tween still runs to one.
						if (!TutorialController.isTutorial)
							Manage.Clock_Round[i].transform.localScale = Vector3.zero;

                        LeanTween.scale(Manage.Clock_Round[i], Vector3.one, 0.2f)
                        .setEase(LeanTweenType.easeInBack)
                        .setOnComplete(() =>
                        {
                        });
                        Manage.Clock_Round[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeMeat;
						if (GameConstan.fastCooking) {
							Manage.Clock_Round[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeMeat/2f;
						}
						SoundManager.instance.Sound_Meat();
						break;
					}
				}
				if (TutorialController.isTutorial) {
					TutorialController.instance.SetStep(2);
				}
				break;
			case Function.PanMeat:
				// Cooked meat goes onto the first dish at state 1, then the pan is cleared and
				// MeatCompletel reset. With no dish at state 1 nothing changes and the meat stays
				// ready.
				if (MeatCompletel) {
					for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
					{
						if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
						{
							Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
							Manage.ListDish_Bugger[i].GetComponent<DragOderFood>().idFood = 1;
							FoodManage.instance.SpineBurger[i].startingAnimation = nameAnim + "_1";

                            FoodManage.instance.SpineBurger[i].Initialize(true);
							SoundManager.instance.Sound_TapFood();
							MeatCompletel = false;
							Manage.Clock_Round[PanMeatID].SetActive(false);
							Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
							
							Manage.Meat[PanMeatID].gameObject.SetActive(false);
							FoodManage.instance.Meat[PanMeatID].gameObject.SetActive(false);
							break;
					}
					}
					if (TutorialController.isTutorial) {
						TutorialController.instance.SetStep(7);
					}
				} else if(burn) {
					FoodManage.instance.Trash.freeze = false;
					FoodManage.instance.Trash.startingAnimation = "Bin";

                    FoodManage.instance.Trash.Initialize(true);

					SoundManager.instance.SoundRecycleBin();
					SoundManager.instance.Sound_TapFood();
					if (TutorialController.isTutorial) {
						TutorialController.instance.SetStep(12);
					} else {
						transform.Find("MeatSpine").gameObject.SetActive(false);
						Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
						GameSetting.hasBurn = false;
						burn = false;
						GameSetting.hasBin =  true;
						// Finishing the burn tutorial removes its overlay and the "hand" child,
						// returns to isPlaying and records the result via DataSyncUtils. After
						// that, a no-burn level fails with error 1; otherwise a no-trash level
						// fails with error 2.
						if (TutorialBurn.isTutorial && TutorialBurn.intance != null) {
							TutorialBurn.isTutorial = false;
							DataSyncUtils.SetInt("TutorialBurn", 1);
							GameSetting._gameState = GameSetting.GameState.isPlaying;
							Destroy (TutorialBurn.intance.gameObject);
							GameObject _handle =  transform.Find ("hand") != null ? transform.Find ("hand").gameObject : null;
								if (_handle != null) {
									Destroy (_handle);
								}
								
							if (GameSetting.LevelNoBurn ()) {
								GameSetting.numTypeError =  1;
								TopBar.instance.CallGameLost ();
							} else if (GameSetting.LevelNoTrash ()) {
								GameSetting.numTypeError =  2;
								TopBar.instance.CallGameLost ();
							} 
						} else if (GameSetting.LevelNoTrash ()) {
							GameSetting.numTypeError =  2;
							TopBar.instance.CallGameLost ();
						} 
					}
					// Counted in both tutorial and normal play.
					SupportTracking.item_trash += 1;
				}

				break;
		}
	}

	/// <summary>
	/// Same clean-up as the burn branch of OnPointerDown, but with no TutorialController check, no
	/// removal of a "hand" child and no item_trash count.
	/// </summary>
	public void ClickItemBurn(){
		FoodManage.instance.Trash.freeze = false;
		FoodManage.instance.Trash.startingAnimation = "Bin";

		FoodManage.instance.Trash.Initialize(true);

		SoundManager.instance.SoundRecycleBin();
		SoundManager.instance.Sound_TapFood();
		transform.Find("MeatSpine").gameObject.SetActive(false);
		Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
		GameSetting.hasBurn = false;
		burn = false;
		GameSetting.hasBin =  true;
		if (TutorialBurn.isTutorial && TutorialBurn.intance != null) {
			TutorialBurn.isTutorial = false;
			DataSyncUtils.SetInt("TutorialBurn", 1);
			GameSetting._gameState = GameSetting.GameState.isPlaying;
			Destroy (TutorialBurn.intance.gameObject);
			if (GameSetting.LevelNoBurn ()) {
				GameSetting.numTypeError =  1;
				TopBar.instance.CallGameLost ();
			} else if (GameSetting.LevelNoTrash ()) {
				GameSetting.numTypeError =  2;
				TopBar.instance.CallGameLost ();
			} 
		} else if (GameSetting.LevelNoTrash ()) {
			GameSetting.numTypeError =  2;
			TopBar.instance.CallGameLost ();
		}
	}

	/// <summary>
	/// Shows the soda clocks for the current CokeUp level: Soda plus one clock at 1, the first two
	/// ClockCokeUp1 at 2, and the first three ClockCokeUp2 at 3. Other levels show nothing. Each
	/// clock gets TimeSoda, halved under fastCooking (8 becomes 4).
	/// </summary>
	void CokeUpgrade() {
		if (FoodID == Function.Coke) {
			switch (GameSetting.CokeUp) {
			case 1:
				Manage.Soda.SetActive (true);
				Manage.ClockCoke.SetActive (true);
				Manage.ClockCoke.GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
				if (GameConstan.fastCooking) {
					Manage.ClockCoke.GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda / 2f;
				}
					break;
			case 2:
					for (int i = 0; i < 2; i++) {
						Manage.ClockCokeUp1[i].SetActive (true);
						Manage.ClockCokeUp1[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
					    if (GameConstan.fastCooking) {
							Manage.ClockCokeUp1[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda / 2f;
						}
				}
					break;
			case 3:
					for (int i = 0; i < 3; i++) {
						Manage.ClockCokeUp2[i].SetActive (true);
						Manage.ClockCokeUp2[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
						if (GameConstan.fastCooking) {
							Manage.ClockCokeUp2[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda / 2f;
						}
					}
					break;
			}
		}
	}

	/// <summary>
	/// Marks the machine as state 1 and shows its clock and the smoke object found under the
	/// clock's parent. The timer is set from TimeFried, halved under fastCooking.
	/// </summary>
	void ClickPotato() {
		Manage.StateMachine["Machine"] = 1;
		Manage.ClockMachine.SetActive(true);
		Manage.ClockMachine.transform.parent.Find("Machine/cookingSmoke").gameObject.SetActive(true);
        Manage.ClockMachine.GetComponent<TimeCooking>()._timeNum = GameSetting.TimeFried;
		if (GameConstan.fastCooking) {
			Manage.ClockMachine.GetComponent<TimeCooking>()._timeNum = GameSetting.TimeFried/2f;
		}
	}

	/// <summary>
	/// Spawns the Bonus prefab under RecycleBin showing "-3". The coin progress refresh runs only
	/// for the listed isFinish values, and numCoinBin grows by 3 only while Current_Coins is above
	/// zero.
	/// </summary>
	void SubCoinRecycleBin () {
		GameObject bonus =  Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
		bonus.transform.parent = Manage.RecycleBin.transform;
		bonus.transform.localScale = Vector3.one;
		bonus.transform.localPosition = Vector3.zero;
		bonus.GetComponent<BonusController>().textCoin.text = "-" + 3;
		bonus.SetActive(true);

		switch(GameSetting.isFinish)
				{
					case 1:
					case 2:
					case 5:
					case 6:
					case 7:
					case 8:
					case 9:
					case 11:
						TopBar.instance.updateProgressCoin();
						break;
				}

				if(GameSetting.Current_Coins > 0)
				{
					GameSetting.numCoinBin += 3;
				}
			
	}
	
	/// <summary>
	/// Same steps as the burn branch of OnPointerDown, without the item_trash count; reached from
	/// the double-tap coroutine.
	/// </summary>
	void ThrowMeatToTrash () {
		FoodManage.instance.Trash.freeze = false;
		FoodManage.instance.Trash.startingAnimation = "Bin";

        FoodManage.instance.Trash.Initialize(true);
		SoundManager.instance.SoundRecycleBin();
		SoundManager.instance.Sound_TapFood();
		if (TutorialController.isTutorial) {
			TutorialController.instance.SetStep(12);
		} else {
			transform.Find("MeatSpine").gameObject.SetActive(false);
			Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
			GameSetting.hasBurn = false;
			burn = false;
			GameSetting.hasBin =  true;
			if (TutorialBurn.isTutorial && TutorialBurn.intance != null) {
				TutorialBurn.isTutorial = false;
				DataSyncUtils.SetInt("TutorialBurn", 1);
				GameSetting._gameState = GameSetting.GameState.isPlaying;
				Destroy (TutorialBurn.intance.gameObject);
				GameObject _handle =  transform.Find ("hand") != null ? transform.Find ("hand").gameObject : null;
				if (_handle != null) {
					Destroy (_handle);
				}
				
				if (GameSetting.LevelNoBurn ()) {
					GameSetting.numTypeError =  1;
					TopBar.instance.CallGameLost ();
				} else if (GameSetting.LevelNoTrash ()) {
					GameSetting.numTypeError =  2;
					TopBar.instance.CallGameLost ();
				} 
			} else if (GameSetting.LevelNoTrash ()) {
				GameSetting.numTypeError =  2;
				TopBar.instance.CallGameLost ();
			} 
		}
	}
	/// <summary>
	/// Only the first tap of a burst starts the coroutine. Later taps just raise the count it
	/// inspects.
	/// </summary>
	void CheckDoubleClick()
	{
		clicked ++;
		if(clicked==1)
			StartCoroutine("doubleClickEvent");
	}
	
	/// <summary>
	/// Two taps within 0.5 s, say at 0 s and 0.3 s, leave clicked at 2, and the meat is trashed; a
	/// single tap does nothing. The count resets 0.05 s after the check, so taps in that gap are
	/// counted and then discarded. StartCoroutine finds this method by its name string, so the name
	/// must stay as it is.
	/// </summary>
	IEnumerator doubleClickEvent()
	{
		yield return new WaitForSeconds(clickdelay);
		if (clicked > 1)
		{
			ThrowMeatToTrash ();
		}
		yield return new WaitForSeconds(0.05f);
		clicked = 0;
	}

}
