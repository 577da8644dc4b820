using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A sound added to the SoundManager on a channel.
    /// </summary>
    public class SoundClip
    {
        public AudioClip clip;
        public string channel;

        private SoundManager manager;

        public SoundClip(AudioClip clip, string channel, SoundManager manager)
        {
            this.clip = clip;
            this.channel = channel;
            this.manager = manager;
        }

        public void Play()
        {
            manager.Play(this);
        }
    }
}
