/*
 * Reads the two factors shown on screen and clicks the tile named after them and their product.
 * Six right tiles must win. The second test clicks other tiles: a repeated wrong tile counts once,
 * and three distinct ones lose.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class MultiplyNumbersTests
{
    static int Factor(string digits) =>
        Play.Obj(digits + "_1").activeSelf
            ? (int)Play.Obj(digits + "_1").GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex * 10 + (int)Play.Obj(digits + "_0").GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex
            : (int)Play.Obj(digits + "_0").GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex;

    [Fact]
    public void SixRightTilesWin()
    {
        Play.Load("MultiplyNumbers");
        for (int i = 0; i < 6; i++)
        {
            int a = Factor("first"), b = Factor("second");
            // Tiles are named factor_factor_product. For example, 3 and 4 give tile 3_4_12.
            Engine.Click(Play.Obj(a + "_" + b + "_" + a * b));
            Engine.Run(1.5f);
        }
        Assert.Equal(6, Play.Count("GOOD CLICK"));
        Assert.True(Play.Logged("Game over: WIN"));
    }

    [Fact]
    public void WrongTilesCostALifeOnceEachAndTheLastLoses()
    {
        Play.Load("MultiplyNumbers");
        int a = Factor("first"), b = Factor("second");
        // Any three collider names under tiles other than the right one, taken in child order.
        string[] wrong = Play.Obj("tiles").GetComponentsInChildren<BoxCollider2D>().Select(c => c.name)
            .Where(n => n != a + "_" + b + "_" + a * b).Take(3).ToArray();
        Engine.Click(Play.Obj(wrong[0]));
        // A repeated click on the same wrong tile must log only one BAD CLICK.
        Engine.Click(Play.Obj(wrong[0]));
        Assert.Equal(1, Play.Count("BAD CLICK"));
        Engine.Click(Play.Obj(wrong[1]));
        Engine.Click(Play.Obj(wrong[2]));
        Assert.True(Play.Logged("Game over: LOSE"));
    }
}
