using UnityEngine;

/// <summary>
/// Event tutorial, shown once; cooking clocks stand still while isTutorial is true.
/// </summary>
public class TutorialNoel : MonoBehaviour
{
    public static bool isTutorial;

    private void Start()
    {
        isTutorial = !PlayerPrefs.HasKey("TutorialNoel") && true;
        if (!isTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>The tutorial is seen: it is saved and not shown again.</summary>
    public void FinishTutorial()
    {
        isTutorial = false;
        DataSyncUtils.SetInt("TutorialNoel", 1);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        isTutorial = false;
    }
}
