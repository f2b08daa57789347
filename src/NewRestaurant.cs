/*
 * Hides a new-restaurant notice once it has been dismissed or once the saved "Levels" value
 * reaches 221; ClickButton records the dismissal under keyNewRes and hides the notice.
 */
using UnityEngine;

public class NewRestaurant : MonoBehaviour
{
    public static string keyNewRes;
    // Use this for initialization
    void Start()
    {
        keyNewRes = "NewRestaurant" + 221;
        if (PlayerPrefs.HasKey(keyNewRes))
        {
            gameObject.SetActive(false);
        }
        if (PlayerPrefsX.GetInt("Levels", 1) >= 221)
        {
            gameObject.SetActive(false);
        }
    }

    public void ClickButton()
    {
        DataSyncUtils.SetInt(keyNewRes, 1);
        gameObject.SetActive(false);
    }
}
