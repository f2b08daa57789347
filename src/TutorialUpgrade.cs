using UnityEngine;

/// <summary>
/// Tutorial of the upgrade screen, run until the "TutorialUpgrade" key is saved. Each step shows
/// its own overlay from Tutorial; the upgrade popups read isTutorial and currentStep.
/// </summary>
public class TutorialUpgrade : MonoBehaviour
{
    public static TutorialUpgrade instance;

    public static bool isTutorial;

    public int currentStep;

    public GameObject[] Tutorial;

    void OnEnable()
    {
        instance = this;
    }

    /// <summary>
    /// The tutorial belongs to the upgrade screen; leaving the screen ends it for the other screens.
    /// </summary>
    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
            isTutorial = false;
        }
    }

    void Start()
    {
        if (PlayerPrefs.HasKey("TutorialUpgrade"))
        {
            isTutorial = false;
            gameObject.SetActive(false);
            return;
        }
        isTutorial = true;
        SetStep(0);
    }

    public void SetStep(int step)
    {
        currentStep = step;
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if ((bool)Tutorial[i])
            {
                Tutorial[i].SetActive(i == step);
            }
        }
    }

    public void FinishTutorial()
    {
        currentStep = 0;
        isTutorial = false;
        DataSyncUtils.SetInt("TutorialUpgrade", 1);
        gameObject.SetActive(false);
    }
}
