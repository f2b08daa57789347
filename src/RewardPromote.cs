/*
 * Grants a promo-code reward, then hides this panel and runs the tutorial check. Both entry points
 * first store keySave under "PRC_UQID". AddCoinGems adds numberCoins and numberGems at once and
 * refreshes the top bar. OnRewardPromoteCode instead opens a gift box for modelReward and logs
 * each positive whisk, coin and ticket amount to tracking.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPromote : MonoBehaviour
{
    public Text txtCoins,txtGems,txtCoinGem;
    public string keySave;
    public int numberCoins;
    public int numberGems;
    public ModelReward modelReward;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void AddCoinGems()
    {
        DataSyncUtils.SetString("PRC_UQID",keySave);
        GameConstan.AddCoin(numberCoins, true);
        GameConstan.AddGem(numberGems, true);
        TopBarMap.instance.updateCoinGem();
        gameObject.SetActive(false);
        LoadData.instance.CheckTutorial();
    }

    public void OnRewardPromoteCode()   //Sự kiên
    {
        DataSyncUtils.SetString("PRC_UQID", keySave);
        // Hiding the panel and the tutorial check wait for the gift box callback, while the
        // tracking below runs immediately.
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, modelReward, 11, delegate
        {
            LoadData.instance.CheckTutorial();
            gameObject.SetActive(false);
        });

        //Track Change Firebase
        if (modelReward.whisk > 0)
        {
            ChangeLogHelper.AddChangeLog(EVENT_NAME.ADD_PROMOTE_CODE, modelReward.whisk);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.ADD_PROMOTE_CODE, null, null, modelReward.whisk);
        }
        if (modelReward.coin > 0)
        {
            MyFirebaseTracking.CoinChange(EVENT_COIN.PROMOTE_CODE, null, null, modelReward.coin);
        }
        if (modelReward.tickets > 0)
        {
            MyFirebaseTracking.TicketChange(EVENT_TICKET.PROMOTE_CODE, null, null, modelReward.tickets);
        }
    }
}
