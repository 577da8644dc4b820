/*
 * Extension helpers. GetOrAddComponent returns the existing component of the type, or adds one, so
 * repeated calls never stack duplicates.
 */
using UnityEngine;

namespace EduUtils.Events
{
    public static class Extensions
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// Turns about Z so the transform's right axis points at the target.
        /// </summary>
        public static void LookAt2D(this Transform transform, Vector3 target)
        {
            Vector3 direction = target - transform.position;
            // Atan2 measures from +x, so a target straight above gives 90. The rotation is
            // replaced rather than added, which clears any X or Y tilt.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }
    }
}
