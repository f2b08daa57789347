using System;
using UnityEngine;

/// <summary>
/// Holds the prefab of a daily-goal row, and clears the daily scores when a new day starts.
/// </summary>
public class DailyData : MonoBehaviour
{
    public static DailyData intance;

    public GameObject prefabItemDailyGoal;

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

    /// <summary>
    /// Every task type starts the new day at 0: scores are counted for all types, picked or not.
    /// </summary>
    public void ResetScore()
    {
        foreach (DailyType type in Enum.GetValues(typeof(DailyType)))
        {
            DataSyncUtils.DeleteKey("DailyScore" + type);
            DataSyncUtils.DeleteKey("DailyLevelDone" + type);
            DataSyncUtils.DeleteKey("DailyGoalAlert" + type);
        }
    }
}
