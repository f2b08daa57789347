/*
 * Shows the failure notice for an endless run. On enable it picks an icon and localized message
 * from GameSetting.typeError, reveals the message after 0.5 s, pops the icon in after 1.5 s and
 * plays the lose sound. ShowPopupFinishEndless moves on to the finish popup and hides this one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FxError : MonoBehaviour
{
    [SerializeField] Image iconError;
    [SerializeField] Sprite sprTrash;
    [SerializeField] Sprite sprBurn;
    [SerializeField] Sprite sprCustomer;
    [SerializeField] Text txtError;

    private void OnEnable()
    {
        // Both parts start hidden on each enable so the delayed calls can reveal them in order.
        txtError.transform.parent.gameObject.SetActive(false);
        iconError.gameObject.SetActive(false);

        // A typeError outside these three cases leaves the sprite and text from the previous
        // showing.
        if (GameSetting.typeError == GameSetting.TypeError.NoBurn)
        {
            iconError.sprite = sprBurn;
            txtError.text = LocalizationText.GetText("ui_216");
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoCusLeave)
        {
            iconError.sprite = sprCustomer;
            txtError.text = LocalizationText.GetText("ui_215");
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoTrash)
        {
            iconError.sprite = sprTrash;
            txtError.text = LocalizationText.GetText("ui_217");
        }

        // Best fit is turned off for Japanese and Chinese and on for every other language code.
        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtError.resizeTextForBestFit = false;
        }
        else
        {
            txtError.resizeTextForBestFit = true;
        }

        // SetUpdate(true) keeps both delays and the icon's 1.2, 0.85, 1 pop running when
        // Time.timeScale is 0.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            txtError.transform.parent.gameObject.SetActive(true);
        }).SetUpdate(true);

        DOVirtual.DelayedCall(1.5f, () =>
        {
            iconError.gameObject.SetActive(true);
            iconError.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.4f).SetUpdate(true).OnComplete(() =>
                {
                    iconError.transform.DOScale(new Vector3(0.85f, 0.85f, 1), 0.3f).SetUpdate(true).OnComplete(() =>
                {
                    iconError.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).OnComplete(() =>
                {

                });
                });
                });
        }).SetUpdate(true);

        BackgroudMusic.Intance.Sound_GameLose();
    }

    public void ShowPopupFinishEndless()
    {
        EndlessManager.instance.ShowPopupFinish();
        this.gameObject.SetActive(false);
    }
}
