/*
 * Builds the inbox list from the server's mail answer, replacing any rows already shown, and keeps
 * at most one selected row whose title and content fill the detail panel. Selecting an unread mail
 * marks it read locally and on the server, then refreshes the map's mail note. A claim sends a
 * gift or a force-set request depending on the mail type, and the claim button stays disabled
 * until the answer arrives. On success the gift box shows the amounts and the row is removed; a
 * force-set mail also writes the level and stars and then confirms to the server.
 */
using System.Collections.Generic;
using ServerAPI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inbox popup: lists the player's mail from the server, shows the selected one (marking it
/// read), and claims its gift (added through the gift box) or its forced data set.
/// </summary>
public class EmailController : MonoBehaviour
{
    public Sprite imgSlotSelected;
    public Sprite imgSlotDeselected;
    public Sprite spriteItemSelected;
    public Sprite spriteItemDeselect;
    public Sprite spriteRead;
    public Sprite spriteUnRead;
    /// <summary>
    /// Icon per EMAIL_TYPE.
    /// </summary>
    public Sprite[] spriteEmailTypes;
    public EmailItem emailItemPrefab;
    public Transform contentList;
    public Text txtTitle;
    public Text txtContent;
    public Button btnClaim;
    public Button btnClose;

    /// <summary>
    /// Rows now shown; rebuilt on each load, and claimed rows are dropped by RemoveItem.
    /// </summary>
    private readonly List<EmailItem> emailItems = new List<EmailItem>();
    /// <summary>
    /// Null while nothing is selected, in which case OnClaimClicked does nothing.
    /// </summary>
    private EmailItem selectedItem;

    private void Awake()
    {
        btnClaim.onClick.AddListener(OnClaimClicked);
        btnClose.onClick.AddListener(OnClose);
        // Hidden until a mail of a claimable type is selected.
        btnClaim.gameObject.SetActive(false);
    }

    public void GetEmailItem()
    {
        new APIEmailGet(OnEmailGet).Send();
    }

    private void OnEmailGet(RequestResult result)
    {
        APIEmailGetResult emailResult = result.data as APIEmailGetResult;
        if (!Succeeded(result) || emailResult == null)
        {
            Debug.LogError("EmailController : the inbox could not be loaded");
            return;
        }
        // Old rows are destroyed before rebuilding, so a second load does not duplicate the list;
        // the selection is cleared because its row is gone.
        foreach (EmailItem item in emailItems)
        {
            Destroy(item.gameObject);
        }
        emailItems.Clear();
        selectedItem = null;
        foreach (EmailData emailData in emailResult.listEmailData)
        {
            EmailItem item = Instantiate(emailItemPrefab, contentList);
            item.gameObject.SetActive(true);
            item.Init(emailData, this);
            emailItems.Add(item);
        }
    }

    public Sprite GetEmailSprite(EMAIL_TYPE emailType)
    {
        int index = (int)emailType;
        // A type value at or past the array's end gets null instead of an exception; with 3
        // sprites, type 3 returns null.
        return spriteEmailTypes != null && index < spriteEmailTypes.Length ? spriteEmailTypes[index] : null;
    }

    public void OnEmailItemSelected(EmailItem item)
    {
        // Only a different previous row is deselected; selecting the same row again keeps its
        // state.
        if (selectedItem != null && selectedItem != item)
        {
            selectedItem.OnDeselected();
        }
        selectedItem = item;
        txtTitle.text = item.emailData.title;
        txtContent.text = item.emailData.content;
        EMAIL_TYPE emailType = (EMAIL_TYPE)item.emailData.email_type;
        // Only gift and force-set mails can be claimed; other types are read-only.
        btnClaim.gameObject.SetActive(emailType == EMAIL_TYPE.SEND_GIFT_ADD || emailType == EMAIL_TYPE.FORCE_SET_DATA);
        // is_read is set before the request, so selecting the row again sends no second request,
        // whatever the server answers.
        if (item.emailData.is_read != 1)
        {
            item.emailData.is_read = 1;
            new APIEmailRead((RequestResult result) =>
            {
                if (UIMapHandle.Instance != null)
                {
                    UIMapHandle.Instance.UpdateEmailNote();
                }
            }, item.emailData.id).Send();
        }
    }

