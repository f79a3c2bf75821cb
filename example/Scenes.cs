// The host's part: what the Unity editor's three scene files would hold, built in code. Blank
// objects stand in for the art, short plain lines for the coach's quotes and named blank clips
// for the sounds.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene is built by a static method registered by name. Script fields are filled directly, by
/// reflection through Set, or by Fill for slots that are still empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This order defines the move indices 0 to 5 used by targets, demos, feedback animators and
    /// sound arrays alike. Target receives each move's index as its button value.
    /// </summary>
    public static readonly string[] Moves = { "leftHook", "rightHook", "leftJab", "rightJab", "uppercut", "duck" };
    /// <summary>
    /// The lowercase form of each tier prefixes ProgressManager's field names, such as
    /// "noviceGroup".
    /// </summary>
    public static readonly string[] Tiers = { "Novice", "Amateur", "Semi", "Pro", "Champion" };
    /// <summary>
    /// These trigger names run parallel to Moves and name the states on simon's animator.
    /// </summary>
    static readonly string[] MoveTriggers = { "LeftHookTrigger", "RightHookTrigger", "LeftJabTrigger", "RightJabTrigger", "UppercutTrigger", "DuckTrigger" };

    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("CoachSimon", CoachSimon);
    }

    static void Splash()
    {
        MusicManager music = Script<MusicManager>();
        // The music object is tagged "Music", and the same clip serves as both the source's clip
        // and menuBackground.
        music.gameObject.tag = "Music";
        music.musicSource = music.gameObject.AddComponent<AudioSource>();
        music.menuBackground = music.musicSource.clip = new AudioClip("menu music");

        LoadingBar loading = Script<LoadingBar>();
        loading.sceneName = "MainMenu";
        // Fill runs after sceneName is set, so it only creates blanks for the UnityEngine-typed
        // slots left empty.
        Fill(loading, null);
    }

    static void MainMenu()
    {
        Fill(Script<LevelValues>(), null);

        // Tier buttons start locked; each campaign panel holds five level buttons of three stars.
        ProgressManager progress = Script<ProgressManager>();
        // homeScreen is the parent of the five tier buttons.
        progress.homeScreen = Make<Image>("homeScreen", null).gameObject;
        foreach (string tier in Tiers)
        {
            string key = tier.ToLower();
            Button group = Make<Button>(tier, progress.homeScreen.transform);
            // Every tier starts locked, so "play" refuses all levels until something makes the
            // group interactable.
            group.interactable = false;
            Set(progress, key + "Group", group);
            GameObject campaign = Make<Image>(key + "Campaign", null).gameObject;
            // The campaign panel starts hidden, and its level buttons are made as its children.
            campaign.SetActive(false);
            Set(progress, key + "Campaign", campaign);
            Button[] levels = new Button[5];
            for (int level = 0; level < 5; level++)
            {
                levels[level] = Make<Button>(tier + " " + (level + 1), campaign.transform);
                // Each level gets three stars stored under "<tier>Stars<n>", for example
                // "noviceStars1" holds "Novice 1 star 1" to "Novice 1 star 3".
                Set(progress, key + "Stars" + (level + 1), Many<Image>(tier + " " + (level + 1) + " star", 3, levels[level].transform)
                    .Select(star => star.gameObject).ToArray());
            }
            Set(progress, key + "Levels", levels);
        }

        Fill(Script<HighScoreDisplay>(), null);
        Fill(Script<MusicMute>(), null);
        Fill(Script<PaymentManager>(), null);
        Fill(Script<AnimationManager>(), null);
        Script<FacebookManager>();
        // This is the LevelLoad that Game.OpenLevel finds in the menu.
        Script<LevelLoad>().level = "CoachSimon";
    }

    static void CoachSimon()
    {
        // First, so that a swipe is set before GameManager reads it in the same frame.
        Script<SwipeController>();

        GameManager game = Script<GameManager>();
        game.uiPanelObj = Make<Image>("uiPanelObj", null).gameObject;
        Transform ui = game.uiPanelObj.transform;
        game.losePanelObj = Make<Image>("losePanelObj", ui).gameObject;
        game.restartPanel = Make<Image>("restartPanel", ui).gameObject;
        game.losePanel = Make<Animator>("losePanel", ui);
        game.winPanel = Make<Animator>("winPanel", ui);
        game.pausePanelObj = Make<Image>("pausePanelObj", null).gameObject;
        game.backgroundCollider = new GameObject("backgroundCollider");
        // The background collider has no Image, so Screen never lists it. Its button value is 10,
        // outside the move indices 0 to 5 that Target gives.
        game.backgroundCollider.AddComponent<ButtonController>().buttonValue = 10;
        game.multiplierUI = Make<Image>("multiplierUI", null).gameObject;
        game.multiplierUIText = Make<Text>("multiplierUIText", game.multiplierUI.transform);
        game.multiplierUI.SetActive(false);
        game.feedbackSpeechBubble = Make<Animator>("feedbackSpeechBubble", null);
        game.feedbackSpeechText = Make<Text>("feedbackSpeechText", game.feedbackSpeechBubble.transform);
        // This makes ten patience images, named "patience 1" to "patience 10", and three miss
        // images that start hidden.
        game.patienceBar = Many<Image>("patience", 10, null).Select(i => i.gameObject).ToArray();
        game.missBar = Many<Image>("miss", 3, null).Select(i => i.gameObject).ToArray();
        foreach (GameObject miss in game.missBar) miss.SetActive(false);
        // Fill must come before the next two lines, because patienceText and roundText are among
        // the blanks it creates.
        Fill(game, null);
        game.patienceText.text = "10";
        game.roundText.text = "1";
        game.coachHookQuotes = new[] { "Swipe across for a hook!" };
        game.coachJabQuotes = new[] { "Tap for a jab!" };
        game.coachUppercutQuotes = new[] { "Swipe up for the uppercut!" };
        game.coachDuckQuotes = new[] { "Swipe down to duck!" };
        game.coachMissQuotes = new[] { "You missed!" };
        game.coachSlowQuotes = new[] { "Too slow!" };
        game.coachSloppyQuotes = new[] { "Sloppy!" };
        // There are ten multiplier lines.
        game.coachMultiplierQuotes = new[] { "Nice!", "Good!", "Sharp!", "Keep going!", "Great!", "Strong!", "Fast hands!",
            "Lovely!", "On fire!", "Legendary!" };
        game.multiplierColour1 = new Color(1, 1, 1);
        game.multiplierColour2 = new Color(0, 1, 0);
        game.multiplierColour3 = new Color(0, 0, 1);
        game.multiplierColour4 = new Color(1, 0, 1);
        game.multiplierColour5 = new Color(1, 0.8f, 0);

        PhaseManager phase = Script<PhaseManager>();
        phase.simon = Make<Animator>("simon", null);
        phase.simon.AddStateBehaviour(null, new AnimationTrigger { isIdle = true });
        foreach (string trigger in MoveTriggers) phase.simon.AddStateBehaviour(trigger, new AnimationTrigger { isIdle = false });
        phase.demos = Moves.Select(m => Make<Animator>(m + "Demo", null)).ToArray();
        // Select passes each move's index as its value, so leftHook gets 0 and duck gets 5.
        phase.punches = Moves.Select(Target).ToArray();
        phase.displayBeginPopup = Popup("displayBeginPopup", "Begin!");
        phase.displayCompleteScreen = Popup("displayCompleteScreen", "Your turn!");
        phase.inputCompleteScreen = Popup("inputCompleteScreen", "Round complete!");
        Fill(phase, null);

        CoachSimon coach = Script<CoachSimon>();
        coach.phaseManager = phase;
        // These command lines run parallel to Moves, and the same strings name the coach clips
        // below.
        string[] commands = { "Left hook!", "Right hook!", "Left jab!", "Right jab!", "Uppercut!", "Duck!" };
        for (int i = 0; i < 6; i++)
        {
            // For index 2 the field is named "leftjabCommand", while the others use the move name,
            // such as "rightJabCommand". The popup object is always named from Moves.
            Set(coach, i == 2 ? "leftjabCommand" : Moves[i] + "Command", Popup(Moves[i] + "Command", commands[i]));
        }

        ComboTimer combo = Script<ComboTimer>();
        combo.slowSpeechBubble = Make<Animator>("slowSpeechBubble", null);
        // The bubble's Image and Text start disabled, so Screen leaves them out until they are
        // enabled.
        combo.slowSpeechBubble.gameObject.AddComponent<Image>().enabled = false;
        combo.slowSpeechText = Make<Text>("slowSpeechText", combo.slowSpeechBubble.transform);
        combo.slowSpeechText.enabled = false;
        combo.startColour = new Color(1, 1, 1);
        combo.endColour = new Color(1, 0, 0);
        Fill(combo, null);
        Fill(Script<LevelTimer>(), null);

        SFXManager sfx = Script<SFXManager>();
        // Each source's object is tagged, so the sources can be found by tag as well as through
        // these fields.
        sfx.sfxSource = Source("SFX");
        sfx.coachSource = Source("CoachSFX");
        sfx.timerSource = Source("TimerSFX");
        sfx.timerSource.clip = new AudioClip("timer warning");
        sfx.punchSFX = Moves.Select(m => new AudioClip(m + " punch")).ToArray();
        // This gives nine clips: the six commands at indices 0 to 5, then "Begin!", "Your turn!"
        // and "Round complete!" at 6 to 8, matching SFXManager's indices.
        sfx.coachSFX = commands.Concat(new[] { "Begin!", "Your turn!", "Round complete!" }).Select(l => new AudioClip("coach: " + l)).ToArray();
        // Fill gives successSFX and finishSFX blank clips named after the fields.
        Fill(sfx, null);

        UnityAdManager ads = Script<UnityAdManager>();
        ads.bannerAd = Make<Image>("bannerAd", null).gameObject;
        // The banner gets an Animator so its animations have a target.
        ads.bannerAd.AddComponent<Animator>();
        // Fill creates failDisplay as a Text, which DailyCheck writes to.
        Fill(ads, null);

        FeedbackManager feedback = Script<FeedbackManager>();
        feedback.feedbackMiss = Moves.Select(m => Make<Animator>(m + "Miss", null)).ToArray();
        feedback.feedbackSloppy = Moves.Select(m => Make<Animator>(m + "Sloppy", null)).ToArray();
        feedback.feedbackPerfect = Moves.Select(m => Make<Animator>(m + "Perfect", null)).ToArray();
        // Only the perfect animators get an Image, and it starts disabled.
        foreach (Animator perfect in feedback.feedbackPerfect) perfect.gameObject.AddComponent<Image>().enabled = false;

        // ContinueTimer's blank slots are made under the lose panel, so they show and hide with
        // it.
        Fill(Script<ContinueTimer>(), game.losePanelObj.transform);

        HighScoreDisplay scores = Script<HighScoreDisplay>();
        scores.pauseCurrentScore = Make<Text>("pauseCurrentScore", game.pausePanelObj.transform);
        // The field is menuHighscore, but its object is named "highScore" on the screen.
        scores.menuHighscore = Make<Text>("highScore", game.pausePanelObj.transform);
        scores.loseCurrentScore = Make<Text>("loseCurrentScore", game.losePanelObj.transform);
        scores.restartCurrentScore = Make<Text>("restartCurrentScore", game.restartPanel.transform);

        MusicMute mute = Script<MusicMute>();
        // Muting reaches the same SFX and coach sources that SFXManager plays through.
        mute.sfxSource = sfx.sfxSource;
        mute.voiceSource = sfx.coachSource;
        Fill(mute, game.pausePanelObj.transform);

        PaymentManager payment = Script<PaymentManager>();
        payment.adContinue = Make<Image>("adContinue", game.losePanelObj.transform).gameObject;
        payment.tapContinue = Make<Image>("tapContinue", game.losePanelObj.transform).gameObject;
        Fill(payment, game.pausePanelObj.transform);

        Script<LevelLoad>().level = "CoachSimon";
        // A second LevelLoad targets the menu, and Game.Play picks between the two by their level
        // field.
        Script<LevelLoad>().level = "MainMenu";
    }

    // A punch target: hidden until shown, with a perfect centre and a sloppy edge to press.
    static SpriteRenderer Target(string move, int value)
    {
        // Game.Play finds this target's children by the names "<move>Target perfect" and
        // "<move>Target edge".
        SpriteRenderer target = Make<SpriteRenderer>(move + "Target", null);
        foreach (string part in new[] { "perfect", "edge" })
        {
            ButtonController button = Make<ButtonController>(move + "Target " + part, target.transform);
            button.buttonValue = value;
            button.sloppyCheck = part == "edge";
            // Indices 2 and 3 are leftJab and rightJab.
            button.jabCheck = value == 2 || value == 3;
        }
        // The target starts hidden, so taps go to the background collider until a target is shown.
        target.gameObject.SetActive(false);
        return target;
    }

    static GameObject Popup(string name, string line)
    {
        Image image = Make<Image>(name, null);
        // Each popup carries a PulseCommand and a Text child holding its line, and it starts
        // hidden.
        image.gameObject.AddComponent<PulseCommand>();
        Make<Text>(name + "Text", image.transform).text = line;
        image.gameObject.SetActive(false);
        return image.gameObject;
    }

    static AudioSource Source(string tag)
    {
        AudioSource source = Make<AudioSource>(tag, null);
        source.gameObject.tag = tag;
        return source;
    }

    static T Script<T>() where T : Component
    {
        // The new object is named after the script type, for example "GameManager".
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static T Make<T>(string name, Transform parent) where T : Component
    {
        return (T)Make(typeof(T), name, parent);
    }

    // A blank object named after what it is for; buttons get an Image so that they show.
    static Component Make(Type type, string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        // Screen lists only objects with an Image or a SpriteRenderer, so a button needs an Image
        // to appear there.
        if (type == typeof(Button)) go.AddComponent<Image>();
        // AddComponent is made generic at run time, because the type is only known as a Type value
        // here.
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    static T[] Many<T>(string name, int count, Transform parent) where T : Component
    {
        // Names are numbered from 1, for example "miss 1" to "miss 3".
        return Enumerable.Range(1, count).Select(n => Make<T>(name + " " + n, parent)).ToArray();
    }

    static void Set(object script, string field, object value)
    {
        // Only public instance fields can be found this way, matched by exact name.
        script.GetType().GetField(field).SetValue(script, value);
    }

    // What the editor would hold in each Inspector slot still empty: a blank object named after
    // the field (a GameObject gets an Image), or a blank clip.
    static void Fill(Component script, Transform parent)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Assigned fields are skipped, and so is any type outside the UnityEngine namespaces,
            // such as int or string. Structs such as Color are never null, so they are always
            // skipped. Arrays of UnityEngine types pass the namespace test but match no branch
            // below, so they stay null.
            if (f.GetValue(script) != null || f.FieldType.Namespace == null || !f.FieldType.Namespace.StartsWith("UnityEngine")) continue;
            // An empty GameObject slot gets an Image, so the blank shows on the screen.
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make<Image>(f.Name, parent).gameObject);
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(script, Make(f.FieldType, f.Name, parent));
        }
    }
}
