using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using GameSupport;

/// <summary>
/// Popup that shows the remaining waiting time for a bought item and lets gems skip it.
/// </summary>
public class BuyTimeDecorateControl : MonoBehaviour
{

    public static BuyTimeDecorateControl instance;
    public Decorate_Type type;
    [SerializeField]
    Image imgBlack;
    public Text txtPrice;
    public Text txtTime;
    public Text txtCurrenCoin;
    public Text txtCurrenGem;
    public int priceTime;
    public string keyCountTime;

    public GameObject barGem;
    public GameObject barCoin;

    private void OnEnable()
    {
        instance = this;
        if (TutorialDecorate.isTutorial)
        {
            // During the tutorial the skip is free, and the price label shows localized text
            // instead of a number.
            priceTime = 0;
        }
        if (priceTime > 0)
        {
            txtPrice.text = priceTime + "";
        }
        else
        {
            txtPrice.text = LocalizationText.GetText("ui_44");
        }

        this.transform.localScale = Vector3.one;

        imgBlack.gameObject.SetActive(true);
        // The bars start at zero scale and ShowBar grows them after a 0.5 s delay.
        barGem.transform.localScale = Vector3.zero;
        barCoin.transform.localScale = Vector3.zero;

        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        this.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            this.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true).SetUpdate(true);
        });

        ShowBar();
        txtCurrenCoin.text = GameConstan.GetCoin().ToString();
        txtCurrenGem.text = GameConstan.GetGem().ToString();
        // Ticks every second and closes itself once the time key is gone or the time has run out.
        InvokeRepeating("CountDownTimeFirst", 0f, 1f);
        SoundManager.instance.SoundButtonClick();
    }
    void Start()
    {

    }
    public void ClickButtonBuy()
    {
        if (GameConstan.GetGem() < priceTime)
        {
            GameSetting.ShowConfirmIAP(true);
            Close();
        }
        else
        {
            // Gems are charged before the wait key is deleted, so the item only unlocks once it is
            // paid for.
            GameConstan.AddGem(-priceTime, true);

            ChangeLogHelper.AddChangeLog(EVENT_NAME.BUY_TIME_DECORATE, -priceTime, type.ToString());

            MyFirebaseTracking.WhiskChange(EVENT_NAME.BUY_TIME_DECORATE, type.ToString(), null, -priceTime);
            UnityAnalyticsManager.Whisk_spending(priceTime);
            DeleteKeyCountTime();
            if (TutorialDecorate.isTutorial)
            {
                TutorialDecorate.instance.SetStep(2);
            }
            RefreshItem();
            if (UIDecorateControl.instace)
            {
                UIDecorateControl.instace.UpdatePercent();
            }
            // Sets the lock back after the UI update has run; FinishCountTime clears it first so
            // the percent update can happen.
            GameSetting.isLockAddPercent = true;
            Close();

            SoundManager.instance.SoundButtonClosed();
        }
    }

    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        this.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });

        SoundManager.instance.SoundButtonClosed();
    }

    private void DeleteKeyCountTime()
    {
        string nameKey, indexString;
        int lengtKey;

        // The key is KEY_TIME_WAIT + name + index: "Dem4table2" gives "table2", so indexString is "2"
        // and nameKey is "table". This assumes a single-digit index.
        string keyHave = keyCountTime.Substring(ListKeyDecorate.instance.KEY_TIME_WAIT.Length);
        lengtKey = keyHave.Length;
        indexString = keyHave.Substring(lengtKey - 1);
        nameKey = keyHave.Substring(0, lengtKey - 1);

        ListKeyDecorate.instance.SetImageUse(nameKey, int.Parse(indexString));
        DataSyncUtils.DeleteKey(keyCountTime);
    }
    private void CountDownTimeFirst()
    {
        if (!PlayerPrefs.HasKey(keyCountTime))
        {
            gameObject.SetActive(false);
            CancelInvoke();
        }
        else
        {
            string hour, minute, seconds;
            DateTime dataPis;
            // Rebuilding the date drops fractions of a second so the countdown ticks on whole
            // seconds.
            dataPis = DateTime.Parse(PlayerPrefs.GetString(keyCountTime));
            DateTime data = new DateTime(dataPis.Year, dataPis.Month, dataPis.Day, dataPis.Hour, dataPis.Minute, dataPis.Second);
            TimeSpan _timeRemain = data - DateTime.Now;
            // Days are folded into hours so waits longer than 24 h show, for example, 26:05:09.
            hour = (_timeRemain.Hours + _timeRemain.Days * 24) + "";
            if (_timeRemain.Minutes >= 10)
            {
                minute = _timeRemain.Minutes + "";
            }
            else
            {
                minute = "0" + _timeRemain.Minutes;
            }
            if (_timeRemain.Seconds >= 10)
            {
                seconds = "" + _timeRemain.Seconds;
            }
            else
            {
                seconds = "0" + _timeRemain.Seconds;
            }
            // Waits of a day or more keep the hours display, even at exactly whole days.
            if (_timeRemain.Hours > 0 || _timeRemain.Days > 0)
            {
                txtTime.text = hour + ":" + minute + ":" + seconds;
            }
            else
            {
                txtTime.text = minute + ":" + seconds;
            }
            if (_timeRemain.Days == 0 && _timeRemain.Hours == 0 && _timeRemain.Minutes == 0 && _timeRemain.Seconds == 0)
            {
                FinishCountTime();
            }
            else
if (_timeRemain.Days < 0 || _timeRemain.Hours < 0 || _timeRemain.Minutes < 0 || _timeRemain.Seconds < 0)
            {
                FinishCountTime();
            }
        }
    }
    private void FinishCountTime()
    {
        DataSyncUtils.DeleteKey(keyCountTime);
        // Unlocks percent updates only around the refresh, then locks them again.
        GameSetting.isLockAddPercent = false;

        RefreshItem();
        if (UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdatePercent();
        }
        GameSetting.isLockAddPercent = true;
        CancelInvoke("CountDownTimeFirst");
        Close();
    }

    private void ShowBar()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            barGem.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
            {
                barGem.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true).SetUpdate(true);
            });

            barCoin.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
            {
                barCoin.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true).SetUpdate(true);
            });
        }, true);
    }

    private void RefreshItem()
    {
        ClickDecorateControl.instance.RefeshItem();
        ClickDecorateControl.instance.CheckPercentCoinGemAll();
    }
}
