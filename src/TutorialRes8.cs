/*
 * Chooses and steps through restaurant tutorial panels. Start checks tutorial keys in a fixed
 * order, and the first missing key that matches the level or GameSetting.FoodID1 sets the static
 * isTutorial and shows its step. If none matches, the object deactivates itself. Other classes
 * read isTutorial and CurrentStep, and the finish methods clear isTutorial and write the key
 * through DataSyncUtils.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialRes8 : MonoBehaviour
{
	public static TutorialRes8 instance;

	/// <summary>
	/// Panels are indexed by step number, so SetStep(n) needs an entry at index n.
	/// </summary>
	public GameObject[] Tutorial;

	public static int CurrentStep;

	public static bool isTutorial;

	public GameObject handB1;

	public GameObject handB12;

	public GameObject bubble12;

	private GameObject btnPanT1;

	private GameObject btnDish1;

	public TutorialRes8()
	{
	}

	/// <summary>
	/// Refreshes the static instance and the references to GameManage's first pan and first dish on
	/// every enable. Steps 2 and 4 of SetStep use these references.
	/// </summary>
	private void OnEnable()
	{
		TutorialRes8.instance = this;
		this.btnPanT1 = GameManage.instance.Round_Pan[0];
		this.btnDish1 = GameManage.instance.ListDish_Bugger[0];
	}

	private void Start()
	{
		// The level 16 check runs first, so it wins over the flavour checks below.
		if (TutorialRes8.HasTutorial("CakeShopChocolateIcing") && GameSetting.Num_Levels == 16)
		{
			TutorialRes8.isTutorial = true;
			this.SetStep(8);
			return;
		}
		if (GameSetting.FoodID1 == 3 && TutorialRes8.HasTutorial("CakeShopChocolateFlake"))
		{
			TutorialRes8.isTutorial = true;
			this.SetStep(9);
			return;
		}
		if (GameSetting.FoodID1 == 5 && TutorialRes8.HasTutorial("CakeShopBlueBurry"))
		{
			TutorialRes8.isTutorial = true;
			this.SetStep(10);
			return;
		}
		if (GameSetting.FoodID1 == 2 && TutorialRes8.HasTutorial("CakeShopPink"))
		{
			TutorialRes8.isTutorial = true;
			this.SetStep(6);
			return;
		}
		if (GameSetting.FoodID1 == 4 && TutorialRes8.HasTutorial("CakeShopWhite"))
		{
			TutorialRes8.isTutorial = true;
			this.SetStep(7);
			return;
		}
		if (GameSetting.FoodID1 == 1 && TutorialRes8.HasTutorial("CakeShopStrawberry"))
		{
			TutorialRes8.isTutorial = true;
			this.SetStep(11);
			return;
		}
		TutorialRes8.isTutorial = false;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// The chosen panel must exist; null entries among the others are skipped when hiding.
	/// </summary>
	public void ActiveTutorial(int number)
	{
		this.Tutorial[number].SetActive(true);
		for (int i = 0; i < this.Tutorial.Length; i++)
		{
			if (i != number && this.Tutorial[i])
			{
				this.Tutorial[i].SetActive(false);
			}
		}
	}

	public void ClickCoin()
	{
	}

	public void FinishTutorial(string style)
	{
		TutorialRes8.isTutorial = false;
		base.gameObject.SetActive(false);
		DataSyncUtils.SetInt(style, 1);
	}

	public void FinishTutorialDay1()
	{
		TutorialRes8.isTutorial = false;
		base.gameObject.SetActive(false);
		// Hides the first cake spine before recording the icing key.
		FoodManager8.intance.cakeSpine[0].gameObject.SetActive(false);
		DataSyncUtils.SetInt("CakeShopChocolateIcing", 1);
	}

	/// <summary>
	/// True means the tutorial has not been seen yet, because its key is absent from PlayerPrefs.
	/// </summary>
	public static bool HasTutorial(string style)
	{
		if (!PlayerPrefs.HasKey(style))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// CurrentStep is set before the switch, so a step outside 0 to 13 is still recorded but shows
	/// no panel. Step 2 clears the first pan's MeatCompletel, step 4 empties the first dish to id
	/// 0, and step 12 also sends an analytics event.
	/// </summary>
	public void SetStep(int step)
	{
		TutorialRes8.CurrentStep = step;
		switch (step)
		{
			case 0:
			{
				TutorialRes8.CurrentStep = 0;
				this.ActiveTutorial(step);
				break;
			}
			case 1:
			{
				TutorialRes8.CurrentStep = 1;
				this.ActiveTutorial(step);
				break;
			}
			case 2:
			{
				TutorialRes8.CurrentStep = 2;
				this.ActiveTutorial(step);
				this.btnPanT1.GetComponent<DragButton8>().MeatCompletel = false;
				break;
			}
			case 3:
			{
				TutorialRes8.CurrentStep = 3;
				this.ActiveTutorial(step);
				break;
			}
			case 4:
			{
				TutorialRes8.CurrentStep = 4;
				this.ActiveTutorial(step);
				this.btnDish1.GetComponent<DragOrderFood8>().idFood = 0;
				break;
			}
			case 5:
			{
				TutorialRes8.CurrentStep = 5;
				this.ActiveTutorial(step);
				break;
			}
			case 6:
			{
				TutorialRes8.CurrentStep = 6;
				this.ActiveTutorial(step);
				break;
			}
			case 7:
			{
				TutorialRes8.CurrentStep = 7;
				this.ActiveTutorial(step);
				break;
			}
			case 8:
			{
				TutorialRes8.CurrentStep = 8;
				this.ActiveTutorial(step);
				break;
			}
			case 9:
			{
				TutorialRes8.CurrentStep = 9;
				this.ActiveTutorial(step);
				break;
			}
			case 10:
			{
				TutorialRes8.CurrentStep = 10;
				this.ActiveTutorial(step);
				break;
			}
			case 11:
			{
				TutorialRes8.CurrentStep = 11;
				this.ActiveTutorial(step);
				break;
			}
			case 12:
			{
				TutorialRes8.CurrentStep = 12;
				this.ActiveTutorial(step);
				UnityAnalyticsManager.tutorial_22();
				break;
			}
			case 13:
			{
				TutorialRes8.CurrentStep = 13;
				this.ActiveTutorial(step);
				break;
			}
		}
	}
}
