using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// One shared player for the game's sounds, playing through an AudioSource of its own.
    /// </summary>
    public class SoundManager
    {
        private static SoundManager instance;

        private AudioSource source;

        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new SoundManager();
            }
            return instance;
        }

        /// <summary>
        /// Drops the shared manager with its sounds; the next getInstance makes a new one.
        /// </summary>
        public static void reset()
        {
            if (instance != null && instance.source != null)
            {
                Object.Destroy(instance.source.gameObject);
            }
            instance = null;
        }

        public SoundClip addSound(AudioClip clip, string channel)
        {
            return new SoundClip(clip, this);
        }

        public void Play(SoundClip soundClip)
        {
            if (source == null)
            {
                source = new GameObject("SoundManager").AddComponent<AudioSource>();
            }
            source.PlayOneShot(soundClip.clip);
        }
    }
}
