using UnityEngine;

/// <summary>
/// Donut pan tutorial: while it runs the first vanilla donut does not finish cooking; handB1 points at
/// it instead.
/// </summary>
public class TutorialRes3 : MonoBehaviour
{
    public static TutorialRes3 instance;
    public static bool isTutorial;
    public GameObject handB1;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Shown once, on the first donut level.
        isTutorial = !PlayerPrefs.HasKey("TutorialDay1Res4") && GameSetting.Num_Levels == 71;
        if (!isTutorial)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        isTutorial = false;
    }
}
