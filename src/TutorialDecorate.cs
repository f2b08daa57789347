/*
 * Shows one tutorial panel at a time from an inspector-filled array and keeps the current step in
 * static fields that other code can read. Finishing saves completion flags through DataSyncUtils
 * and hides the object. HasTutorial returns true while a style's key is still absent.
 */
using UnityEngine;

public class TutorialDecorate : MonoBehaviour
{
	public static TutorialDecorate instance = null;

	public GameObject[] Tutorial;

	public static int CurrentStep = 0;

	public static bool isTutorial = false;

	private void OnEnable()
	{
		instance = this;
	}

	private void Start()
	{
	}

	public void SetStep(int step)
	{
		CurrentStep = step;
		// Values outside 0 to 4 only change CurrentStep and show no panel.
		switch (step)
		{
		case 0:
			CurrentStep = 0;
			ActiveTutorial(step);
			break;
		case 1:
			CurrentStep = 1;
			if (GameSetting.ScreenIpad())
			{
				// On iPad-shaped screens, the child named "black" is moved to fixed coordinates;
				// that child must exist.
				Tutorial[1].transform.Find("black").localPosition = new Vector3(-152f, -621f, 0f);
			}
			ActiveTutorial(step);
			break;
		case 2:
			CurrentStep = 2;
			ActiveTutorial(step);
			UnityAnalyticsManager.tutorial_11();
			break;
		case 3:
			CurrentStep = 3;
			ActiveTutorial(step);
			break;
		case 4:
			CurrentStep = 4;
			if (GameSetting.ScreenIpad())
			{
				Tutorial[4].transform.Find("black").localPosition = new Vector3(-20f, -355f, 0f);
			}
			ActiveTutorial(step);
			break;
		}
	}

	/// <summary>
	/// Activates the target panel before hiding the others. The target must be in range and
	/// non-null, while null entries in the rest of the array are skipped.
	/// </summary>
	public void ActiveTutorial(int number)
	{
		Tutorial[number].SetActive(true);
		for (int i = 0; i < Tutorial.Length; i++)
		{
			if (i != number && (bool)Tutorial[i])
			{
				Tutorial[i].SetActive(false);
			}
		}
	}

	public void ClickBuyTime()
	{
		DataSyncUtils.SetInt("TutorialLevel7", 1);
		BuyTimeDecorateControl.instance.ClickButtonBuy();
	}

	public void ClickCarTutorial()
	{
		ClickDecorateBurger.instance.ClickCarTutorial();
	}

	public void FinishTutorialDecorate()
	{
		CurrentStep = 0;
		isTutorial = false;
		DataSyncUtils.SetInt("TutorialDecorate", 1);
		base.gameObject.SetActive(false);
	}

	public void FinishTutorial(string style)
	{
		DataSyncUtils.SetInt("TutorialLevel7", 1);
		isTutorial = false;
		base.gameObject.SetActive(false);
		DataSyncUtils.SetInt(style, 1);
	}

	public static bool HasTutorial(string style)
	{
		if (!PlayerPrefs.HasKey(style))
		{
			return true;
		}
		return false;
	}
}
