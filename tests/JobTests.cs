using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, started where a player starts: the example's scenes and commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void ArcadeRoundShownAnsweredAndGrown()
    {
        Open("arcade");
        Until(() => Pm.displayCheck);
        int move = Pm.activeSequence[0];
        Until(() => Game.Find<CoachSimon>().commandActive && Game.Screen().Contains(Scenes.Moves[move] + "Command"));
        Assert.Contains("simon " + new[] { "LeftHook", "RightHook", "LeftJab", "RightJab", "Uppercut", "Duck" }[move], Game.Screen());
        Assert.Contains(Scenes.Moves[move] + "Target", Game.Screen());
        Answer();
        Assert.Contains("♪ coach: Begin!", heard.ToString());
        Assert.Contains("♪ coach: Your turn!", heard.ToString());
        Assert.Contains("♪ " + Scenes.Moves[move] + " punch", heard.ToString());
        Assert.Equal(3, Gm.scoreValue);
        Until(() => Pm.displayCheck);
        Assert.Equal(2, Pm.activeSequence.Count);
        Assert.Equal(move, Pm.activeSequence[0]);
        Assert.Equal("2", Gm.roundText.text);
    }

    [Fact]
    public void CareerLevelWonFromMenu()
    {
        Open("play novice 1");
        Answer();
        Until(() => Gm.gameWin);
        Game.Run(Game.FrameLength);
        Assert.Equal("WinForward", Gm.winPanel.playingState);
        Assert.Null(Gm.losePanel.playingState);
        Assert.Contains("♪ finishSFX", heard.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("NoviceProgress"));
        Assert.Equal(3, PlayerPrefs.GetInt("NoviceScore0"));
    }
}
