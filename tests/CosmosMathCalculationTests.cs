using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class CosmosMathCalculationTests
{
    static int Frame(string path) => (int)Play.Obj(path).GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex;

    /// <summary>The keys that answer the live exercise: the quotient, the divisor, or the dividend's tens and units.</summary>
    static int[] Answer()
    {
        int kind = Frame("exercises");
        string e = "exercise_" + kind + "/";
        if (kind == 2) return new[] { Frame(e + "divisor") * Frame(e + "result") / 10, Frame(e + "divisor") * Frame(e + "result") % 10 };
        int dividend = Frame(e + "tens") * 10 + Frame(e + "units");
        return new[] { dividend / Frame(e + (kind == 0 ? "divisor" : "result")) };
    }

    static void Tap(int[] keys)
    {
        foreach (int key in keys) Engine.Click(Play.Obj("key_" + key));
        Engine.Run(1.5f);
    }

    [Fact]
    public void SevenRightAnswersWinAndAWrongOneCostsALife()
    {
        Play.Load("CosmosMathCalculation");
        int[] answer = Answer();
        Tap(System.Array.ConvertAll(answer, k => (answer[0] + 1) % 10));
        Assert.False(Play.Obj("life_2").activeSelf);
        for (int i = 0; i < 7; i++) Tap(Answer());
        Assert.Equal(7, Play.Count("Good Click"));
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
