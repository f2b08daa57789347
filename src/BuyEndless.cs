/*
 * Opens a pause-and-pay popup for continuing an endless run. On enable it pauses the music, sets
 * the game state to paused and sets Time.timeScale to 0, then shows a coin price based on
 * customers served and GameSetting.numBuyEl. ButtonBuy charges that price and resumes play if the
 * balance covers it, otherwise it falls through to BuyCoin. Quit shows the lost panel and restores
 * time instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyEndless : MonoBehaviour
{
	public static BuyEndless intance;

	[SerializeField]
	private Text txtCoins;

	[SerializeField]
	private Text txtSpoon;

	public Image icon;

	[SerializeField]
	private GameObject GameLost;

	private int numberCoin;

	private void OnEnable()
	{
		BackgroudMusic.Intance.PauseMusic();
		// The price is computed once per enable and cached, so ButtonBuy charges exactly the
		// amount shown.
		numberCoin = CaculateNumCoin(GameSetting.numCusDone);
		txtCoins.text = numberCoin + string.Empty;
		GameSetting._gameState = GameSetting.GameState.isPause;
		// Time stays frozen until ButtonBuy succeeds or Quit runs, since those are the only places
		// here that set the scale back to 1.
		Time.timeScale = 0f;
	}

	public void ButtonBuy()
	{
		BackgroudMusic.Intance.PlayMusic();
		if (GameConstan.GetCoin() >= numberCoin)
		{
			GameSetting._gameState = GameSetting.GameState.isPlaying;
			base.gameObject.SetActive(value: false);
			// A negative amount is passed to deduct the coins.
			GameConstan.AddCoin(-numberCoin, true);
			UnityAnalyticsManager.Coin_spending(numberCoin);
			Time.timeScale = 1f;
			BackgroudMusic.Intance.PlayMusic();
		}
		else
		{
			BuyCoin();
		}
	}

	public void Quit()
	{
		GameLost.SetActive(value: true);
		base.gameObject.SetActive(value: false);
		if (GameSetting._gameState == GameSetting.GameState.isPause)
		{
			GameSetting._gameState = GameSetting.GameState.isPlaying;
		}
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Example: 30 customers with numBuyEl 1 gives 20, 30 customers with numBuyEl 3 gives 40, 60
	/// customers with numBuyEl 1 gives 40, and 60 customers with numBuyEl 2 gives 80. A numBuyEl of
	/// 0 or less fails every test and also gives 80.
	/// </summary>
	private int CaculateNumCoin(int numCus)
	{
		if (numCus <= 50 && GameSetting.numBuyEl == 1)
		{
			return 20;
		}
		if (numCus <= 50 && GameSetting.numBuyEl > 1)
		{
			return 40;
		}
		if (numCus > 50 && GameSetting.numBuyEl == 1)
		{
			return 40;
		}
		return 80;
	}

	public void BuyCoin()
	{
		if (SkeletonIRVExample.HasInternet())
		{
			GameManage.instance.coinsPopupShow();
		}
		else
		{
			GameSetting.showNoInternetPopup();
		}
	}
}
