/*
 * Asks whether to leave an endless run. It pops in over a fading backdrop, and its two buttons
 * either end the run and show the finish popup or return to play. Both buttons destroy the object
 * rather than hiding it.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class QuitEndless : MonoBehaviour
{
    [SerializeField] Image imgBlack;

    private void OnEnable()
    {
        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        this.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            this.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
    }

    // Use this for initialization
    void Start()
    {
    }

    public void ClickBtnOke()
    {
        // Time is set back to 1 before the finish popup is shown, so the ended game is no longer
        // frozen.
        Time.timeScale = 1;
        GameManage.instance.RemoveCustomer();
        EndlessManager.instance.ShowPopupFinish();
        Destroy(this.gameObject);
    }

    public void ClickClose()
    {
        // Only a pause started through PauseGameControll is undone here; music restarts in either
        // case.
        if (PauseGameControll.inPauseGame)
        {
            Time.timeScale = 1;
            PauseGameControll.inPauseGame = false;
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        BackgroudMusic.Intance.PlayMusic();
        imgBlack.gameObject.SetActive(false);
        this.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
