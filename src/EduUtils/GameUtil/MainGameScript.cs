using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Base of the games that end with a result. Only the first die call counts.
    /// </summary>
    public class MainGameScript : MonoBehaviour
    {
        public bool gameIsDead { get; private set; }

        public void die(GameResult result)
        {
            if (gameIsDead)
            {
                return;
            }
            gameIsDead = true;
            Debug.Log("Game over: " + result);
        }
    }
}
