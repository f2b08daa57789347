using System;
using System.Globalization;
using Store;
using UnityEngine;

/// <summary>
/// In-app purchases through the store: prices, buying a product and paying its reward once the
/// store confirms the payment, and the VIP subscriptions' state (IAPVip). Nothing is granted for
/// a purchase the store did not confirm.
/// </summary>
public class IAPControler : MonoBehaviour
{
    public static IAPControler instance;

    public static bool isInitDone;

    /// <summary>
    /// Where the shop was opened from (analytics of ShopManager).
    /// </summary>
    public static IAP_State IAP_eventState = IAP_State.None;

    /// <summary>
    /// "payer" once anything was bought, else "non_payer".
    /// </summary>
    public static string typeCustomer = "non_payer";

    // Product order of GameSetting.localPriceArray, as the shop screens index it.
    private static readonly string[] products =
    {
        GameConstan.IAP_25_GEMS, GameConstan.IAP_45_GEMS, GameConstan.IAP_100_GEMS,
        GameConstan.IAP_GEM_PACK1, GameConstan.IAP_GEM_PACK2, GameConstan.IAP_GEM_PACK3,
        GameConstan.STARTER_PACK, GameConstan.STARTER_PACK_SALE,
        GameConstan.IAP_GEM_PACK1_X3, GameConstan.IAP_GEM_PACK1_X5, GameConstan.IAP_GEM_PACK2_X3, GameConstan.IAP_GEM_PACK2_X5,
        GameConstan.IAP_GEM_PACK3_X3, GameConstan.IAP_GEM_PACK3_X5,
        GameConstan.IAP_GEM_COMBO1_X3, GameConstan.IAP_GEM_COMBO1_X5, GameConstan.IAP_GEM_COMBO2_X3, GameConstan.IAP_GEM_COMBO2_X5,
        GameConstan.IAP_GEM_COMBO3_X3, GameConstan.IAP_GEM_COMBO3_X5,
        GameConstan.IAP_PANTRY_PACK, GameConstan.IAP_BUNDLES1, GameConstan.IAP_BUNDLES2, GameConstan.IAP_BUNDLES3, GameConstan.IAP_BUNDLES4,
        GameConstan.IAP_VIP1, GameConstan.IAP_VIP3, GameConstan.IAP_VIP2
    };

    private static readonly string[] vipProducts = { GameConstan.IAP_VIP1, GameConstan.IAP_VIP2, GameConstan.IAP_VIP3 };

    private static readonly string[] vipDayKeys = { GameConstan.KeyDayBuyIapVip1, GameConstan.KeyDayBuyIapVip2, GameConstan.KeyDayBuyIapVip3 };

    private void Awake()
    {
        // Made once in scene 0 and kept for every scene that opens the shop.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        StoreClient.Initialize(products, ok =>
        {
            isInitDone = ok;
            if (ok)
            {
                OnInitializedAgain();
            }
        });
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Reads the store prices again into GameSetting.localPriceArray.
    /// </summary>
    public void OnInitializedAgain()
    {
        GameSetting.localPriceArray.Clear();
        foreach (string product in products)
        {
            GameSetting.localPriceArray.Add(StoreClient.GetLocalizedPrice(product));
        }
        // The shop screens also index a few older slots past the list.
        while (GameSetting.localPriceArray.Count < 33)
        {
            GameSetting.localPriceArray.Add("");
        }
    }

