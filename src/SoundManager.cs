using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sound effects, one method per effect, on its own AudioSource. The first instance is
/// kept across scenes; later copies remove themselves. Each effect plays at the sound volume
/// saved under GameConstan.valeSound, so a sound setting of zero plays nothing.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    /// <summary>
    /// Clips are loaded by name from Resources/Sounds on first use and kept.
    /// </summary>
    const string clipFolder = "Sounds/";

    [SerializeField]
    AudioSource audioSource;

    readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    private void Awake()
    {
        // A later scene's copy removes only itself, so other components on its object stay.
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Reads the saved volume at each call, so a change on the settings sliders applies at once.
    /// </summary>
    void Play(string clipName)
    {
        float volume = PlayerPrefs.GetFloat(GameConstan.valeSound, 1f);
        if (volume <= 0f || audioSource == null)
        {
            return;
        }
        AudioClip clip;
        if (!clips.TryGetValue(clipName, out clip))
        {
            clip = Resources.Load<AudioClip>(clipFolder + clipName);
            clips[clipName] = clip;
        }
        if (clip == null)
        {
            return;
        }
        audioSource.clip = clip;
        audioSource.loop = false;
        audioSource.volume = volume;
        audioSource.Play();
    }

    public void SoundButtonClick()
    {
        Play("ButtonClick");
    }

    public void SoundButtonClosed()
    {
        Play("ButtonClosed");
    }

    public void SoundBoostClick()
    {
        Play("BoostClick");
    }

    public void SoundRecycleBin()
    {
        Play("RecycleBin");
    }

    public void Sound_Open_Gift()
    {
        Play("OpenGift");
    }

    public void Sound_OpenBoxIAP()
    {
        Play("OpenBoxIAP");
    }

    public void Sound_Complete_IAP()
    {
        Play("CompleteIAP");
    }

    public void Sound_Buy_Decorate()
    {
        Play("BuyDecorate");
    }

    public void Sound_Not_Enough()
    {
        Play("NotEnough");
    }

    public void Sound_cash()
    {
        Play("Cash");
    }

    public void Sound_ClickCoin()
    {
        Play("ClickCoin");
    }

    public void Sound_CollectGem()
    {
        Play("CollectGem");
    }

    public void Sound_CircleTutorial()
    {
        Play("CircleTutorial");
    }

    public void Daily_Complete()
    {
        Play("DailyComplete");
    }

    public void Sound_TapFood()
    {
        Play("TapFood");
    }

    public void Sound_Tomato()
    {
        Play("Tomato");
    }

    public void Sound_Salad()
    {
        Play("Salad");
    }

    public void Sound_Meat()
    {
        Play("Meat");
    }

    public void Sound_dinkDone()
    {
        Play("DrinkDone");
    }
}
