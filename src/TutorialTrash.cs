using UnityEngine;

/// <summary>
/// Trash-bin tutorial, shown once on the first level where nothing may go in the bin; isTutorial is
/// true while it shows.
/// </summary>
public class TutorialTrash : MonoBehaviour
{
    public static bool isTutorial;

    private void Start()
    {
        isTutorial = !PlayerPrefs.HasKey("TutorialTrash") && GameSetting.LevelNoTrash();
        if (!isTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>The tutorial is seen: it is saved and not shown again.</summary>
    public void FinishTutorial()
    {
        isTutorial = false;
        DataSyncUtils.SetInt("TutorialTrash", 1);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        isTutorial = false;
    }
}
