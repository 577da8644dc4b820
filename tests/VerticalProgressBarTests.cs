/*
 * Sets the bar's target twice and reads the green part's y. It moves from -1 to 0 in 0.5 seconds
 * and from 0 to 0.4 in 0.2 seconds, so both at 2 units per second. Once there, animaiting is
 * false.
 */
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class VerticalProgressBarTests
{
    static float Green() => Play.Obj("bar/green").transform.localPosition.y;

    [Fact]
    public void TheGreenBarMovesToItsTargetAtOneSpeedWhateverTheDistance()
    {
        Play.Load("VerticalProgressBar");
        VerticalProgressBar bar = Play.Obj("bar").GetComponent<VerticalProgressBar>();
        bar.setToTarget(0.5f);
        Engine.Run(0.5f);
        // The last argument compares to two decimal places.
        Assert.Equal(-1f, Green(), 2);
        Engine.Run(0.5f);
        Assert.Equal(0f, Green(), 2);
        bar.setToTarget(0.6f);
        Engine.Run(0.2f);
        Assert.Equal(0.4f, Green(), 2);
        Assert.False(bar.animaiting);
    }
}
