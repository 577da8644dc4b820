/*
 * Plays GlobeGame by reading each planet's owner and number from its sprite sequences. The tests
 * check that attacking the weakest enemy from the strongest planet wins, that three-digit numbers
 * show, and that an idle player loses.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class GlobeGameTests
{
    /// <summary>Who owns the planet (frame 0: the player) and the number it shows.</summary>
    static (bool mine, int number) Planet(int i)
    {
        SimpleSpriteSequence[] shown = Play.Obj("globe_" + i).GetComponentsInChildren<SimpleSpriteSequence>();
        // The first sequence is the owner. The rest run units first, so reversing them before
        // folding puts the hundreds first: frames 1, 5, 1 after the owner give 151.
        return (shown[0].CurrentSpriteIndex == 0, shown.Skip(1).Reverse().Aggregate(0, (n, d) => n * 10 + (int)d.CurrentSpriteIndex));
    }

    [Fact]
    public void SendingThreeQuartersFromTheStrongestPlanetConquersAll()
    {
        Play.Load("GlobeGame");
        for (int turn = 0; turn < 60 && !Play.Logged("Game over: WIN"); turn++)
        {
            int[] mine = Enumerable.Range(0, 3).Where(i => Planet(i).mine).OrderBy(i => -Planet(i).number).ToArray();
            int[] theirs = Enumerable.Range(0, 3).Where(i => !Planet(i).mine).OrderBy(i => Planet(i).number).ToArray();
            if (theirs.Length > 0)
            {
                // Sends the three-quarters share from the player's largest planet to the enemy's
                // smallest, once per turn for up to 60 turns.
                Engine.Click(Play.Obj("globe_" + mine[0] + "/part_75"));
                Engine.Click(Play.Obj("globe_" + theirs[0] + "/select"));
            }
            Engine.Run(2.5f);
        }
        Assert.True(Play.Logged("Game over: WIN"));
        Assert.True(Enumerable.Range(0, 3).All(i => Planet(i).mine));
    }

    [Fact]
    public void AOneDigitPlanetGrownPastNinetyNineShowsAllThreeDigits()
    {
        Play.Load("GlobeGame");
        GlobeController globe = Play.Obj("globe_0").GetComponent<GlobeController>();
        globe.globeNumber = 5;
        Engine.Run(1.1f);
        globe.globeNumber = 150;
        Engine.Run(1.1f);
        // After 150 the number grows to 151 within the 1.1 seconds, and all three digits must
        // show.
        Assert.Equal((true, 151), Planet(0));
    }

    [Fact]
    public void AnIdlePlayerLosesEveryPlanetToTheComputer()
    {
        Play.Load("GlobeGame");
        // Runs up to 600 seconds with no input, stopping early once the loss is logged.
        for (int i = 0; i < 600 && !Play.Logged("Game over: LOSE"); i++) Engine.Run(1);
        Assert.True(Play.Logged("Game over: LOSE"));
        Assert.False(Planet(0).mine);
    }
}
