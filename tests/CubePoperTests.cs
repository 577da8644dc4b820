/*
 * Clears a CubePoper level by clicking every cube, then reports where the main cube lands. The
 * background restarts the level, and the finish loads the next level until two finishes win.
 */
using UnityEngine;
using Xunit;

public class CubePoperTests
{
    /// <summary>Clicks away every cube of the level, then the main cube lands on the object named.</summary>
    static void ClearAndLandOn(string name)
    {
        GameObject main = Play.Obj("mainCube");
        // Searches the colliders under the main cube's parent, and only objects named cube_… are
        // clicked.
        foreach (BoxCollider2D c in main.transform.parent.GetComponentsInChildren<BoxCollider2D>())
        {
            if (c.name.StartsWith("cube_")) Engine.Click(c.gameObject);
        }
        Engine.Touch(main, Play.Obj(name));
        Engine.Run(2.5f);
    }

    [Fact]
    public void AGroundHitReplaysTheLevelAndTwoFinishesWin()
    {
        Play.Load("CubePoper");
        ClearAndLandOn("background");
        Assert.True(Play.Logged("GROUND HIT, RESET"));
        // After the reset, level 1 is cloned again with its cubes back.
        Assert.NotNull(Play.Obj("level_1(Clone)/cube_0"));
        ClearAndLandOn("finish");
        Assert.NotNull(Play.Obj("level_2(Clone)"));
        ClearAndLandOn("finish");
        Assert.Equal(2, Play.Count("END LEVEL GOOD"));
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
