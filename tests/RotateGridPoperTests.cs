/*
 * Pops one group per turn by clicking grid faces until a pop sound is logged, and turns right when
 * no face pops. Across at most six turns it expects two level ends, one click sound, cell_0_1's
 * face at frame 0 and a win.
 */
using UnityEngine;
using Xunit;

public class RotateGridPoperTests
{
    [Fact]
    public void PoppingEveryGroupAndTurningWhenNoneIsLeftWinsBothLevels()
    {
        Play.Load("RotateGridPoper");
        for (int turn = 0; turn < 6 && !Play.Logged("Game over: WIN"); turn++)
        {
            Engine.Step();
            int pops = Play.Count("play sound pop");
            foreach (ObjectController face in Play.Obj("grid").GetComponentsInChildren<ObjectController>())
            {
                // Clicks faces only until the pop count rises, so at most one group pops per turn.
                if (Play.Count("play sound pop") == pops) Engine.Click(face.gameObject);
            }
            // With no pop this turn, the grid is turned right instead.
            if (Play.Count("play sound pop") == pops) Engine.Click(Play.Obj("turnRight"));
            Engine.Run(3);
        }
        Assert.Equal(2, Play.Count("NO MORE MOVES, END LEVEL"));
        Assert.Equal(1, Play.Count("play sound click"));
        Assert.Equal(0u, Play.Obj("cell_0_1/face").GetComponent<EduUtils.Visual.SimpleSpriteSequence>().CurrentSpriteIndex);
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
