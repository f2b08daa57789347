/*
 * Sets up the ingredient sprites and topping objects for one burger station each time it is
 * enabled, then shows a tutorial on its first frame. Awake stores the component in the static
 * instance field, which SupportTracking checks to size its food tables. OnEnable swaps the topping
 * images and fills List_Burger from the sprite atlas using GameSetting prefixes. Start chooses a
 * gameplay or decorate tutorial from saved flags.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class FoodManage : MonoBehaviour
{
	public static FoodManage instance;
	public GameObject Tomato, Lettuce, Chesse, Bacon;
	public GameObject[] List_Food_Order = new GameObject[7];
	public GameObject[] List_Food = new GameObject[7];
	public Image imgCheese, imgBacon, imgLettuce, imgBun, imgMeat, imgTomato;
	public SkeletonGraphic[] Meat;
	public SkeletonGraphic Trash;
	public SkeletonGraphic[] SpineBurger;
	public GameObject tutorialDecorate, tutorialGamePlay;
	public Sprite[] List_Burger;
	public Sprite imgCoca;
	public SpriteAtlas atlas;

	private void Awake()
	{
		instance = this;
	}
	private void OnEnable()
	{
		// Each sprite name is a GameSetting prefix plus a fixed base name. A name missing from the
		// atlas leaves the Image with a null sprite.
		imgMeat.sprite = LoadImage(GameSetting.MeatUp + "topping-meat");
		imgBun.sprite = LoadImage(GameSetting.BurgerUp + "bun");
		imgTomato.sprite = LoadImage(GameSetting.TomatoUp + "tomato");
		imgLettuce.sprite = LoadImage(GameSetting.LettuceUp + "salad");
		imgCheese.sprite = LoadImage(GameSetting.CheeseUp + "cheese");
		imgBacon.sprite = LoadImage(GameSetting.BaconUp + "bacon");
		// Each higher FoodID1 value adds toppings on top of the previous set, so 3 shows cheese,
		// lettuce and bacon. A value outside 1 to 4 activates none, and nothing here hides a
		// topping that is already shown.
		switch(GameSetting.FoodID1)
		{
			case 1:
				Chesse.SetActive(true);
				break;
			case 2:
				Chesse.SetActive(true);
				Lettuce.SetActive(true);
				break;
			case 3:
				Chesse.SetActive(true);
				Lettuce.SetActive(true);
				Bacon.SetActive(true);
				break;
			case 4:
				Lettuce.SetActive(true);
				Tomato.SetActive(true);
				Chesse.SetActive(true);
				Bacon.SetActive(true);
				break;
		}
		LoadFoodBurger();
	}
	void Start()
	{
		if(!GameSetting.isDecorate)
		{
			if(TutorialController.HasTutorial("TutorialBacon"))
			{
				// Resetting the scale and zeroing both offsets makes the tutorial's RectTransform
				// stretch over Canvas/Panel.
				GameObject Tutorial = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
				Tutorial.transform.parent = GameObject.Find("Canvas/Panel").transform;
				Tutorial.name = "Tutorial";
				Tutorial.transform.localScale = Vector3.one;
				Tutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
				Tutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
				Tutorial.SetActive(true);
			}
		}
		else
		{
			// The saved flag plus the presence of the Dem1car1 key decide the branch. Flag without
			// key closes the tutorial, flag with key resumes at step 3, and otherwise a pending
			// tutorial starts at step 0.
			if(PlayerPrefsX.GetInt("DecorateBurgercar1", 0) == 1 && !PlayerPrefs.HasKey("Dem1car1"))
			{
				tutorialDecorate.SetActive(false);
				DataSyncUtils.SetInt("TutorialDecorate", 1);
				DataSyncUtils.SetInt("DecorateBurgercar1", 1);
				if(PlayerPrefsX.GetInt("DecorateBurgercar1", 0) == 0)
					DataSyncUtils.SetInt("DecorateBurgerUsecar", 1);
			}
			else if(PlayerPrefsX.GetInt("DecorateBurgercar1", 0) == 1 && PlayerPrefs.HasKey("Dem1car1"))
			{
				tutorialDecorate.SetActive(true);
				TutorialDecorate.instance.SetStep(3);
				TutorialDecorate.isTutorial = true;
			}
			else if(TutorialController.HasTutorial("TutorialDecorate"))
			{
				tutorialDecorate.SetActive(true);
				TutorialDecorate.isTutorial = true;
				TutorialDecorate.instance.SetStep(0);
			}
		}
		if(GameSetting.ScreenIpad())
			Trash.transform.localPosition = new Vector3(-145, -467, 0);
	}
	/// <summary>
	/// Returns null instead of throwing when the atlas lookup fails. A found sprite is renamed to
	/// the requested name.
	/// </summary>
	public Sprite LoadImage(string name)
	{
		Sprite sprite = null;
		try
		{
			sprite = atlas.GetSprite(name);
		}
		catch(System.Exception)
		{
		}
		if(sprite != null)
			sprite.name = name;
		return sprite;
	}
	private void LoadFoodBurger()
	{
		imgCoca = LoadImage(GameSetting.SodaUp + "soda");
		// Writes indices 0 to 4, so List_Burger must hold at least five entries.
		for(int i = 0; i < 5; i++)
			List_Burger[i] = LoadImage(GameSetting.BurgerUp + "burger" + (i + 1));
	}
	private void OnDestroy()
	{
		List_Burger = new Sprite[] { };
	}
}
