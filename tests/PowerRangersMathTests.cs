using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class PowerRangersMathTests
{
    static int Frame(string name) => (int)Play.Obj(name).GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex;

    static int Card(string card) => Frame(card + "/first") * Frame(card + "/second");

    /// <summary>The product a robot half shows: its tens digit only when that digit is shown.</summary>
    static int Half(string half) => (Play.Obj(half + "/tens").activeSelf ? Frame(half + "/tens") * 10 : 0) + Frame(half + "/units");

    [Fact]
    public void CompletingEveryRobotWinsAndAWrongHalfCostsALifeOnce()
    {
        Play.Load("PowerRangersMath");
        List<string> used = new List<string>();
        string Pick(string side, int product)
        {
            string card = Enumerable.Range(0, 4).Select(i => side + "_" + i).First(c => !used.Contains(c) && Card(c) == product);
            used.Add(card);
            return card;
        }
        for (int robot = 0; robot < 4; robot++)
        {
            int product = Half("robotLeft_" + robot);
            Engine.Click(Play.Obj(Pick("left", product)));
            if (robot == 0)
            {
                string wrong = Enumerable.Range(1, 3).Select(i => "robotLeft_" + i).First(h => Half(h) != product);
                Engine.Click(Play.Obj(wrong));
                Engine.Click(Play.Obj(wrong));
            }
            Engine.Click(Play.Obj("robotLeft_" + robot));
            Engine.Click(Play.Obj(Pick("right", product)));
            Engine.Click(Play.Obj("robotRight_" + robot));
            Assert.Equal(1, Frame("robotRight_" + robot + "/part"));
            Engine.Run(1.1f);
        }
        Assert.Equal(1, Play.Count("BAD CLICK"));
        Assert.False(Play.Obj("life_2").activeSelf);
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
