/*
 * Keeps one object alive across scene loads. It switches the mixer's exposed "isSound" parameter
 * between 0 dB and -80 dB to unmute or mute, and every enable unmutes.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Immortal : MonoBehaviour
{
    [SerializeField]
    AudioMixer _audioMixed;

    float unmute = 0;
    float mute = -80;
    string sound = "isSound";

    public static Immortal instance = null;

    private void OnEnable()
    {
        _audioMixed.SetFloat(sound, unmute);
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void MuteSound()
    {
        _audioMixed.SetFloat(sound, mute);
    }

    public void UnmuteSound()
    {
        _audioMixed.SetFloat(sound, unmute);
    }
}
