/*
 * Sets its AudioSource volume from SettingSoundMusic.volumSound when one exists and destroys the
 * object after 1.2 s.
 */
using UnityEngine;

public class EffectUpgrade : MonoBehaviour
{
    [SerializeField]
    private AudioSource audio;

    private void Start()
    {
        audio = base.GetComponent<AudioSource>();
        if ((bool)audio)
        {
            audio.volume = SettingSoundMusic.volumSound;
        }
        Object.Destroy(base.gameObject, 1.2f);
    }
}
