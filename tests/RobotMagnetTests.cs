/*
 * Moves the robot with W and touches buildings to test the magnet. After a hit and a click on the
 * button of the magnet's colour, the robot's x holds for a second. The other colour lets it move
 * right again, and touching bad_robot wins.
 */
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class RobotMagnetTests
{
    static string Button(bool magnetColour) =>
        "btn_" + (Play.Obj("magnet").GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex ^ (magnetColour ? 0u : 1u));

    [Fact]
    public void TheMagnetPullsOnAfterAHitUnlessItsColourWasClickedAndTheBadRobotWins()
    {
        Play.Load("RobotMagnet");
        Engine.Step();
        GameObject robot = Play.Obj("robot");
        Engine.Key(KeyCode.W);
        Engine.Run(0.5f);
        Engine.Touch(robot, Play.Obj("building_0"));
        Engine.Run(0.5f);
        // After W and the first building, the robot is right of x = -6 and above y = 0.
        Assert.True(robot.transform.position.x > -6 && robot.transform.position.y > 0);
        Engine.Click(Play.Obj(Button(true)));
        Engine.Touch(robot, Play.Obj("building_1"));
        float x = robot.transform.position.x;
        Engine.Run(1);
        // With the magnet's colour clicked, x must stay the same through one second.
        Assert.Equal(x, robot.transform.position.x);
        Engine.Click(Play.Obj(Button(false)));
        Engine.Run(0.5f);
        // Clicking the other colour lets x grow within half a second.
        Assert.True(robot.transform.position.x > x);
        Engine.Touch(robot, Play.Obj("bad_robot"));
        Engine.Run(1.5f);
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
