/*
 * Solves all six region maps by clicking the answer that equals the sum or difference of the
 * current calculation. It then clicks the three maps with the highest results, largest first. The
 * win must come only after the third, with life_2 still shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RegionCalcTests
{
    static int Number(string name) => Play.Obj(name).GetComponent<NumberDisplay>().number;

    [Fact]
    public void SolvingEveryMapThenTheThreeHighestInOrderWins()
    {
        Play.Load("RegionCalc");
        int[] results = new int[6];
        for (int m = 0; m < 6; m++)
        {
            Engine.Click(Play.Obj("map_" + m));
            int a = Number("currentCalc/nr1"), b = Number("currentCalc/nr2");
            // Single throws unless exactly one of the four answers equals a + b or a - b.
            string right = Enumerable.Range(0, 4).Select(i => "answer_" + i).Single(n => Number(n) == a + b || Number(n) == a - b);
            results[m] = Number(right);
            Engine.Click(Play.Obj(right));
            Engine.Run(1.5f);
            Assert.Equal(m + 1, Play.Count("Good click"));
        }
        // Map indexes ordered by their result, largest first. The win must not be logged before
        // each click.
        foreach (int m in Enumerable.Range(0, 6).OrderByDescending(m => results[m]).Take(3))
        {
            Assert.False(Play.Logged("Game over: WIN"));
            Engine.Click(Play.Obj("map_" + m));
        }
        Assert.True(Play.Logged("Game over: WIN"));
        Assert.True(Play.Obj("life_2").activeSelf);
    }
}
