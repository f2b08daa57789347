/*
 * Destroys its object after time seconds, first matching any attached AudioSource to the sound
 * volume setting.
 */
using System;
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
	private void Start()
	{
		this.audio = base.gameObject.GetComponent<AudioSource>();
		if (this.audio)
		{
			this.audio.volume = SettingSoundMusic.volumSound;
		}
		// Invoke finds the method by its name string and counts scaled time.
		base.Invoke("destroy", this.time);
	}

	private void destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public float time;

	private AudioSource audio;
}
