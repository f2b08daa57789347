/*
 * Plays the coin purchase reward: the popup scales in, a box opens, then the effect flies to the
 * top bar coin icon, a reward display is spawned there, the overlays fade, and music is restored
 * before the object destroys itself. The steps are chained by DOTween delayed calls with
 * ignoreTimeScale true and tweens with SetUpdate(true), so the chain runs even while
 * Time.timeScale is 0. Timeline from Start: 0.5s scale-in, 1s wait, box opens, 3s later the box
 * hides and a 1.5s move follows, the reward shows for 1.5s, then 2s more before cleanup. onSetText
 * must be called before the box hides, because the stored amount is read then.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity;

public class UIEffectCoinIAP : MonoBehaviour
{
    public GameObject volcanoParticle;
    public GameObject volcanoParticle2;
    public GameObject prefabReward;
    public Text txtGemQuantity;
    /// <summary>
    /// Moved onto the top bar coin icon, and parent of the spawned reward display.
    /// </summary>
    public GameObject gemEffectParent;
    public SkeletonAnimation animationBox;
    public SkeletonAnimation animationGem;
    private AudioSource audioSource;
    /// <summary>
    /// Coin amount set by onSetText; shown in txtGemQuantity and passed to the reward display.
    /// </summary>
    private int gem;

    void Start()
    {
        // Raised for the whole sequence; cleared in onEnableMapSound at the end, or by
        // UIIAPHandle.DesestroyEffect.
        GameSupport.GameSupportUI.playingEffectIAP = true;
        audioSource = GetComponent<AudioSource>();
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetUpdate(true).OnComplete(() =>
        {
            DOVirtual.DelayedCall(1.0f, () =>
            {
                OnPlayEffectIAP();
            }, true);
        });

        // Only the first present music owner is paused; onEnableMapSound resumes the same one.
        if (MapController.instance)
        {
            if(MapController.instance.audioMap.isPlaying)
            MapController.instance.audioMap.Pause();
        }
        else if (UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPauseUpgradeBGSound();
        }
        else if (BackgroudMusic.Intance) {
            BackgroudMusic.Intance.PauseMusic();
        }

        if (UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera(true);
        }
    }

    void Update()
    {
        // Spine animations advance on scaled time, so while the game is paused both are stepped by
        // hand with real elapsed time.
        if (Time.timeScale == 0)
        {
            animationBox.Update(Time.unscaledDeltaTime);
            animationGem.Update(Time.unscaledDeltaTime);
        }
    }

    TweenCallback OnPlayEffectIAP()
    {
        SoundManager.instance.Sound_OpenBoxIAP();
        volcanoParticle.SetActive(true);
       
        // Both 3s calls fire together: the box is hidden and its Spine animation frozen at
        // timeScale 0.
        DOVirtual.DelayedCall(3f, () =>
        {
            IEOnDeactiveBoxEffect();
        }, true);
        
        DOVirtual.DelayedCall(3f, () =>
        {
            OnPauseAnimationBox();
        }, true);
        return null;
    }

    void OnDeactiveBoxEffect(System.Action callBack = null)
    {
        if (GameManage.instance)
        {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        animationBox.gameObject.SetActive(false);
        volcanoParticle.SetActive(false);
        txtGemQuantity.gameObject.SetActive(false);
        volcanoParticle2.SetActive(true);
        gemEffectParent.transform.DOMove(TopBarMap.instance.imgCoin.transform.position, 1.5f,false).SetUpdate(true).OnComplete(() =>
        {
            OnCreateGemQuantity();
            if (callBack != null) callBack();
        });
        UIIAPHandle.Instance.onSetAlphaPlay();
    }

    TweenCallback IEOnDeactiveBoxEffect()
    {
        OnDeactiveBoxEffect();
        return null;
    }


    void OnPauseAnimationBox()
    {
        animationBox.timeScale = 0;
    }

    void OnCreateGemQuantity(System.Action callBack = null)
    {
        GameObject objTemp = null;
        objTemp = Instantiate(prefabReward, Vector3.one, Quaternion.identity, gemEffectParent.transform);
        UIRewardIAP uiFXResourcePrefab = objTemp.GetComponent<UIRewardIAP>();
        objTemp.transform.localPosition = Vector3.zero;
        objTemp.transform.localScale = Vector3.one;
        uiFXResourcePrefab.yPosition = 10f; 
        // Coins go in the first argument and gems are 0; the gem effect passes them the other way
        // round.
        uiFXResourcePrefab.onSetData(gem, 0);
        if (callBack != null) callBack();
        DOVirtual.DelayedCall(1.5f, () => {
            OnHideAnimation();
        }, true);
    }

    TweenCallback OnHideAnimation()
    {
        if (UICameraHandle.Instance)
            UICameraHandle.Instance.OnSetSizeCamera(false);
        UIIAPHandle.Instance.onSetAlphaCompleted();
        SoundManager.instance.Sound_Complete_IAP();
        TopBarMap.instance.updateCoinGem();
        DOVirtual.DelayedCall(2.0f, () =>
        {
           onEnableMapSound();
        }, true);
        // The cleanup scheduled above is a DOTween call, not a coroutine, so it still runs after
        // this object is deactivated.
        gameObject.SetActive(false);
        return null;
    }

    /// <summary>
    /// Resumes music with the same if/else order Start used to pause it, so the same owner is
    /// picked while those instances are unchanged. BackgroudMusic resumes only when isEnableSound
    /// is set.
    /// </summary>
    TweenCallback onEnableMapSound()
    {
        if (GameManage.instance)
        {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }

        if (MapController.instance)
        {
            if(!MapController.instance.audioMap.isPlaying)
            MapController.instance.audioMap.UnPause();
        }
        else if (UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPlayUpgradeBGSound();
        }
        else if (BackgroudMusic.Intance && BackgroudMusic.isEnableSound) {
            BackgroudMusic.Intance.PlayMusic();
        }
        TopBarMap.isUpdateTopBar = true;
        // Destroy takes effect after the frame's updates, so the lines below still run.
        Destroy(gameObject);
        GameSupport.GameSupportUI.playingEffectIAP = false;
        IAPItem.CheckShowIapAfter();
        return null;
    }

    public void onSetText(int gems)
    {
        gem = gems;
        txtGemQuantity.text = "" + gem;
    }
    
}
