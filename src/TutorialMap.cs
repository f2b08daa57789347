using UnityEngine;

/// <summary>
/// The map's tutorial overlay: one child screen a step (Tutorial[step]). Showing a step marks its
/// tutorial key as seen, so the map does not show it again; step 2 ("TutorialMap2") ends only when
/// the player taps the level, through FinishTutorial.
/// </summary>
public class TutorialMap : MonoBehaviour
{
    public static TutorialMap instance;

    public static int currentStep = -1;

    public static bool isTutorialMap;

    public GameObject[] Tutorial;

    private void Awake()
    {
        instance = this;
        isTutorialMap = false;
        currentStep = -1;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Shows the screen of the step and hides the others.
    /// </summary>
    public void SetStep(int step)
    {
        currentStep = step;
        isTutorialMap = true;
        gameObject.SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (Tutorial[i])
            {
                Tutorial[i].SetActive(i == step);
            }
        }
        string key = GetKeyOfStep(step);
        if (key != null)
        {
            DataSyncUtils.SetInt(key, 1);
        }
    }

    /// <summary>
    /// Ends the running step: saves its tutorial key and hides the overlay.
    /// </summary>
    public void FinishTutorial(string style)
    {
        isTutorialMap = false;
        DataSyncUtils.SetInt(style, 1);
        gameObject.SetActive(false);
    }

    private static string GetKeyOfStep(int step)
    {
        switch (step)
        {
            case 0: return "TutorialSubHeart";
            case 1: return "TutorialMap1";
            case 4: return "TutorialLevel13";
            case 6: return "TutorialLevel8";
            case 20: return "TutorialEnterStar1";
            case 22: return "TutorialOpenRestaurant";
            case 28: return "TutorialEnterStar2";
            case 41: return SupportEndless.KEY_OPEN_ENDLESS;
            default: return null;
        }
    }
}
