/*
 * Reward screen. In Start it grants NumCoin coins and NumGem gems and fills a localized message.
 * Claiming shows the loading background and loads build index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRewardSushi : MonoBehaviour
{
	[SerializeField]
	private Text txtContent;

	public GameObject loadingBg;

	public static int NumCoin = 5000;

	public static int NumGem = 200;

	private void Start()
	{
		// The grant happens in Start, so every instance of this screen grants the reward again.
		GameConstan.AddCoin(UIRewardSushi.NumCoin, refresh: true);
		GameConstan.AddGem(UIRewardSushi.NumGem, refresh: true);
		// Format arguments are {0} newline, {1} gems and {2} coins, which are 200 and 5000 by
		// default.
		txtContent.text = string.Format(LocalizationText.GetText("ui_194"), "\n", UIRewardSushi.NumGem, UIRewardSushi.NumCoin);
		// Best-fit text sizing is off for "JA" and "CN" and on for every other language code.
		if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
		{
			txtContent.resizeTextForBestFit = false;
		}
		else
		{
			txtContent.resizeTextForBestFit = true;
		}
	}

	public void ClickClaim()
	{
		loadingBg.SetActive(true);
		SceneManager.LoadScene(2);
	}
}
