/*
 * Drives the gameplay tutorials. Tutorial holds one overlay per step number. Start picks an entry
 * step from the current level and the completion keys, and SetStep moves between steps, showing
 * only that step's overlay. Other objects read the static instance, CurrentStep and isTutorial.
 * Each tutorial is marked done when FinishTutorial stores its key, which makes HasTutorial false
 * afterwards.
 */
using GameSupport;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialController : MonoBehaviour
{
	/// <summary>
	/// Must run before TutorialOff or other callers use instance; it also caches the first pan,
	/// first burger dish and the drink machine from GameManage.
	/// </summary>
	private void OnEnable()
	{
		TutorialController.instance = this;
		this.btnPanT1 = GameManage.instance.Round_Pan[0];
		this.btnDish1 = GameManage.instance.ListDish_Bugger[0];
		this.Coke = GameManage.instance.Coke1;
		// Tutorials for levels already passed are marked done so they never start. For example,
		// with level 5 open the TimeBar, Combo and RushHour keys are set, but BaconCheese needs
		// more than 5.
		if (GameConstan.GetLevelOpen() > 2)
		{
			DataSyncUtils.SetInt("TutorialTimeBar", 1);
		}
		if (GameConstan.GetLevelOpen() > 4)
		{
			DataSyncUtils.SetInt("TutorialRushHour", 1);
		}
		if (GameConstan.GetLevelOpen() > 5)
		{
			DataSyncUtils.SetInt("TutorialBaconCheese", 1);
		}
		if (GameConstan.GetLevelOpen() > 3)
		{
			DataSyncUtils.SetInt("TutorialCombo", 1);
		}
		if (GameConstan.GetLevelOpen() > 7)
		{
			DataSyncUtils.SetInt("TutorialTimer", 1);
		}
		if (GameConstan.GetLevelOpen() > 9)
		{
			DataSyncUtils.SetInt("TutorialTomato", 1);
		}
	}

	private void Start()
	{
		// On iPad the black mask and hand of steps 26 and 14 are moved to match the scaled layout.
		if (GameSetting.ScreenIpad())
		{
			this.Tutorial[26].transform.Find("black").localPosition = new Vector3(-121f, 428f, 0f);
			this.Tutorial[26].transform.Find("hand").localPosition = new Vector3(-121f, 429f, 0f);
			this.Tutorial[14].transform.Find("black").localPosition = new Vector3(-382f, 445f, 0f);
			this.Tutorial[14].transform.Find("hand").localPosition = new Vector3(-382f, 445f, 0f);
		}
		// Only the first matching branch runs, so each level opens at most one tutorial: level 1 →
		// step 10, 2 → 28, 3 → 11, 4 → 26, 5 → 27, 7 → 14, 9 → 22.
		if (TutorialController.HasTutorial("TutorialDay1") && GameSetting.Num_Levels == 1)
		{
			TutorialController.isTutorial = true;
			this.SetStep(10);
		}
		else if (GameSetting.Num_Levels == 9 && TutorialController.HasTutorial("TutorialTomato"))
		{
			TutorialController.isTutorial = true;
			this.SetStep(22);
		}
		else if (GameSetting.Num_Levels == 4 && TutorialController.HasTutorial("TutorialRushHour"))
		{
			TutorialController.isTutorial = true;
			this.SetStep(26);
		}
		else if (GameSetting.Num_Levels == 5 && TutorialController.HasTutorial("TutorialBaconCheese"))
		{
			TutorialController.isTutorial = true;
			this.SetStep(27);
		}
		else if (GameSetting.Num_Levels == 3 && TutorialController.HasTutorial("TutorialCombo"))
		{
			TutorialController.isTutorial = true;
			this.SetStep(11);
		}
		else if (GameSetting.Num_Levels == 2 && TutorialController.HasTutorial("TutorialTimeBar"))
		{
			TutorialController.isTutorial = true;
			this.SetStep(28);
			UnityAnalyticsManager.tutorial_03();
		}
		else if (GameSetting.Num_Levels == 7 && TutorialController.HasTutorial("TutorialTimer"))
		{
			TutorialController.isTutorial = true;
			this.SetStep(14);
		}
		else
		{
			// With no pending tutorial for this level the controller hides itself.
			TutorialController.isTutorial = false;
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the step in CurrentStep and, for most cases, shows only that step's overlay. A value
	/// outside 0–28 only updates CurrentStep.
	/// </summary>
	public void SetStep(int step)
	{
		TutorialController.CurrentStep = step;
		switch (step)
		{
		case 0:
			TutorialController.CurrentStep = 0;
			this.ActiveTutorial(step);
			break;
		case 1:
			TutorialController.CurrentStep = 1;
			this.ActiveTutorial(step);
			break;
		case 2:
			TutorialController.CurrentStep = 2;
			this.ActiveTutorial(step);
			break;
		case 3:
			// Step 3 keeps step 2's overlay and just enables its hand and drag handling.
			TutorialController.CurrentStep = 3;
			this.Tutorial[2].transform.Find("hand").gameObject.SetActive(true);
			this.Tutorial[2].transform.Find("hand").gameObject.GetComponent<DragButton>().enabled = true;
			break;
		case 4:
		{
			TutorialController.CurrentStep = 4;
			this.ActiveTutorial(step);
			// The dish button in step 4 is set to food id 2, and the pan's MeatCompletel flag is
			// cleared.
			DragOderFood component = this.Tutorial[4].transform.Find("btnDish1").GetComponent<DragOderFood>();
			component.idFood = 2;
			this.btnPanT1.GetComponent<DragButton>().MeatCompletel = false;
			UnityAnalyticsManager.tutorial_02();
			break;
		}
		case 5:
			TutorialController.CurrentStep = 5;
			this.ActiveTutorial(step);
			this.btnDish1.transform.Find("BurgerSpine").gameObject.SetActive(false);
			break;
		case 6:
			TutorialController.CurrentStep = 6;
			this.ActiveTutorial(step);
			break;
		case 7:
			TutorialController.CurrentStep = 7;
			this.ActiveTutorial(step);
			UnityAnalyticsManager.tutorial_01();
			break;
		case 8:
			TutorialController.CurrentStep = 8;
			this.ActiveTutorial(step);
			this.Coke.SetActive(true);
			break;
		case 9:
		{
			TutorialController.CurrentStep = 9;
			this.ActiveTutorial(step);
			// Child indexes set the path: the glass graphic is child 1 of child 1 and the machine
			// is child 0. Both animations are rebuilt so that the new startingAnimation takes
			// effect.
			SkeletonGraphic component2 = this.Coke.transform.GetChild(1).transform.GetChild(1).GetComponent<SkeletonGraphic>();
			SkeletonGraphic component3 = this.Coke.transform.GetChild(0).GetComponent<SkeletonGraphic>();
			if (component2 != null && component3 != null)
			{
				component2.startingAnimation = "coca" + GameSetting.SodaUp;
				component3.startingAnimation = string.Empty + GameSetting.CokeUp;
				component2.timeScale = DragButton.TimeSpineGlass;
				component2.Initialize(true);
				component3.Initialize(true);
			}
			else
			{
				Debug.LogError(string.Concat(new object[]
				{
					"glass.name = ",
					(component2 != null) ? component2.name : "null",
					" -- machine.name =",
					(component3 != null) ? component3.name : "null"
				}));
			}
			this.Coke.SetActive(true);
			break;
		}
		case 10:
			TutorialController.CurrentStep = 10;
			this.ActiveTutorial(step);
			UnityAnalyticsManager.tutorial_start();
			break;
		case 11:
			TutorialController.CurrentStep = 11;
			if (GameSetting.ScreenIpad())
			{
				this.Tutorial[11].transform.Find("black").localPosition = new Vector3(40f, 380f, 0f);
				this.Tutorial[11].transform.Find("hand").localPosition = new Vector3(40f, 380f, 0f);
			}
			this.ActiveTutorial(step);
			break;
		case 12:
			TutorialController.CurrentStep = 12;
			// Steps 12 to 20 run with the top bar's combo tutorial active; step 21 removes it.
			TopBar.instance.ActiveTutorialCombo();
			this.ActiveTutorial(step);
			break;
		case 13:
			TutorialController.CurrentStep = 13;
			this.ActiveTutorial(step);
			break;
		case 14:
			TutorialController.CurrentStep = 14;
			this.ActiveTutorial(step);
			break;
		case 15:
			TutorialController.CurrentStep = 15;
			this.ActiveTutorial(step);
			break;
		case 16:
			TutorialController.CurrentStep = 16;
			this.ActiveTutorial(step);
			break;
		case 17:
			TutorialController.CurrentStep = 17;
			this.ActiveTutorial(step);
			break;
		case 18:
			TutorialController.CurrentStep = 18;
			this.ActiveTutorial(step);
			break;
		case 19:
			TutorialController.CurrentStep = 19;
			this.ActiveTutorial(step);
			break;
		case 20:
			TutorialController.CurrentStep = 20;
			this.ActiveTutorial(step);
			break;
		case 21:
			TutorialController.CurrentStep = 21;
			TopBar.instance.RemoveTutorialCombo();
			this.ActiveTutorial(step);
			UnityAnalyticsManager.tutorial_05();
			break;
		case 22:
			TutorialController.CurrentStep = 22;
			this.ActiveTutorial(step);
			break;
		case 23:
			TutorialController.CurrentStep = 23;
			this.ActiveTutorial(step);
			break;
		case 24:
			TutorialController.CurrentStep = 24;
			this.ActiveTutorial(step);
			UnityAnalyticsManager.tutorial_06();
			break;
		case 25:
			TutorialController.CurrentStep = 25;
			this.ActiveTutorial(step);
			break;
		case 26:
			TutorialController.CurrentStep = 26;
			this.ActiveTutorial(step);
			break;
		case 27:
			TutorialController.CurrentStep = 27;
			this.ActiveTutorial(step);
			break;
		case 28:
			TutorialController.CurrentStep = 28;
			this.ActiveTutorial(step);
			break;
		}
	}

	/// <summary>
	/// Activates the target first, then hides every other non-null entry. The index must be within
	/// the array, and its entry must exist, or the call throws.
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

	public void FinishTutorialDay1()
	{
		TutorialController.isTutorial = false;
		base.gameObject.SetActive(false);
		DataSyncUtils.SetInt("TutorialDay1", 1);
	}

	public void FinishTutorial(string style)
	{
		TutorialController.isTutorial = false;
		base.gameObject.SetActive(false);
		DataSyncUtils.SetInt(style, 1);
	}

	public void ClickCoin()
	{
	}

	/// <summary>
	/// True while the tutorial's completion key has never been saved.
	/// </summary>
	public static bool HasTutorial(string style)
	{
		return !PlayerPrefs.HasKey(style);
	}

	public static TutorialController instance;

	public GameObject[] Tutorial;

	public static int CurrentStep;

	public static bool isTutorial;

	public GameObject handB5;

	public GameObject btnPanT1;

	public GameObject btnDish1;

	public GameObject Coke;

	public GameObject starAnim;
}
