// The host's part: runs frames and turns typed commands into the player's taps, swipes and button
// clicks, then shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// One frame of game time is 0.05 seconds, so Run(1) runs 20 frames and a RunUntil limit of 5
    /// allows up to 100.
    /// </summary>
    public const float FrameLength = 0.05f;

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>Registers the scenes, loads Splash and runs frames until its bar has opened the menu.</summary>
    public static void Boot()
    {
        Scenes.Register();
        Engine.LoadFirstScene("Splash");
        // RunUntil stops at the first frame where the active scene is MainMenu, or after 5 seconds
        // if that never happens. Boot reports nothing in that case.
        RunUntil(() => Scene == "MainMenu", 5f);
        // One more frame runs after the switch, before the caller reads the screen.
        Run(FrameLength);
    }

    public static void Run(float seconds)
    {
        // The small tolerance keeps accumulated float error from adding a frame. For Run(0.1), t
        // reaches about 0.1 after two steps, which is not below 0.0999, so exactly two frames run.
        // Any positive time under one frame still runs a single frame, and zero or a negative time
        // runs none.
        for (float t = 0; t < seconds - 0.0001f; t += FrameLength) Engine.RunFrame(FrameLength);
    }

    static void RunUntil(Func<bool> done, float limit)
    {
        // The condition is checked before each frame, so if it already holds, no frame runs at
        // all.
        for (float t = 0; t < limit && !done(); t += FrameLength) Engine.RunFrame(FrameLength);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>Carries out one command and returns the screen, or why the command was refused.</summary>
    public static string Do(string line)
    {
        // Commands are lowercased and split on single spaces with empty entries dropped, so "
        // Swipe  LEFT " becomes ["swipe", "left"].
        string[] w = line.Trim().ToLower().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return Screen();
        // Handlers return null for a word they do not know, "" when they acted and the screen
        // should be shown, or any other text as a refusal. In any scene other than MainMenu or
        // CoachSimon, every command except wait just shows the screen.
        string refused = w[0] == "wait" ? Wait(w) : Scene == "MainMenu" ? Menu(w) : Scene == "CoachSimon" ? Play(w) : "";
        // Anywhere never returns null, so an unknown word always ends in a message.
        if (refused == null) refused = Anywhere(w);
        return refused == "" ? Screen() : refused;
    }

    static string Wait(string[] w)
    {
        // The invariant culture makes "0.5" parse the same on any locale.
        if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "usage: wait S";
        Run(seconds);
        return "";
    }

    // Menu buttons, as the scene's onClick lists call them.
    static string Menu(string[] w)
    {
        switch (w[0])
        {
            case "arcade":
                // Arcade opens round 0 of the Arcade stage with no lock check.
                return OpenLevel("Arcade", 0);
            case "play":
                // The tier is matched against Scenes.Tiers in lowercase, so "semi" gives index 2.
                int tier = w.Length > 1 ? Array.FindIndex(Scenes.Tiers, t => t.ToLower() == w[1]) : -1;
                if (tier < 0 || w.Length < 3 || !int.TryParse(w[2], out int level) || level < 1 || level > 5) return "usage: play <tier> <1-5>";
                ProgressManager progress = Find<ProgressManager>();
                string key = w[1];
                // The fields are read by name, lowercase tier plus "Group" or "Levels" (for
                // example "semiGroup" and "semiLevels"). These are the same names Scenes.MainMenu
                // sets.
                Button group = (Button)typeof(ProgressManager).GetField(key + "Group").GetValue(progress);
                Button[] levels = (Button[])typeof(ProgressManager).GetField(key + "Levels").GetValue(progress);
                // A level opens only if both its tier button and its own level button are
                // interactable.
                if (!group.interactable || !levels[level - 1].interactable) return Scenes.Tiers[tier] + " " + level + " is locked";
                // The 1 to 5 typed by the player becomes a zero-based round.
                return OpenLevel(Scenes.Tiers[tier], level - 1);
            case "reset":
                Find<PaymentManager>().DeletePrefs();
                return "";
            case "back":
                Find<AnimationManager>().MenuPlayReverse();
                Run(FrameLength);
                return "";
        }
        // null lets Do try the shared commands in Anywhere.
        return null;
    }

    static string OpenLevel(string stage, int round)
    {
        LevelValues values = Find<LevelValues>();
        values.SetCurrentStage(stage);
        values.SetCurrentRound(round);
        // Every level opened from here gets the same fixed values below, whatever its stage or
        // round.
        values.SetMenuOpen(1);
        values.SetComboTimeStart(5);
        values.SetComboClockSpeed(1);
        values.SetLevelClockSpeed(1);
        values.SetPunchDelay(1);
        values.SetIdleDelay(0.25f);
        values.SetPopupDelay(1);
        values.SetHitValue(5);
        values.SetWinValue(50);
        Find<LevelLoad>().OpenLevelDelay();
        // This waits up to 3 seconds (60 frames) for the level scene, then runs one more frame.
        RunUntil(() => Scene == "CoachSimon", 3f);
        Run(FrameLength);
        return "";
    }

    // The player's taps and swipes, and the game's buttons.
    static string Play(string[] w)
    {
        GameManager game = Find<GameManager>();
        switch (w[0])
        {
            case "tap":
            case "swipe":
                // A tap has no drag. A swipe drags 300 units, past SwipeController's default dead
                // zone of 100, along one axis only, so exactly one direction flag is set. For
                // example, "up" is index 2 and gives (0, 300, 0).
                Vector3 drag = Vector3.zero;
                if (w[0] == "swipe")
                {
                    int dir = w.Length > 1 ? Array.IndexOf(new[] { "left", "right", "up", "down" }, w[1]) : -1;
                    if (dir < 0) return "usage: swipe left|right|up|down [edge]";
                    drag = new[] { new Vector3(-300, 0, 0), new Vector3(300, 0, 0), new Vector3(0, 300, 0), new Vector3(0, -300, 0) }[dir];
                }
                // The press goes to the first punch target that is active in the hierarchy. If
                // none is active, it goes to the background collider.
                SpriteRenderer shown = Find<PhaseManager>().punches.FirstOrDefault(p => p.gameObject.activeInHierarchy);
                // Only the last word is checked, so "tap edge" and "swipe left edge" both aim at
                // the sloppy edge child. Anything else aims at the perfect centre.
                string part = w.Last() == "edge" ? " edge" : " perfect";
                // The child's name is the target's name plus " perfect" or " edge", for example
                // "leftHookTarget edge", as Scenes.Target names it.
                return Press(shown == null ? game.backgroundCollider : Engine.Objects.First(o => o.name == shown.name + part), drag);
            case "miss":
                return Press(game.backgroundCollider, Vector3.zero);
            case "pause":
                game.PauseGame();
                // The panel's visibility is copied from pauseCheck after PauseGame has run.
                game.pausePanelObj.SetActive(game.pauseCheck);
                Run(FrameLength);
                return "";
            case "continue":
                // A continue is refused unless the lose panel is visible.
                if (!game.losePanelObj.activeInHierarchy) return "no continue is offered";
                game.ContinueGame();
                Run(FrameLength);
                return "";
            case "restart":
            case "menu":
                // The CoachSimon scene builds two LevelLoad objects. "menu" uses the one whose
                // level is MainMenu, and "restart" uses the one whose level is CoachSimon.
                Engine.Objects.Select(o => o.GetComponent<LevelLoad>())
                    .First(l => l != null && l.level == (w[0] == "menu" ? "MainMenu" : "CoachSimon")).OpenLevel();
                Run(2 * FrameLength);
                return "";
        }
        return null;
    }

    // Press on the object under the pointer, drag, release: the object pressed gets OnMouseUp.
    static string Press(GameObject target, Vector3 drag)
    {
        // An inactive target gets no input at all.
        if (!target.activeInHierarchy) return "nothing to press on";
        // Only the offset from this start point matters, so the start position is fixed.
        Vector3 start = new Vector3(500, 500, 0);
        Input.Press(start, target);
        // Press and move happen in separate frames. SwipeController first records the start point,
        // then, with the button still held, it sees the 300-unit offset and sets its flag before
        // the release arrives.
        Run(FrameLength);
        Input.Move(new Vector3(start.x + drag.x, start.y + drag.y, 0));
        Run(FrameLength);
        Input.Release();
        // Two frames follow the release, because the pressed object gets OnMouseUp in the frame
        // after release.
        Run(2 * FrameLength);
        return "";
    }

    static string Anywhere(string[] w)
    {
        MusicMute mute = Find<MusicMute>();
        switch (w[0])
        {
            case "mute":
            case "unmute":
                // Because && binds tighter than ||, this refuses when MusicMute is missing, when
                // no second word is given, or when that word is neither music nor sfx.
                if (mute == null || w.Length < 2 || w[1] != "music" && w[1] != "sfx") return "usage: mute|unmute music|sfx";
                bool on = w[0] == "mute";
                if (w[1] == "music")
                {
                    if (on) mute.MuteMusic(); else mute.PlayMusic();
                    // The mute icon is shown while its channel is muted.
                    mute.musicMuteIcon.SetActive(on);
                }
                else
                {
                    if (on) mute.MuteSFX(); else mute.PlaySFX();
                    mute.sfxMuteIcon.SetActive(on);
                }
                return "";
            case "resume":
                // This broadcasts OnApplicationPause by name with false as its argument.
                Engine.SendToAll("OnApplicationPause", false);
                return "";
        }
        return "not a command here: " + string.Join(" ", w);
    }

    /// <summary>
    /// The scene's name, each Text shown as "name: text", the objects that show an Image or
    /// sprite (with their scale while it grows), the locked buttons, and the animators' states.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("[" + Scene + "]\n");
        List<string> shown = new List<string>();
        List<string> playing = new List<string>();
        // Only objects active in the hierarchy are listed, in the order Engine.Objects yields
        // them.
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") screen.Append(go.name + ": " + text.text + "\n");
            // If an object has both an Image and a SpriteRenderer, the Image is the one checked.
            // The cast lets the ?? operator join the two component types.
            Behaviour art = (Behaviour)go.GetComponent<Image>() ?? go.GetComponent<SpriteRenderer>();
            if (art != null && art.enabled)
            {
                Button button = go.GetComponent<Button>();
                float scale = go.transform.localScale.x;
                // A scale of exactly 1 adds nothing, while a scale of 1.5 adds " x1.5". Only the x
                // axis is read.
                shown.Add(go.name + (button != null && !button.interactable ? " (locked)" : "")
                    + (scale != 1 ? " x" + scale.ToString("0.0", CultureInfo.InvariantCulture) : ""));
            }
            Animator animator = go.GetComponent<Animator>();
            // An animator is listed only while it is out of its default state, for example "simon
            // LeftHookTrigger".
            if (animator != null && animator.playingState != null) playing.Add(go.name + " " + animator.playingState);
        }
        screen.Append("shown: " + string.Join(", ", shown) + "\n");
        screen.Append("playing: " + string.Join(", ", playing));
        return screen.ToString();
    }
}
