/*
 * Plays the shape-matching robot game with seed 4. Clicking a robot whose shape differs from
 * tunFigures twice costs one life. Four clicks on matching robots must then win, and after three
 * more seconds no robot objects or exception lines may remain.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RobotGeomTests
{
    static GameObject Robot(bool wearsTheShape) =>
        Enumerable.Range(0, 4).Select(i => "robot_" + i).Where(r => GameObject.Find(r) != null)
            .Where(r => (Play.Frame(r + "/shape") == Play.Frame("tunFigures")) == wearsTheShape).Select(r => Play.Obj(r + "/body")).First();

    [Fact]
    public void AWrongRobotCostsOneLifeAndFourHitsWinWithNoShapeAfter()
    {
        Play.Load("RobotGeom", 4); // the last shape is 1, so the list runs empty
        GameObject wrong = Robot(false);
        Engine.Click(wrong);
        // A second click on the same wrong robot must not log another Bad Click.
        Engine.Click(wrong);
        Assert.Equal(1, Play.Count("Bad Click"));
        Assert.False(Play.Obj("life_2").activeSelf);
        for (int i = 0; i < 4; i++)
        {
            Engine.Click(Robot(true));
            Engine.Run(4);
        }
        Assert.Equal(4, Play.Count("Good Click"));
        Assert.True(Play.Logged("Game over: WIN"));
        Engine.Run(3);
        Assert.DoesNotContain(Engine.Objects, go => go.name.StartsWith("robot_"));
        Assert.DoesNotContain(Play.Log, line => line.Contains("Exception"));
    }
}
