using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Constant speed: 'time' seconds for every 'distance' units.
    /// </summary>
    public class TimeCalculator
    {
        private float distance;
        private float time;

        public TimeCalculator(float distance, float time)
        {
            this.distance = distance;
            this.time = time;
        }

        public float calcTime(Vector3 a, Vector3 b)
        {
            return Vector3.Distance(a, b) / distance * time;
        }
    }
}
