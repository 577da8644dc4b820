/*
 * Completes four robots by picking, on each side, a card whose two factors multiply to the number
 * a robot half shows. It first places a left card on a half it doesn't match: the second click on
 * that half must not add a BAD CLICK. After all robots, one BAD CLICK, a hidden life_2 and a win
 * are expected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerRangersMathTests
{
    static int Card(string card) => Play.Frame(card + "/first") * Play.Frame(card + "/second");

    /// <summary>The product a robot half shows: its tens digit only when that digit is shown.</summary>
    static int Half(string half) => (Play.Obj(half + "/tens").activeSelf ? Play.Frame(half + "/tens") * 10 : 0) + Play.Frame(half + "/units");

    [Fact]
    public void CompletingEveryRobotWinsAndAWrongHalfCostsALifeOncePerChoice()
    {
        Play.Load("PowerRangersMath");
        List<string> used = new List<string>();
        // Takes the first unused card of four on one side with a matching product. Marking it used
        // stops two robots with equal products from getting the same card. First throws if no card
        // fits.
        string Pick(string side, int product)
        {
            string card = Enumerable.Range(0, 4).Select(i => side + "_" + i).First(c => !used.Contains(c) && Card(c) == product);
            used.Add(card);
            return card;
        }
        // A robot whose left half differs from robot_0's, so the card picked for robot_0 is wrong
        // for it.
        int wrong = Enumerable.Range(1, 3).First(i => Half("robotLeft_" + i) != Half("robotLeft_0"));
        Engine.Click(Play.Obj(Pick("left", Half("robotLeft_0"))));
        Engine.Click(Play.Obj("robotLeft_" + wrong));
        Engine.Click(Play.Obj("robotLeft_" + wrong));
        Assert.Equal(1, Play.Count("BAD CLICK"));
        // Emptied so the card used in the mismatched click can be picked again.
        used.Clear();
        // The mismatched robot goes first, then the rest in order. For example, a value of 2 gives
        // 2, 0, 1, 3.
        foreach (int robot in new[] { wrong }.Concat(Enumerable.Range(0, 4).Where(i => i != wrong)))
        {
            int product = Half("robotLeft_" + robot);
            Engine.Click(Play.Obj(Pick("left", product)));
            Engine.Click(Play.Obj("robotLeft_" + robot));
            Engine.Click(Play.Obj(Pick("right", product)));
            Engine.Click(Play.Obj("robotRight_" + robot));
            // Frame 1 of the right part shows once both halves are placed.
            Assert.Equal(1, Play.Frame("robotRight_" + robot + "/part"));
            Engine.Run(1.1f);
        }
        // Still one, so no right pick in the loop cost a life.
        Assert.Equal(1, Play.Count("BAD CLICK"));
        Assert.False(Play.Obj("life_2").activeSelf);
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
