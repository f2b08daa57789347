/*
 * Popup that shows a local and a server profile side by side and lets the player keep one. SetData
 * fills each column from a BasicData and binds its choose button to the matching callback. A click
 * disables that button, starts the close animation that destroys the popup, and runs the callback.
 * A second instance destroys its own GameObject in Awake.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class UIChooseProfileData : MonoBehaviour
{
    public static UIChooseProfileData Instance { get; private set; }
    public Image imgBlack;
    public GameObject panelObject;
    public Text txtUserId;
    public System.Action chooseLocalCallBack;
    public System.Action chooseServerCallBack;
    public ChooseProfileItem chooseLocalItem;
    public ChooseProfileItem chooseServerItem;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        txtUserId.text = "UserId :" + DataLoginUtils.SyncUserId;
    }

    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
        SoundManager.instance.SoundButtonClick();
    }

    private void OnClose()
    {
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    public void SetData(BasicData localData, BasicData serverData)
    {
        // The callbacks are read here and captured as arguments, so both must be assigned before
        // SetData. A later assignment is not seen, and a null callback throws on click.
        SetChooseItem(chooseLocalItem, localData, chooseLocalCallBack);
        SetChooseItem(chooseServerItem, serverData, chooseServerCallBack);
    }

    private void SetChooseItem(ChooseProfileItem profile, BasicData data, System.Action callBack)
    {
        string restaurant = GameUtils.GetRestaurantNameMulti(data.Level);
        // Shows the restaurant name for the level, then the localized ui_103 text and the level
        // number.
        profile.txtLevel.text = string.Format("{0} - {1} {2}", restaurant, LocalizationText.GetText("ui_103"), data.Level);
        profile.txtWhisk.text = data.Whisks.ToString();
        profile.txtCoin.text = data.Coins.ToString();
        profile.txtTimeSync.text = data.LastTimeSync.ToString();
        profile.txtDevice.text = data.deviceName;
        profile.btnChoose.onClick.RemoveAllListeners();
        profile.btnChoose.onClick.AddListener(() =>
        {
            // Disabling the button first keeps a second click from running the callback again
            // while the close animation plays.
            profile.btnChoose.enabled = false;
            OnClose();
            callBack();
        });
    }
}
