/*
 * Sells a booster pack for gems. kindBoost and cost are public fields that ButtonOk reads when it
 * runs. If gems fall short, ButtonOk hands off to buyCoinGem. Otherwise it adds three uses of the
 * chosen boost, charges cost, refreshes that boost's shop item and the HUD counters, then scales
 * the popup away. That success path and Closed end with the same tween, which parks the popup at x
 * = -1024 and deactivates it. OnEnable undoes this by sliding it back to x = 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyBoostShop : MonoBehaviour
{
    public static BuyBoostShop instance;
	public KindBoost kindBoost = new KindBoost ();
	public int cost;
	public GameObject buyCoinGem;
	public  GameObject bgBlack;
	public ItemBoostShop[] itemBoost;
	public Text title;
	public Text textContent;
    void OnEnable()
	{
        instance = this;
		bgBlack.SetActive (true);
		// Closing scales the popup to zero, so the scale is restored here before it is seen again.
		transform.localScale = Vector3.one;
        if(this.gameObject)
            LeanTween.moveLocalX(gameObject, 0.0f, 0.1f).setEase(LeanTweenType.easeInOutSine);
	}
	public void ButtonOk()
	{
		SoundManager.instance.SoundButtonClick();
		// Only a strictly larger cost fails: with 10 gems and cost 10 the purchase goes through
		// and leaves 0. On this branch bgBlack stays active and the popup hides without a tween.
		if (cost > GameConstan.GetGem ()) {
			buyCoinGem.SetActive (true);
			this.gameObject.SetActive (false);
		} else {
			switch (kindBoost) {
			case KindBoost.BoostTimer:
				// stop time
				break;
			case KindBoost.BoostCustomer:
				// Free customer
				break;
			case KindBoost.BoostHeart:
				// Show
				break;
			case KindBoost.Boost1:
				// Not Fire
				GameConstan.AddNumberNotFire (3);	
				GameConstan.AddGem (-cost);
				UnityAnalyticsManager.Whisk_spending (cost);
				// itemBoost is indexed 2, 3 and 4 for the three paid boosts, so the array needs at
				// least five entries.
				itemBoost [2].updateState ();
				if (NotFireBoost.instance)
					NotFireBoost.instance.Refresh ();
				if (TopBarMap.instance)
					TopBarMap.instance.updateCoinGem ();
				break;
			case KindBoost.Boost2:
				// Double Coin
				GameConstan.AddNumberDoubleCoin (3);
				GameConstan.AddGem (-cost);
				UnityAnalyticsManager.Whisk_spending (cost);
				itemBoost [3].updateState ();
				if (BoostDoubleCoin.instance)
					BoostDoubleCoin.instance.Refresh ();
				if (TopBarMap.instance)
					TopBarMap.instance.updateCoinGem ();
				break;
			case KindBoost.Boost3:
				// Fast cook
				GameConstan.AddNumberFastCook (3);
				GameConstan.AddGem (-cost);
				UnityAnalyticsManager.Whisk_spending (cost);
				itemBoost [4].updateState ();
				if (BoostFastCook.instance)
					BoostFastCook.instance.Refresh ();
				if (TopBarMap.instance)
					TopBarMap.instance.updateCoinGem ();
				break;
			default:
				break;

			}
			bgBlack.SetActive (false);
            if(this.gameObject)
                LeanTween.scale(gameObject, Vector3.zero, 0.18f)
                        .setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=> {
                        transform.localPosition = new Vector3(-1024,0,0);
                        gameObject.SetActive(false);
                    });
        }

	}
	public void Closed()
	{
		bgBlack.SetActive (false);
        LeanTween.scale(gameObject, Vector3.zero, 0.18f)
                .setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=> {
                transform.localPosition = new Vector3(-1024,0,0);
                gameObject.SetActive(false);
                });

        
        SoundManager.instance.SoundButtonClosed();
    }
}
