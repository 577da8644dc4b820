/*
 * Finds atoms by the number their digit sprites show. It clicks an even one to lose a life, then
 * clicks odd ones every half second until ten good sounds and a win are logged.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class MoleculeGameMainTests
{
    /// <summary>The atom's number as its digits show it (000 until the game has drawn it).</summary>
    static int Number(GameObject atom) =>
        atom.GetComponentsInChildren<SimpleSpriteSequence>().Reverse().Aggregate(0, (n, d) => n * 10 + (int)d.CurrentSpriteIndex);

    static GameObject Atom(int parity) =>
        Engine.Objects.FirstOrDefault(go => go.name.StartsWith("atom_") && Number(go) >= 100 && Number(go) % 2 == parity);

    [Fact]
    public void AnEvenAtomCostsALifeAndTenOddOnesWin()
    {
        Play.Load("MoleculeGameMain");
        while (Atom(0) is null) Engine.Run(1);
        Engine.Click(Atom(0));
        Assert.Equal(1, Play.Count("Bad Click"));
        Assert.False(Play.Obj("life_2").activeSelf);
        // Capped at 600 half-second steps, about 300 seconds.
        for (int i = 0; i < 600 && !Play.Logged("Game over: WIN"); i++)
        {
            Engine.Run(0.5f);
            if (Atom(1) is GameObject odd) Engine.Click(odd);
        }
        Assert.Equal(10, Play.Count("play sound good"));
        Assert.True(Play.Logged("Game over: WIN"));
    }
}