    /// <summary>
    /// Asks the store for the product; its reward is paid only if the store confirms payment.
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (!isInitDone)
        {
            Debug.Log("IAP: store not initialised, " + productId + " not bought");
            return;
        }
        StoreClient.Purchase(productId, paid =>
        {
            if (paid)
            {
                OnPurchaseSucceeded(productId);
            }
            else
            {
                Debug.Log("IAP: purchase of " + productId + " failed");
            }
        });
    }

    private void OnPurchaseSucceeded(string productId)
    {
        DataSyncUtils.SetInt("buyAnyThing", 1);
        DataSyncUtils.SetInt("keyBuyedIAP", 1);
        typeCustomer = "payer";
        int vip = Array.IndexOf(vipProducts, productId);
        IAPType pack;
        if (vip >= 0)
        {
            DataSyncUtils.SetString(vipDayKeys[vip], DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
            IAPVip.isBuyVip = true;
            if (IAPVipController.intance)
            {
                IAPVipController.intance.RewardVip();
            }
        }
        else if (productId == GameConstan.IAP_PANTRY_PACK)
        {
            UICoinIAP pantry = FindObjectOfType<UICoinIAP>();
            if (pantry)
            {
                pantry.OnBuySucess();
            }
        }
        else if (productId == GameConstan.STARTER_PACK || productId == GameConstan.STARTER_PACK_SALE)
        {
            DataSyncUtils.SetInt(GameConstan.is_buy_starter_pack, 1);
            GiveCoinGem(GameSetting.iapCoinStarterPack, GameSetting.iapGemStarterPack);
            if (UIStarterPack.Instance)
            {
                UIStarterPack.Instance.OnPlayEffect(GameSetting.iapCoinStarterPack, GameSetting.iapGemStarterPack);
            }
        }
        else if (IAPItem.TryGetPack(productId, out pack))
        {
            int coin;
            int gem;
            IAPItem.GetReward(pack, out coin, out gem);
            GiveCoinGem(coin, gem);
            IAPItem.OnBought(pack);
            if (UIIAPHandle.Instance)
            {
                UIIAPHandle.Instance.OnPlayEffect(coin, gem);
            }
        }
        else
        {
            int[] bundle = GetBundleReward(productId);
            if (bundle != null)
            {
                GiveCoinGem(0, bundle[0]);
                SupportEndless.AddTicketEndless(bundle[7]);
            }
        }
        PlayerPrefs.Save();
    }

    private static void GiveCoinGem(int coin, int gem)
    {
        if (coin > 0)
        {
            GameConstan.AddCoin(coin);
        }
        if (gem > 0)
        {
            GameConstan.AddGem(gem);
        }
    }

    private static int[] GetBundleReward(string productId)
    {
        switch (productId)
        {
            case GameConstan.IAP_BUNDLES1: return GameSetting.rewardIAPBundles1;
            case GameConstan.IAP_BUNDLES2: return GameSetting.rewardIAPBundles2;
            case GameConstan.IAP_BUNDLES3: return GameSetting.rewardIAPBundles3;
            case GameConstan.IAP_BUNDLES4: return GameSetting.rewardIAPBundles4;
            default: return null;
        }
    }

    /// <summary>
    /// Fills IAPVip's state for each VIP tier the store still holds: the seconds since it was
    /// bought (measured at IAPVip.dateTimeNowUtc) and the daily rewards not yet claimed (the
    /// claim count is the product's key + 1, -1 before the first claim).
    /// </summary>
    public void CheckSubcription()
    {
        for (int i = 0; i < vipProducts.Length; i++)
        {
            DateTime bought = DateTime.MinValue;
            bool active = StoreClient.IsSubscribed(vipProducts[i]) &&
                DateTime.TryParse(PlayerPrefs.GetString(vipDayKeys[i], ""), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out bought);
            if (!active)
            {
                continue;
            }
            int seconds = (int)Math.Max(0, (IAPVip.dateTimeNowUtc - bought.ToUniversalTime()).TotalSeconds);
            int claimed = PlayerPrefsX.GetInt(vipProducts[i], -1) + 1;
            int due = Math.Max(0, seconds / 86400 + 1 - claimed);
            SetVip(i, seconds, claimed, due);
        }
    }

    private static void SetVip(int tier, int seconds, int claimed, int due)
    {
        switch (tier)
        {
            case 0:
                IAPVip.hasVip1 = true;
                IAPVip.totalSecond1 = seconds;
                IAPVip.numberRewardVip1 = claimed;
                IAPVip.totalReward1 = due;
                IAPVip.hasRewardVip1 = due > 0;
                break;
            case 1:
                IAPVip.hasVip2 = true;
                IAPVip.totalSecond2 = seconds;
                IAPVip.numberRewardVip2 = claimed;
                IAPVip.totalReward2 = due;
                IAPVip.hasRewardVip2 = due > 0;
                break;
            default:
                IAPVip.hasVip3 = true;
                IAPVip.totalSecond3 = seconds;
                IAPVip.numberRewardVip3 = claimed;
                IAPVip.totalReward3 = due;
                IAPVip.hasRewardVip3 = due > 0;
                break;
        }
    }

    /// <summary>
    /// Classifies the player for analytics: "payer" once anything was bought.
    /// </summary>
    public void GetTypeCustomer()
    {
        typeCustomer = PlayerPrefs.HasKey("buyAnyThing") || PlayerPrefsX.GetInt("keyBuyedIAP", 0) == 1 ? "payer" : "non_payer";
    }
}
