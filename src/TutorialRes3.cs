using UnityEngine;

/// <summary>
/// Donut pan tutorial, shown once on the first level of its restaurant: while it runs the first
/// vanilla donut does not finish cooking; handB1 points at it instead.
/// </summary>
public class TutorialRes3 : MonoBehaviour
{
    public static bool isTutorial;
    public static TutorialRes3 instance;
    public GameObject handB1;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        isTutorial = !PlayerPrefs.HasKey("TutorialRes3") && GameManage.Restaurant(GameSetting.Num_Levels) != GameManage.Restaurant(GameSetting.Num_Levels - 1);
        if (!isTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>The tutorial is seen: it is saved and not shown again.</summary>
    public void FinishTutorial()
    {
        isTutorial = false;
        DataSyncUtils.SetInt("TutorialRes3", 1);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        isTutorial = false;
    }
}
