using UnityEngine;

/// <summary>
/// Seafood restaurant tutorial, shown step by step: each step shows its object in Tutorial.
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

    private void OnDestroy()
    {
        isTutorial = false;
    }

    /// <summary>
    /// True while the tutorial saved under that key has not been seen.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }

    public void SetStep(int step)
    {
        CurrentStep = step;
        if (Tutorial == null)
        {
            return;
        }
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (Tutorial[i])
            {
                Tutorial[i].SetActive(i == step);
            }
        }
    }
}
