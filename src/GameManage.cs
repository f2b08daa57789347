using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level manager of a restaurant scene. It runs the level that LoadData.LoadInfoGameplay put in
/// GameSetting: customers come to the free places of ListOrders until CUS_NUM have come, are served
/// for coins (food price, tip coin, combos), or leave when their time is up. The level ends when its
/// timer (TIME_LEVEL) runs out or the last customer has gone; it is won when the target STAR1 is
/// reached (coins on coin levels, customers served otherwise). It also holds the kitchen of the
/// burger restaurant (pans, dishes, clocks and their states) and applies the in-level boosters.
/// </summary>
public class GameManage : MonoBehaviour
{
    public static GameManage instance;
    public static bool _isClaim;

    public GameObject[] Round_Pan, Square_Pan, Clock_Round, Clock_Square, ListDish_Bugger, Fried, Meat;
    public GameObject[] ClockCokeUp1, ClockCokeUp2;
    public GameObject Coke1, Soda, ClockCoke, ClockMachine, RecycleBin;
    public Dictionary<string, int> SetState_ListDish_Bugger = new Dictionary<string, int>();
    public Dictionary<string, int> SetState_Round_Pan = new Dictionary<string, int>();
    public Dictionary<string, int> SetState_Square_Pan = new Dictionary<string, int>();
    public Dictionary<string, int> StateMachine = new Dictionary<string, int>();
    public Dictionary<string, int> List_Fried = new Dictionary<string, int>();

    public GameObject[] ListOrders;
    public GameObject customerPrefab, comboPrefab;
    public GameObject canvasParent, topBarMap, pausePopup, tutorialVip;
    public GameObject _gameWin, _gameLost, _CusBuy, _CusBuyTime, _fixError;
    public int priceDefault = 10;

    public int CountCus;
    public bool isAddCustomer;
    public int numberChacterVip;
    public float timeLeft;
    public bool isEnd;
    public float stopTimeLeft;

    private readonly List<PlayerController> customers = new List<PlayerController>();
    private int comboCount;
    private float lastServeTime = -100f;
    private int stageServed;

    private void Awake()
    {
        instance = this;
        // Kitchen scripts find the manager by this tag; the level's popups start hidden.
        gameObject.tag = "GameController";
        foreach (GameObject popup in new[] { _gameWin, _gameLost, _CusBuy, _CusBuyTime, _fixError, pausePopup, tutorialVip })
        {
            if (popup)
            {
                popup.SetActive(false);
            }
        }
        for (int i = 0; i < 6; i++)
        {
            SetState_ListDish_Bugger["Bugger" + i] = 0;
            SetState_Round_Pan["Meat" + i] = 0;
            SetState_Square_Pan["Sausage" + i] = 0;
            List_Fried["Fried" + i] = 0;
        }
        StateMachine["Machine"] = 0;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
        // Leaving the level ends its boosters, once its win, loss or quit reports have read them.
        GameConstan.notFire = GameConstan.doubleCoin = GameConstan.fastCooking = false;
    }

    private void Start()
    {
        if (!GameSetting.isDecorate)
        {
            StartLevel();
        }
    }

