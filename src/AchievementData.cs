using UnityEngine;

/// <summary>
/// Holds the prefab of an achievement row for the achievement list.
/// </summary>
public class AchievementData : MonoBehaviour
{
    public static AchievementData intance;

    public GameObject prefabItemAchievement;

    private void Awake()
    {
        intance = this;
    }

    private void OnDestroy()
    {
        if (intance == this)
        {
            intance = null;
        }
    }
}
