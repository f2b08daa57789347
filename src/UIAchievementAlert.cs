using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's banner for a reached achievement tier. It shows for a few seconds, then the map goes
/// on with its next alert.
/// </summary>
public class UIAchievementAlert : MonoBehaviour
{
    public Text txtName;
    public Text txtContent;
    public float timeShow = 2.5f;

    public void OnSetData(AchievementItem achievementItem)
    {
        txtName.text = achievementItem.name;
        int tier = Mathf.Clamp(achievementItem.levelComplete - 1, 0, achievementItem.content.Length - 1);
        txtContent.text = achievementItem.content.Length > 0 ? achievementItem.content[tier] : "";
        CancelInvoke("Hide");
        Invoke("Hide", timeShow);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
        if (LoadData.instance)
        {
            LoadData.instance.OnCheckShowAchievement();
        }
    }
}
