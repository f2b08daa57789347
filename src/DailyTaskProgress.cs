/*
 * Draws a seven-day daily-goal streak and pays out the seven-day reward. OnSetData ticks the first
 * progress days, enables the gift button only at 7 and tweens the bar fill. Clicking the gift
 * shows the reward through DailyTaskControl's instance, zeroes the stored streak, and clears the
 * checkmarks once the claim callback runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyTaskProgress : MonoBehaviour
{
    public Image imgProgress;
    public Image[] imgCheck;
    public Text[] txtDay;
    public Button btnGift;

    Tweener tween;

    void Start()
    {
        OnPlayEffectZoom();
        btnGift.onClick.AddListener(onClickBtnGift);
    }

    void OnDestroy()
    {
        // Stops the pulse tween, completing it, when the object is destroyed.
        tween.Kill(true);
    }

    public void OnSetData(int progress)
    {
        for (int i = 0; i < 7; i++)
        {
            if (i < progress)
            {
                imgCheck[i].gameObject.SetActive(true);
                txtDay[i].gameObject.SetActive(false);
            }
            else
            {
                imgCheck[i].gameObject.SetActive(false);
                txtDay[i].gameObject.SetActive(true);
            }
        }
        if (progress == 7)
        {
            btnGift.enabled = true;
        }
        else
        {
            btnGift.enabled = false;
        }

        // Example: progress 3 gives 3/7 ≈ 0.43; the tween is skipped when the fill already has
        // that value.
        float value = (float) progress / 7;
        if (imgProgress.fillAmount != value)
        {
            imgProgress.DOFillAmount(value, 1);
        }
    }

    void OnPlayEffectZoom()
    {
        // Pulses the gift button by yoyoing its scale to 0.9 and back, looping without end.
        tween = btnGift.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.5f).OnComplete(() =>
        {
            btnGift.transform.DOScale(Vector3.one, 0.5f);
        }).SetLoops(-1, LoopType.Yoyo);
    }

    public void onClickBtnGift()
    {
        ModelReward modelReward = DataManager.Instance.reward7DaysDailyGoal;
        DailyTaskControl.intance.dailyTaskProgress.OnShowEffect(modelReward, 9, null, () =>
        {
            DailyTaskControl.intance.dailyTaskProgress.OnSetData(0);
        });
        // The streak is zeroed when the button is clicked, while the checkmarks clear only when
        // the claim callback runs.
        GameSupport.GameData.totalDaysCompleteDailyGoal = 0;
    }

    public void OnShowEffect(ModelReward modelReward, int sortingLayer, Action onInit = null, Action callBackClaim = null)
    {
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, modelReward, 9, callBackClaim, () =>
        {
            if (onInit != null)
            {
                onInit();
            }
        });
        // Whisk and coin rewards are logged only when positive.
        if (modelReward.whisk > 0)
        {
            ChangeLogHelper.AddChangeLog(EVENT_NAME.DAILY_GOAL, modelReward.whisk, "Daily_Goal_Reward_7_Days");
            MyFirebaseTracking.WhiskChange(EVENT_NAME.DAILY_GOAL, "Daily_Goal_Reward_7_Days", null, modelReward.whisk);
        }
        if (modelReward.coin > 0)
        {
            MyFirebaseTracking.CoinChange(EVENT_COIN.DAILY_TASK_7_DAYS, null, null, modelReward.coin);
        }
    }

    public void OnRefreshText()
    {
        for (int i = 0; i < txtDay.Length; i++)
        {
            int index = i + 1;
            txtDay[i].text = LocalizationText.GetText("ui_182") + " " + index;
        }
    }
}
