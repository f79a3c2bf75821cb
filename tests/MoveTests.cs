/*
 * Plays chosen moves through Open, whose second argument selects the move index, and checks score,
 * patience, streak, multiplier, miss bar and feedback text after each input. The numbers traced
 * below fit a starting patience of 10, a miss costing 3, an edge hit costing 1, and a score of 3
 * times the multiplier for a clean hit or 1 times it for an edge hit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>ButtonPressed, streak, multiplier and patience, played through the example.</summary>
public class MoveTests : GameTest
{
    [Theory]
    [InlineData(0, "swipe right", "swipe left", "Swipe across for a hook!")]
    [InlineData(1, "swipe left", "swipe right", "Swipe across for a hook!")]
    [InlineData(4, "swipe up", "swipe down", "Swipe up for the uppercut!")]
    [InlineData(5, "swipe down", "swipe up", "Swipe down to duck!")]
    public void SwipeMoveScoresOnlyWithItsOwnSwipe(int move, string right, string wrong, string quote)
    {
        Open("arcade", move);
        WaitForInput();
        // A swipe the wrong way counts as a miss: patience 10 → 7, no score, and the coach shows
        // the quote for that move.
        Do(wrong);
        Assert.Equal(7, Gm.patienceValue);
        Assert.Equal(0, Gm.scoreValue);
        Assert.Equal(quote, Gm.coachFeedback.text);
        NextRound(move, move);
        WaitForInput();
        // A tap on a swipe move is also a miss, 7 → 4, before the matching swipe scores 3 at
        // multiplier 1 with no patience cost.
        Do("tap");
        Assert.Equal(4, Gm.patienceValue);
        Assert.Equal(0, Gm.scoreValue);
        WaitForInput();
        Do(right);
        Assert.Equal(4, Gm.patienceValue);
        Assert.Equal(3, Gm.scoreValue);
    }

    [Fact]
    public void EdgePressScoresOneTimesTheMultiplierCostsOnePatienceAndResetsTheStreak()
    {
        Open("arcade", 2);
        Answer();
        NextRound(2, 0);
        Answer();
        // Two clean hits score 3 × 1 and 3 × 2; the edge hit then adds 1 × 2 = 2, costs one
        // patience and sets the streak back to 0.
        Assert.Equal(3 + 6, Gm.scoreValue);
        Answer(edge: true);
        Assert.Equal(3 + 6 + 2, Gm.scoreValue);
        Assert.Equal(9, Gm.patienceValue);
        Assert.Equal(0, Gm.streakValue);
        Assert.Equal("Sloppy!", Gm.feedbackSpeechText.text);
    }

    [Fact]
    public void JabScoresByTapPerfectOrSloppy()
    {
        Open("arcade", 3);
        Answer(edge: true);
        Assert.Equal(1, Gm.scoreValue);
        Assert.Equal(9, Gm.patienceValue);
        Assert.Contains("♪ rightJab punch", heard.ToString());
        NextRound(3, 2);
        Answer();
        Answer();
        // The edge hit reset the streak, so the next two clean taps score 3 × 1 and 3 × 2.
        Assert.Equal(1 + 3 + 6, Gm.scoreValue);
    }

    [Theory]
    [InlineData(2, "Tap for a jab!")]
    [InlineData(0, "Swipe across for a hook!")]
    public void BackgroundTapCountsAgainstTheExpectedMoveOnce(int move, string quote)
    {
        Open("arcade", move);
        WaitForInput();
        Do("miss");
        Assert.Equal(7, Gm.patienceValue);
        Assert.Equal(0, Gm.scoreValue);
        Assert.Equal(quote, Gm.coachFeedback.text);
        // The background tap costs 3 patience once and also finishes the input phase.
        Assert.True(Pm.inputComplete);
    }

    [Fact]
    public void MultiplierFollowsTheStreakUpToFiveAndHighScoreIsNotLowered()
    {
        Open("arcade");
        var multipliers = new System.Collections.Generic.List<int>();
        for (int round = 1; round <= 3; round++)
        {
            Until(() => Pm.activeSequence.Count == round);
            for (int i = 0; i < round; i++)
            {
                Answer();
                multipliers.Add(Gm.multiplierValue);
            }
        }
        // The multiplier follows the streak until it stops at 5, giving 3 + 6 + 9 + 12 + 15 + 15 =
        // 60, which is saved as the high score and kept after a restart that scores only 3.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 5 }, multipliers);
        Assert.Equal(3 + 6 + 9 + 12 + 15 + 15, Gm.scoreValue);
        Assert.Equal(60, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("6", Gm.multiplierUIText.text);
        Assert.Equal(Gm.multiplierColour5, Gm.multiplierPerfect.color);
        Do("restart");
        Answer();
        Assert.Equal(3, Gm.scoreValue);
        Assert.Equal(60, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void FourthMissEndsTheGame()
    {
        Open("arcade");
        Miss();
        Until(() => Pm.activeSequence.Count == 2);
        Miss();
        Miss();
        // Three misses take patience 10 → 7 → 4 → 1 with the game still going; the fourth takes it
        // below zero and ends play.
        Assert.Equal(1, Gm.patienceValue);
        Assert.True(Gm.missBar[1].activeSelf);
        Assert.True(Gm.gameActive);
        Until(() => Pm.activeSequence.Count == 3);
        Miss();
        Assert.False(Gm.gameActive);
        Assert.True(Gm.losePanelObj.activeInHierarchy);
        Assert.Contains("[analytics] PatienceOver", log.ToString());
    }

    [Fact]
    public void SloppyHitsAloneNeverEndTheGameAndLightTheMissBar()
    {
        Open("arcade");
        var lit = new System.Collections.Generic.List<string>();
        for (int round = 1; round <= 5; round++)
        {
            Until(() => Pm.activeSequence.Count == round);
            for (int i = 0; i < round && Gm.patienceValue >= 0; i++)
            {
                Answer(edge: true);
                lit.Add(Gm.patienceValue + ":" + string.Concat(Gm.missBar.Select(m => m.activeSelf ? "1" : "0")));
            }
        }
        Assert.Contains("2:001", lit);
        Assert.Contains("1:010", lit);
        Assert.Contains("0:100", lit);
        // Edge hits lower patience one at a time, with a single lit miss-bar slot moving from last
        // to first as patience goes 2, 1, 0, and at -1 the game is still active.
        Assert.Equal(-1, Gm.patienceValue);
        Assert.True(Gm.gameActive);
        Assert.False(Gm.uiPanelObj.activeSelf);
    }
}
