/*
 * Multiplies the two shown factors and clicks the robot showing that product, six times. On the
 * first round, one wrong robot is clicked twice, which must log only one BAD CLICK. Each right
 * robot's animator must reach dead_robot, and six good clicks must win.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RobotMathTests
{
    /// <summary>The number a robot shows: its tens digit only when that digit is shown.</summary>
    static int Shown(int robot) =>
        (Play.Obj("robot_" + robot + "/number_1").activeSelf ? Play.Frame("robot_" + robot + "/number_1") * 10 : 0) + Play.Frame("robot_" + robot + "/number_0");

    [Fact]
    public void SixRightRobotsWinAndAWrongOneCostsALifeOnce()
    {
        Play.Load("RobotMath");
        for (int i = 0; i < 6; i++)
        {
            int product = Play.Frame("first") * Play.Frame("second");
            // Single throws unless exactly one of the four robots shows the product.
            int right = Enumerable.Range(0, 4).Single(r => Shown(r) == product);
            if (i == 0)
            {
                // The next robot round the four, never the right one. For example, 3 gives 0.
                int wrong = (right + 1) % 4;
                Engine.Click(Play.Obj("robot_" + wrong));
                Engine.Click(Play.Obj("robot_" + wrong));
            }
            Engine.Click(Play.Obj("robot_" + right));
            Engine.Run(1.1f);
            // After 1.1 seconds the animator state must be dead_robot. The extra 2 seconds let the
            // next round come up.
            Assert.Equal("dead_robot", Play.Obj("robot_" + right).GetComponent<Animator>().state);
            Engine.Run(2f);
        }
        Assert.Equal(1, Play.Count("BAD CLICK"));
        Assert.Equal(6, Play.Count("GOOD CLICK"));
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
