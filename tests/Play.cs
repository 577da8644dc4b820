using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

/// <summary>Plays a game's scene as the player builds it: a fixed draw, the log, objects by name.</summary>
public static class Play
{
    public static readonly List<string> Log = new List<string>();

    static Play()
    {
        Application.logMessageReceived += (message, stack, type) => Log.Add(message);
    }

    /// <summary>Builds the game with the player's own builder, seeds the draw and runs the first frame.</summary>
    public static void Load(string game, int seed = 1)
    {
        Player.Program.Load(game);
        Log.Clear();
        UnityEngine.Random.InitState(seed);
        Engine.Step();
    }

    public static GameObject Obj(string name) => Player.Program.Find(name);

    /// <summary>The frame a sprite sequence shows: a digit, a shape, a colour.</summary>
    public static int Frame(string name) => (int)Obj(name).GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex;

    public static bool Logged(string line) => Log.Contains(line);

    public static int Count(string line) => Log.Count(l => l == line);
}
