using UnityEngine;
using EduUtils.GameUtil;

namespace EduUtils.Visual
{
    /// <summary>
    /// A bar whose greenBar moves between the empty and the full local y as the value goes 0 to 1.
    /// </summary>
    public abstract class ProgressBar : MonoBehaviour
    {
        public GameObject greenBar;
        public float emptyPosition;
        public float fullPosition;
        /// <summary>
        /// Seconds the bar takes to move one unit.
        /// </summary>
        public float timePerUnit = 0.5f;
        public bool animated = true;
        public bool noAnimNextChange;
        public bool animaiting;

        protected TimeCalculator timeCalc;

        protected void Awake()
        {
            timeCalc = new TimeCalculator(1f, timePerUnit);
        }

        public float calculateTarget(float value)
        {
            return Mathf.Lerp(emptyPosition, fullPosition, value);
        }

        public void doneAnim()
        {
            animaiting = false;
        }

        public abstract void setToTarget(float targetValue);
    }
}
