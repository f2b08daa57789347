using GameSupport;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's daily-happiness panel: today's wins and the five daily items done
/// ("ItemDailyHappinessDone1-5"); the map clears both at midnight.
/// </summary>
public class UIDailyHappiness : MonoBehaviour
{
    public Text txtWins;
    public GameObject[] itemDone;

    private void OnEnable()
    {
        txtWins.text = GameData.countTotalWinLevel.ToString();
        for (int i = 0; i < itemDone.Length; i++)
        {
            itemDone[i].SetActive(PlayerPrefs.HasKey("ItemDailyHappinessDone" + (i + 1)));
        }
    }

    public void ClosePopup()
    {
        SoundManager.instance.SoundButtonClosed();
        gameObject.SetActive(false);
    }
}
