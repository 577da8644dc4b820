/*
 * Reads the current exercise from frame indices and clicks its answer keys. One wrong answer must
 * cost a life, and seven right answers must win.
 */
using UnityEngine;
using Xunit;

public class CosmosMathCalculationTests
{
    /// <summary>The keys that answer the live exercise: the quotient, the divisor, or the dividend's tens and units.</summary>
    static int[] Answer()
    {
        int kind = Play.Frame("exercises");
        string e = "exercise_" + kind + "/";
        // Kind 2 asks for the dividend as two keys: divisor 7 and result 6 give 42, so key 4 then
        // key 2.
        if (kind == 2) return new[] { Play.Frame(e + "divisor") * Play.Frame(e + "result") / 10, Play.Frame(e + "divisor") * Play.Frame(e + "result") % 10 };
        int dividend = Play.Frame(e + "tens") * 10 + Play.Frame(e + "units");
        // Kinds 0 and 1 divide the dividend by the divisor or by the result: 42 with divisor 7
        // gives key 6.
        return new[] { dividend / Play.Frame(e + (kind == 0 ? "divisor" : "result")) };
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
        // Replaces every key with (first key + 1) mod 10, so 9 becomes 0, which differs from the
        // right first digit.
        Tap(System.Array.ConvertAll(answer, k => (answer[0] + 1) % 10));
        Assert.False(Play.Obj("life_2").activeSelf);
        for (int i = 0; i < 7; i++) Tap(Answer());
        Assert.Equal(7, Play.Count("Good Click"));
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
