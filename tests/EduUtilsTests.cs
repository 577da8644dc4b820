/*
 * Checks the shared helpers. Randomizer must draw each value of its range once before refilling,
 * and the display helpers must split numbers into digits and find carries. The life HUD and the
 * game's die method are checked on bare objects after an engine reset.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.GameUtil;
using UnityEngine;
using Xunit;


public class RandomizerTests
{
    /// <summary>
    /// Draws n values in a row, each with the same autoReset flag.
    /// </summary>
    static List<int> Draw(Randomizer r, int n, bool autoReset)
    {
        return Enumerable.Range(0, n).Select(_ => r.getRandom(autoReset)).ToList();
    }

    [Fact]
    public void DrawsEveryValueOfTheRangeOnceThenIsEmptyUntilReset()
    {
        // The seed makes the order repeatable; the asserts sort the values, so they do not depend
        // on it.
        UnityEngine.Random.InitState(1);
        Randomizer r = new Randomizer(3, 7);
        // Both ends count: the range 3..7 gives five values.
        Assert.Equal(new[] { 3, 4, 5, 6, 7 }, Draw(r, 5, false).OrderBy(v => v));
        Assert.False(r.randomRule.hasNumbersLeft());
        r.randomRule.Reset();
        Assert.True(r.randomRule.hasNumbersLeft());
        Assert.Equal(new[] { 3, 4, 5, 6, 7 }, Draw(r, 5, false).OrderBy(v => v));
    }

    [Fact]
    public void GetRandomRefillsAnEmptyPoolByItself()
    {
        UnityEngine.Random.InitState(2);
        Randomizer r = new Randomizer(0, 1);
        List<int> drawn = Draw(r, 6, true);
        for (int i = 0; i < 6; i += 2)
        {
            // With autoReset each pair of draws is a full pass over 0 and 1, so six draws give
            // three pairs.
            Assert.Equal(new[] { 0, 1 }, drawn.Skip(i).Take(2).OrderBy(v => v));
        }
        Assert.InRange(r.getRandom(), 0, 1);
    }

    [Fact]
    public void ACollectionGivesItsIndices()
    {
        UnityEngine.Random.InitState(3);
        // Draws the indices 0 to 3 of the list, not its values 9 to 6.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Draw(new Randomizer(new List<int> { 9, 8, 7, 6 }), 4, false).OrderBy(v => v));
        Assert.Equal(new[] { 0, 1 }, Draw(new Randomizer(new[] { "a", "b" }), 2, false).OrderBy(v => v));
    }

    [Fact]
    public void SemiRandomNeverRunsOut()
    {
        UnityEngine.Random.InitState(4);
        // The SemiRandom rule over a three-element array may repeat values, yet must reach all
        // three and never run empty.
        Randomizer r = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(new int[3]);
        List<int> drawn = Draw(r, 30, false);
        Assert.True(r.randomRule.hasNumbersLeft());
        Assert.All(drawn, v => Assert.InRange(v, 0, 2));
        Assert.Equal(new[] { 0, 1, 2 }, drawn.Distinct().OrderBy(v => v));
    }
}

public class HelperTests
{
    [Fact]
    public void CalcTimeIsDistanceAtConstantSpeed()
    {
        TimeCalculator t = new TimeCalculator(2f, 3f);
        // The points are 5 apart (a 3-4-5 triangle), giving 7.5, compared to 4 decimal places;
        // equal points give 0.
        Assert.Equal(7.5f, t.calcTime(Vector3.zero, new Vector3(3f, 4f, 0f)), 4);
        Assert.Equal(0f, t.calcTime(Vector3.one, Vector3.one));
    }

    [Theory]
    [InlineData(7, 3, new[] { 0, 0, 7 })]
    [InlineData(45, 2, new[] { 4, 5 })]
    [InlineData(1234, 2, new[] { 1, 2, 3, 4 })]
    public void NumberToElementsPadsWithZeros(int number, int length, int[] digits)
    {
        Assert.Equal(digits, NumberDisplay.NumberToElements(number, length));
    }

    [Theory]
    [InlineData(345, 56, true, true)]
    [InlineData(5, 5, true, true)]
    [InlineData(123, 45, true, false)]
    [InlineData(52, 17, false, true)]
    [InlineData(58, 17, false, false)]
    public void TrecerePesteOrdinIsACarryOrABorrow(int a, int b, bool add, bool expected)
    {
        // The result is computed here from the operands.
        Calculation c = new Calculation(a, b, add ? a + b : a - b, add);
        Assert.Equal(expected, CalculationDiplay.HasTrecerePesteOrdin(c));
    }

    [Fact]
    public void CalculationToStringShowsTheResultOnlyWhenAsked()
    {
        Assert.Equal("7-3", new Calculation(7, 3, 4, false).ToString(false));
        Assert.Equal("7-3=4", new Calculation(7, 3, 4, false).ToString(true));
        Assert.Equal("12+5=17", new Calculation(12, 5, 17, true).ToString());
    }
}

public class GameStateTests
{
    [Fact]
    public void DecreaseLifesHidesOneIconEachTimeDownToZero()
    {
        Engine.Reset();
        LifeHUD hud = new GameObject("hud").AddComponent<LifeHUD>();
        hud.lifes = new[] { new GameObject("l1"), new GameObject("l2"), new GameObject("l3") };
        // Returns the lives left, 2, 1, 0, and stays at 0 once none are left.
        Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { hud.decreaseLifes(), hud.decreaseLifes(), hud.decreaseLifes(), hud.decreaseLifes() });
        Assert.All(hud.lifes, l => Assert.False(l.activeSelf));
    }

    [Theory]
    [InlineData(1, "Game over: WIN")]
    [InlineData(0, "Game over: LOSE")]
    public void DieKeepsTheFirstResult(int first, string expected)
    {
        Engine.Reset();
        List<string> logs = new List<string>();
        // Collects messages from the log; it is removed before the asserts so later tests do not
        // add to this list.
        Application.LogCallback log = (msg, stack, type) => logs.Add(msg);
        Application.logMessageReceived += log;
        MainGameScript game = new GameObject("game").AddComponent<MainGameScript>();
        // As the InlineData shows, 1 logs WIN and 0 logs LOSE; only the first call may log.
        game.die((GameResult)first);
        game.die((GameResult)(1 - first));
        game.die(GameResult.WIN);
        Application.logMessageReceived -= log;
        Assert.True(game.gameIsDead);
        Assert.Equal(new[] { expected }, logs.Where(m => m.StartsWith("Game over")));
    }
}
