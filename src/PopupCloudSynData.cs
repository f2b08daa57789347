/*
 * Shows the cloud-saved coins, gems and completed levels from AdsController.cloud_playerGameData,
 * with progress out of 250 levels. ClickOk sets keyUpCloudSyn, calls PlayerGameData.SetGameData
 * and loads scene index 2 behind a loading overlay. ClickNo destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopupCloudSynData : MonoBehaviour {

    public GameObject confirm;
    public GameObject bgLoading;
    public Text txtCoin, txtGem, txtLevel, txtProgress;
    public Image imgProgress;
	// Use this for initialization
	void Start () {
        txtCoin.text = string.Empty + AdsController.cloud_playerGameData.totalPlayerCoins;
        txtGem.text = string.Empty + AdsController.cloud_playerGameData.totalPlayerGems;
        txtLevel.text = string.Empty + AdsController.cloud_playerGameData.completedLevels;
        txtProgress.text = string.Empty + AdsController.cloud_playerGameData.completedLevels + "/" + 250;
        // Example: 125 completed levels fill the bar to 0.5.
        imgProgress.fillAmount = AdsController.cloud_playerGameData.completedLevels / 250f;
    }

    public void ShowConfirm()
    {
        confirm.SetActive(true);
    }
    public void ClickOk()
    {
        PlayerPrefs.SetInt("keyUpCloudSyn", 1);
		PlayerGameData.SetGameData ();

        confirm.SetActive(false);
        bgLoading.SetActive(true);
        UpgdateData();
    }
    public void ClickNo()
    {
        Destroy(this.gameObject);
       
       
        // The tutorial check runs only when no settings screen instance exists.
        if (SettingControler.intance==null)
        LoadData.instance.CheckTutorial();
    }
    private void UpgdateData()
    {
        SceneManager.LoadScene(2);
    }
}
