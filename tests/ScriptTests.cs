/*
 * Drives single components directly: the level timer text, the popup pulse, the coach command
 * icons, saved mute settings, the paid-app menu, coach and timer sounds, the daily fail count, and
 * swipe detection. Most tests load the arcade scene first, then set fields or call methods on one
 * component and check what it shows, plays or sets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scene's smaller scripts, music settings, and the three classes written here.</summary>
public class ScriptTests : GameTest
{
    [Fact]
    public void LevelTimerShowsMinutesAndSeconds()
    {
        Open("arcade");
        WaitForInput();
        Game.Find<LevelTimer>().count = 119.5f;
        // From 119.5 plus 2 seconds the count is 121.5, shown as 2 minutes and 1 whole second.
        Game.Run(2f);
        Assert.Equal("02:01", Game.Find<LevelTimer>().gameTimer.text);
    }

    [Fact]
    public void PopupGrowsToItsLimitAndStops()
    {
        Do("arcade");
        PulseCommand pulse = Pm.displayBeginPopup.GetComponent<PulseCommand>();
        Until(() => pulse.gameObject.activeInHierarchy);
        float largest = 0;
        for (int frame = 0; frame < 16; frame++)
        {
            Game.Run(Game.FrameLength);
            largest = System.Math.Max(largest, pulse.transform.localScale.x);
        }
        // Sixteen frames sample the scale; the largest lies between 1.1 and the limit and equals
        // the final scale, so growth stopped without growthComplete being set.
        Assert.InRange(largest, 1.1f, pulse.growthLimit);
        Assert.False(pulse.growthComplete);
        Assert.Equal(largest, pulse.transform.localScale.x);
    }

    [Fact]
    public void CoachShowsTheCurrentCommandOnlyWhileActiveAndResetsAll()
    {
        Open("arcade", 5);
        CoachSimon coach = Game.Find<CoachSimon>();
        GameObject[] commands = { coach.leftHookCommand, coach.rightHookCommand, coach.leftjabCommand, coach.rightJabCommand, coach.uppercutCommand, coach.duckCommand };
        coach.commandActive = false;
        coach.CoachCommands();
        Assert.DoesNotContain(commands, c => c.activeSelf);
        coach.commandActive = true;
        coach.CoachCommands();
        // Move 5 was opened, so only the duck icon is shown once commandActive is true.
        Assert.Equal(new[] { coach.duckCommand }, commands.Where(c => c.activeSelf));
        Game.Run(0.3f);
        // Reset hides every icon and sets its x scale to zero, even after 0.3 seconds of play.
        coach.CommandsReset();
        Assert.DoesNotContain(commands, c => c.activeSelf || c.transform.localScale.x != 0);
    }

    [Fact]
    public void SavedMuteSettingsAppliedOnEachLoad()
    {
        Assert.Equal("MuteOff", PlayerPrefs.GetString("MuteMusic"));
        Assert.Equal("MuteOff", PlayerPrefs.GetString("MuteSFX"));
        Assert.Contains("♪ menu music", heard.ToString());
        PlayerPrefs.SetString("MuteMusic", "MuteOn");
        PlayerPrefs.SetString("MuteSFX", "MuteOn");
        // The stored MuteOn values are read on load: music volume drops to 0 and both mute icons
        // show, and the arcade scene also silences the three SFX sources.
        LoadScene("MainMenu");
        Assert.Equal(0, Game.Find<MusicManager>().musicSource.volume);
        Assert.Contains("musicMuteIcon", Game.Screen());
        Assert.Contains("sfxMuteIcon", Game.Screen());
        Do("arcade");
        SFXManager sfx = Game.Find<SFXManager>();
        Assert.Equal(new float[] { 0, 0, 0, 0 }, new[] { Game.Find<MusicManager>().musicSource.volume, sfx.sfxSource.volume, sfx.coachSource.volume, sfx.timerSource.volume });
        Assert.True(Game.Find<MusicMute>().musicMuteIcon.activeSelf);
        Assert.True(Game.Find<MusicMute>().sfxMuteIcon.activeSelf);
    }

    [Fact]
    public void PaidAppShowsThanksAndTheTapContinue()
    {
        PlayerPrefs.SetInt("PaidApp", 1);
        LoadScene("MainMenu");
        // A stored PaidApp of 1 swaps the remove-ads offer for a thanks message and the ad
        // continue for the tap continue.
        Assert.Contains("thanksForSupport", Game.Screen());
        Assert.DoesNotContain("removeAds", Game.Screen());
        PaymentManager payment = Game.Find<PaymentManager>();
        Assert.True(payment.tapContinue.activeSelf);
        Assert.False(payment.adContinue.activeSelf);
    }

    [Fact]
    public void CoachLinePlaysOnlyWhileAudioPlay()
    {
        Do("arcade");
        SFXManager sfx = Game.Find<SFXManager>();
        sfx.coachCommand = 0;
        sfx.audioPlay = false;
        // Coach command 0 plays the left-hook line, but only once audioPlay is true.
        sfx.PlayCoachCommandSFX();
        Assert.DoesNotContain("♪ coach: Left hook!", heard.ToString());
        sfx.audioPlay = true;
        sfx.PlayCoachCommandSFX();
        Assert.Contains("♪ coach: Left hook!", heard.ToString());
    }

    [Fact]
    public void TimerWarningStartsOnceUntilTimerPlayIsSetBack()
    {
        Do("arcade");
        SFXManager sfx = Game.Find<SFXManager>();
        sfx.PlayTimerSFX();
        // The second call adds no sound; after stopping, setting timerPlay back to true lets the
        // warning start again.
        sfx.PlayTimerSFX();
        Assert.Equal(1, Count(heard.ToString(), "♪ timer warning"));
        Assert.True(sfx.timerSource.isPlaying);
        sfx.StopTimerSFX();
        Assert.False(sfx.timerSource.isPlaying);
        sfx.timerPlay = true;
        sfx.PlayTimerSFX();
        Assert.Equal(2, Count(heard.ToString(), "♪ timer warning"));
    }

    [Fact]
    public void NewDayGivesFullContinuesAndNoneLeftGoesStraightToRestart()
    {
        PlayerPrefs.SetString("FailDate", "2000-01-01");
        PlayerPrefs.SetInt("FailCount", 0);
        Do("arcade");
        // A FailDate from an earlier day resets failCount to 3 on load.
        Assert.Equal(3, Game.Find<UnityAdManager>().failCount);
        Assert.Equal(0, Gm.failValue);
        PlayerPrefs.SetInt("FailCount", 0);
        // With the stored count forced to 0, the restart shows 0 continues and the next time-out
        // goes straight to the restart panel.
        Do("restart");
        Assert.Equal("0", Game.Find<UnityAdManager>().failDisplay.text);
        Assert.Equal(1, Gm.failValue);
        WaitForInput();
        Until(() => !Gm.gameActive);
        Assert.True(Gm.restartPanel.activeInHierarchy);
    }

    [Fact]
    public void DragPastTheDeadZoneSwipesOnceOnItsLargerAxis()
    {
        Do("arcade");
        SwipeController swipe = Game.Find<SwipeController>();
        bool[] Flags() { return new[] { swipe.swipeLeft, swipe.swipeRight, swipe.swipeUp, swipe.swipeDown }; }
        Input.Press(new Vector3(500, 500, 0), null);
        Game.Run(Game.FrameLength);
        // An offset of (60, 30) from the press stays inside the dead zone, so no flag is set.
        Input.Move(new Vector3(560, 530, 0));
        Game.Run(Game.FrameLength);
        Assert.DoesNotContain(true, Flags());
        // At (40, -150) the vertical axis is larger, so only swipeDown is set.
        Input.Move(new Vector3(540, 350, 0));
        Game.Run(Game.FrameLength);
        Assert.Equal(new[] { false, false, false, true }, Flags());
        // No flag is set for the longer drag within the same press.
        Input.Move(new Vector3(200, 350, 0));
        Game.Run(Game.FrameLength);
        Assert.DoesNotContain(true, Flags());
        Input.Release();
        Game.Run(Game.FrameLength);
        Input.Press(new Vector3(500, 500, 0), null);
        Game.Run(Game.FrameLength);
        // After release and a new press, (-150, 60) is mostly horizontal and sets only swipeLeft.
        Input.Move(new Vector3(350, 560, 0));
        Game.Run(Game.FrameLength);
        Assert.Equal(new[] { true, false, false, false }, Flags());
    }
}
