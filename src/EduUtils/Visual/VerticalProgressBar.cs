/*
 * Moves the green bar vertically to the position for a target value, either at once or through a
 * linear DOTween move whose duration comes from timeCalc.
 */
using UnityEngine;
using DG.Tweening;

namespace EduUtils.Visual
{
    public class VerticalProgressBar : ProgressBar
    {

        public override void setToTarget(float targetValue)
        {
            setToTarget(targetValue, false);
        }

        public void setToTarget(float targetValue, bool forceNoAnim)
        {
            Vector3 targetPos = new Vector3(greenBar.transform.localPosition.x, calculateTarget(targetValue));
            // The bar jumps straight there in edit mode, when animation is off, when forced, or
            // when noAnimNextChange is set; clearing that flag means it skips only one change.
            if ((Application.isEditor && !Application.isPlaying) || noAnimNextChange || !animated || forceNoAnim)
            {
                greenBar.transform.localPosition = targetPos;
                noAnimNextChange = false;
            }
            else
            {
                animaiting = true;
                greenBar.transform.DOLocalMove(targetPos, timeCalc.calcTime(greenBar.transform.localPosition, targetPos), false).SetEase(Ease.Linear).OnComplete(doneAnim);
            }
        }
    }
}
