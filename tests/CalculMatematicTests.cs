/*
 * Solves six CalculMatematic sums from the frame indices of the displayed digits, checking that
 * each right answer shows one more bullet. It then checks where the robot rises and clicks it six
 * times to win.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CalculMatematicTests
{
    [Fact]
    public void SixRightResultsBringTheRobotAndSixHitsWin()
    {
        Play.Load("CalculMatematic");
        for (int i = 0; i < 6; i++)
        {
            // The left number has three digits and the right number two. Operator frame 0 means
            // addition, as in the sum below.
            int a = Play.Frame("left_2") * 100 + Play.Frame("left_1") * 10 + Play.Frame("left_0"), b = Play.Frame("right_1") * 10 + Play.Frame("right_0");
            // Digits are typed units first, three keys each time: 120 clicks key_0, key_2, key_1.
            for (int j = 0, n = Play.Frame("operator") == 0 ? a + b : a - b; j < 3; j++, n /= 10) Engine.Click(Play.Obj("key_" + n % 10));
            Engine.Run(1.6f);
            Assert.True(Play.Obj("bullet_" + i).activeSelf);
        }
        Assert.True(Play.Obj("robot").activeSelf);
        // Its second rise goes straight up from one of its places.
        Engine.Run(2f);
        float x = Play.Obj("robot").transform.position.x;
        Engine.Run(0.2f);
        Assert.Equal(x, Play.Obj("robot").transform.position.x);
        // The robot's x must equal the x of one of its seven place objects.
        Assert.Contains(x, Enumerable.Range(0, 7).Select(i => Play.Obj("robotPlace_" + i).transform.position.x));
        for (int i = 0; i < 6; i++)
        {
            Assert.False(Play.Logged("Game over: WIN"));
            // Each click is a hit, and the win must not be logged before the sixth.
            Engine.Click(Play.Obj("robot"));
            Engine.Run(0.3f);
        }
        Assert.False(Play.Obj("bullet_0").activeSelf);
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
