using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's banner for a completed daily task. It shows for a few seconds, then the map goes on
/// with its next alert.
/// </summary>
public class UIDailyTaskAlert : MonoBehaviour
{
    public Text txtName;
    public Text txtContent;
    public float timeShow = 2.5f;

    public void OnSetData(DailyItem dailyItem)
    {
        txtName.text = dailyItem.name;
        txtContent.text = dailyItem.content;
        CancelInvoke("Hide");
        Invoke("Hide", timeShow);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
        if (LoadData.instance)
        {
            LoadData.instance.OnCheckShowDailyGoal();
        }
    }
}
