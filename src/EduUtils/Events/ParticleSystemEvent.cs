/*
 * Polls each frame for the ParticleSystem found in Awake to stop being alive, then calls onDone
 * once. The done flag is never reset, so a replayed system does not report again. Without a
 * ParticleSystem nothing is reported, and subclasses override onDone to act on the end.
 */
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Reports once that the GameObject's ParticleSystem is no longer alive.
    /// </summary>
    public class ParticleSystemEvent : MonoBehaviour
    {
        public delegate void ParticleSystemDelegate(ParticleSystemEvent target);

        public event ParticleSystemDelegate ParticleSystemDone;

        private ParticleSystem particles;
        private bool done;

        protected void Awake()
        {
            particles = GetComponent<ParticleSystem>();
        }

        protected void Update()
        {
            if (!done && particles != null && !particles.IsAlive())
            {
                done = true;
                onDone();
            }
        }

        protected virtual void onDone()
        {
            if (ParticleSystemDone != null)
            {
                ParticleSystemDone(this);
            }
        }
    }
}
