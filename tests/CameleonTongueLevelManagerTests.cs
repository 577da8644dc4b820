/*
 * Shoots the tongue at objects by pressing at their position. Touching the CD and then the
 * chameleon must win each of two level clones.
 */
using UnityEngine;
using Xunit;

public class CameleonTongueLevelManagerTests
{
    [Fact]
    public void FeedingTheCdToTheCameleonInEachLevelWins()
    {
        Play.Load("CameleonTongueLevelManager");
        // A tongue reeling back from the background grabs nothing on its way.
        Engine.Press(Play.Obj("wood").transform.position);
        Engine.Run(0.04f);
        // The tongue touches the background first, so the wood it touches next must not be
        // attached (its SpringJoint2D stays disabled).
        Engine.Touch(Play.Obj("tongueTop"), Play.Obj("bg"));
        Engine.Touch(Play.Obj("tongueTop"), Play.Obj("wood"));
        Assert.False(Play.Obj("wood").GetComponent<SpringJoint2D>().enabled);
        Engine.Release();
        Engine.Run(0.5f);
        for (int i = 0; i < 2; i++)
        {
            // Each level is a clone of a level prefab, named with the "(Clone)" suffix.
            Assert.True(Play.Obj("level_" + i + "(Clone)").activeSelf);
            Engine.Press(Play.Obj("CD").transform.position);
            Engine.Run(0.04f);
            Engine.Touch(Play.Obj("tongueTop"), Play.Obj("CD"));
            Engine.Touch(Play.Obj("CD"), Play.Obj("cameleon"));
            Engine.Release();
            Assert.False(Play.Logged("Game over: WIN"));
            Engine.Run(1.1f);
        }
        Assert.Equal(2, Play.Count("play sound good"));
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
