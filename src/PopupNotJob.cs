/*
 * Shows the current level number in two labels, one prefixed with the localized text ui_63. It
 * plays the shared open animation: the panel grows from zero to startScale, then settles to
 * realScale, and SetUpdate(true) lets it run while time is paused. ClosePopup hides the backdrop,
 * scales the whole popup to endScale and deactivates it when that tween ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupNotJob : MonoBehaviour
{
    public Text txtLevel;
    public Text txtLv2;
    public Image imgBlack;
    public GameObject panelObject;

    void OnEnable()
    {
        txtLv2.text = GameSetting.Num_Levels + "";
        txtLevel.text = LocalizationText.GetText("ui_63") + " " + GameSetting.Num_Levels;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
