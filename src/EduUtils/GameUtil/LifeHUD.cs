using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// One icon a life; the active icons are the lives left.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        public GameObject[] lifes;

        /// <summary>
        /// Hides the last icon still shown and returns the lives left, never below 0.
        /// </summary>
        public int decreaseLifes()
        {
            int left = 0;
            int last = -1;
            for (int i = 0; i < lifes.Length; i++)
            {
                if (lifes[i].activeSelf)
                {
                    left++;
                    last = i;
                }
            }
            if (last >= 0)
            {
                lifes[last].SetActive(false);
                left--;
            }
            return left;
        }
    }
}
