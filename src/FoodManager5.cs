/*
 * Sets up the seafood restaurant scene by pulling sprites and Spine skeleton data out of the
 * GameSetting lookup dictionaries, using keys built from the current upgrade levels. OnEnable
 * fills in the background, the ingredient buttons and the one visible soda machine for the chosen
 * food set. Start then shows the lettuce tutorial if it is pending and loads the per-level food
 * sprites and cooking and dish skeletons, or only the soup machine in decoration mode. MoveOrder5
 * reads the sprite arrays, soda1 and soup through the static instance, so they must be filled
 * before order icons start. SetStateSoup later plays the soup machine animation at a speed derived
 * from the soup time.
 */
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FoodManager5 : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened manager is the one other scripts reach.
    /// </summary>
    public static FoodManager5 instance;

    public Image btnLemon, btnMachine, btnSauceFish, btnSauceLobster, btnLettuce, btnFish, btnLobster, bg, table;

    public Sprite[] ListFoodFish;

    public Sprite[] ListFoodLobster;

    /// <summary>
    /// Indexed by CokeMachineUp - 1 in OnEnable, so at least three entries are expected.
    /// </summary>
    public Image[] ListSodaMachine;

    public SkeletonGraphic[] SpineDishFish;

    public SkeletonGraphic[] SpineDishLobster;

    public SkeletonGraphic[] SpineFishCook;

    public SkeletonGraphic[] SpineLobsterCook;

    /// <summary>
    /// Replaced in OnEnable by the "Machine_Coke" entry, so a value set in the Inspector does not
    /// survive enabling.
    /// </summary>
    public SkeletonDataAsset SpineMachinCoke;

    public SkeletonDataAsset SpineSoda;

    /// <summary>
    /// soda1 is set in Awake and soup in LoadFoodSoup; MoveOrder5 shows them for order ids 9 and
    /// 10.
    /// </summary>
    public Sprite soda1, soup;

    public SkeletonGraphic SoupMachine;

    public Image top, bot;

    public GameObject tutorialGamePlay1;
    public GameObject[] List_Food_Order;
    public GameObject[] List_Food;

    private void Awake()
    {
        FoodManager5.instance = this;
        // The key is text plus level, e.g. Soda3Up 2 gives "soda2"; a missing key leaves soda1
        // null.
        soda1 = LoadImage("soda" + GameSetting.Soda3Up);
    }

    private void OnEnable()
    {
        bg.sprite = LoadImage("bg-seafood");
        table.sprite = LoadImage("table-seafood");
        LoadImageFish();

        // FoodID1 1 adds the fish sauce and 2 adds sauce and lemon; any other value shows only the
        // fish loaded just above.
        switch (GameSetting.FoodID1)
        {
            case 1:
                LoadImageSauceFish();
                break;

            case 2:
                LoadImageSauceFish();
                LoadImageLemon();
                break;
        }
        // Each higher FoodID2 adds an ingredient: 1 shows lobster, 2 adds lettuce and 3 adds
        // lobster sauce too; any other value shows no lobster button.
        if (GameSetting.FoodID2 == 1)
        {
            LoadImageLobster();
        }
        else if (GameSetting.FoodID2 == 2)
        {
            LoadImageLettuce();
            LoadImageLobster();
        }
        else if (GameSetting.FoodID2 == 3)
        {
            LoadImageSauceLobster();
            LoadImageLobster();
            LoadImageLettuce();
        }
        if (GameSetting.FoodID3 == 1)
        {
            // e.g. SoupMachineUp 2 looks up "machine02". The button's parent is activated rather
            // than the image itself.
            btnMachine.sprite = LoadImage("machine0" + GameSetting.SoupMachineUp);
            btnMachine.transform.parent.gameObject.SetActive(true);
        }
        // Exactly the machine at index CokeMachineUp - 1 is shown, e.g. level 2 shows index 1
        // only; a level of 0 or above 3 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == GameSetting.CokeMachineUp - 1)
            {
                ListSodaMachine[i].gameObject.SetActive(true);
            }
            else
            {
                ListSodaMachine[i].gameObject.SetActive(false);
            }
        }

        SpineMachinCoke = LoadDataAssetGame("Machine_Coke");
        SpineSoda = LoadDataAssetGame("Glass");
    }

    private void LoadImageLobster()
    {
        btnLobster.sprite = LoadImage("lobster" + GameSetting.ShrimpUp);
        btnLobster.gameObject.SetActive(true);
    }

    private void LoadImageLettuce()
    {
        btnLettuce.sprite = LoadImage("salad" + GameSetting.Lettuce2Up);
        btnLettuce.transform.parent.gameObject.SetActive(true);
    }

    private void LoadImageSauceLobster()
    {
        btnSauceLobster.sprite = LoadImage("sauce-lobster" + GameSetting.SaladsUp);
        btnSauceLobster.gameObject.SetActive(true);
    }

    private void LoadImageSauceFish()
    {
        btnSauceFish.sprite = LoadImage("sauce-fish" + GameSetting.MazineUp);
        btnSauceFish.gameObject.SetActive(true);
    }

    private void LoadImageLemon()
    {
        btnLemon.sprite = LoadImage("lemon" + GameSetting.LemondUp);
        btnLemon.gameObject.SetActive(true);
    }

    private void LoadImageFish()
    {
        btnFish.sprite = LoadImage("fish" + GameSetting.FishUp);
        btnFish.gameObject.SetActive(true);
    }

    private void Start()
    {
        if (!GameSetting.isDecorate)
        {
			//Control Tutorial
            if (TutorialRestaurant1.HasTutorial("TutorialLettuce"))
            {
                GameObject _tutorialGamePlay1 = GameObject.Instantiate(tutorialGamePlay1, Vector3.one, Quaternion.identity) as GameObject;
                _tutorialGamePlay1.transform.parent = GameObject.Find("Canvas/Panel").transform;
                _tutorialGamePlay1.name = "TutorialRes1";
                _tutorialGamePlay1.transform.localScale = Vector3.one;
                _tutorialGamePlay1.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                _tutorialGamePlay1.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                _tutorialGamePlay1.SetActive(true);
            }


            LoadFoodItem();
        }
        else
            LoadFoodSoup();

        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");
    }

    /// <summary>
    /// TryGetValue leaves spNew null for an unknown key, and the empty catch turns a thrown error,
    /// such as a null dictionary or key, into a null result as well.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite spNew = null;
        try
        {
            GameSetting.listSeafood.TryGetValue(name, out spNew);
        }
        catch (Exception)
        {
        }
        return spNew;
    }

    /// <summary>
    /// Same lookup pattern as LoadImage, against the Spine dictionary.
    /// </summary>
    public SkeletonDataAsset LoadDataAssetGame(string name)
    {
        SkeletonDataAsset skeletonDataAsset = null;
        try
        {
            GameSetting.listSpineSeafood.TryGetValue(name, out skeletonDataAsset);
        }
        catch (Exception)
        {
        }
        return skeletonDataAsset;
    }

    //  Load Data And Image (must add image to list)
    private void LoadFoodItem()
    {
        // Four variants per dish, e.g. i = 0 with FishUp 2 gives "fish1-up2", so both sprite
        // arrays need four slots.
        for (int i = 0; i < 4; i++)
        {
            ListFoodFish[i] = LoadImage("fish" + (i + 1) + "-up" + GameSetting.FishUp);
            ListFoodLobster[i] = LoadImage("lobster" + (i + 1) + "-up" + GameSetting.ShrimpUp);
        }
        // Only the first Dish_Bugger_Num dishes get skeleton data; the remaining ones keep their
        // Inspector value. The same holds for the three loops below and their counts.
        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            SpineDishFish[i].skeletonDataAsset = LoadDataAssetGame("FishTable");
        }
        for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
        {
            SpineDishLobster[i].skeletonDataAsset = LoadDataAssetGame("LobsterTable");
        }
        for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
        {
            SpineFishCook[i].skeletonDataAsset = LoadDataAssetGame("Grill");
        }
        for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
        {
            SpineLobsterCook[i].skeletonDataAsset = LoadDataAssetGame("Omar");
        }
        // Shares the soup setup with decoration mode, which calls LoadFoodSoup directly from
        // Start.
        LoadFoodSoup();
    }

    private void LoadFoodSoup()
    {
        if (GameSetting.FoodID3 > 0)
        {
            soup = LoadImage("soup" + GameSetting.SoupUp2);
            SoupMachine.skeletonDataAsset = LoadDataAssetGame("Soup_Machine");
            string aniName = string.Empty;
            // Level 3 maps to "animation", 2 to "animation2", 1 to "animation3"; any other level
            // leaves the name empty.
            if (GameSetting.SoupMachineUp == 3)
            {
                aniName = "animation";
            }
            else if (GameSetting.SoupMachineUp == 2)
            {
                aniName = "animation2";
            }
            else if (GameSetting.SoupMachineUp == 1)
            {
                aniName = "animation3";
            }

            SoupMachine.startingAnimation = aniName;
            // Initialize(true) rebuilds the skeleton with the new starting animation, and freeze
            // then holds it on its first pose until SetStateSoup runs.
            SoupMachine.Initialize(true);
            SoupMachine.freeze = true;
        }
    }

    /// <summary>
    /// Unfreezes the soup machine and plays its level animation once, using the same level-to-name
    /// mapping as LoadFoodSoup.
    /// </summary>
    public void SetStateSoup()
    {
        string aniName = string.Empty;
        if (GameSetting.SoupMachineUp == 3)
        {
            aniName = "animation";
        }
        else if (GameSetting.SoupMachineUp == 2)
        {
            aniName = "animation2";
        }
        else if (GameSetting.SoupMachineUp == 1)
        {
            aniName = "animation3";
        }
        SoupMachine.freeze = false;
        SoupMachine.startingAnimation = aniName;
        SoupMachine.startingLoop = false;
        SoupMachine.Initialize(true);
        // Longer soup times give slower playback, e.g. TimeSoup2 4 gives 4 / 2.667 ≈ 1.5 and a
        // timeScale of about 0.667.
        SoupMachine.timeScale = 1 / (GameSetting.TimeSoup2 / 2.667f);
    }

    /// <summary>
    /// Swaps the food and Spine arrays for empty ones when the manager is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        ListFoodFish = new Sprite[0];
        ListFoodLobster = new Sprite[0];
        SpineFishCook = new SkeletonGraphic[0];
        SpineLobsterCook = new SkeletonGraphic[0];
        SpineDishFish = new SkeletonGraphic[0];
        SpineDishLobster = new SkeletonGraphic[0];
    }
}
