/*
 * The outcome passed to MainGameScript.die, which logs it.
 */
namespace EduUtils.GameUtil
{
    public enum GameResult
    {
        LOSE = 0,
        WIN = 1
    }
}
