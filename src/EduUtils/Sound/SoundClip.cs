using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A sound added to the SoundManager (the channel is not kept).
    /// </summary>
    public class SoundClip
    {
        public AudioClip clip;

        private SoundManager manager;

        public SoundClip(AudioClip clip, SoundManager manager)
        {
            this.clip = clip;
            this.manager = manager;
        }

        public void Play()
        {
            manager.Play(this);
        }
    }
}