    /// <summary>
    /// Clears the level's counts, spends the boosters chosen before the level and calls the first
    /// customer.
    /// </summary>
    public void StartLevel()
    {
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        GameSetting.inGamePlay = true;
        GameSetting.Current_Coins = 0;
        GameSetting.Current_Cus = 0;
        GameSetting.Current_XP = 0;
        GameSetting.numTip = GameSetting.numCombo = GameSetting.numCoinFood = GameSetting.numDoubleCoin = GameSetting.numCoinBin = 0;
        GameSetting.numCusDone = GameSetting.numBuyEl = 0;
        GameSetting.numTypeError = 0;
        GameSetting.hasBurn = GameSetting.hasBin = false;
        SupportTracking.ResetKeyTracking();
        MyFirebaseTracking.LevelStart();
        MyFirebaseTracking.Level_StartEndless();
        MyFirebaseTracking.GamePlayStartPlay();
        GameLost.isGameLost = false;
        GameLost.errorPlay = false;
        GameSupport.GameData.gameState = GameSetting.isEndlessLv ? GameState.ENDLESS : GameState.PLAY;
        timeLeft = GameSetting.TIME_LEVEL;
        CountCus = 0;
        stageServed = comboCount = 0;
        TutorialBoostGamePlay.countCus = 0;
        isEnd = false;
        ResetOrderCounters();
        if (GameConstan.notFire && !NotFireBoost.isUsedFromPause)
        {
            GameConstan.AddNumberNotFire(-1);
        }
        if (GameConstan.doubleCoin && !BoostDoubleCoin.isUsedFromPause)
        {
            GameConstan.AddNumberDoubleCoin(-1);
            DailyTaskControl.OnAddScoreUseXBoost();
        }
        if (GameConstan.fastCooking && !BoostFastCook.isUsedFromPause)
        {
            GameConstan.AddNumberFastCook(-1);
        }
        if (TopBar.instance)
        {
            TopBar.instance.updateProgressCoin();
        }
        AddCustomer();
    }

    /// <summary>The restaurant of the level: 0 burger, 1 cake, 2 mexican, 3 donut, 4 subway, 5 sushi,
    /// 6 pizza, 7 seafood, 8 ice cream (the level bands of LoadData).</summary>
    public static int Restaurant(int level)
    {
        int[] ends = { 16, 41, 71, 101, 131, 161, 191, 221 };
        for (int i = 0; i < ends.Length; i++)
        {
            if (level < ends[i])
            {
                return i;
            }
        }
        return 8;
    }

    /// <summary>The restaurant played: an endless run's (SupportEndless.indexRestaurant), else the level's.</summary>
    private static int RestaurantPlayed()
    {
        return GameSetting.isEndlessLv ? SupportEndless.indexRestaurant : Restaurant(GameSetting.Num_Levels);
    }

    private void ResetOrderCounters()
    {
        switch (RestaurantPlayed())
        {
            case 0: IndexFood.instance.ResetRandom(); break;
            case 1: IndexFood8.ResetRandom(); break;
            case 2: IndexFood2.instance.ResetRandom(); break;
            case 3: IndexFood3.instance.ResetRandom(); break;
            case 4: IndexFood7.ResetRandom(); break;
            case 5: IndexFood4.ResetRandom(); break;
            case 6: IndexFood6.ResetRandom(); break;
            case 7: IndexFood1.ResetRandom(); break;
            default: IndexFood9.ResetRandom(); break;
        }
    }

