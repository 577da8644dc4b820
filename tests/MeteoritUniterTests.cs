/*
 * Plays the meteor-merging game by clicking pairs of same-named meteors until it wins. It first
 * checks that two different types give a bad selection. A second test waits 300 idle seconds for
 * the screen to fill.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MeteoritUniterTests
{
    /// <summary>The clickable meteors on screen by the type their name shows; the last type (3) only falls.</summary>
    static IGrouping<string, GameObject>[] Meteors() => Engine.Objects
        .Where(go => go.name.StartsWith("meteor_") && go.name != "meteor_3(Clone)").GroupBy(go => go.name).ToArray();

    [Fact]
    public void PairsMergeUpToTheLastTypeAndThreeCollectedWin()
    {
        Play.Load("MeteoritUniter");
        while (Meteors().Length < 2) Engine.Run(1);
        Engine.Click(Meteors()[0].First());
        Engine.Click(Meteors()[1].First());
        Assert.True(Play.Logged("Bad selection!"));
        // Capped at 200 rounds of 3 seconds, so a game that never wins ends the loop and fails the
        // assert below.
        for (int i = 0; i < 200 && !Play.Logged("Game over: WIN"); i++)
        {
            if (Meteors().FirstOrDefault(g => g.Count() > 1) is IGrouping<string, GameObject> pair)
            {
                Engine.Click(pair.First());
                Engine.Click(pair.Last());
                // A meteor on its way to merge can't be picked again.
                Engine.Click(pair.First());
                Assert.False(pair.First().GetComponent<Meteor>().Selected);
            }
            Engine.Run(3);
        }
        Assert.True(Play.Logged("Game over: WIN"));
        // A full bar has a y scale of 1.
        Assert.Equal(1f, Play.Obj("bar").transform.localScale.y);
    }

    [Fact]
    public void AnIdlePlayerLosesWhenFortyMeteorsFillTheScreen()
    {
        Play.Load("MeteoritUniter");
        Engine.Run(300);
        Assert.Equal(1, Play.Count("Screen is full!"));
        // Exactly 40 clickable meteors remain when the screen-full line is logged.
        Assert.Equal(40, Meteors().Sum(g => g.Count()));
        Assert.True(Play.Logged("Game over: LOSE"));
    }
}
