/*
 * Fills a three-slot purchase popup for the pack the player picked, then slides it in from above
 * and back out when it is closed. Start registers the instance in the static intance field and
 * calls SetData before starting the entrance tween. SetData reads IAPItem.typeIapCurrent and, for
 * that pack, gives each of the three IAPItem slots its purchase type. It also copies localized
 * price strings from GameSetting.localPriceArray into the price labels and writes the base,
 * tripled and quintupled reward amounts. ClosedPopup hides the backdrop, slides the popup up and
 * destroys it when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;

// Store IAPPacks
public class IAPPackAfter : MonoBehaviour
{
	/// <summary>
	/// Backdrop behind the popup; ClosedPopup hides it at once, before the slide-out tween starts.
	/// </summary>
	public GameObject bgBlue;
    #region Singleton
    /// <summary>
    /// Static reference that each Start overwrites with the newest instance.
    /// </summary>
    public static IAPPackAfter intance;

    #endregion

    // Create a array Price Text, Reward Coin, Reward Gem for 3 Packs and array Gift Packs IAPItem IAP Packs
    public IAPItem[] iapItem;
    public Text[] arrayPriceText;
    /// <summary>
    /// Coin labels are written only for coin and chef-combo packs, and gem labels only for gem and
    /// chef-combo packs. The other array keeps whatever text the scene gave it.
    /// </summary>
    public Text[] rewardCoin;
    public Text[] rewardGem;

    // Use this for initialization
    void Start()
	{
		// Destroy is deferred to the end of the frame, so the rest of Start still runs for this
		// object.
		if (intance != null)
		{
			Destroy(gameObject);
		}
		intance = this;
		// Labels and slot types are filled before the tween starts, so the popup never slides in
		// with stale text.
		SetData(); // Call function set data items
		transform.localScale = new Vector3(1, 1, 0);
		// Starts 700 units above its resting point so the next line can drop it to local Y 0.
		transform.localPosition = new Vector3(0f, 700f, 0f);
		// setUseEstimatedTime(true) runs the tween on unscaled time, so the popup still animates
		// while Time.timeScale is 0. easeOutBack overshoots slightly and then settles.
		LeanTween.moveLocalY(gameObject, 0f, 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack).setOnComplete(() => { });
		// Sound 
		SoundManager.instance.SoundButtonClick();
	}

	#region Events


	// Function Close Popup
	public void ClosedPopup()
	{
		bgBlue.SetActive(false);
		// Mirrors the entrance by moving back to Y 700 with easeInBack over 0.4 seconds. The
		// callback checks gameObject first, because Unity's bool conversion is false once the
		// object has already been destroyed.
		LeanTween.moveLocalY(gameObject, 700f, 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() => { if (gameObject) { Destroy(gameObject); } });
		// Sound 
		SoundManager.instance.SoundButtonClosed();
	}

	#endregion
	// Function set Data IAPPacks
	void SetData()
	{
		// A type that matches no case leaves every slot type and label unchanged.
		switch (IAPItem.typeIapCurrent)
		{
			// Every case follows the same pattern: the base type and its x3 and x5 variants, three
			// price indices, and rewards multiplied by 1, 3 and 5. For example, a base amount of
			// 100 gives the labels "100", "300" and "500".
			case IAPType.IAP_2500_COINS:
				iapItem[0].iapType = IAPType.IAP_2500_COINS;
				iapItem[1].iapType = IAPType.IAP_COIN_PACK1_X3;
				iapItem[2].iapType = IAPType.IAP_COIN_PACK1_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[3];
				arrayPriceText[1].text = GameSetting.localPriceArray[15];
				arrayPriceText[2].text = GameSetting.localPriceArray[16];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				// Concatenating with "" turns the integer into its string form.
				rewardCoin[0].text = "" + GameSetting.iapCoin1;
				rewardCoin[1].text = "" + GameSetting.iapCoin1 * 3;
				rewardCoin[2].text = "" + GameSetting.iapCoin1 * 5;
				break;
			case IAPType.IAP_4500_COINS:
				iapItem[0].iapType = IAPType.IAP_4500_COINS;
				iapItem[1].iapType = IAPType.IAP_COIN_PACK2_X3;
				iapItem[2].iapType = IAPType.IAP_COIN_PACK2_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[4];
				arrayPriceText[1].text = GameSetting.localPriceArray[17];
				arrayPriceText[2].text = GameSetting.localPriceArray[18];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardCoin[0].text = "" + GameSetting.iapCoin2;
				rewardCoin[1].text = "" + GameSetting.iapCoin2 * 3;
				rewardCoin[2].text = "" + GameSetting.iapCoin2 * 5;
				break;
			case IAPType.IAP_10000_COINS:
				iapItem[0].iapType = IAPType.IAP_10000_COINS;
				iapItem[1].iapType = IAPType.IAP_COIN_PACK3_X3;
				iapItem[2].iapType = IAPType.IAP_COIN_PACK3_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[5];
				arrayPriceText[1].text = GameSetting.localPriceArray[19];
				arrayPriceText[2].text = GameSetting.localPriceArray[20];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardCoin[0].text = "" + GameSetting.iapCoin3;
				rewardCoin[1].text = "" + GameSetting.iapCoin3 * 3;
				rewardCoin[2].text = "" + GameSetting.iapCoin3 * 5;
				break;
			case IAPType.IAP_25_GEMS:
				iapItem[0].iapType = IAPType.IAP_25_GEMS;
				iapItem[1].iapType = IAPType.IAP_GEM_PACK1_X3;
				iapItem[2].iapType = IAPType.IAP_GEM_PACK1_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[0];
				arrayPriceText[1].text = GameSetting.localPriceArray[8];
				arrayPriceText[2].text = GameSetting.localPriceArray[9];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardGem[0].text = "" + GameSetting.iapGem1;
				rewardGem[1].text = "" + GameSetting.iapGem1 * 3;
				rewardGem[2].text = "" + GameSetting.iapGem1 * 5;
				break;
			case IAPType.IAP_45_GEMS:
				iapItem[0].iapType = IAPType.IAP_45_GEMS;
				iapItem[1].iapType = IAPType.IAP_GEM_PACK2_X3;
				iapItem[2].iapType = IAPType.IAP_GEM_PACK2_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[1];
				arrayPriceText[1].text = GameSetting.localPriceArray[10];
				arrayPriceText[2].text = GameSetting.localPriceArray[11];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardGem[0].text = "" + GameSetting.iapGem2;
				rewardGem[1].text = "" + GameSetting.iapGem2 * 3;
				rewardGem[2].text = "" + GameSetting.iapGem2 * 5;
				break;
			case IAPType.IAP_100_GEMS:
				iapItem[0].iapType = IAPType.IAP_100_GEMS;
				iapItem[1].iapType = IAPType.IAP_GEM_PACK3_X3;
				iapItem[2].iapType = IAPType.IAP_GEM_PACK3_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[2];
				arrayPriceText[1].text = GameSetting.localPriceArray[12];
				arrayPriceText[2].text = GameSetting.localPriceArray[13];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardGem[0].text = "" + GameSetting.iapGem3;
				rewardGem[1].text = "" + GameSetting.iapGem3 * 3;
				rewardGem[2].text = "" + GameSetting.iapGem3 * 5;
				break;
			// Combo packs write both the coin and the gem labels, each scaled by 1, 3 and 5.
			case IAPType.IAP_JUNIOR_CHEF_PACK:
				iapItem[0].iapType = IAPType.IAP_JUNIOR_CHEF_PACK;
				iapItem[1].iapType = IAPType.IAP_COIN_COMBO1_X3;
				iapItem[2].iapType = IAPType.IAP_COIN_COMBO1_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[6];
				arrayPriceText[1].text = GameSetting.localPriceArray[27];
				arrayPriceText[2].text = GameSetting.localPriceArray[28];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardCoin[0].text = "" + GameSetting.iapCoinPack1;
				rewardCoin[1].text = "" + GameSetting.iapCoinPack1 * 3;
				rewardCoin[2].text = "" + GameSetting.iapCoinPack1 * 5;
				rewardGem[0].text = "" + GameSetting.iapGemPack1;
				rewardGem[1].text = "" + GameSetting.iapGemPack1 * 3;
				rewardGem[2].text = "" + GameSetting.iapGemPack1 * 5;
				break;
			case IAPType.IAP_MASTER_CHEF_PACK:
				iapItem[0].iapType = IAPType.IAP_MASTER_CHEF_PACK;
				iapItem[1].iapType = IAPType.IAP_COIN_COMBO2_X3;
				iapItem[2].iapType = IAPType.IAP_COIN_COMBO2_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[7];
				arrayPriceText[1].text = GameSetting.localPriceArray[29];
				arrayPriceText[2].text = GameSetting.localPriceArray[30];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardCoin[0].text = "" + GameSetting.iapCoinPack2;
				rewardCoin[1].text = "" + GameSetting.iapCoinPack2 * 3;
				rewardCoin[2].text = "" + GameSetting.iapCoinPack2 * 5;
				rewardGem[0].text = "" + GameSetting.iapGemPack2;
				rewardGem[1].text = "" + GameSetting.iapGemPack2 * 3;
				rewardGem[2].text = "" + GameSetting.iapGemPack2 * 5;
				break;
			case IAPType.IAP_SOUS_CHEF_PACK:
				iapItem[0].iapType = IAPType.IAP_SOUS_CHEF_PACK;
				iapItem[1].iapType = IAPType.IAP_COIN_COMBO3_X3;
				iapItem[2].iapType = IAPType.IAP_COIN_COMBO3_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[8];
				arrayPriceText[1].text = GameSetting.localPriceArray[31];
				arrayPriceText[2].text = GameSetting.localPriceArray[32];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardCoin[0].text = "" + GameSetting.iapCoinPack3;
				rewardCoin[1].text = "" + GameSetting.iapCoinPack3 * 3;
				rewardCoin[2].text = "" + GameSetting.iapCoinPack3 * 5;
				rewardGem[0].text = "" + GameSetting.iapGemPack3;
				rewardGem[1].text = "" + GameSetting.iapGemPack3 * 3;
				rewardGem[2].text = "" + GameSetting.iapGemPack3 * 5;
				break;
			// These gem-pack cases write only gem labels and leave the coin labels untouched.
			case IAPType.IAP_GEM_PACK1:
				iapItem[0].iapType = IAPType.IAP_GEM_PACK1;
				iapItem[1].iapType = IAPType.IAP_GEM_COMBO1_X3;
				iapItem[2].iapType = IAPType.IAP_GEM_COMBO1_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[3];
				arrayPriceText[1].text = GameSetting.localPriceArray[14];
				arrayPriceText[2].text = GameSetting.localPriceArray[15];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardGem[0].text = "" + GameSetting.iapGemPackGem1;
				rewardGem[1].text = "" + GameSetting.iapGemPackGem1 * 3;
				rewardGem[2].text = "" + GameSetting.iapGemPackGem1 * 5;
				break;
			case IAPType.IAP_GEM_PACK2:
				iapItem[0].iapType = IAPType.IAP_GEM_PACK2;
				iapItem[1].iapType = IAPType.IAP_GEM_COMBO2_X3;
				iapItem[2].iapType = IAPType.IAP_GEM_COMBO2_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[4];
				arrayPriceText[1].text = GameSetting.localPriceArray[16];
				arrayPriceText[2].text = GameSetting.localPriceArray[17];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardGem[0].text = "" + GameSetting.iapGemPackGem2;
				rewardGem[1].text = "" + GameSetting.iapGemPackGem2 * 3;
				rewardGem[2].text = "" + GameSetting.iapGemPackGem2 * 5;
				break;
			case IAPType.IAP_GEM_PACK3:
				iapItem[0].iapType = IAPType.IAP_GEM_PACK3;
				iapItem[1].iapType = IAPType.IAP_GEM_COMBO3_X3;
				iapItem[2].iapType = IAPType.IAP_GEM_COMBO3_X5;
				arrayPriceText[0].text = GameSetting.localPriceArray[5];
				arrayPriceText[1].text = GameSetting.localPriceArray[18];
				arrayPriceText[2].text = GameSetting.localPriceArray[19];
				OnSetBestFit(arrayPriceText[0]);
				OnSetBestFit(arrayPriceText[1]);
				OnSetBestFit(arrayPriceText[2]);
				rewardGem[0].text = "" + GameSetting.iapGemPackGem3;
				rewardGem[1].text = "" + GameSetting.iapGemPackGem3 * 3;
				rewardGem[2].text = "" + GameSetting.iapGemPackGem3 * 5;
				break;
		}
	}
	// Function set data text
	private void OnSetBestFit(Text txtToSet)
	{
		// Prices in "$" or "€" keep a fixed font size. Any other currency string turns on Unity's
		// Best Fit, so longer local price strings shrink to fit their label. The comparison is
		// exact and case-sensitive.
		if (GameSetting.IAP_Currency.Equals("$") || GameSetting.IAP_Currency.Equals("€"))
		{
			txtToSet.resizeTextForBestFit = false;
		}
		else
		{
			txtToSet.resizeTextForBestFit = true;
		}
	}
}
