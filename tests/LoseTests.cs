/*
 * Plays arcade mode until it times out or is continued, then checks the combo timer refill, which
 * panel the game falls to, patience after a continue, and the fail count and ad output in the free
 * and paid builds.
 */
using UnityEngine;
using Xunit;

/// <summary>The combo timer between phases, losing, continuing, and the free and paid builds.</summary>
public class LoseTests : GameTest
{
    /// <summary>
    /// Waits for the input phase and gives no answer, so the round runs out and play stops.
    /// </summary>
    static void TimeOut()
    {
        WaitForInput();
        Until(() => !Gm.gameActive);
    }

    [Fact]
    public void ComboTimerRefillsBetweenInputPhases()
    {
        Open("arcade");
        WaitForInput();
        Game.Run(3f);
        Answer();
        Until(() => Pm.activeSequence.Count == 2);
        WaitForInput();
        // A count above 4.9 after 3 seconds were spent in the first phase shows the timer was
        // filled again rather than carried over.
        Assert.True(Game.Find<ComboTimer>().count > 4.9f);
    }

    [Fact]
    public void SecondLossAfterAContinueGoesToTheRestartPanel()
    {
        Open("arcade");
        TimeOut();
        Do("continue");
        // The second time-out after a continue lands on the restart panel, and a further continue
        // returns a refusal message instead of acting.
        TimeOut();
        Assert.True(Gm.restartPanel.activeInHierarchy);
        Assert.False(Gm.losePanelObj.activeInHierarchy);
        Assert.Equal("no continue is offered", Do("continue"));
    }

    [Fact]
    public void ContinueRaisesPatienceOnlyWhenLower()
    {
        Open("arcade");
        Miss();
        Assert.Equal(7, Gm.patienceValue);
        Until(() => !Gm.gameActive);
        Do("continue");
        Assert.Equal(7, Gm.patienceValue);
    }

    [Fact]
    public void FreeBuildDoesNotCountALossWithANewHighScore()
    {
        Open("arcade");
        Answer();
        TimeOut();
        // One answer sets a new high score, so this loss leaves failCount at 3, while the next
        // loss after continuing takes it to 2.
        Assert.Equal(3, Game.Find<UnityAdManager>().failCount);
        Assert.Contains("[ad]", heard.ToString());
        Do("continue");
        TimeOut();
        Assert.Equal(2, Game.Find<UnityAdManager>().failCount);
    }

    [Fact]
    public void PaidBuildNeitherCountsNorShowsAds()
    {
        Game.Find<PaymentManager>().RemoveAds();
        Open("arcade");
        Assert.DoesNotContain("bannerAd AdForward", Game.Screen());
        TimeOut();
        Assert.Contains("tapContinue", Game.Screen());
        Assert.DoesNotContain("adContinue", Game.Screen());
        Assert.DoesNotContain("[ad]", heard.ToString());
        Assert.Equal(3, Game.Find<UnityAdManager>().failCount);
        Do("continue");
        Game.Run(1.1f);
        Assert.False(Gm.uiPanelObj.activeSelf);
    }
}
