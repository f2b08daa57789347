/*
 * Plays looping background music from a single registered instance and also plays the one-shot win
 * and lose clips. Awake keeps the first instance in the static Intance and destroys any later
 * duplicate. Start runs OnInitData, which waits a frame and then picks a clip by level count or by
 * whichever food manager exists. It then plays or pauses according to the saved enable flag and
 * applies the saved music volume. ClickSound flips and saves that same flag.
 */
using System.Collections;
using UnityEngine;

public class BackgroudMusic : MonoBehaviour
{

    public static bool isEnableSound;

    public AudioSource audioSouce;

    public AudioSource[] audios;

    public AudioClip sound_gamewin;

    public AudioClip sound_gamelose;

    public static BackgroudMusic Intance;

    public AudioClip soundBurger;

    private void Awake()
    {
        // Unity's overloaded null check also treats an already destroyed earlier instance as null,
        // so a new instance takes over in that case.
        if (BackgroudMusic.Intance == null)
        {
            BackgroudMusic.Intance = this;
        }
        else
        {
            Object.Destroy(base.gameObject);
        }
    }

    private void Start()
    {
        StartCoroutine(OnInitData());
        // StartCoroutine runs OnInitData only up to its first yield, so this zero is written
        // first. At the end of the frame the coroutine resumes and replaces it with the saved
        // value.
        SettingSoundMusic.volumSound = 0f;
    }

    private IEnumerator OnInitData()
    {
        yield return new WaitForEndOfFrame();
        SettingSoundMusic.volumSound = PlayerPrefsX.GetFloat(GameConstan.valeSound, 1f);
        // Below 16 levels the burger clip is used whatever manager is present. From 16 up, the
        // managers are tested in this order and the first non-null one decides. For example, with
        // both FoodManage4 and FoodManage1 present, the sushi clip wins. If none exists, the
        // inspector-assigned clip stays.
        if (GameSetting.Num_Levels < 16)
        {
            audioSouce.clip = soundBurger;
        }
        else if ((bool)FoodManager8.intance)
        {
            AssetBundleRequest requestAudioClips = GameSetting.bundleCakeShop.LoadAssetAsync<AudioClip>("CakeshopMusic");
            // Yielding the request suspends the coroutine until the bundle finishes loading. The
            // asset is cast with as, so anything that is not an AudioClip gives a null clip.
            yield return requestAudioClips;
            if (requestAudioClips != null)
            {
                AudioClip audioClip = requestAudioClips.asset as AudioClip;
                audioSouce.clip = audioClip;
            }
        }
        else if ((bool)FoodManage4.instance)
        {
            audioSouce.clip = Resources.Load<AudioClip>("Music/SushiMusic");
        }
        else if ((bool)FoodManage1.instance)
        {
            AssetBundleRequest requestAudioClips = GameSetting.bundleMexican.LoadAssetAsync<AudioClip>("MexicanMusic");
            yield return requestAudioClips;
            if (requestAudioClips != null)
            {
                AudioClip audioClip2 = requestAudioClips.asset as AudioClip;
                audioSouce.clip = audioClip2;
            }
        }
        else if ((bool)FoodManage2.instance)
        {
            AssetBundleRequest requestAudioClips = GameSetting.bundleDonut.LoadAssetAsync<AudioClip>("DonutMusic");
            yield return requestAudioClips;
            if (requestAudioClips != null)
            {
                AudioClip audioClip3 = requestAudioClips.asset as AudioClip;
                audioSouce.clip = audioClip3;
            }
        }
        else if ((bool)FoodManager7.intance)
        {
            AssetBundleRequest requestAudioClips = GameSetting.bundleSubway.LoadAssetAsync<AudioClip>("SunbwayMusic");
            yield return requestAudioClips;
            if (requestAudioClips != null)
            {
                AudioClip audioClip4 = requestAudioClips.asset as AudioClip;
                audioSouce.clip = audioClip4;
            }
        }
        else if ((bool)FoodManager6.instance)
        {
            audioSouce.clip = Resources.Load<AudioClip>("Music/PizzaMusic");
        }
        else if ((bool)FoodManager5.instance)
        {
            AssetBundleRequest requestAudioClips = GameSetting.bundleSeafood.LoadAssetAsync<AudioClip>("SeafoodMusic");
            yield return requestAudioClips;
            if (requestAudioClips != null)
            {
                AudioClip audioClip5 = requestAudioClips.asset as AudioClip;
                audioSouce.clip = audioClip5;
            }
        }
        else if ((bool)FoodManager9.instance)
        {
            AssetBundleRequest requestAudioClips = GameSetting.bundleCream.LoadAssetAsync<AudioClip>("CreamSound");
            yield return requestAudioClips;
            if (requestAudioClips != null)
            {
                AudioClip audioClip6 = requestAudioClips.asset as AudioClip;
                audioSouce.clip = audioClip6;
            }
        }
        // Defaults to true, so music plays when nothing has been saved yet.
        isEnableSound = PlayerPrefsX.GetBool("enableSound", true);

        if (isEnableSound)
        {
            audioSouce.Play();
        }
        else
        {
            audioSouce.Pause();
        }

        // The music volume comes from its own key, separate from the sound-effect volume in
        // volumSound.
        audioSouce.volume = PlayerPrefs.GetFloat(GameConstan.valeMusic, 1f);
    }

    public void ClickSound()
    {
        // The flag is saved under the same key OnInitData reads, so the choice carries over to the
        // next load.
        isEnableSound = !isEnableSound;
        PlayerPrefsX.SetBool("enableSound", isEnableSound);
        if (isEnableSound)
        {
            audioSouce.Play();
        }
        else
        {
            audioSouce.Pause();
        }
    }

    public void PauseMusic()
    {
        audioSouce.Pause();
    }

    public void PlayMusic()
    {
        audioSouce.Play();
    }

    public void Sound_GameWin()
    {
        // The music source itself is reused with looping off, at the sound-effect volume rather
        // than the music volume.
        audioSouce.clip = sound_gamewin;
        audioSouce.loop = false;
        audioSouce.volume = SettingSoundMusic.volumSound;
        audioSouce.Play();
    }

    public void Sound_GameLose()
    {
        audioSouce.clip = sound_gamelose;
        audioSouce.loop = false;
        audioSouce.volume = SettingSoundMusic.volumSound;
        audioSouce.Play();
    }
}
