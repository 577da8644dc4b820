/*
 * Answers six division equations with their own quotients. A wrong key first must log a bad
 * answer, then the game must log its end and move the robot to robotPosition_5. After that, a key
 * click must log nothing more.
 */
using UnityEngine;
using Xunit;

public class NumbersDivisionTests
{
    [Fact]
    public void EachEquationTakesItsOwnQuotientThenTheGameEndsAndLocksThePad()
    {
        Play.Load("NumbersDivision");
        for (int i = 0; i < 6; i++)
        {
            string eq = "equation_" + i + "/";
            int quotient = (Play.Frame(eq + "tens") * 10 + Play.Frame(eq + "units")) / Play.Frame(eq + "divisor");
            if (i == 0)
            {
                // Adding 1 mod 10 always gives a different digit. For example, a quotient of 9
                // clicks key_0.
                Engine.Click(Play.Obj("key_" + (quotient + 1) % 10));
                // After a wrong key, the equation's result object must still be active.
                Assert.True(Play.Logged("Bad Answer") && Play.Obj(eq + "result").activeSelf);
            }
            Engine.Click(Play.Obj("key_" + quotient));
            Engine.Run(3.5f);
        }
        Assert.Equal(6, Play.Count("Good Answer"));
        Assert.True(Play.Logged("END GAME, GOOD"));
        Assert.Equal(Play.Obj("robotPosition_5").transform.position, Play.Obj("robot").transform.position);
        // Keeps the log size so it can check that a key click after the end adds no lines.
        int logged = Play.Log.Count;
        Engine.Click(Play.Obj("key_1"));
        Assert.Equal(logged, Play.Log.Count);
    }
}