    public void OnClaimClicked()
    {
        if (selectedItem == null)
        {
            return;
        }
        // Captured so each callback handles the mail that was selected at the click, even if the
        // selection changes before the answer.
        EmailItem item = selectedItem;
        // Disabled rather than hidden, blocking repeat claims until either callback re-enables it,
        // on success or failure.
        btnClaim.enabled = false;
        if ((EMAIL_TYPE)item.emailData.email_type == EMAIL_TYPE.FORCE_SET_DATA)
        {
            new APIEmailForceSet((RequestResult result) => OnForceSetClaimed(result, item), item.emailData.id).Send();
        }
        else
        {
            new APIEmailGift((RequestResult result) => OnGiftClaimed(result, item), item.emailData.id).Send();
        }
    }

    private static bool Succeeded(RequestResult result)
    {
        APIRequestResult answer = result.data as APIRequestResult;
        // All three must hold: the request finished, the answer parsed as APIRequestResult, and
        // its status is the success code.
        return result.state == REQUEST_STATE.SUCESSED && answer != null && answer.status == APIServerHandler.STATUS_SUCCESS;
    }

    private void OnGiftClaimed(RequestResult result, EmailItem item)
    {
        btnClaim.enabled = true;
        if (!Succeeded(result))
        {
            Debug.LogError("EmailController : the gift of mail " + item.emailData.id + " was not claimed");
            return;
        }
        // The amounts come from the mail data loaded with the inbox, not from the claim's answer.
        GiftData gift = item.emailData.giftData;
        ShowGift(gift);
        ChangeLogHelper.AddChangeLog(EVENT_NAME.EMAIL_GIFT_REWARD, gift.gem, "email " + item.emailData.id);
        MyFirebaseTracking.WhiskChange(EVENT_NAME.EMAIL_GIFT_REWARD, null, null, gift.gem);
        MyFirebaseTracking.CoinChange(EVENT_COIN.EMAIL_GIFT_REWARD, null, null, gift.coin);
        RemoveItem(item);
    }

    /// <summary>
    /// The forced values are set once the server grants them, then confirmed to the server.
    /// </summary>
    private void OnForceSetClaimed(RequestResult result, EmailItem item)
    {
        btnClaim.enabled = true;
        if (!Succeeded(result))
        {
            Debug.LogError("EmailController : the data set of mail " + item.emailData.id + " was not claimed");
            return;
        }
        GiftData gift = item.emailData.giftData;
        // Only positive values overwrite; 0 leaves the saved level or stars as they are.
        if (gift.set_levels > 0)
        {
            DataSyncUtils.SetInt("Levels", gift.set_levels);
        }
        if (gift.set_stars > 0)
        {
            GameConstan.SetStar(gift.set_stars);
        }
        ShowGift(gift);
        ChangeLogHelper.AddChangeLog(EVENT_NAME.EMAIL_FORCE_SET, gift.gem, "email " + item.emailData.id);
        MyFirebaseTracking.CoinChange(EVENT_COIN.EMAIL_FORCE_SET, null, null, gift.coin);
        // The confirmation is not awaited: its failure is only logged, and the row is removed at
        // once.
        new APIEmailForceSetSuccess((RequestResult done) =>
        {
            if (!Succeeded(done))
            {
                Debug.LogError("EmailController : the data set of mail " + item.emailData.id + " was not confirmed");
            }
        }, item.emailData.id).Send();
        RemoveItem(item);
    }

    /// <summary>
    /// The gift box adds the amounts to the player's stores as it opens and shows the set values.
    /// </summary>
    private void ShowGift(GiftData gift)
    {
        ModelReward model = new ModelReward();
        model.coin = gift.coin;
        model.whisk = gift.gem;
        model.boostIce = gift.boost_ice;
        model.boostServe = gift.boost_serve;
        model.boostPan = gift.boost_pan;
        model.boostX2 = gift.boost_x2;
        model.boostTime = gift.boost_time;
        model.boostCake = gift.boost_cake;
        model.infiniteHeart = gift.infinite_heart;
        model.tickets = gift.ticket;
        model.level = gift.set_levels;
        model.stars = gift.set_stars;
        model.tie = gift.set_tier;
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, model, 8, null, null, false);
    }

    private void RemoveItem(EmailItem item)
    {
        emailItems.Remove(item);
        Destroy(item.gameObject);
        // The detail panel is cleared only if the removed row was the selected one.
        if (selectedItem == item)
        {
            selectedItem = null;
            txtTitle.text = string.Empty;
            txtContent.text = string.Empty;
            btnClaim.gameObject.SetActive(false);
        }
    }

    private void OnClose()
    {
        // The popup goes back to the UI pool under "UI_Email"; the note is refreshed because mails
        // read here change it.
        SingletonPersistent<UIManager>.Instance.DeleteUIPopupPool("UI_Email", gameObject);
        if (UIMapHandle.Instance != null)
        {
            UIMapHandle.Instance.UpdateEmailNote();
        }
    }
}
