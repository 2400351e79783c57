// Part of the engine stand-in: AudioClip and AudioSource, which keep what they were asked; no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;

        float _volume = 1f;

        /// <summary>
        /// The clip last given to PlayOneShot.
        /// </summary>
        public AudioClip lastOneShot;

        public float volume
        {
            get { return _volume; }
            set { _volume = value < 0f ? 0f : value > 1f ? 1f : value; }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }
    }
}
