/*
 * Plays the game's jobs end to end through the GameTest harness, starting from the booted menu and
 * driving the game with its text commands (arcade, play novice 1, pause, continue, mute music and
 * others). Time advances through Game.Run or Until. The tests then read the screen text, the
 * captured standard output (sounds marked ♪ and ads) and the captured error log (analytics and
 * facebook lines), together with fields of GameManager, PhaseManager and saved PlayerPrefs. Most
 * waits go through WaitForInput and Answer, which run frames until the input phase shows its
 * target.
 */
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
        // First waits for the display phase, then for the coach's command for the first move, so
        // the screen can be checked before any answer.
        Until(() => Pm.displayCheck);
        int move = Pm.activeSequence[0];
        Until(() => Game.Find<CoachSimon>().commandActive && Game.Screen().Contains(Scenes.Moves[move] + "Command"));
        // The move index picks from this list in the same order as GameTest's answers. For
        // example, LeftHook (0) is a swipe right, the jabs (2 and 3) are taps and Duck (5) is a
        // swipe down.
        Assert.Contains("simon " + new[] { "LeftHook", "RightHook", "LeftJab", "RightJab", "Uppercut", "Duck" }[move], Game.Screen());
        Assert.Contains(Scenes.Moves[move] + "Target", Game.Screen());
        Answer();
        Assert.Contains(Scenes.Moves[move] + "Perfect EffectActive", Game.Screen());
        Assert.Contains("♪ coach: Begin!", heard.ToString());
        Assert.Contains("♪ coach: Your turn!", heard.ToString());
        Assert.Contains("♪ " + Scenes.Moves[move] + " punch", heard.ToString());
        // One correct answer in round 1 is expected to score 3.
        Assert.Equal(3, Gm.scoreValue);
        // The next round should keep the first move and add one more.
        Until(() => Pm.displayCheck);
        Assert.Equal(2, Pm.activeSequence.Count);
        Assert.Equal(move, Pm.activeSequence[0]);
        Assert.Equal("2", Gm.roundText.text);
    }

    [Fact]
    public void CareerLevelWonFromMenu()
    {
        Open("play novice 1");
        // A single correct answer is enough to win the first novice level, fast enough for 3
        // stars. One more frame runs before the panels' animation states are checked.
        Answer();
        Until(() => Gm.gameWin);
        Game.Run(Game.FrameLength);
        Assert.Equal("WinForward", Gm.winPanel.playingState);
        Assert.Null(Gm.losePanel.playingState);
        Assert.Contains("♪ finishSFX", heard.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("NoviceProgress"));
        Assert.Equal(3, PlayerPrefs.GetInt("NoviceScore0"));
    }

    [Fact]
    public void ComboTimerHintsAtHalfTimeAndLosesAtZero()
    {
        Open("arcade");
        WaitForInput();
        // With a 5-second combo time, the hint is absent at 2.2 seconds and shown by 2.6, just
        // past half time at 2.5. The warning sound plays exactly once by 3.6 seconds.
        Game.Run(2.2f);
        Assert.DoesNotContain("slowSpeechBubble", Game.Screen());
        Assert.DoesNotContain("♪ timer warning", heard.ToString());
        Game.Run(0.4f);
        Assert.Contains("slowSpeechBubble", Game.Screen());
        Assert.Contains("slowSpeechText: Too slow!", Game.Screen());
        Game.Run(1f);
        Assert.Equal(1, Count(heard.ToString(), "♪ timer warning"));
        // The rest of the time runs out within 3 more seconds, and the loss is logged as TimeOver.
        Until(() => Gm.losePanelObj.activeInHierarchy, 3f);
        Assert.Contains("[analytics] TimeOver", log.ToString());
        Assert.Equal("Too slow!", Gm.coachFeedback.text);
    }

    [Fact]
    public void LevelTimerRunsWhileThePlayerAnswers()
    {
        Open("arcade");
        WaitForInput();
        // 2.1 seconds into the input phase the clock reads 00:02. After the answer, 3 more seconds
        // leave it there, so the level timer is expected to stop while the next round is shown.
        Game.Run(2.1f);
        Assert.Contains("gameTimer: 00:02", Game.Screen());
        Answer();
        Game.Run(3f);
        Assert.Contains("gameTimer: 00:02", Game.Screen());
    }

    [Fact]
    public void LosingShowsTheContinueCountdownThenTheRestartPanel()
    {
        Open("arcade");
        WaitForInput();
        // Left unanswered, the round ends on the lose panel. The analytics lines record no active
        // continue, a streak of 0 and round 1.
        Until(() => Gm.losePanelObj.activeInHierarchy);
        Assert.False(Gm.gameActive);
        Assert.Contains("losePanel LoseForward", Game.Screen());
        Assert.Contains("[analytics] loseDifficultyStreak continueActive=0, streakReached=0", log.ToString());
        Assert.Contains("[analytics] loseDifficulty continueActive=0, roundReached=1", log.ToString());
        // The continue countdown lasts about 10 seconds: the restart panel is still hidden after
        // 9, and after 10.1 it has replaced the lose panel.
        Game.Run(9f);
        Assert.False(Gm.restartPanel.activeInHierarchy);
        Game.Run(1.1f);
        Assert.True(Gm.restartPanel.activeInHierarchy);
        Assert.False(Gm.losePanelObj.activeInHierarchy);
        Assert.Equal(1, Gm.failValue);
    }

    [Fact]
    public void ContinueReplaysTheSequence()
    {
        Open("arcade");
        // At 3 patience a miss, one miss in round 1 and two in round 2 leave 1. The round is then
        // left unanswered until the lose panel opens.
        Miss();
        Until(() => Pm.displayCheck);
        for (int i = 0; i < 2; i++) Miss();
        WaitForInput();
        Until(() => Gm.losePanelObj.activeInHierarchy);
        Assert.Equal(1, Gm.patienceValue);
        int[] sequence = Pm.activeSequence.ToArray();
        // Continue should set patience to 5 at once, hide the UI panel within 2.1 seconds and
        // replay the same sequence.
        Do("continue");
        Assert.Equal(5, Gm.patienceValue);
        Assert.Contains("patience 5", Game.Screen());
        Assert.DoesNotContain("patience 6", Game.Screen());
        Game.Run(2.1f);
        Assert.False(Gm.uiPanelObj.activeInHierarchy);
        Assert.True(Gm.gameActive);
        Until(() => Pm.displayCheck);
        Assert.Equal(sequence, Pm.activeSequence);
        PlayRound();
        // Replaying both moves is expected to bring the score to 18, written as 3 + 6 + 9.
        Assert.Equal(3 + 6 + 9, Gm.scoreValue);
    }

    [Fact]
    public void PauseStopsTheGameAndResumeBringsTheBackgroundBack()
    {
        Open("arcade");
        WaitForInput();
        // Pausing sets timeScale to 0, so the 3 seconds of frames leave the combo timer unchanged.
        Do("pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("pausePanelObj", Game.Screen());
        Assert.False(Gm.backgroundCollider.activeSelf);
        float count = Game.Find<ComboTimer>().count;
        Do("wait 3");
        Assert.Equal(count, Game.Find<ComboTimer>().count);
        // Resuming restores timeScale 1, but the background collider, hidden while paused, returns
        // only within the next 0.5 seconds.
        Do("pause");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("pausePanelObj", Game.Screen());
        Assert.False(Gm.backgroundCollider.activeSelf);
        Do("wait 0.5");
        Assert.True(Gm.backgroundCollider.activeSelf);
    }

    [Fact]
    public void HighScoreSavedOnEveryGainAndShownInTheMenu()
    {
        Open("arcade");
        // The high score is saved on the answer itself, before the round ends.
        Answer();
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
        Do("pause");
        Assert.Contains("pauseCurrentScore: 3", Game.Screen());
        Do("menu");
        // The menu's score is read after a short wait, once the menu scene is on screen.
        Assert.Contains("menuHighscore: 3", Do("wait 0.1"));
    }

    [Fact]
    public void DailyContinuesCountedAndAdShownOnLoss()
    {
        Open("arcade");
        // The screen shows three daily continues at the start. The banner ad's animation turns to
        // AdReverse within 0.6 seconds of the input phase.
        Assert.Contains("failDisplay: 3", Game.Screen());
        Assert.Contains("bannerAd AdForward", Game.Screen());
        WaitForInput();
        Game.Run(0.6f);
        Assert.Contains("bannerAd AdReverse", Game.Screen());
        Until(() => Gm.losePanelObj.activeInHierarchy);
        // Losing plays an ad and uses one continue, shown as 2 and saved as FailCount.
        Assert.Contains("[ad]", heard.ToString());
        Assert.Contains("failDisplay: 2", Game.Screen());
        Assert.Equal(2, PlayerPrefs.GetInt("FailCount"));
    }

    [Fact]
    public void CareerMenuUnlocksFromSavedProgress()
    {
        // Tier 1 unlocked, two novice levels cleared, 2 stars on level 2 (index 1), and the Novice
        // campaign as the current stage.
        PlayerPrefs.SetInt("GameProgress", 1);
        PlayerPrefs.SetInt("NoviceProgress", 2);
        PlayerPrefs.SetInt("NoviceScore1", 2);
        PlayerPrefs.SetString("CurrentStage", "Novice");
        LoadScene("MainMenu");
        string screen = Game.Screen();
        Assert.Contains("noviceCampaign", screen);
        Assert.DoesNotContain("homeScreen", screen);
        // NoviceProgress 2 opens levels 1 to 3, so level 4 is shown locked.
        Assert.Contains("Novice 3,", screen);
        Assert.Contains("Novice 4 (locked)", screen);
        Assert.Contains("Novice 2 star 2,", screen);
        Assert.DoesNotContain("Novice 2 star 3", screen);
        // A locked level answers with a message. Amateur is open because GameProgress is 1, so
        // playing it brings up the CoachSimon scene.
        Assert.Equal("Novice 4 is locked", Do("play novice 4"));
        Assert.Equal("Semi 1 is locked", Do("play semi 1"));
        Assert.Contains("[CoachSimon]", Do("play amateur 1"));
    }

    [Fact]
    public void LevelSettingsStoredAndShownInTheMenu()
    {
        // Novice level 1 saves its stage and round index 0 and sets the combo time, clock speed,
        // delays and WinValue checked below.
        Do("play novice 1");
        Assert.Equal("Novice", PlayerPrefs.GetString("CurrentStage"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentRound"));
        Assert.Equal(5f, Game.Find<ComboTimer>().timeStart);
        Assert.Equal(1f, Game.Find<ComboTimer>().clockSpeed);
        Assert.Equal(1f, Pm.popupDelay);
        Assert.Equal(0.25f, Pm.idleDelay);
        Assert.Equal(50, PlayerPrefs.GetInt("WinValue"));
        // The menu shows whatever the keys hold when it loads, here values written after the level
        // set its own.
        PlayerPrefs.SetInt("NoviceProgress", 3);
        PlayerPrefs.SetInt("CurrentRound", 2);
        string menu = Do("menu");
        Assert.Contains("currentRound: 2", menu);
        Assert.Contains("noviceProgress: 3", menu);
    }

    [Fact]
    public void ScenesLoadThroughTheBarAndTheLevelButtons()
    {
        // Starts from a fresh engine at the Splash scene instead of the booted menu.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadFirstScene("Splash");
        string progress = "";
        // The bar's text is collected each frame until the scene changes. Its steps fit the stub's
        // async progress of 0.3 a frame, up to 0.9, divided by 0.9: 0.3 gives 33%, 0.6 gives 67%
        // and 0.9 gives 100%.
        while (Game.Scene == "Splash")
        {
            Game.Run(Game.FrameLength);
            progress += Game.Find<LoadingBar>()?.progressText.text + " ";
        }
        Assert.StartsWith("0% 33% 67% 100%", progress);
        // The delayed open should reach MainMenu within 1.4 seconds and CoachSimon by 1.6.
        Game.Find<LevelLoad>().OpenLevelDelay();
        Game.Run(1.4f);
        Assert.Equal("MainMenu", Game.Scene);
        Game.Run(0.2f);
        Assert.Equal("CoachSimon", Game.Scene);
        Do("menu");
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void MusicKeptAcrossScenesAndMuteButtons()
    {
        // The same MusicManager object is found after the arcade scene loads, so it is kept across
        // the load. Unmuting restores volume 0.5.
        MusicManager music = Game.Find<MusicManager>();
        Do("mute music");
        Assert.Equal(0, music.musicSource.volume);
        Assert.Contains("musicMuteIcon", Game.Screen());
        Do("arcade");
        Assert.Same(music, Game.Find<MusicManager>());
        Assert.True(Game.Find<MusicMute>().musicMuteIcon.activeSelf);
        Do("unmute music");
        Assert.Equal(0.5f, music.musicSource.volume);
        // With sound effects muted, both sources are at 0, and 4 seconds of play leave no coach
        // line in the output.
        Do("mute sfx");
        Assert.Equal(0, Game.Find<SFXManager>().sfxSource.volume);
        Assert.Equal(0, Game.Find<SFXManager>().coachSource.volume);
        Assert.True(Game.Find<MusicMute>().sfxMuteIcon.activeSelf);
        Game.Run(4f);
        Assert.DoesNotContain("♪ coach", heard.ToString());
    }

    [Fact]
    public void RemoveAdsSwitchesToPaidAndDeletePrefsBack()
    {
        // RemoveAds should set PaidApp to 1 and swap the removeAds button for thanksForSupport.
        // The reset command deletes the key and swaps them back.
        Assert.Contains("removeAds", Game.Screen());
        Assert.DoesNotContain("thanksForSupport", Game.Screen());
        Game.Find<PaymentManager>().RemoveAds();
        Assert.Equal(1, PlayerPrefs.GetInt("PaidApp"));
        Assert.Contains("thanksForSupport", Game.Screen());
        Assert.DoesNotContain("removeAds", Game.Screen());
        Do("reset");
        Assert.False(PlayerPrefs.HasKey("PaidApp"));
        Assert.Contains("removeAds", Game.Screen());
        Assert.DoesNotContain("thanksForSupport", Game.Screen());
    }

    [Fact]
    public void FacebookActivatedOnStartAndResume()
    {
        // Activation is logged once at boot and again on resume.
        Assert.Equal(1, Count(log.ToString(), "[facebook] app activated"));
        Do("resume");
        Assert.Equal(2, Count(log.ToString(), "[facebook] app activated"));
    }

    [Fact]
    public void MenuAnimationAndIdleInStepWithSimon()
    {
        // Back reverses the menu animation. In the arcade, IdleActive should be false while a
        // Simon trigger plays and true once no state is playing.
        Do("back");
        Assert.Contains("menuAnim MenuReverse", Game.Screen());
        Do("arcade");
        Until(() => (Pm.simon.playingState ?? "").EndsWith("Trigger"));
        Assert.False(Pm.simon.GetBool("IdleActive"));
        Until(() => Pm.simon.playingState == null);
        Assert.True(Pm.simon.GetBool("IdleActive"));
        Do("menu");
        // Loading MainMenu while timeScale is 0 is expected to set it back to 1.
        Time.timeScale = 0;
        LoadScene("MainMenu");
        Assert.Equal(1, Time.timeScale);
    }
}
