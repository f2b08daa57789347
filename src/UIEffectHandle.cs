/*
 * Runs a lucky-box reward popup: OnStartEffect grants the rewards through OnInitData, pops the box
 * in and starts its idle wobble. A tap on the overlay or the box, or a one-second timer when
 * autoPlay is set, calls ShowReward, which opens the box, reveals the reward group and claim
 * button and rebinds the overlay to ClosePopup. ClosePopup animates the box away, deactivates the
 * object, refreshes coin and cupcake displays, restores the starting layout through OnResetEffect
 * and runs callBackClaim. The static playingEffectIAP flag is set true in Awake and set false at
 * the end of ClosePopup. Every tween uses SetUpdate(true), so the animations keep running while
 * Time.timeScale is zero.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIEffectHandle : MonoBehaviour
{
    [SerializeField]
    private Image iconReward;
    [SerializeField]
    private Image iconLuckyBox;
    [SerializeField]
    private Text numberClaim;
    [SerializeField]
    private Text numberClaim2;
    [SerializeField]
    private Text txtNumCoin;
    [SerializeField]
    private Text txtNumGem;
    [SerializeField]
    private Text txtNumLollipop;
    [SerializeField]
    private Text txtNumIce;
    [SerializeField]
    private Text txtNumServer;
    [SerializeField]
    private Text txtNumX2;
    [SerializeField]
    private Text txtNumPan;
    [SerializeField]
    private Text txtNumTime;
    [SerializeField]
    private Text txtHeart;
    [SerializeField] private Text txtTickets;

    [SerializeField]
    private Text txtClaim;
    [SerializeField]
    private Text txtLevel;
    [SerializeField]
    private Text txtStar;
    [SerializeField]
    private Text txtTie;
    [SerializeField]
    private GameObject groupCoin;
    [SerializeField]
    private GameObject groupGem;
    [SerializeField]
    private GameObject groupIce;
    [SerializeField]
    private GameObject groupLollipop;
    [SerializeField]
    private GameObject groupServer;
    [SerializeField]
    private GameObject groupX2;
    [SerializeField]
    private GameObject groupPan;
    [SerializeField]
    private GameObject groupTime;
    [SerializeField]
    private GameObject groupReward;
    [SerializeField]
    private GameObject groupHeart;
    [SerializeField] private GameObject groupTickets;
    [SerializeField]
    private GameObject groupLevel;
    [SerializeField]
    private GameObject groupStar;
    [SerializeField]
    private GameObject groupTie;
    public GameObject particleOpen;
    public GameObject particleGameplay;
    public Sprite imgCoin;
    public Sprite imgGem;
    public Sprite boostX2;
    public Sprite boostTime;
    public Sprite boostNoFire;
    public Sprite boostIce;
    public Sprite boostCake;
    public Sprite boostServer;
    public Sprite box3;
    public Sprite open3;
    public Button btnClaim;
    public GridLayoutGroup gridGroupReward;
    /// <summary>
    /// Set true by ShowReward. ScaleRuong checks it before each tween, so the wobble ends after the
    /// current 0.7 s step once the box is opened. OnResetEffect does not set it back to false.
    /// </summary>
    private bool unScaleRuong = false;
    public AudioSource audio;
    public AudioClip soundActive;
    public AudioClip soundOpen;
    private EventTrigger triggerOverlay;
    private EventTrigger triggerIconLuckyBox;
    public Action callBackClaim;
    // orderinlayer canvas popup
    public Canvas canvasParent;
    public Canvas canvasContent;
    public ParticleSystemRenderer particleFx;
    public ParticleSystemRenderer particleFx2;
    public ParticleSystemRenderer[] particleRender;
    public ParticleSystemRenderer[] particleRenderGameplay;
    private int sortingLayer = 0;
    private RectTransform rectContent;
    /// <summary>
    /// Taken in Awake before any tween moves the icon, so OnResetEffect can undo the
    /// DOLocalMoveY(330) that ClosePopup applies.
    /// </summary>
    private Vector3 iconRewardStartPos;
    /// <summary>
    /// Needs iconLuckyBox, canvasContent and iconReward to be assigned, because their components
    /// and position are read here. It runs once, on the first activation.
    /// </summary>
    private void Awake()
    {
        GameSupport.GameSupportUI.playingEffectIAP = true;
        triggerOverlay = GetComponent<EventTrigger>();
        triggerIconLuckyBox = iconLuckyBox.gameObject.GetComponent<EventTrigger>();
        rectContent = canvasContent.gameObject.GetComponent<RectTransform>();
        iconRewardStartPos = iconReward.transform.localPosition;
    }

    /// <summary>
    /// Start runs once, after Awake, so the buttons are bound a single time even though
    /// OnStartEffect reactivates the object on every use.
    /// </summary>
    private void Start()
    {
        onSettingButtons();
        particleOpen.SetActive(false);
        particleGameplay.SetActive(false);
    }

    /// <summary>
    /// The overlay and the box both open the reward, and the claim button closes it. ShowReward
    /// later replaces the overlay binding, and OnResetEffect restores it.
    /// </summary>
    private void onSettingButtons()
    {
        GameSupport.GameSupportUI.OnInitButton(triggerOverlay, () =>
        {
            ShowReward();
        });
        btnClaim.onClick.AddListener(() =>
        {
            this.ClosePopup();
        });
        GameSupport.GameSupportUI.OnInitButton(triggerIconLuckyBox, () =>
        {
            ShowReward();
        });
    }

    /// <summary>
    /// Sorting orders stack upward from orderInLayer so each layer draws over the one before it.
    /// For example, 10 gives canvasParent 10, particleFx 11, particleFx2 12, canvasContent 13, then
    /// 14, 15 and so on for the particle arrays.
    /// </summary>
    private void OnResetLayer(int orderInLayer)
    {
        canvasParent.sortingOrder = orderInLayer;
        particleFx.sortingOrder = orderInLayer + 1;
        particleFx2.sortingOrder = particleFx.sortingOrder + 1;
        canvasContent.sortingOrder = particleFx2.sortingOrder + 1;
        for (int i = 0; i < particleRender.Length; i++)
        {
            // particleRenderGameplay is indexed by particleRender's length, so it must have at
            // least as many entries. Matching entries in the two arrays get the same order.
            particleRender[i].sortingOrder = canvasContent.sortingOrder + i + 1;
            particleRenderGameplay[i].sortingOrder = canvasContent.sortingOrder + i + 1;
        }
    }

    public void OnStartEffect(ModelReward modelReward, int orderInLayer, Action callBack = null, bool autoPlay = false)
    {
        // Turning the object off and on restarts its enable cycle. On the first use this also
        // triggers Awake, so the cached triggers exist before the lines below use them.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        PlayMusic(soundActive);
        // The rewards are added to the player's stock here, before any tap, so they are kept even
        // if the box is never opened.
        OnInitData(modelReward);
        triggerOverlay.enabled = true;
        iconLuckyBox.transform.localScale = Vector3.zero;
        // The box grows from zero to 1.2 in 0.5 s, settles to 0.9 and then 1 in 0.2 s each, and
        // holds for a 0.2 s tween to the same scale before the wobble loop starts.
        iconLuckyBox.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.5f)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                iconLuckyBox.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f).SetUpdate(true)
                    .OnComplete(() =>
                    {
                        iconLuckyBox.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetUpdate(true)
                            .OnComplete(() =>
                            {
                                iconLuckyBox.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetUpdate(true)
                                    .OnComplete(() =>
                                    {
                                        ScaleRuong();
                                    });
                            });
                    });
            });
        // This callback runs immediately, unlike callBackClaim, which waits for ClosePopup.
        if (callBack != null)
        {
            callBack();
        }
        OnResetLayer(orderInLayer);
        // With autoPlay, the reward opens after one second. The overlay is disabled so it cannot
        // open the reward earlier; ShowReward enables it again, bound to ClosePopup.
        if (autoPlay)
        {
            DOVirtual.DelayedCall(1f, () =>
            {
                ShowReward();
            });
            triggerOverlay.enabled = false;
            if (txtClaim)
            {
                // AutoTranslate is switched off before the text is set, so the fixed "OK" label
                // stays in place of what that component would show.
                txtClaim.GetComponent<AutoTranslate>().enabled = false;
                txtClaim.text = "OK";
            }
        }
    }

    /// <summary>
    /// Adds the callback to callBackClaim, which ClosePopup runs once whether the claim button or
    /// the overlay closes the popup.
    /// </summary>
    public void OnSetCallBackClaim(Action callBack = null)
    {
        if (callBack != null)
        {
            callBackClaim += callBack;
        }
    }
    private void PlayMusic(AudioClip clip)
    {
        audio.clip = clip;
        // The volume is read from the setting on every play, so a changed setting applies to the
        // next clip.
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }
    public void ShowReward()
    {
        // Clearing first removes the earlier ShowReward entry, so afterwards the overlay only
        // leads to ClosePopup.
        triggerOverlay.triggers.Clear();
        GameSupport.GameSupportUI.OnInitButton(triggerOverlay, this.ClosePopup);
        // Uses the gameplay particle when a GameManage instance exists, and the menu particle
        // otherwise.
        if (GameManage.instance)
        {
            particleGameplay.SetActive(true);
        }
        else
        {
            particleOpen.SetActive(true);
        }
        unScaleRuong = true;
        iconLuckyBox.sprite = open3;
        // The box trigger is turned off so that further taps on the opened box do nothing.
        triggerIconLuckyBox.enabled = false;
        triggerOverlay.enabled = true;
        groupReward.SetActive(true);
        // The group starts with zero width. It stretches to 1.2 in 0.3 s, settles to 0.9 in 0.2 s
        // and reaches 1 in 0.25 s, while it rises over the first 0.3 s.
        groupReward.transform.localScale = new Vector3(0, 1, 1);
        // The move target is 200 above the current local position.
        // OnResetEffect puts anchoredPosition back afterwards.
        groupReward.transform.DOLocalMove(new Vector3(groupReward.transform.localPosition.x, groupReward.transform.localPosition.y + 200f,0f), 0.3f).SetUpdate(true);
        groupReward.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.3f).SetUpdate(true).OnComplete(() =>
        {
            groupReward.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f).SetUpdate(true)
                .OnComplete(() =>
                {
                    groupReward.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).SetUpdate(true);
                });
        });
        SoundManager.instance.Sound_Open_Gift();
        // The claim button appears 0.2 s after the reveal, while the reward group is still
        // settling.
        DOVirtual.DelayedCall(0.2f, () =>
        {
            ScaleButtonClaim();
        });
    }

    /// <summary>
    /// Each field above zero shows its group and label and adds one to _count; zero or negative
    /// fields are skipped. Most kinds are also added to saved stock, coin and whisk are also
    /// reported to analytics, and level, stars and tie are only shown. Groups are only switched on
    /// here, and OnResetEffect hides them, so two calls without a reset leave the first call's
    /// groups visible.
    /// </summary>
    public void OnInitData(ModelReward modelReward)
    {
      
        int _count = 0;
        if (modelReward.coin > 0)
        {
            groupCoin.SetActive(true);
            txtNumCoin.text = modelReward.coin.ToString();
            GameConstan.AddCoin(modelReward.coin, false);
            UnityAnalyticsManager.Coin_earning(modelReward.coin);
            _count++;
        }
        if (modelReward.whisk > 0)
        {
            groupGem.SetActive(true);
            txtNumGem.text = modelReward.whisk.ToString();
            GameConstan.AddGem(modelReward.whisk, false);
            UnityAnalyticsManager.Whisk_earning(modelReward.whisk);
            _count++;
		}
        if (modelReward.boostIce > 0)
        {
            groupIce.SetActive(true);
            txtNumIce.text = modelReward.boostIce.ToString();
            GameConstan.AddNumberBoostStopTime(modelReward.boostIce);
            _count++;
        }
        if (modelReward.boostCake > 0)
        {
            groupLollipop.SetActive(true);
            txtNumLollipop.text = modelReward.boostCake.ToString();
            GameConstan.AddNumberCupcake(modelReward.boostCake);
            _count++;
        }
        if (modelReward.boostServe > 0)
        {
            groupServer.SetActive(true);
            txtNumServer.text = modelReward.boostServe.ToString();
            GameConstan.AddNumberBoostServeFast(modelReward.boostServe);
            _count++;
        }
        if (modelReward.boostPan > 0)
        {
            groupPan.SetActive(true);
            txtNumPan.text = modelReward.boostPan.ToString();
            GameConstan.AddNumberNotFire(modelReward.boostPan);
            _count++;
        }

        if (modelReward.boostX2 > 0)
        {
            groupX2.SetActive(true);
            txtNumX2.text = modelReward.boostX2.ToString();
            GameConstan.AddNumberDoubleCoin(modelReward.boostX2);
            _count++;
        }
        if (modelReward.boostTime > 0)
        {
            groupTime.SetActive(true);
            txtNumTime.text = modelReward.boostTime.ToString();
            GameConstan.AddNumberFastCook(modelReward.boostTime);
            _count++;
        }
       
        if (modelReward.infiniteHeart > 0)
        {
            groupHeart.SetActive(true);
            // The value is passed to OnAddSeconds as a number of seconds, and the label is built
            // from it by FormatTextInfiniteHeart.
            txtHeart.text = GameUtils.FormatTextInfiniteHeart(modelReward.infiniteHeart);
            TimerHeart.OnAddSeconds(modelReward.infiniteHeart);
            _count++;
        }
        if (modelReward.tickets > 0)
        {
            txtTickets.text = modelReward.tickets.ToString();
            groupTickets.SetActive(true);
            SupportEndless.AddTicketEndless(modelReward.tickets);
            _count++;
        }
        if (modelReward.level > 0)
        {
            txtLevel.text = modelReward.level.ToString();
            groupLevel.SetActive(true);
            _count++;
        }
        if (modelReward.stars > 0)
        {
            txtStar.text = modelReward.stars.ToString();
            groupStar.SetActive(true);
            _count++;
        }
        if (modelReward.tie > 0)
        {
            txtTie.text = modelReward.tie.ToString();
            groupTie.SetActive(true);
            _count++;
        }

        // The number of shown groups sets the grid's constraint count through
        // CalculateGridConstantRow with 7 as the second argument.
        gridGroupReward.constraintCount = GameUtils.CalculateGridConstantRow(_count, 7);
    }

    /// <summary>
    /// Alternates between squashes of 1.02 by 0.97 and 0.97 by 1.02 every 0.7 s, then calls itself
    /// after each pair. The flag is checked before each step, so the loop stops within one step
    /// once ShowReward sets it.
    /// </summary>
    private void ScaleRuong()
    {
        if (!unScaleRuong)
        {
            iconLuckyBox.transform.DOScale(new Vector3(1.02f, 0.97f, 1f), 0.7f).SetUpdate(true)
                .OnComplete(() =>
                {
                    if (!unScaleRuong)
                    {
                        iconLuckyBox.transform.DOScale(new Vector3(0.97f, 1.02f, 1f), 0.7f).SetUpdate(true)
                            .OnComplete(() =>
                            {
                                if (!unScaleRuong)
                                {
                                    ScaleRuong();
                                }
                            });
                    }
                });
        }
    }

    /// <summary>
    /// The button is shown at zero scale, then grows to 1.2 in 0.15 s, shrinks to 0.9 in 0.2 s and
    /// settles at 1 in 0.25 s.
    /// </summary>
    private void ScaleButtonClaim()
    {
        btnClaim.gameObject.SetActive(true);
       
        btnClaim.transform.localScale = new Vector3(0, 0, 1);
        btnClaim.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.15f).SetUpdate(true).OnComplete(() =>
        {
            btnClaim.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f).SetUpdate(true)
                .OnComplete(() =>
                {
                    btnClaim.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).SetUpdate(true);
                });
        });
    }
    
    /// <summary>
    /// Returns the popup to its pre-opened state for the next OnStartEffect. It rebinds the overlay
    /// to ShowReward, re-enables the box trigger, restores the closed box sprite and the icon
    /// position, and hides every reward group and particle.
    /// </summary>
    private void OnResetEffect()
    {
        transform.localScale = Vector3.one;
        // This fixed position is where the reward group starts before ShowReward moves it up.
        groupReward.GetComponent<RectTransform>().anchoredPosition = new Vector2(-22, 8);
        triggerOverlay.enabled = true;
        triggerOverlay.triggers.Clear();
        GameSupport.GameSupportUI.OnInitButton(triggerOverlay, () =>
        {
            ShowReward();
        });
        triggerIconLuckyBox.enabled = true;
        iconLuckyBox.gameObject.SetActive(true);
        iconReward.transform.localPosition = iconRewardStartPos;
        iconReward.gameObject.SetActive(true);
        iconLuckyBox.sprite = box3;
        groupReward.SetActive(false);
        particleOpen.SetActive(false);
        particleGameplay.SetActive(false);
        groupCoin.SetActive(false);
        groupGem.SetActive(false);
        groupIce.SetActive(false);
        groupLollipop.SetActive(false);
        groupServer.SetActive(false);
        groupX2.SetActive(false);
        groupPan.SetActive(false);
        groupTime.SetActive(false);
        groupReward.SetActive(false);
        groupHeart.SetActive(false);
		// Only these four groups are null-checked, so they may be left unassigned. The other
		// groups above must be set.
		if (groupTickets)
		{
            groupTickets.SetActive(false);
		}
        if (groupLevel)
        {
            groupLevel.SetActive(false);
        }
        if (groupStar)
        {
            groupStar.SetActive(false);
        }
        if (groupTie)
        {
            groupTie.SetActive(false);
        }
	}

    /// <summary>
    /// Hides the claim button, moves the icon up to local y 330 and hides it in 0.2 s, then grows
    /// the box to 1.4 and shrinks it to zero in 0.2 s each. The cleanup runs only at the end of
    /// that 0.6 s chain.
    /// </summary>
    public void ClosePopup()
    {
        SoundManager.instance.SoundButtonClosed();
        btnClaim.gameObject.SetActive(false);
        iconReward.gameObject.transform.DOLocalMoveY(330, 0.2f).SetUpdate(true).OnComplete(() =>
        {
            iconReward.gameObject.SetActive(false);
            iconLuckyBox.gameObject.transform.DOScale(new Vector3(1.4f, 1.4f, 1f), 0.2f).SetUpdate(true)
                .OnComplete(() =>
                {
                    iconLuckyBox.gameObject.transform.DOScale(Vector3.zero, 0.2f).SetUpdate(true)
                        .OnComplete(() =>
                        {
                            gameObject.SetActive(false);
                            // The top bar and cupcake display are refreshed here because
                            // OnInitData changed the stock without updating them.
                            if (TopBarMap.instance)
                            {
                                TopBarMap.instance.updateCoinGem();
                            }
                            if (CupcakeManage.intance)
                            {
                                CupcakeManage.intance.UpdateCupcake();
                            }
                            OnResetEffect();
                            // Every handler added through OnSetCallBackClaim runs once, and then
                            // the field is cleared. A handler that adds a new callback during this
                            // call has it discarded by the clearing.
                            if (callBackClaim != null)
                            {
                                callBackClaim();
                                callBackClaim = null;
                            }
                            // The flag is cleared last, after the reset and the callbacks have
                            // run.
                            GameSupport.GameSupportUI.playingEffectIAP = false;
                        });
                });
        });
    }
}
