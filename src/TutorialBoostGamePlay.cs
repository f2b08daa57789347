using UnityEngine;

/// <summary>
/// In-level booster tutorial, shown once on level 8 (the lollipop) and on level 10 (the happy hour);
/// countCus counts the customers given a fixed order while it runs.
/// </summary>
public class TutorialBoostGamePlay : MonoBehaviour
{
    public static bool isTutorial;
    public static int countCus;

    private static string Key
    {
        get { return GameSetting.Num_Levels == 8 ? "TutorialUseCake" : "TutorialBoostHappyHour"; }
    }

    private void Start()
    {
        isTutorial = (GameSetting.Num_Levels == 8 || GameSetting.Num_Levels == 10) && HasTutorial(Key);
        if (!isTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>The tutorial is seen: it is saved and not shown again.</summary>
    public void FinishTutorial()
    {
        isTutorial = false;
        DataSyncUtils.SetInt(Key, 1);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        isTutorial = false;
    }

    /// <summary>True while the tutorial saved under that key has not been seen.</summary>
    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }
}
