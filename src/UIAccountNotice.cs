/*
 * Defines the serializable set of widgets for one profile column, and a notice popup with an OK
 * button and a log-out button. The popup animates in when it is enabled. The caller assigns the
 * two actions and then calls OnSetEvent, which wires each button to run its action and then play
 * the close animation that destroys the popup.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ChooseProfileItem
{
    public Text txtLevel;
    public Text txtWhisk;
    public Text txtCoin;
    public Text txtTimeSync;
    public Text txtDevice;
    public Button btnChoose;
}

public class UIAccountNotice : MonoBehaviour
{
    public System.Action chooseOkAction;

    public System.Action chooseLogOutAction;
    public Image imgBlack;
    public GameObject panelObject;

    public Button btnOk;
    public Button btnLogOut;

    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // The panel grows from zero to startScale with an overshoot, then settles to realScale;
        // SetUpdate(true) keeps both tweens running even when Time.timeScale is 0.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
        SoundManager.instance.SoundButtonClick();
    }

    private void Start()
    {
    }

    private void OnClose()
    {
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    public void OnSetEvent()
    {
        // A button whose action is still null keeps whatever listeners it already had.
        if (chooseOkAction != null)
        {
            btnOk.onClick.RemoveAllListeners();
            btnOk.onClick.AddListener(() =>
            {
                chooseOkAction();
                OnClose();
            });
        }

        if (chooseLogOutAction != null)
        {
            btnLogOut.onClick.RemoveAllListeners();
            btnLogOut.onClick.AddListener(() =>
            {
                chooseLogOutAction();
                OnClose();
            });
        }
    }
}
