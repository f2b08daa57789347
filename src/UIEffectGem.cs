/*
 * Gem counterpart of the coin purchase effect: the popup scales in, a box opens with a particle
 * burst, and after 3s the box hides while the effect moves to the top bar gem icon in 1.5s. A
 * reward display then shows the gem amount for 1.5s, the object deactivates, and 2s later music
 * resumes and the object is destroyed. Each delay and tween runs on unscaled time, so the chain
 * also completes while Time.timeScale is 0. The amount must arrive through onSetText before the
 * box hides.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity;

public class UIEffectGem : MonoBehaviour
{
    public GameObject volcanoParticle;
    public GameObject volcanoParticle2;
    public GameObject prefabReward;
    public Text txtGemQuantity;
    public GameObject gemEffectParent;
    public SkeletonAnimation animationBox;
    public SkeletonAnimation animationGem;
    private AudioSource audioSource;
    /// <summary>
    /// Gem amount from onSetText; read when the reward display is created.
    /// </summary>
    private int gem;

    void Start()
    {
        // Stays true until onEnableMapSound clears it at the end of the sequence.
        GameSupport.GameSupportUI.playingEffectIAP = true;
        audioSource = GetComponent<AudioSource>();
        // Starts at zero scale and grows to full size in 0.5s.
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetUpdate(true).OnComplete(() =>
        {
            DOVirtual.DelayedCall(1.0f, () =>
            {
                OnPlayEffectIAP();
            }, true);
        });

        // Pauses only the first music owner found; onEnableMapSound resumes the same one.
        if (MapController.instance)
        {
            // Paused only if playing, matching the !isPlaying check before UnPause at the end.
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
        // Only the box animation is stepped by hand while paused; animationGem is left to its own
        // update.
        if (Time.timeScale == 0)
        {
            animationBox.Update(Time.unscaledDeltaTime);
        }
    }

    TweenCallback OnPlayEffectIAP()
    {
        SoundManager.instance.Sound_OpenBoxIAP();
        volcanoParticle.SetActive(true);
       
        DOVirtual.DelayedCall(3f, () =>
        {
            IEOnDeactiveBoxEffect();
        }, true);
        
        // Fires on the same 3s mark as the call above, freezing the box animation as it is hidden.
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
        // Targets the gem icon's world position over 1.5s; snapping is off.
        gemEffectParent.transform.DOMove(TopBarMap.instance.imgGem.transform.position, 1.5f,false).SetUpdate(true).OnComplete(() =>
        {
            OnCreateGemQuantity();
            if (callBack != null) callBack();
        });
        // Fades both overlays out while the effect flies.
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
        // Spawned at world (1,1,1) under the parent, then moved to the parent's local origin
        // below.
        objTemp = Instantiate(prefabReward, Vector3.one, Quaternion.identity, gemEffectParent.transform);
        UIRewardIAP uiFXResourcePrefab = objTemp.GetComponent<UIRewardIAP>();
        objTemp.transform.localPosition = Vector3.zero;
        objTemp.transform.localScale = Vector3.one;

        uiFXResourcePrefab.yPosition = 10.0f; 
        // Gems go in the second argument and coins are 0.
        uiFXResourcePrefab.onSetData(0,gem);
        if (callBack != null) callBack();
        DOVirtual.DelayedCall(1.5f, () => {
            OnHideAnimation();
        }, true);
    }

    /// <summary>
    /// Restores camera size, fades the top overlay back, plays the completion sound, refreshes top
    /// bar counts, then hides; final cleanup waits 2s.
    /// </summary>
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
        gameObject.SetActive(false);
        return null;
    }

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
        // Destruction is deferred to the end of the frame, so the follow-up check and flag reset
        // below still run.
        Destroy(gameObject);
        IAPItem.CheckShowIapAfter();
        GameSupport.GameSupportUI.playingEffectIAP = false;
        return null;
    }

    /// <summary>
    /// Must run before the box hides; UIIAPHandle calls it right after Instantiate, before Start.
    /// Example: onSetText(50) shows "50" and later sends (0, 50) to the reward display.
    /// </summary>
    public void onSetText(int gems)
    {
        gem = gems;
        txtGemQuantity.text = "" + gem;
    }
    
}
