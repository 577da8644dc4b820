using UnityEngine;

namespace EduUtils.GameUtil
{
    public static class Geom
    {
        /// <summary>
        /// Pushes the object's Rigidbody2D at once from 'from' toward 'to' with the given force.
        /// </summary>
        public static void launchObj(GameObject obj, Vector3 from, Vector3 to, float force)
        {
            Vector2 direction = ((Vector2)(to - from)).normalized;
            obj.GetComponent<Rigidbody2D>().AddForce(direction * force, ForceMode2D.Impulse);
        }

        public static Vector3 getMidPont(Vector3 a, Vector3 b)
        {
            return (a + b) / 2f;
        }
    }
}
