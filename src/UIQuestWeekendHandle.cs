/*
 * Popup for the weekend quest that scales its panel in over a dimmed background on enable and
 * scales out on close. While the popup exists, it refreshes a countdown label from UIMapHandle. An
 * optional callback runs once after the close animation ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIQuestWeekendHandle : MonoBehaviour
{

    public Image imgBlack;
    public GameObject panelObject;
    public Button btnClose;
    public Text txtCount;
    public System.Action m_CallBack;
    // Use this for initialization
    void Start()
    {
        btnClose.onClick.AddListener(ClosePopup);
        // Polls from the first frame, then every 0.8 seconds. It copies UIMapHandle's countdown
        // text, so UIMapHandle.Instance must exist whenever this runs.
        InvokeRepeating("OnCountDownTimer", 0, 0.8f);
    }

    void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    public void ClosePopup() {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(()=> {
            gameObject.SetActive(false);
            if (m_CallBack != null)
            {
                m_CallBack();
                // Cleared after running so the callback fires only once, even if the popup is
                // reopened and closed again.
                m_CallBack = null;
            }
            
        });
        SoundManager.instance.SoundButtonClosed();
    }

    private void OnCountDownTimer()
    {
        txtCount.text = UIMapHandle.Instance.countDownQuestWeekend;
    }
}
