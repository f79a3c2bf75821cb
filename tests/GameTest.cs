using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player (the engine is static): the example's scenes, booted to the menu,
/// with the screen and the player log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string[] Swipes = { "swipe right", "swipe left", "tap", "tap", "swipe up", "swipe down" };
    readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    protected readonly StringWriter heard = new StringWriter(), log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Console.SetOut(heard);
        Console.SetError(log);
        Game.Boot();
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
    }

    protected static GameManager Gm { get { return Game.Find<GameManager>(); } }
    protected static PhaseManager Pm { get { return Game.Find<PhaseManager>(); } }

    protected static string Do(string command) { return Game.Do(command); }

    protected static void Until(Func<bool> done, float limit = 30f)
    {
        for (float t = 0; !done(); t += Game.FrameLength)
        {
            Assert.True(t < limit, "timed out");
            Game.Run(Game.FrameLength);
        }
    }

    protected static int Expected { get { return Pm.activeSequence[Pm.positionInSequence]; } }

    /// <summary>Runs until the player is asked for a move: the input phase with its target shown.</summary>
    protected static void WaitForInput()
    {
        Until(() => Pm.inputCheck && Pm.punches.Any(p => p.gameObject.activeInHierarchy));
    }

    /// <summary>Opens a stage from the menu; with a move given, the round's first move is that one.</summary>
    protected static void Open(string command, int move = -1)
    {
        Do(command);
        if (move >= 0) NextRound(move);
    }

    /// <summary>Runs until the next round's move is added, then makes the round these moves.</summary>
    protected static void NextRound(params int[] moves)
    {
        Until(() => Pm.activeSequence.Count == moves.Length);
        for (int i = 0; i < moves.Length; i++) Pm.activeSequence[i] = moves[i];
    }

    /// <summary>The right answer to the move asked for: a tap for a jab, its swipe for the others.</summary>
    protected static string Answer(bool edge = false)
    {
        WaitForInput();
        return Do(Swipes[Expected] + (edge ? " edge" : ""));
    }

    /// <summary>A wrong answer costing 3 patience: a tap on a swipe move, the background on a jab.</summary>
    protected static string Miss()
    {
        WaitForInput();
        return Do(Expected == 2 || Expected == 3 ? "miss" : "tap");
    }

    protected static void PlayRound(bool edge = false)
    {
        int round = Pm.activeSequence.Count;
        for (int i = 0; i < round; i++) Answer(edge);
    }

    protected static void LoadScene(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Game.Run(2 * Game.FrameLength);
    }

    protected static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }
}
