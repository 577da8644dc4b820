/*
 * Drives the night golf game by pressing the bat, pointing toward an angle and releasing it. One
 * swing at 90 degrees must log a bad distance and hide life_2. Three swings at the angles the
 * questions ask for must then each log a good distance and end in a win.
 */
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class GolfInTheNightTests
{
    /// <summary>The bat angle each question (askText frame) and its variant ask for.</summary>
    static readonly float[][] Angles = { new[] { 270f }, new[] { 317f, 223f }, new[] { 2f, 269f, 178f } };

    static void Swing(float degrees)
    {
        GameObject bat = Play.Obj("bat");
        Engine.Press(bat);
        // The aim point lies 3 units from the bat along the angle. For example, 270 degrees gives
        // cos 0 and sin -1, so the offset is (0, -3), straight below the bat.
        Vector3 aim = bat.transform.position + new Vector3(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad), 0) * 3;
        Engine.Point(aim.x, aim.y);
        Engine.Step();
        Engine.Release();
        Engine.Run(8.5f);
    }

    [Fact]
    public void AWrongAngleCostsALifeAndTheAskedAnglesWin()
    {
        Play.Load("GolfInTheNight");
        Swing(90);
        Assert.Equal(1, Play.Count("BAD DISTANCE"));
        Assert.False(Play.Obj("life_2").activeSelf);
        for (int i = 0; i < 3; i++)
        {
            SimpleSpriteSequence ask = Play.Obj("askText").GetComponent<SimpleSpriteSequence>();
            // The row is the frame askText shows. The column is the frame of the sprite it
            // currently shows. For example, frames 1 and 1 ask for 223 degrees.
            Swing(Angles[ask.CurrentSpriteIndex][ask.CurrentSprite.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex]);
        }
        Assert.Equal(3, Play.Count("GOOD DISTANCE"));
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
