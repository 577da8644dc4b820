/*
 * Plays BirdsSelection by reading both operands and the operator from the display's frame indices
 * and typing the sum or difference on the keypad. The first test enters six right results and
 * checks the win. The second enters four wrong results and checks that the loss is logged once.
 */
using UnityEngine;
using Xunit;

public class BirdsSelectionTests
{
    /// <summary>
    /// The _2, _1 and _0 objects hold the hundreds, tens and units digits, so frames 3, 0 and 7
    /// give 307.
    /// </summary>
    static int Number(string name) => Play.Frame(name + "_2") * 100 + Play.Frame(name + "_1") * 10 + Play.Frame(name + "_0");

    static void Type(int result)
    {
        // Clicks the units digit first and always clicks three keys, so 57 clicks key_7, key_5,
        // then key_0.
        for (int i = 0, n = result; i < 3; i++, n /= 10) Engine.Click(Play.Obj("key_" + n % 10));
    }

    [Fact]
    public void SixRightResultsWin()
    {
        Play.Load("BirdsSelection");
        for (int i = 0; i < 6; i++)
        {
            Type(Play.Frame("operator") == 0 ? Number("first") + Number("second") : Number("first") - Number("second"));
            Engine.Run(3.2f);
        }
        Assert.Equal(6, Play.Count("Good Response"));
        Assert.Equal(new Vector3(6, 3, 0), Play.Obj("block_5").transform.position);
        Assert.True(Play.Logged("Game over: WIN"));
    }

    [Fact]
    public void ThreeWrongResultsLoseOnce()
    {
        Play.Load("BirdsSelection");
        int right = Play.Frame("operator") == 0 ? Number("first") + Number("second") : Number("first") - Number("second");
        for (int i = 0; i < 4; i++)
        {
            // Never types the right result: it types one more, or 998 when the answer is 999, so
            // the answer keeps three digits. The fourth wrong entry comes after the third has lost
            // the game.
            Type(right == 999 ? 998 : right + 1);
            Engine.Run(2.2f);
        }
        Assert.False(Play.Obj("life_0").activeSelf);
        Assert.Equal(1, Play.Count("Game over: LOSE"));
    }
}