    private void Update()
    {
        if (isEnd || GameSetting._gameState != GameSetting.GameState.isPlaying || GameSetting.isDecorate || GameSetting.isTutorial())
        {
            return;
        }
        if (stopTimeLeft > 0f)
        {
            stopTimeLeft -= Time.deltaTime;
        }
        if (GameSetting.TIME_LEVEL > 0)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0f)
            {
                timeLeft = 0f;
                EndLevel();
                return;
            }
        }
        if (!GameSetting.isEndlessLv && CountCus >= GameSetting.CUS_NUM && customers.Count == 0 && !CoinsWaiting())
        {
            EndLevel();
        }
    }

    private bool CoinsWaiting()
    {
        foreach (GameObject slot in ListOrders)
        {
            ListOrder order = slot ? slot.GetComponent<ListOrder>() : null;
            if (order != null && order.checkCus)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Calls the next customer to a free place after the level's arrival delay, unless one is already
    /// on the way, the level is over or all its customers have come.
    /// </summary>
    public void AddCustomer()
    {
        if (isAddCustomer || isEnd || CountCus >= GameSetting.CUS_NUM || FreeSlot() < 0)
        {
            return;
        }
        isAddCustomer = true;
        float delay = 1f;
        if (GameSetting.ListTimeCusRandom != null && GameSetting.ListTimeCusRandom.Length > 1)
        {
            delay = Random.Range(GameSetting.ListTimeCusRandom[0], GameSetting.ListTimeCusRandom[1]);
        }
        StartCoroutine(CallCustomer(CountCus == 0 ? 1f : delay));
    }

    private IEnumerator CallCustomer(float delay)
    {
        yield return new WaitForSeconds(delay);
        // During a tutorial only its first customer comes.
        while ((GameSetting._gameState != GameSetting.GameState.isPlaying || CountCus > 0 && GameSetting.isTutorial()) && !isEnd)
        {
            yield return null;
        }
        isAddCustomer = false;
        int slot = FreeSlot();
        if (!isEnd && slot >= 0 && CountCus < GameSetting.CUS_NUM)
        {
            CreateCustomer(slot);
            AddCustomer();
        }
    }

    private int FreeSlot()
    {
        for (int i = 0; i < ListOrders.Length; i++)
        {
            ListOrder order = ListOrders[i] ? ListOrders[i].GetComponent<ListOrder>() : null;
            if (order != null && !order.checkCus)
            {
                return i;
            }
        }
        return -1;
    }

    private void CreateCustomer(int slot)
    {
        ListOrder order = ListOrders[slot].GetComponent<ListOrder>();
        order.checkCus = true;
        GameObject go = customerPrefab ? Instantiate(customerPrefab) : new GameObject("Customer");
        go.transform.SetParent(transform, false);
        PlayerController customer = go.GetComponent<PlayerController>() ?? go.AddComponent<PlayerController>();
        int[] idFood = new int[3];
        MenuOrder menu = order.menuOrder ? order.menuOrder : ListOrders[slot].GetComponent<MenuOrder>();
        // Counted first: the order classes give the level's first customer (CountCus 1) a set order.
        CountCus++;
        SupportTracking.total_cus++;
        CreateOrder(menu, idFood);
        foreach (int id in idFood) SupportTracking.CountIdFoodByType(ID_FOOD_TYPE.Order, id);
        ShowOrder(menu, idFood);
        float patience = GameSetting.TIME_CUS > 0 ? GameSetting.TIME_CUS : 30f;
        customer.Init(slot, idFood, patience, menu);
        go.SetActive(true);
        customers.Add(customer);
        // Endless mode: one VIP customer a stage, once half its goal is served.
        if (GameSetting.isEndlessLv && numberChacterVip == 0 && stageServed * 2 >= SupportEndless.GoalEndless)
        {
            customer.isVip = true;
            numberChacterVip++;
            if (tutorialVip && !PlayerPrefs.HasKey("TutorialVipEndless"))
            {
                tutorialVip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills idFood with the customer's order through the restaurant's ShowOrder class (which also
    /// shows it in menu); restaurants without one order a single dish from their menu pool.
    /// </summary>
    private void CreateOrder(MenuOrder menu, int[] idFood)
    {
        GameObject obj = menu ? menu.gameObject : null;
        if (obj != null && menu.listFood != null && menu.listFood.Length >= 3)
        {
            for (int i = 0; i < menu.listFood.Length; i++)
            {
                menu.listFood[i].fillAmount = 1f;
                menu.listFood[i].transform.parent.gameObject.SetActive(true);
            }
            switch (RestaurantPlayed())
            {
                case 0:
                    if (ShowOrderBurger.instance) { ShowOrderBurger.instance.CreateOrderBurger(obj, ShowOrderBurger.instance.randomFoodBurger(), obj.transform, idFood); return; }
                    break;
                case 1:
                    if (ShowOrderCake.instance) { ShowOrderCake.instance.CreateOrderCake(obj, ShowOrderCake.instance.randomFoodCake(), obj.transform, idFood); return; }
                    break;
                case 2:
                    if (ShowOrderMexican.instance) { ShowOrderMexican.instance.CreateOrderMexican(obj, ShowOrderMexican.instance.randomFoodMexican(), obj.transform, idFood); return; }
                    break;
                case 3:
                    if (ShowOrderDonut.instance) { ShowOrderDonut.instance.CreateOrderDonut(obj, ShowOrderDonut.instance.randomFoodDonut(), obj.transform, idFood); return; }
                    break;
                case 4:
                    if (ShowOrderSubway.instance) { ShowOrderSubway.instance.CreateOrderSubway(obj, ShowOrderSubway.instance.randomFoodSubway(), obj.transform, idFood); return; }
                    break;
                case 6:
                    if (ShowOrderPizza.instance) { ShowOrderPizza.instance.CreateOrderPizza(obj, ShowOrderPizza.instance.randomFoodPizza(), obj.transform, idFood); return; }
                    break;
                case 7:
                    if (ShowOrderSeafood.instance) { ShowOrderSeafood.instance.CreateOrderSeafood(obj, ShowOrderSeafood.instance.randomFoodSeafood(), obj.transform, idFood); return; }
                    break;
            }
        }
        List<int> pool = MenuPool();
        idFood[0] = pool != null && pool.Count > 0 ? pool[Random.Range(0, pool.Count)] : Random.Range(1, Mathf.Max(GameSetting.NUM_FOOD, 1) + 1);
    }

    /// <summary>Shows the bubbles of the ordered dishes (all hidden when order is null).</summary>
    private static void ShowOrder(MenuOrder menu, int[] order)
    {
        for (int i = 0; menu != null && menu.listFood != null && i < menu.listFood.Length; i++)
        {
            Transform bubble = menu.listFood[i].transform.parent;
            if (bubble != null && bubble != menu.transform)
            {
                bubble.gameObject.SetActive(order != null && i < order.Length && order[i] > 0);
            }
        }
    }

    private static List<int> MenuPool()
    {
        switch (RestaurantPlayed())
        {
            case 0: return IndexFood.listOrderFood;
            case 1: return IndexFood8.listOrderFood;
            case 2: return IndexFood2.listOrderFood;
            case 3: return IndexFood3.listOrderFood;
            case 4: return IndexFood7.listOrderFood;
            case 5: return IndexFood4.listOrderFood;
            case 6: return IndexFood6.listOrderFood;
            case 7: return IndexFood1.listOrderFood;
            default: return IndexFood9.listOrderFood;
        }
    }

    /// <summary>
    /// Hands a finished dish to the first customer (in order of arrival) who ordered it and still
    /// waits for it. False when nobody wants it.
    /// </summary>
    public bool ServeFood(int idFood)
    {
        if (isEnd || idFood <= 0)
        {
            return false;
        }
        foreach (PlayerController customer in customers.ToArray())
        {
            if (customer.TryServe(idFood))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Coins paid for one dish: for the burger restaurant the upgraded prices of its parts.</summary>
    public int PriceOf(int idFood)
    {
        if (RestaurantPlayed() != 0)
        {
            return priceDefault;
        }
        int burger = GameSetting.PriceBurger + GameSetting.PriceMeat;
        switch (idFood)
        {
            case 1: return burger;
            case 2: return burger + GameSetting.PriceChesse;
            case 3: return burger + GameSetting.PriceLettuce;
            case 4: return burger + GameSetting.PriceBacon + GameSetting.PriceChesse;
            case 5: return burger + GameSetting.PriceLettuce + GameSetting.PriceTomato;
            case 8: return GameSetting.PriceSoda;
            default: return priceDefault;
        }
    }

    /// <summary>Tip for a served customer: up to half the bill, in proportion to the time they had left.</summary>
    public static int Tip(int bill, float timeLeft, float timeMax)
    {
        if (timeMax <= 0f || bill <= 0)
        {
            return 1;
        }
        return Mathf.Max(1, Mathf.RoundToInt(bill * 0.5f * Mathf.Clamp01(timeLeft / timeMax)));
    }

    /// <summary>
    /// A customer got everything: the bill goes to the level's coins (doubled by the double-coin
    /// booster), the tip is left as a coin at their place, and quick serves in a row make a combo.
    /// </summary>
    public void CustomerServed(PlayerController customer, int bill, int tip)
    {
        customers.Remove(customer);
        if (customer.isVip)
        {
            bill += SupportEndless.List_Coin_Init_Vip[Mathf.Clamp(SupportEndless.LevelEndless, 0, 6)];
        }
        if (GameConstan.doubleCoin)
        {
            GameSetting.numDoubleCoin += bill;
            bill *= 2;
        }
        int decorate = bill * GameSetting.PercentTotalCoin / 100;
        GameSetting.Current_Coins += bill + decorate;
        SupportTracking.coin_by_decorate += decorate;
        GameSetting.Current_XP += bill;
        GameSetting.numCoinFood += bill;
        GameSetting.Current_Cus++;
        GameSetting.numCusDone++;
        SupportTracking.cus_serve++;
        CountServe();
        if (TopBar.instance)
        {
            TopBar.instance.updateProgressCoin();
        }
        CheckCombo();
        ListOrder order = ListOrders[customer.idSlot].GetComponent<ListOrder>();
        if (order.coin != null)
        {
            order.coin.id = customer.idSlot;
            order.coin.bonus = tip;
            order.coin.gameObject.SetActive(true);
        }
        else
        {
            GameSetting.Current_Coins += tip;
            GameSetting.numTip += tip;
            order.checkCus = false;
            AddCustomer();
        }
        if (GameSetting.isEndlessLv)
        {
            CheckStageEndless();
        }
    }

    /// <summary>A served customer counts for the daily goals and the restaurant's serving achievement.</summary>
    private static void CountServe()
    {
        DailyTaskControl.OnAddScoreServeCustomer();
        switch (RestaurantPlayed())
        {
            case 0: AchievementControl.AchievementServeBurgers(); break;
            case 1: AchievementControl.AchievementServeCakes(); break;
            case 2: AchievementControl.AchievementServeTaco(); AchievementControl.AchievementServeQuesadillas(); break;
            case 3: AchievementControl.AchievementServeDonut(); break;
            case 4: AchievementControl.AchievementServeSandwich(); break;
            case 5: AchievementControl.AchievementServeRolls(); break;
            case 6: AchievementControl.AchievementServePizza(); break;
            case 7: AchievementControl.AchievementServeFish(); AchievementControl.AchievementServeLobster(); DailyTaskControl.DailyGoalServeShrimps(); break;
            default: AchievementControl.AchievementServeSudaes(); AchievementControl.AchievementServeFloats(); break;
        }
    }

    private void CheckCombo()
    {
        comboCount = Time.time - lastServeTime <= GameSetting.timeCoutCombo ? comboCount + 1 : 1;
        lastServeTime = Time.time;
        if (comboCount >= 3 && comboPrefab)
        {
            GameObject combo = Instantiate(comboPrefab);
            combo.transform.SetParent(canvasParent ? canvasParent.transform : transform, false);
            ComboController controller = combo.GetComponent<ComboController>();
            if (controller)
            {
                controller.numberCombo = Mathf.Min(comboCount, 5);
            }
            combo.SetActive(true);
        }
    }

    /// <summary>Endless mode: serving the stage's goal moves to the next stage; the seventh ends the run.</summary>
    private void CheckStageEndless()
    {
        stageServed++;
        if (SupportEndless.GoalEndless <= 0 || stageServed < SupportEndless.GoalEndless)
        {
            return;
        }
        stageServed = 0;
        SupportEndless.LevelEndless++;
        if (SupportEndless.LevelEndless < 7)
        {
            EndlessManager.instance.LevelUp(SupportEndless.LevelEndless);
        }
        else
        {
            isEnd = true;
            GameSupport.GameData.gameState = GameState.FINISH_ENDLESS;
            EndlessManager.instance.ShowPopupFinish();
        }
    }

    /// <summary>
    /// A customer ran out of time and left: a lost run in endless mode, a lost level where customers
    /// must not leave (unless that mistake is forgiven); their place is freed for the next customer.
    /// </summary>
    public void CustomerLeft(PlayerController customer)
    {
        customers.Remove(customer);
        SupportTracking.cus_out_hungry++;
        for (int i = 0; i < customer.idFood.Length; i++) if (!customer.served[i]) SupportTracking.CountIdFoodByType(ID_FOOD_TYPE.Hungry, customer.idFood[i]);
        comboCount = 0;
        ShowOrder(customer.menuOrder, null);
        ListOrders[customer.idSlot].GetComponent<ListOrder>().checkCus = false;
        if (GameSetting.isEndlessLv)
        {
            GameSetting.typeError = GameSetting.TypeError.NoCusLeave;
            TopBar.instance.CallGameLostEndless();
            // The next customer comes once the run is continued.
            AddCustomer();
            return;
        }
        if (GameSetting.LevelNoCusMove())
        {
            GameSetting.numTypeError = 3;
            TopBar.instance.CallGameLost();
        }
        AddCustomer();
    }

    /// <summary>Sends away every customer still waiting (the player stops an endless run).</summary>
    public void RemoveCustomer()
    {
        foreach (PlayerController customer in customers.ToArray())
        {
            ShowOrder(customer.menuOrder, null);
            ListOrders[customer.idSlot].GetComponent<ListOrder>().checkCus = false;
            Destroy(customer.gameObject);
        }
        customers.Clear();
        isEnd = true;
    }

    /// <summary>True when the level's target is met: STAR1 coins on coin levels, else STAR1 customers.</summary>
    public static bool IsTargetReached()
    {
        int score = GameSetting.LevelCoin() ? GameSetting.Current_Coins : GameSetting.Current_Cus;
        return score >= GameSetting.STAR1;
    }

    /// <summary>
    /// The level is over: won when the target is met; otherwise the player may buy more of what ran out
    /// (time when it is up, else customers) up to five times a level (when the scene has that popup), or the level is lost.
    /// </summary>
    public void EndLevel()
    {
        if (isEnd)
        {
            return;
        }
        if (IsTargetReached())
        {
            LevelWin();
            return;
        }
        GameObject more = GameSetting.TIME_LEVEL > 0 && timeLeft <= 0f ? _CusBuyTime : _CusBuy;
        int bought = more == _CusBuyTime ? SupportTracking.need_more_time_count : SupportTracking.need_more_cus_count;
        if (bought < 5 && more != null && more.GetComponent<NeedBuyCus>() != null)
        {
            OnPauseGame(false);
            more.SetActive(true);
            return;
        }
        GameSetting.typeError = GameSetting.TypeError.NoEnoughGoal;
        LevelLost();
    }

    /// <summary>More time (seconds) or customers bought on the second-chance popup; play goes on.</summary>
    public void AddMore(float seconds, int customersMore)
    {
        timeLeft += seconds;
        GameSetting.CUS_NUM += customersMore;
        OnResumeGame();
        AddCustomer();
    }

    private void StopLevel()
    {
        isEnd = true;
        Time.timeScale = 1f;
        StopAllCoroutines();
        isAddCustomer = false;
        GameSetting._gameState = GameSetting.GameState.isGameover;
    }

    public void LevelWin()
    {
        StopLevel();
        GameSupport.GameData.gameState = GameState.WIN;
        GameSupport.GameData.changeCoinPantry = true;
        // The coins the map shows going into the pantry, up to the pack's price (UICoinIAP's level 1 or 2).
        int pantryLimit = PlayerPrefs.HasKey("first_time_unlock_pantry") ? GameSetting.totalCoinPantryLevel1 : GameSetting.totalCoinPantryLevel2;
        GameSupport.GameData.totalCoinPantry = Mathf.Min(GameSupport.GameData.totalCoinPantry + GameSetting.Current_Coins + AnimationWin.totalCoinBonus, pantryLimit);
        GameWin.SaveWin();
        GameSetting.WiskEarnDecorate = GameSetting.Current_Coins * GameSetting.PercentTotalWisk / 100;
        GameConstan.AddGem(GameSetting.WiskEarnDecorate, true);
        if (_gameWin)
        {
            if (!_gameWin.GetComponent<GameWin>())
            {
                _gameWin.AddComponent<GameWin>();
            }
            _gameWin.SetActive(true);
        }
    }

    /// <summary>
    /// The level is lost. A loss by a mistake may first be forgiven for whisks, up to five times a level,
    /// when the scene has that popup.
    /// </summary>
    public void LevelLost()
    {
        if (GameLost.isGameLost)
        {
            return;
        }
        if (GameSetting.numTypeError > 0 && SupportTracking.need_more_second_chance < 5 && _fixError != null && _fixError.GetComponent<BoostFixError>() != null)
        {
            OnPauseGame(false);
            _fixError.SetActive(true);
            return;
        }
        StopLevel();
        GameSupport.GameData.gameState = GameState.FAIL;
        GameLost.SaveLost();
        if (_gameLost)
        {
            if (!_gameLost.GetComponent<GameLost>())
            {
                _gameLost.AddComponent<GameLost>();
            }
            _gameLost.SetActive(true);
        }
        else
        {
            GameSetting.ShowGameLost();
        }
    }

    /// <summary>Freezes the level (popups over it tween in unscaled time); showPause opens the pause menu.</summary>
    public void OnPauseGame(bool showPause)
    {
        GameSetting._gameState = GameSetting.GameState.isPause;
        Time.timeScale = 0f;
        if (showPause && pausePopup)
        {
            pausePopup.SetActive(true);
        }
    }

    public void OnResumeGame()
    {
        if (isEnd)
        {
            return;
        }
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1f;
    }

    /// <summary>Shows or hides the map's top bar (coins, whisks) over the level, e.g. while a shop is open.</summary>
    public void OnSetActiveTopbarMap(bool active)
    {
        if (topBarMap)
        {
            topBarMap.SetActive(active);
        }
    }

    public void coinsPopupShow()
    {
        GameSetting.coinsPopupShow();
    }

    /// <summary>Leaves the finished level for the map (scene 2).</summary>
    public void backToMap()
    {
        Time.timeScale = 1f;
        GameSetting.inGamePlay = false;
        GameSetting.Num_Levels = GameConstan.GetLevelOpen();
        GameSupport.GameSupportUI.OnLoadNextScene(2);
    }

    /// <summary>A topping went on a burger: it counts for the achievement and the daily goals, and the dishes
    /// holding a burger that a waiting customer ordered stand out.</summary>
    public void CheckTaskDisk()
    {
        AchievementControl.AchievementAndDailyGoalTopping();
        foreach (GameObject dish in ListDish_Bugger)
        {
            DragOderFood food = dish.GetComponent<DragOderFood>();
            bool wanted = food != null && customers.Exists(c => c.Wants(food.idFood));
            dish.transform.localScale = wanted ? new Vector3(1.1f, 1.1f, 1f) : Vector3.one;
        }
    }

    public void UseBoostNotFire()
    {
        NotFireBoost.isUsedFromPause = false;
        GameConstan.notFire = true;
        GameConstan.AddNumberNotFire(-1);
    }

    public void UseBoostDoubleCoin()
    {
        BoostDoubleCoin.isUsedFromPause = false;
        GameConstan.doubleCoin = true;
        GameConstan.AddNumberDoubleCoin(-1);
        DailyTaskControl.OnAddScoreUseXBoost();
    }

    /// <summary>Turns fast cooking on and halves what is cooking now.</summary>
    public void UseBoostFastCook()
    {
        BoostFastCook.isUsedFromPause = false;
        GameConstan.fastCooking = true;
        GameConstan.AddNumberFastCook(-1);
        foreach (TimeCooking t in GetComponentsInChildren<TimeCooking>()) t.UsedBoostFastCook();
        foreach (TimeCooking2 t in GetComponentsInChildren<TimeCooking2>()) t.UsedBoostFastCook();
        foreach (TimeCooking5 t in GetComponentsInChildren<TimeCooking5>()) t.UsedBoostFastCook();
        foreach (TimeCooking8 t in GetComponentsInChildren<TimeCooking8>()) t.UsedBoostFastCook();
    }

    /// <summary>The customer who has waited longest gets their whole order at once (serve-fast booster).</summary>
    public bool ServeFirstCustomer()
    {
        if (customers.Count == 0 || isEnd)
        {
            return false;
        }
        customers[0].cupcakeEat();
        DailyTaskControl.DailyGoalUseGroceries();
        return true;
    }

    /// <summary>Customers' patience stands still for seconds (stop-time booster).</summary>
    public void StopTime(float seconds)
    {
        stopTimeLeft = seconds;
        DailyTaskControl.DailyGoalUseHappyHour();
    }
}
