/*
 * Solves six division equations by reading their digit frames and clicking the key that shows the
 * quotient. It checks for six good clicks, a win, and the robot standing at robotPosition_5. A
 * second test feeds wrong keys until the game logs one loss.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MathDivisionTests
{
    /// <summary>
    /// Integer division of the two-digit dividend by the divisor. For example, tens 2, units 7 and
    /// divisor 3 give 27 / 3 = 9, so key_9 is clicked.
    /// </summary>
    static int Quotient(int i) =>
        (Play.Frame("equation_" + i + "/dividend/tens") * 10 + Play.Frame("equation_" + i + "/dividend/units")) / Play.Frame("equation_" + i + "/divisor/digit");

    [Fact]
    public void SixRightQuotientsClimbTheTowerAndWin()
    {
        Play.Load("MathDivision");
        for (int i = 0; i < 6; i++)
        {
            Engine.Click(Play.Obj("key_" + Quotient(i)));
            Engine.Run(3.5f);
        }
        Assert.Equal(6, Play.Count("Good Click"));
        Assert.True(Play.Logged("Game over: WIN"));
        Assert.Equal(Play.Obj("robotPosition_5").transform.position, Play.Obj("robot").transform.position);
    }

    [Fact]
    public void AWrongKeyCostsALifeOnceAnEquationAndTheLastLifeLoses()
    {
        Play.Load("MathDivision");
        // Every digit 0 to 9 except the quotient, so at least nine wrong keys.
        int[] wrong = Enumerable.Range(0, 10).Where(d => d != Quotient(0)).ToArray();
        Engine.Click(Play.Obj("key_" + wrong[0]));
        // Clicking the same wrong key again must not log a second Bad Click.
        Engine.Click(Play.Obj("key_" + wrong[0]));
        Assert.Equal(1, Play.Count("Bad Click"));
        Engine.Click(Play.Obj("key_" + wrong[1]));
        Engine.Click(Play.Obj("key_" + wrong[2]));
        Engine.Click(Play.Obj("key_" + wrong[3]));
        // The fourth distinct wrong key must bring exactly one loss line.
        Assert.Equal(1, Play.Count("Game over: LOSE"));
    }
}
