using UnityEngine;
using EduUtils.Events;

namespace EduUtils.Visual
{
    /// <summary>
    /// On an effect: once its ParticleSystem has finished, it reports so and destroys its GameObject.
    /// </summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        protected override void onDone()
        {
            base.onDone();
            Destroy(gameObject);
        }
    }
}
