using UnityEngine;
using Xunit;

public class CameleonGridTests
{
    /// <summary>Each move a key or a cell to click; the host then reports what lies on the chameleon's cell.</summary>
    static void Walk(params object[] moves)
    {
        foreach (object move in moves)
        {
            if (move is KeyCode key) Engine.Key(key);
            else Engine.Click(Play.Obj((string)move));
            Engine.Run(0.5f);
            GameObject cameleon = Play.Obj("cameleon");
            Transform cell = cameleon.transform.parent;
            foreach (BoxCollider2D c in cell.root.GetComponentsInChildren<BoxCollider2D>())
            {
                if (c.isTrigger && c.enabled && c.transform.position == cell.position) Engine.Touch(cameleon, c.gameObject);
            }
        }
    }

    [Fact]
    public void AFieldOfAnotherColourCostsALifeAndThePopcornsWinBothLevels()
    {
        Play.Load("CameleonGrid");
        Engine.Step();
        Walk(KeyCode.RightArrow);
        Engine.Run(1);
        Assert.False(Play.Obj("life_2").activeSelf);
        // bucket, blocked cell, back up, through the field of the bucket's colour, popcorn, down and back left
        Walk(KeyCode.S, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.D, KeyCode.RightArrow, "cell_1_2", KeyCode.DownArrow, KeyCode.A);
        Assert.Equal("cell_2_1", Play.Obj("cameleon").transform.parent.name);
        Engine.Run(2.5f);
        Walk(KeyCode.DownArrow, "cell_1_1");
        Engine.Run(2.5f);
        Assert.Equal(3, Play.Count("play sound good"));
        Assert.True(Play.Obj("life_1").activeSelf);
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
