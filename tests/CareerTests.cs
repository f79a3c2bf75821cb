/*
 * Checks the career rules through the GameTest harness: arcade difficulty by round, star ratings
 * from the level time, the progress saved to PlayerPrefs on a win, and which tiers, levels, stars
 * and panels the main menu shows. Most tests skip actual play. They set LevelTimer.count or
 * PlayerPrefs keys directly and call GameManager methods. The menu test writes its keys first and
 * then reloads MainMenu before reading the menu's buttons and objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Difficulty, stars, saved progress and the career menu.</summary>
public class CareerTests : GameTest
{
    [Fact]
    public void ArcadeDifficultyByRoundAndOtherStagesWin()
    {
        Do("arcade");
        ComboTimer combo = Game.Find<ComboTimer>();
        var steps = new System.Collections.Generic.List<string>();
        // Each call is expected to move to the next round. The listed speeds grow by a factor of
        // 1.25 at rounds 2 to 5 and again at 9 (1.25, 1.5625, 1.953125, 2.44140625, then
        // 3.0517578125), and hold from 6 to 8. The combo time stays 5 through round 3 and then
        // gains 0.5 a round, up to 8 at round 9.
        for (int round = 1; round <= 8; round++)
        {
            Gm.GameDifficultyIncrease();
            steps.Add(Gm.currentRound + ":" + Pm.simon.speed.ToString("0.###") + ":" + combo.timeStart);
        }
        Assert.Equal(new[] { "2:1.25:5", "3:1.563:5", "4:1.953:5.5", "5:2.441:6", "6:2.441:6.5", "7:2.441:7",
            "8:2.441:7.5", "9:3.052:8" }, steps);
        Assert.Equal("9", Gm.roundText.text);
        Assert.False(Gm.gameWin);
        // With the stage set to Pro, the same call is expected to end in a win rather than only
        // add a round.
        PlayerPrefs.SetString("CurrentStage", "Pro");
        Gm.GameDifficultyIncrease();
        Assert.True(Gm.gameWin);
    }

    [Fact]
    public void StarsFromTheLevelTimeWithBoundariesTakingTheHigherRating()
    {
        Do("play novice 1");
        LevelTimer timer = Game.Find<LevelTimer>();
        var stars = new System.Collections.Generic.List<int>();
        // A time on a boundary takes the better rating: 20 gives 3 stars and 20.01 gives 2, 30
        // gives 2 and 30.01 gives 1, and later times such as 45 stay at 1.
        foreach (float time in new[] { 20f, 20.01f, 30f, 30.01f, 40f, 45f })
        {
            timer.count = time;
            Gm.GameWin();
            stars.Add(Gm.currentScore);
        }
        Assert.Equal(new[] { 3, 2, 2, 1, 1, 1 }, stars);
    }

    /// <summary>
    /// The finishing time is set before GameWin, so the stars follow the time as in the test above.
    /// </summary>
    static void Win(float time)
    {
        Game.Find<LevelTimer>().count = time;
        Gm.GameWin();
    }

    [Fact]
    public void SavedProgressFirstClearReplayAndLastRound()
    {
        Do("play novice 1");
        Win(25);
        Assert.Equal(2, PlayerPrefs.GetInt("NoviceScore0"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoviceProgress"));
        // A worse replay (35 seconds) keeps the saved 2 stars, and a better one (10 seconds)
        // raises it to 3. Neither moves NoviceProgress past 1.
        Win(35);
        Assert.Equal(2, PlayerPrefs.GetInt("NoviceScore0"));
        Win(10);
        Assert.Equal(3, PlayerPrefs.GetInt("NoviceScore0"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoviceProgress"));

        // At round index 4, the win is expected to unlock the next tier through GameProgress and
        // leave NoviceProgress at 4.
        PlayerPrefs.SetInt("CurrentRound", 4);
        PlayerPrefs.SetInt("NoviceProgress", 4);
        Win(25);
        Assert.Equal(2, PlayerPrefs.GetInt("NoviceScore4"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameProgress"));
        Assert.Equal(4, PlayerPrefs.GetInt("NoviceProgress"));

        // Champion is the last of the five tiers, so its win saves stars but leaves GameProgress
        // at 1.
        PlayerPrefs.SetString("CurrentStage", "Champion");
        PlayerPrefs.SetInt("ChampionProgress", 4);
        Win(10);
        Assert.Equal(3, PlayerPrefs.GetInt("ChampionScore4"));
        Assert.Equal(4, PlayerPrefs.GetInt("ChampionProgress"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameProgress"));
    }

    [Fact]
    public void CareerMenuTiersLevelsStarsAndPanels()
    {
        string[] groups = { "noviceGroup", "amateurGroup", "semiGroup", "proGroup", "championGroup" };
        // GameProgress n should make exactly n + 1 of the five tier buttons interactable. The
        // buttons are read by field name through reflection.
        for (int progress = 0; progress <= 4; progress++)
        {
            PlayerPrefs.SetInt("GameProgress", progress);
            LoadScene("MainMenu");
            ProgressManager menu = Game.Find<ProgressManager>();
            Assert.Equal(progress + 1, groups.Count(g => ((Button)typeof(ProgressManager).GetField(g).GetValue(menu)).interactable));
        }

        // AmateurProgress 3 should open four amateur levels, and SemiScore4 set to 1 should show
        // one of three stars. CurrentStage Pro should open the Pro campaign instead of the home
        // screen.
        PlayerPrefs.SetInt("AmateurProgress", 3);
        PlayerPrefs.SetInt("SemiScore4", 1);
        PlayerPrefs.SetString("CurrentStage", "Pro");
        LoadScene("MainMenu");
        ProgressManager manager = Game.Find<ProgressManager>();
        Assert.Equal(new[] { true, true, true, true, false }, manager.amateurLevels.Select(b => b.interactable));
        Assert.Equal(new[] { true, false, false }, manager.semiStars5.Select(s => s.activeSelf));
        Assert.True(manager.proCampaign.activeSelf);
        Assert.False(manager.homeScreen.activeSelf);

        // Sparring is not among the five tiers, and with it the menu is expected to open on the
        // home screen.
        PlayerPrefs.SetString("CurrentStage", "Sparring");
        LoadScene("MainMenu");
        manager = Game.Find<ProgressManager>();
        Assert.True(manager.homeScreen.activeSelf);
        Assert.False(manager.proCampaign.activeSelf);
    }
}
