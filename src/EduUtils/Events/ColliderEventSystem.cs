/*
 * Forwards Unity's 2D physics callbacks on its GameObject to C# events. Each event passes this
 * component and the other collider, so one handler can serve many objects. For a collision it
 * passes the Collision2D's collider. Only trigger enter, trigger exit and collision enter are
 * reported.
 */
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Reports the triggers and collisions of its GameObject.
    /// </summary>
    public class ColliderEventSystem : MonoBehaviour
    {
        public delegate void ColliderDelegate(ColliderEventSystem eventTarget, Collider2D other);

        public event ColliderDelegate TriggerEntered;
        public event ColliderDelegate TriggerExited;
        public event ColliderDelegate ColliderEntered;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (TriggerEntered != null)
            {
                TriggerEntered(this, other);
            }
        }

        void OnTriggerExit2D(Collider2D other)
        {
            if (TriggerExited != null)
            {
                TriggerExited(this, other);
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (ColliderEntered != null)
            {
                ColliderEntered(this, collision.collider);
            }
        }
    }
}
