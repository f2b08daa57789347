// Stands in for Unity's AudioSource and AudioListener: settings held, play state toggled, no sound (stand-in; see README).
namespace UnityEngine
{
    /// <summary>Holds its clip and settings; Play/Pause/UnPause/Stop toggle isPlaying. Nothing advances, so a clip plays until stopped.</summary>
    public class AudioSource : Behaviour
    {
        private float _volume = 1f;
        private bool paused;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => _volume;
            set => _volume = value < 0f ? 0f : (value > 1f ? 1f : value);
        }

        public void Play()
        {
            time = 0f;
            paused = false;
            isPlaying = true;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                paused = true;
                isPlaying = false;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                isPlaying = true;
            }
        }

        public void Stop()
        {
            paused = false;
            isPlaying = false;
            time = 0f;
        }

        /// <summary>A one-shot does not change the source's clip or play state.</summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        private static float _volume = 1f;

        public static float volume
        {
            get => _volume;
            set => _volume = value < 0f ? 0f : (value > 1f ? 1f : value);
        }

        public static bool pause { get; set; }
    }
}
