using UnityEngine;

/// <summary>
/// Customer tutorial, shown once on the first level where no customer may leave hungry; isTutorial
/// is true while it shows.
/// </summary>
public class TutorialCustomer : MonoBehaviour
{
    public static bool isTutorial;

    private void Start()
    {
        isTutorial = !PlayerPrefs.HasKey("TutorialCustomer") && GameSetting.LevelNoCusMove();
        if (!isTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>The tutorial is seen: it is saved and not shown again.</summary>
    public void FinishTutorial()
    {
        isTutorial = false;
        DataSyncUtils.SetInt("TutorialCustomer", 1);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        isTutorial = false;
    }
}
