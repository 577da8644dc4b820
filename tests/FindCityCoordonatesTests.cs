/*
 * Runs FindCityCoordonates through four points, clicking the hundreds, tens and units keys that
 * match the shown coordinate. It then checks that the outline is enabled and closed and that the
 * game is won.
 */
using UnityEngine;
using Xunit;

public class FindCityCoordonatesTests
{
    [Fact]
    public void FourRightPointsDrawTheOutlineAndWin()
    {
        Play.Load("FindCityCoordonates");
        for (int i = 0; i < 4; i++)
        {
            // Waits before each click round, and the count of good matches must show the rounds
            // already done.
            Engine.Run(4.5f);
            Assert.Equal(i, Play.Count("GOOD MATCH"));
            Engine.Click(Play.Obj("hundreds_" + Play.Frame("coord_2")));
            Engine.Click(Play.Obj("tens_" + Play.Frame("coord_1")));
            Engine.Click(Play.Obj("units_" + Play.Frame("coord_0")));
        }
        Engine.Run(1.2f);
        LineRenderer outline = Play.Obj("outline").GetComponent<LineRenderer>();
        Assert.True(outline.enabled);
        // The fifth point repeats the first, which closes the four-point outline.
        Assert.Equal(outline.GetPosition(0), outline.GetPosition(4));
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
