using UnityEngine;

/// <summary>
/// Seafood restaurant tutorial, created by FoodManager5 while "TutorialLettuce" is unseen and shown
/// step by step: each step shows its object in Tutorial.
/// </summary>
public class TutorialRestaurant1 : MonoBehaviour
{
    public static TutorialRestaurant1 instance;
    public static bool isTutorial;
    public static int CurrentStep;
    public GameObject[] Tutorial;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        isTutorial = HasTutorial("TutorialLettuce");
        if (isTutorial)
        {
            SetStep(0);
        }
        else
        {
            gameObject.SetActive(false);
        }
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

    public void SetStep(int step)
    {
        CurrentStep = step;
        for (int i = 0; Tutorial != null && i < Tutorial.Length; i++)
        {
            if (Tutorial[i])
            {
                Tutorial[i].SetActive(i == step);
            }
        }
    }

    /// <summary>The tutorial is seen: it is saved and not shown again.</summary>
    public void FinishTutorial()
    {
        isTutorial = false;
        DataSyncUtils.SetInt("TutorialLettuce", 1);
        Destroy(gameObject);
    }
}
