/*
 * Keeps sound-effect and music volume sliders in step with saved preferences and live audio
 * sources. Start uses the parent object's name to choose which slider to restore: "SliderSound"
 * means sound, and any other name means music. The stored value defaults to 1, and the script
 * shows _icon[1] at zero and _icon[0] otherwise. SliderSound and SliderMusic copy the slider value
 * into the static volumes and audio sources, save it, then call Start again to refresh the icons.
 * The step buttons and on/off toggles only move the slider, then call the matching handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingSoundMusic : MonoBehaviour
{
    /// <summary>
    /// This factor is 1, so volumSound and volumMusic equal the raw slider values.
    /// </summary>
    public const float indexVolumSound = 1f;

    public static float volumSound;
    public static float volumSoundMax;
    public static float volumMusic;

    public Slider sliderSound, sliderMusic;
    public Image fillSlierSound, fillSlierMusic;
    public Button[] _icon;
    public Button[] _press;
    void Start()
    {
        if (transform.parent.name == "SliderSound")
        {
            sliderSound.value = PlayerPrefs.GetFloat(GameConstan.valeSound, 1);
            fillSlierSound.fillAmount = PlayerPrefs.GetFloat(GameConstan.valeSound, 1);
            if (fillSlierSound.fillAmount == 0)
            {
                _icon[0].gameObject.SetActive(false);
                _icon[1].gameObject.SetActive(true);
            }
            else
            {
                _icon[1].gameObject.SetActive(false);
                _icon[0].gameObject.SetActive(true);
            }

        }
        else
        {
            sliderMusic.value = PlayerPrefs.GetFloat(GameConstan.valeMusic, 1);
            fillSlierMusic.fillAmount = PlayerPrefs.GetFloat(GameConstan.valeMusic, 1);
            if (fillSlierMusic.fillAmount == 0)
            {
                _icon[0].gameObject.SetActive(false);
                _icon[1].gameObject.SetActive(true);
            }
            else
            {
                _icon[1].gameObject.SetActive(false);
                _icon[0].gameObject.SetActive(true);
            }

        }
    }

    public void SliderSound()
    {
        fillSlierSound.fillAmount = sliderSound.value;
        volumSoundMax = sliderSound.value;
        // Scaled by 1, a slider value of 0.6 gives a volumSound of 0.6. That value is applied to
        // every non-null entry in the background audios array.
        volumSound = sliderSound.value * indexVolumSound;
        if (BackgroudMusic.Intance)
        {
            for (int i = 0; i < BackgroudMusic.Intance.audios.Length; i++)
            {
                if (BackgroudMusic.Intance.audios[i])
                    BackgroudMusic.Intance.audios[i].volume = volumSound;
            }
        }
        PlayerPrefs.SetFloat(GameConstan.valeSound, sliderSound.value);
        // Start re-reads the value just saved to PlayerPrefs, so the fill and mute icons match the
        // new level. This depends on the save coming first.
        Start();
    }

    public void SliderMusic()
    {
        fillSlierMusic.fillAmount = sliderMusic.value;
        volumMusic = sliderMusic.value * indexVolumSound;
        if (MapController.instance)
        {
            // Music volume goes to both the map's audio source and the background music source,
            // each only when its instance exists.
            MapController.instance.audioMap.volume = sliderMusic.value;
        }
        if (BackgroudMusic.Intance)
        {
            BackgroudMusic.Intance.audioSouce.volume = sliderMusic.value;
        }
        PlayerPrefs.SetFloat(GameConstan.valeMusic, sliderMusic.value);
        Start();
    }

    public void PressBtnSound(int num)
    {
        SoundManager.instance.SoundButtonClick();
        switch (num)
        {
            case 0:
                // The change is a fixed 0.1 step, guarded so it is only applied while the value is
                // inside 0 to 1.
                if (sliderSound.value > 0)
                    sliderSound.value -= 0.1f;
                break;
            case 1:
                if (sliderSound.value < 1)
                    sliderSound.value += 0.1f;
                break;
        }
        SliderSound();
    }
    public void PressBtnMusic(int num)
    {
        SoundManager.instance.SoundButtonClick();
        switch (num)
        {
            case 0:
                if (sliderMusic.value > 0)
                    sliderMusic.value -= 0.1f;
                break;
            case 1:
                if (sliderMusic.value < 1)
                    sliderMusic.value += 0.1f;
                break;
        }
        SliderMusic();
    }

    public void On_Off_Sound(int num)
    {
        switch (num)
        {
            case 1:
                // Case 1 mutes, and the click plays only when sound was audible before muting.
                // Case 0 restores full volume only from zero.
                if (sliderSound.value > 0)
                {
                    SoundManager.instance.SoundButtonClick();
                }
                sliderSound.value = 0;
                break;
            case 0:
                if (sliderSound.value == 0)
                {
                    sliderSound.value = 1;
                }
                SoundManager.instance.SoundButtonClick();
                break;
        }
        SliderSound();
    }
    public void On_Off_Music(int num)
    {
        // The numbers work as in On_Off_Sound, 1 silencing and 0 restoring to 1 only from zero,
        // but the click here always plays.
        SoundManager.instance.SoundButtonClick();
        switch (num)
        {
            case 1:
                if (sliderMusic.value > 0)
                {
                    sliderMusic.value = 0;
                }
                break;
            case 0:
                if (sliderMusic.value == 0)
                {
                    sliderMusic.value = 1;
                }
                break;
        }
        SliderMusic();
    }
}
