/*
 * Weekend quest panel showing win progress toward 12 levels and two gift buttons, at 6 and 12
 * wins. Start adjusts layout for a 1024-wide screen or a notched phone, then builds the state and
 * starts the gift pulse tweens. OnInitData redraws from PlayerPrefs, and claiming a gift sets its
 * flag, grants a reward box, and redraws, which hides the claimed button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIQuestWeekend : MonoBehaviour
{
    public Image imgFill;
    public Text txtProgress;
    public Text txtTotal;

    public Button btnGift;
    public Button btnGift2;
    public Sprite spriteGiftEnable;
    public Sprite spriteGiftDisable;
    public Sprite spriteGiftEnable2;
    public Sprite spriteGiftDisable2;

    public GameObject particle;
    public GameObject particle2;

    private Vector2 iPadPosGift;
    private Vector2 iPadPosGift2;

    private RectTransform rectGift;
    private RectTransform rectGift2;
    private RectTransform rectQuest;

    Tweener tweener1;
    Tweener tweener2;
    // Use this for initialization
    void Awake()
    {
        rectGift = btnGift.GetComponent<RectTransform>();
        rectGift2 = btnGift2.GetComponent<RectTransform>();
        rectQuest = GetComponent<RectTransform>();
    }

    void OnEnable()
    {

    }

    void Start()
    {
        // Keeps each gift's current y and moves it to x = 117 for the 1024-wide layout.
        iPadPosGift = new Vector2(117, btnGift.image.rectTransform.anchoredPosition.y);
        iPadPosGift2 = new Vector2(117, btnGift2.image.rectTransform.anchoredPosition.y);
        if (Screen.width == 1024)
        {
            rectGift.anchoredPosition = iPadPosGift;
            rectGift2.anchoredPosition = iPadPosGift2;
            transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            rectQuest.anchoredPosition = new Vector2(-44, -82);
        }
        else
        {
            transform.localScale = Vector3.one;
            if (GameSupport.GameSupportUI.IsIPhoneX)
            {
                rectQuest.anchoredPosition = new Vector2(rectQuest.anchoredPosition.x - 25, rectQuest.anchoredPosition.y);
            }
        }
        OnInitData();
        btnGift.onClick.AddListener(OnClickBtnGift);
        btnGift2.onClick.AddListener(OnClickBtnGift2);
        tweener1 = btnGift.transform.DOScale(new Vector2(0.95f, 1), 0.6f).OnComplete(() =>
        {
            transform.DOScale(new Vector2(1.02f, 0.97f), 0.6f).OnComplete(() => {

            });
        });
        tweener2 = btnGift2.transform.DOScale(new Vector2(0.95f, 1), 0.6f).OnComplete(() =>
        {
            transform.DOScale(new Vector2(1.02f, 0.97f), 0.6f).OnComplete(() => {

            });
        });
        // Yoyo with -1 loops makes each gift squash and return indefinitely.
        tweener1.SetLoops(-1, LoopType.Yoyo);
        tweener2.SetLoops(-1, LoopType.Yoyo);
    }

    private void OnSetPosition()
    {
        if (QuestWeekendManager.totalWinLevel >= 12)
        {
            txtProgress.gameObject.SetActive(false);
        }
        else
        {
            txtProgress.gameObject.SetActive(true);
        }
        txtProgress.text = QuestWeekendManager.totalWinLevel.ToString();
        // The label tracks the bar: 6 wins gives y = 22 and 12 wins gives y = 236. At 12 or more
        // it is hidden.
        float y = -192f + QuestWeekendManager.totalWinLevel * 35.66667f;
        txtProgress.rectTransform.anchoredPosition = new Vector2(149f, y);

    }
    private void OnInitData()
    {
        // The fill fraction, for example 6 wins → 0.5. It only animates when the value changed, so
        // redraws after a claim don't replay the fill.
        var process = QuestWeekendManager.totalWinLevel / (float)12;
        if (imgFill.fillAmount != process)
        {
            imgFill.DOFillAmount(process, 0.8f);
        }
        // Each gift has three states: claimed means hidden; unclaimed and reached means enabled,
        // with the lit sprite and particles; unclaimed and not reached means disabled, with the
        // dim sprite.
        if (!PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"))
        {
            if (QuestWeekendManager.totalWinLevel >= 6)
            {
                btnGift.image.sprite = spriteGiftEnable;
                btnGift.enabled = true;
                particle.SetActive(true);
            }
            else
            {
                btnGift.enabled = false;
                btnGift.image.sprite = spriteGiftDisable;
                particle.SetActive(false);
            }
        }
        else
        {
            btnGift.gameObject.SetActive(false);
            particle.SetActive(false);
        }

        if (!PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_2"))
        {
            if (QuestWeekendManager.totalWinLevel >= 12)
            {
                btnGift2.image.sprite = spriteGiftEnable2;
                btnGift2.enabled = true;
                particle2.SetActive(true);
            }
            else
            {
                btnGift2.enabled = false;
                btnGift2.image.sprite = spriteGiftDisable2;
                particle2.SetActive(false);
            }
        }
        else
        {
            btnGift2.gameObject.SetActive(false);
            particle2.SetActive(false);
        }
        OnSetPosition();
    }

    private void OnClickBtnGift()
    {
        // The first gift grants before setting its flag and the second sets the flag first.
        // OnShowReward sets the same flag and redraws either way, so both end in the same state.
        OnShowReward(false);
        DataSyncUtils.SetInt("CLAIM_QUEST_WEEKEND_1", 1);
        OnInitData();
    }

    private void OnClickBtnGift2()
    {
        DataSyncUtils.SetInt("CLAIM_QUEST_WEEKEND_2", 1);
        OnInitData();
        OnShowReward(true);
    }

    private void OnShowReward(bool isCompleted)
    {
        var modelRewardEasy = DataManager.Instance.reward6LevelsQuestWeekend;
        var modelRewardHard = DataManager.Instance.reward12LevelsQuestWeekend;
        if (isCompleted)
        {
            OnReward(modelRewardHard);
            DataSyncUtils.SetInt("CLAIM_QUEST_WEEKEND_2", 1);
        }
        else
        {
            OnReward(modelRewardEasy);
            DataSyncUtils.SetInt("CLAIM_QUEST_WEEKEND_1", 1);
        }
        OnInitData();
    }

    private void OnReward (ModelReward modelReward)
    {
        // Reward boxes attach to LevelScreen when it exists, otherwise to the win screen.
        var parentGift = LevelScreen.instance == null ? GameWin.intance.transform : LevelScreen.instance.transform;
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(parentGift, modelReward, 7, null, () =>
        {
            // Whisk changes are logged and tracked only when this reward includes whisks, once the
            // gift box callback runs.
            if (modelReward.whisk > 0)
            {
                ChangeLogHelper.AddChangeLog(EVENT_NAME.TIME_QUEST_REWARD, modelReward.whisk, string.Empty, string.Empty);
                MyFirebaseTracking.WhiskChange(EVENT_NAME.TIME_QUEST_REWARD, null, null, modelReward.whisk);
            }
        });
    }
}
