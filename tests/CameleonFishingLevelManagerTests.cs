/*
 * Plays the fishing game by holding the button on the stick, dragging to a target and then
 * reporting collisions of the drawn line. A touch with a bad object destroys the line and costs a
 * life. Lines touching the fish win each of the two levels.
 */
using UnityEngine;
using Xunit;

public class CameleonFishingLevelManagerTests
{
    /// <summary>Holds the button over the stick and draws a line of three points toward the target.</summary>
    static GameObject Draw(int line, string toward)
    {
        // Releases the button first and steps a frame so a new press starts a new line, then
        // points at the origin and at the target, one frame each.
        Engine.Release();
        Engine.Step();
        Engine.Press(Play.Obj("stick"));
        Engine.Step();
        Vector3 end = Play.Obj(toward).transform.position;
        Engine.Point(0, 0);
        Engine.Step();
        Engine.Point(end.x, end.y);
        Engine.Step();
        return Play.Obj("lineHolder" + line);
    }

    [Fact]
    public void LinesOnlyFromStickToFishWinAndABadObjectCostsALife()
    {
        Play.Load("CameleonFishingLevelManager");
        // A press away from the stick must create no line.
        Engine.Press(new Vector3(3, 3, 0));
        Engine.Step();
        Engine.Point(0, 0);
        Engine.Step();
        Assert.Null(GameObject.Find("lineHolder0"));
        GameObject line = Draw(0, "bad_1");
        Engine.Touch(line, Play.Obj("stick"));
        Engine.Touch(line, Play.Obj("bad_1"));
        Engine.Step();
        // Uses UnityEngine.Object's == so a destroyed line counts as null; Assert.Null would check
        // only the C# reference.
        Assert.True(line == null);
        Assert.Equal(1, Play.Count("play sound bad"));
        for (int level = 0; level < 2; level++)
        {
            // The line index goes back to 0 in the second level.
            line = Draw(level == 0 ? 1 : 0, "fish");
            Engine.Touch(line, Play.Obj("good"));
            Engine.Touch(line, Play.Obj("stick"));
            Engine.Touch(line, Play.Obj("fish"));
            Engine.Run(1.1f);
        }
        Assert.Equal(2, Play.Count("Sun reached flower"));
        Assert.False(Play.Obj("life_2").activeSelf);
        Assert.True(Play.Obj("life_1").activeSelf);
        Assert.True(Play.Logged("Game over: WIN"));
    }

    [Fact]
    public void TheThirdBadObjectLoses()
    {
        Play.Load("CameleonFishingLevelManager");
        // Each of the three lines touches a different bad object, and the third loss of a life
        // ends the game.
        for (int i = 0; i < 3; i++) Engine.Touch(Draw(i, "bad_" + (i + 1)), Play.Obj("bad_" + (i + 1)));
        Assert.True(Play.Logged("Game over: LOSE"));
    }
}
