using UnityEngine;

/// <summary>
/// Restaurant tutorial shown once, on the first level of the restaurant whose scene holds it;
/// isTutorial is true while it shows.
/// </summary>
public class TutorialRes2 : MonoBehaviour
{
    public static bool isTutorial;

    private void Start()
    {
        isTutorial = !PlayerPrefs.HasKey("TutorialRes2") && GameManage.Restaurant(GameSetting.Num_Levels) != GameManage.Restaurant(GameSetting.Num_Levels - 1);
        if (!isTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>The tutorial is seen: it is saved and not shown again.</summary>
    public void FinishTutorial()
    {
        isTutorial = false;
        DataSyncUtils.SetInt("TutorialRes2", 1);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        isTutorial = false;
    }
}
