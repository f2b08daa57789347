using UnityEngine;

/// <summary>
/// Restaurant tutorial shown once on level 101 (key "TutorialSubwayDay1"); isTutorial is true while it
/// shows.
/// </summary>
public class TutorialRes7 : MonoBehaviour
{
    public static bool isTutorial;

    private void Start()
    {
        isTutorial = !PlayerPrefs.HasKey("TutorialSubwayDay1") && GameSetting.Num_Levels == 101;
        if (!isTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>The tutorial is seen: it is saved and not shown again.</summary>
    public void FinishTutorial()
    {
        isTutorial = false;
        DataSyncUtils.SetInt("TutorialSubwayDay1", 1);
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
