/*
 * Runs the round loop of a boxing-coach game. While PhaseManager is in its input phase, swipes are
 * latched from SwipeController, and ButtonPressed judges each action against the expected one as a
 * perfect, sloppy or missed hit, then updates streak, score, multiplier and patience through small
 * coroutines. Patience falling below zero leads to GameLose, which stops both phases, shows the
 * lose or restart panel and runs the ad logic; ContinueGame resumes from there once.
 * GameDifficultyIncrease speeds up Arcade rounds and on other stages ends the round through
 * GameWin, which grades the time into stars and saves stage progress in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the round state that the coroutines below share. ButtonPressed writes streakValue and
/// hitValue, UpdateMultiplier reads the streak to set multiplierValue, and UpdateScore combines
/// hitValue and multiplierValue. Several PhaseManager fields are also set directly from this class,
/// so phase changes are made from both sides.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Public values
    public int scoreValue = 0; // Current score
    /// <summary>
    /// Count of consecutive perfect hits. Any miss or sloppy hit sets it back to 0, and
    /// UpdateMultiplier reads it to choose the multiplier and colour.
    /// </summary>
    public int streakValue = 0; // Current streak
    /// <summary>
    /// Stays within 1 to 5. UpdateMultiplier only changes it for streaks of 1 or more, so after a
    /// streak is reset to 0 the last multiplier stays in place until the next perfect hit.
    /// </summary>
    public int multiplierValue = 1; // Current multiplier

    /// <summary>
    /// Lives left in the round: a miss costs 3 and a sloppy hit costs 1, and a value below 0 after
    /// a miss ends the round. Starting from 10, three misses leave 1 and a fourth gives -2, which
    /// calls GameLose.
    /// </summary>
    public int patienceValue = 10; // Patience on level
    /// <summary>
    /// Points for the current action before multiplying. ButtonPressed sets 0 for a miss, 1 for a
    /// sloppy hit and 3 for a perfect one, and UpdateScore reads it straight afterwards.
    /// </summary>
    public int hitValue = 5; // Move value

    public int winValue = 50;

    public Text patienceText;
    /// <summary>
    /// One object per patience point. The refresh loops light the first patienceValue entries, so
    /// the array needs at least as many entries as patienceValue can reach, which is 10 at the
    /// start.
    /// </summary>
    public GameObject[] patienceBar;
    /// <summary>
    /// Indexed by remaining patience: entry 2, 1 or 0 is shown when exactly that much patience is
    /// left, and the other two are hidden.
    /// </summary>
    public GameObject[] missBar;

    public GameObject multiplierUI;
    public Text multiplierPerfect;
    public Text multiplierUIText;

    public Text scoreText;
    public Text roundText;
    /// <summary>
    /// True from ResetGame until GameWin or GameLose, and set true again by ContinueDelay when play
    /// resumes after a continue.
    /// </summary>
    [HideInInspector] public bool gameActive = false;
    [HideInInspector] public bool gameWin = false;

    [HideInInspector] public int currentRound = 1;
    /// <summary>
    /// Star grade from 1 to 3, chosen by ScoreProgress from the round time and then saved by the
    /// stage progress methods.
    /// </summary>
    [HideInInspector] public int currentScore; // Current star score on round end

    /// <summary>
    /// Set by UpdateScore when it stores a new high score. GameLose reads and clears it so that
    /// this loss skips the fail-count decrement.
    /// </summary>
    [HideInInspector] private bool newScore; // Bool to check if the current score is the new highscore

    /// <summary>
    /// Flipped by PauseGame. True means Time.timeScale is 0 and the background collider is hidden.
    /// </summary>
    [HideInInspector] public bool pauseCheck = false;

    /// <summary>
    /// 0 before any continue and 1 after ContinueGame. GameLose uses it to choose between the lose
    /// panel and the restart panel and reports it to analytics. ResetGame leaves it unchanged.
    /// </summary>
    [HideInInspector] public int failValue = 0;

    // Controls
    private bool swipeLeft = false;
    /// <summary>
    /// Latched by SwipeControls and cleared only when ButtonPressed uses the matching swipe or
    /// ResetGame runs. A swipe therefore stays pending across frames until a hook, uppercut or duck
    /// uses it.
    /// </summary>
    private bool swipeRight = false;
    private bool swipeUp = false;
    private bool swipeDown = false;

    /// <summary>
    /// Hidden while paused and turned back on half a second after unpausing by UnPause.
    /// </summary>
    public GameObject backgroundCollider;

    public Text feedbackSpeechText;

    public Animator feedbackSpeechBubble;

    public GameObject uiPanelObj;
    public GameObject pausePanelObj;
    public GameObject losePanelObj;

    public GameObject restartPanel;

    public Animator pausePulse;
    public Animator losePanel;
    public Animator winPanel;

    // Feedback
    public Animator leftHookPerfect;
    public Animator rightHookPerfect;
    public Animator leftJabPerfect;
    public Animator rightJabPerfect;
    public Animator uppercutPerfect;
    public Animator duckPerfect;
    public Animator leftHookSloppy;
    public Animator rightHookSloppy;
    public Animator leftJabSloppy;
    public Animator rightJabSloppy;
    public Animator uppercutSloppy;
    /// <summary>
    /// Colour chosen by UpdateMultiplier for the current streak. Perfect-hit effects are tinted
    /// with it.
    /// </summary>
    public Color activeMultiplierColour;
    /// <summary>
    /// Colours for streaks 1 to 5. Any streak above 5 keeps colour 5.
    /// </summary>
    public Color multiplierColour1;
    public Color multiplierColour2;
    public Color multiplierColour3;
    public Color multiplierColour4;
    public Color multiplierColour5;

    public Text coachFeedback;

    /// <summary>
    /// Quote pools are read with Random.Range(0, Length), whose integer upper bound is exclusive,
    /// so every entry can be picked. An empty pool gives index 0 and the lookup throws, so each
    /// pool must have at least one entry.
    /// </summary>
    public string[] coachHookQuotes;
    public string[] coachJabQuotes;
    public string[] coachUppercutQuotes;
    public string[] coachDuckQuotes;
    public string[] coachMissQuotes;
    public string[] coachSlowQuotes;
    public string[] coachSloppyQuotes;
    /// <summary>
    /// Random picks from this pool skip the last two entries, and UpdateMultiplier reads indices 8
    /// and 9 directly for long streaks, so this pool needs at least ten entries.
    /// </summary>
    public string[] coachMultiplierQuotes;

    // Scripts
    private SwipeController swipeControls;
    private PhaseManager phaseManager;
    private CoachSimon coachSimon;
    private ComboTimer comboTimer;
    private LevelTimer levelTimer;
    private LevelValues levelValues;
    private SFXManager sfxManager;
    private UnityAdManager adManager;
    private FeedbackManager feedbackManager;
    private ContinueTimer continueTimer;

    /// <summary>
    /// Caches the scene components, seeds the HighScore and CurrentStage keys if they are missing,
    /// and then starts a round. CurrentStage defaults to Arcade, the only stage on which
    /// GameDifficultyIncrease raises the round instead of ending it.
    /// </summary>
    private void Start()
    {
        phaseManager = FindObjectOfType<PhaseManager>();
        swipeControls = FindObjectOfType<SwipeController>();
        coachSimon = FindObjectOfType<CoachSimon>();
        comboTimer = FindObjectOfType<ComboTimer>();
        levelTimer = FindObjectOfType<LevelTimer>();
        levelValues = FindObjectOfType<LevelValues>();
        sfxManager = FindObjectOfType<SFXManager>();
        adManager = FindObjectOfType<UnityAdManager>();
        feedbackManager = FindObjectOfType<FeedbackManager>();
        continueTimer = FindObjectOfType<ContinueTimer>();

        // HighScore is compared against the score on every hit in UpdateScore.
        if (!PlayerPrefs.HasKey("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", 0);
        }

        if (!PlayerPrefs.HasKey("CurrentStage"))
        {
            PlayerPrefs.SetString("CurrentStage", "Arcade");
        }

        scoreText.text = scoreValue.ToString();

        // Check if continue panel should show
        adManager.DailyCheck();

        StartGame();// Start a new game
    }

    /// <summary>
    /// Swipes are latched only while PhaseManager is in its input phase, so swipes made during the
    /// demo are ignored.
    /// </summary>
    private void Update()
    {
        if(phaseManager.inputCheck == true)
        {
            SwipeControls();
        }
    }

    /// <summary>
    /// Copies at most one direction per call, checked in the order left, right, up, down, into the
    /// local flags. A flag that is already set stays set, so two different swipes before a
    /// judgement can leave two flags pending.
    /// </summary>
    public void SwipeControls()
    {
        if(swipeControls.swipeLeft)
        {
            swipeLeft = true;
        }
        else if(swipeControls.swipeRight)
        {
            swipeRight = true;
        }
        else if(swipeControls.swipeUp)
        {
            swipeUp = true;
        }
        else if(swipeControls.swipeDown)
        {
            swipeDown = true;
        }
    }

    /// <summary>
    /// Judges one player action. selectedButton is the action index (0 left hook, 1 right hook, 2
    /// left jab, 3 right jab, 4 uppercut, 5 duck), and 10 means the input timed out. sloppyCheck
    /// true scores a hit on the sloppy path, and jabCheck decides whether a jab counts as a hit.
    /// Each branch sets hitValue and the streak, starts the score, multiplier or patience
    /// coroutines, triggers Simon's matching animation and sets phaseManager.inputOn to true.
    /// </summary>
    public void ButtonPressed(int selectedButton, bool sloppyCheck, bool jabCheck)
    {
       // If the player is in the input phase
        if (phaseManager.inputCheck == true)
        {
            // Button has timed out
            if (selectedButton == 10)
            {
                // Timeout: the expected action is taken from the active sequence and treated as
                // missed. Because selectedButton is overwritten, control then also runs through
                // the per-action checks below with that index.
                Debug.Log("Missed shot!");
                coachFeedback.text = coachMissQuotes[UnityEngine.Random.Range(0, coachMissQuotes.Length)];

                // Update animation                
                selectedButton = phaseManager.activeSequence[phaseManager.positionInSequence];

                // selectedButton now holds the expected action, 0 to 5.
                if (selectedButton == 0)
                {
                    feedbackSpeechBubble.SetTrigger("SpeechForward");
                    feedbackSpeechText.text = coachHookQuotes[UnityEngine.Random.Range(0, coachHookQuotes.Length)];
                    coachFeedback.text = coachHookQuotes[UnityEngine.Random.Range(0, coachHookQuotes.Length)];
                    // A miss ends the streak and scores nothing. This branch does not charge
                    // patience itself; the else-if for this index below does so, unless a right
                    // swipe is pending.
                    streakValue = 0;
                    hitValue = 0;

                    feedbackManager.feedbackMiss[0].SetTrigger("EffectActive");

                    phaseManager.simon.SetTrigger("LeftHookHit");
                    phaseManager.inputOn = true;
                }
                else if (selectedButton == 1)
                {
                    feedbackSpeechBubble.SetTrigger("SpeechForward");
                    feedbackSpeechText.text = coachHookQuotes[UnityEngine.Random.Range(0, coachHookQuotes.Length)];
                    coachFeedback.text = coachHookQuotes[UnityEngine.Random.Range(0, coachHookQuotes.Length)];
                    streakValue = 0;
                    hitValue = 0;

                    feedbackManager.feedbackMiss[1].SetTrigger("EffectActive");

                    phaseManager.simon.SetTrigger("RightHookHit");
                    phaseManager.inputOn = true;
                }
                else if (selectedButton == 2)
                {
                    // For a timed-out jab, patience is charged here. The jab block further down
                    // then also runs with the same sloppyCheck and jabCheck and adds its own
                    // patience and score updates. For example, with sloppyCheck true that block
                    // costs 1 more through UpdateSloppyPatience.
                    StartCoroutine(UpdateMissPatience());

                    if (sloppyCheck == true)
                    {
                        phaseManager.simon.SetTrigger("LeftJabHit");
                        if (jabCheck == false)
                        {
                            feedbackSpeechBubble.SetTrigger("SpeechForward");
                            feedbackSpeechText.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];
                            coachFeedback.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];

                            feedbackManager.feedbackMiss[2].SetTrigger("EffectActive");

                            streakValue = 0;
                            hitValue = 0;
                        }
                        phaseManager.inputOn = true;
                    }
                }
                else if (selectedButton == 3)
                {
                    StartCoroutine(UpdateMissPatience());

                    if (sloppyCheck == true)
                    {
                        phaseManager.simon.SetTrigger("RightJabHit");
                        if (jabCheck == false)
                        {
                            feedbackSpeechBubble.SetTrigger("SpeechForward");
                            feedbackSpeechText.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];
                            coachFeedback.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];

                            feedbackManager.feedbackMiss[3].SetTrigger("EffectActive");

                            streakValue = 0;
                            hitValue = 0;
                        }
                        phaseManager.inputOn = true;
                    }
                }
                else if (selectedButton == 4)
                {
                    feedbackSpeechBubble.SetTrigger("SpeechForward");
                    feedbackSpeechText.text = coachUppercutQuotes[UnityEngine.Random.Range(0, coachUppercutQuotes.Length)];
                    coachFeedback.text = coachUppercutQuotes[UnityEngine.Random.Range(0, coachUppercutQuotes.Length)];
                    streakValue = 0;
                    hitValue = 0;

                    feedbackManager.feedbackMiss[4].SetTrigger("EffectActive");

                    phaseManager.simon.SetTrigger("UppercutHit");
                    phaseManager.inputOn = true;
                }
                else if (selectedButton == 5)
                {
                    feedbackSpeechBubble.SetTrigger("SpeechForward");
                    feedbackSpeechText.text = coachDuckQuotes[UnityEngine.Random.Range(0, coachDuckQuotes.Length)];
                    coachFeedback.text = coachDuckQuotes[UnityEngine.Random.Range(0, coachDuckQuotes.Length)];
                    streakValue = 0;
                    hitValue = 0;

                    feedbackManager.feedbackMiss[5].SetTrigger("EffectActive");
                    
                    phaseManager.simon.SetTrigger("DuckHit");
                    phaseManager.inputOn = true;
                }
            }

            // If the input was a right swipe and the button selected was the left hook
            if (swipeRight == true && selectedButton == 0)
            {
                // If the previous punch was sloppy
                if (sloppyCheck == true)
                {
                    // Sloppy hook: the streak resets, 1 point times the current multiplier is
                    // added, and patience drops by 1.
                    streakValue = 0;
                    hitValue = 1;

                    // UpdateScore runs synchronously up to its single yield, so the score is
                    // already final when the next line runs.
                    StartCoroutine(UpdateScore());
                    StartCoroutine(UpdateSloppyPatience());

                    phaseManager.simon.SetTrigger("LeftHookHit");

                    leftHookSloppy.SetTrigger("PunchActive");

                    feedbackManager.feedbackSloppy[0].SetTrigger("EffectActive");

                    // Uses up the swipe so it cannot also count for a later hook.
                    swipeRight = false;

                    phaseManager.inputOn = true;
                    // SFXManager plays the sound for whichever action index is stored here, so the
                    // index is set before PlayPunchSFX is called.
                    sfxManager.punchSelected = selectedButton;
                    sfxManager.PlayPunchSFX();
                }
                else
                {
                    // Perfect hook: the streak grows by one and 3 points are scored at the new
                    // multiplier. UpdateMultiplier is started first because StartCoroutine runs
                    // each coroutine to its first yield at once, so the multiplier is already
                    // raised when UpdateScore reads it. Example: a streak of 2 becomes 3, the
                    // multiplier becomes 3 and the score rises by 9.
                    streakValue++;
                    hitValue = 3;

                    StartCoroutine(UpdateMultiplier());
                    StartCoroutine(UpdateScore());

                    phaseManager.simon.SetTrigger("LeftHookHit");

                    leftHookPerfect.SetTrigger("PunchActive");

                    // Tints the perfect effect with the colour UpdateMultiplier just chose for the
                    // new streak.
                    feedbackManager.feedbackPerfect[0].GetComponent<Image>().color = activeMultiplierColour;

                    feedbackManager.feedbackPerfect[0].SetTrigger("EffectActive");

                    swipeRight = false;

                    phaseManager.inputOn = true;
                    sfxManager.punchSelected = selectedButton;
                    sfxManager.PlayPunchSFX();
                }
            }
            else if (selectedButton == 0)
            {
                // Left hook without a pending right swipe, including a timed-out hook: counted as
                // a miss, with no points and a cost of 3 patience.
                feedbackSpeechBubble.SetTrigger("SpeechForward");
                feedbackSpeechText.text = coachHookQuotes[UnityEngine.Random.Range(0, coachHookQuotes.Length)];
                coachFeedback.text = coachHookQuotes[UnityEngine.Random.Range(0, coachHookQuotes.Length)];
                streakValue = 0;
                hitValue = 0;
                StartCoroutine(UpdateMissPatience());

                feedbackManager.feedbackMiss[0].SetTrigger("EffectActive");

                phaseManager.simon.SetTrigger("LeftHookHit");
                phaseManager.inputOn = true;
            }

            // If the input was a left swipe and the button selected was the right hook
            if (swipeLeft == true && selectedButton == 1)
            {
                // If the previous punch was sloppy
                if (sloppyCheck == true)
                {
                    // Mirror of the left-hook case: a left swipe matches the right hook.
                    streakValue = 0;
                    hitValue = 1;

                    StartCoroutine(UpdateScore());
                    StartCoroutine(UpdateSloppyPatience());

                    phaseManager.simon.SetTrigger("RightHookHit");

                    rightHookSloppy.SetTrigger("PunchActive");

                    feedbackManager.feedbackSloppy[1].SetTrigger("EffectActive");

                    swipeLeft = false;

                    phaseManager.inputOn = true;
                    sfxManager.punchSelected = selectedButton;
                    sfxManager.PlayPunchSFX();
                }
                else
                {
                    streakValue++;
                    hitValue = 3;

                    StartCoroutine(UpdateMultiplier());
                    StartCoroutine(UpdateScore());

                    phaseManager.simon.SetTrigger("RightHookHit");

                    rightHookPerfect.SetTrigger("PunchActive");

                    feedbackManager.feedbackPerfect[1].GetComponent<Image>().color = activeMultiplierColour;

                    feedbackManager.feedbackPerfect[1].SetTrigger("EffectActive");

                    swipeLeft = false;

                    phaseManager.inputOn = true;

                    sfxManager.punchSelected = selectedButton;
                    sfxManager.PlayPunchSFX();
                }
            }
            // If the button selected was the right hook and a swipe was not used 
            else if (selectedButton == 1)
            {
                // Right hook without a pending left swipe: counted as a miss and charged 3
                // patience.
                feedbackSpeechBubble.SetTrigger("SpeechForward");
                feedbackSpeechText.text = coachHookQuotes[UnityEngine.Random.Range(0, coachHookQuotes.Length)];
                coachFeedback.text = coachHookQuotes[UnityEngine.Random.Range(0, coachHookQuotes.Length)];
                streakValue = 0;
                hitValue = 0;
                StartCoroutine(UpdateMissPatience());

                feedbackManager.feedbackMiss[1].SetTrigger("EffectActive");

                phaseManager.simon.SetTrigger("RightHookHit");
                phaseManager.inputOn = true;
            }

            // If the player clicked the left jab or center and the button selected was the left jab
            if (selectedButton == 2)
            {
                // Jabs are not tied to a swipe. jabCheck alone decides between hit and miss, and
                // sloppyCheck chooses between the sloppy and the perfect scoring paths.
                if (sloppyCheck == true)
                {
                    phaseManager.simon.SetTrigger("LeftJabHit");

                    // jabCheck true scores 1 point, and false is treated as a miss worth 0.
                    // UpdateSloppyPatience and UpdateScore below run in both cases, so on this
                    // path even the miss costs 1 patience rather than 3.
                    if (jabCheck == true)
                    {
                        streakValue = 0;
                        hitValue = 1;

                        feedbackManager.feedbackSloppy[2].SetTrigger("EffectActive");

                        leftJabSloppy.SetTrigger("PunchActive");

                        sfxManager.punchSelected = selectedButton;
                        sfxManager.PlayPunchSFX();
                    }
                    else
                    {
                        feedbackSpeechBubble.SetTrigger("SpeechForward");
                        feedbackSpeechText.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];
                        coachFeedback.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];

                        feedbackManager.feedbackMiss[2].SetTrigger("EffectActive");

                        streakValue = 0;
                        hitValue = 0;
                    }

                    phaseManager.inputOn = true;

                    StartCoroutine(UpdateSloppyPatience());
                    StartCoroutine(UpdateScore());
                }
                else
                {
                    phaseManager.simon.SetTrigger("LeftJabHit");

                    // On the perfect path, a valid jab adds 3 points and extends the streak, and
                    // an invalid one is a miss that resets it.
                    if (jabCheck == true)
                    {
                        streakValue++;
                        hitValue = 3;

                        // The tint is applied before UpdateMultiplier starts below, so it uses the
                        // colour chosen on the previous perfect hit.
                        feedbackManager.feedbackPerfect[2].GetComponent<Image>().color = activeMultiplierColour;

                        feedbackManager.feedbackPerfect[2].SetTrigger("EffectActive");

                        leftJabPerfect.SetTrigger("PunchActive");

                        sfxManager.punchSelected = selectedButton;
                        sfxManager.PlayPunchSFX();
                    }
                    else
                    {
                        feedbackSpeechBubble.SetTrigger("SpeechForward");
                        feedbackSpeechText.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];
                        coachFeedback.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];

                        feedbackManager.feedbackMiss[2].SetTrigger("EffectActive");

                        streakValue = 0;
                        hitValue = 0;
                    }
                    phaseManager.inputOn = true;

                    // With jabCheck false, streakValue is 0 here, so UpdateMultiplier matches no
                    // case, leaves multiplierValue unchanged and hides the multiplier UI;
                    // UpdateScore then adds 0.
                    StartCoroutine(UpdateMultiplier());
                    StartCoroutine(UpdateScore());
                }
            }

            // If the player clicked the right jab or center and the button selected was the right jab
            if (selectedButton == 3)
            {
                // Right jab, scored by the same rules as the left jab block above.
                if (sloppyCheck == true)
                {
                    phaseManager.simon.SetTrigger("RightJabHit");

                    if (jabCheck == true)
                    {
                        streakValue = 0;
                        hitValue = 1;

                        rightJabSloppy.SetTrigger("PunchActive");

                        feedbackManager.feedbackSloppy[3].SetTrigger("EffectActive");

                        sfxManager.punchSelected = selectedButton;
                        sfxManager.PlayPunchSFX();
                    }
                    else
                    {
                        feedbackSpeechBubble.SetTrigger("SpeechForward");
                        feedbackSpeechText.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];
                        coachFeedback.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];

                        feedbackManager.feedbackMiss[3].SetTrigger("EffectActive");

                        streakValue = 0;
                        hitValue = 0;
                    }
                    phaseManager.inputOn = true;

                    StartCoroutine(UpdateSloppyPatience());
                    StartCoroutine(UpdateScore());
                }
                else
                {
                    phaseManager.simon.SetTrigger("RightJabHit");

                    if (jabCheck == true)
                    {
                        streakValue++;
                        hitValue = 3;

                        rightJabPerfect.SetTrigger("PunchActive");

                        feedbackManager.feedbackPerfect[3].GetComponent<Image>().color = activeMultiplierColour;

                        feedbackManager.feedbackPerfect[3].SetTrigger("EffectActive");

                        sfxManager.punchSelected = selectedButton;
                        sfxManager.PlayPunchSFX();
                    }
                    else
                    {
                        feedbackSpeechBubble.SetTrigger("SpeechForward");
                        feedbackSpeechText.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];
                        coachFeedback.text = coachJabQuotes[UnityEngine.Random.Range(0, coachJabQuotes.Length)];

                        feedbackManager.feedbackMiss[3].SetTrigger("EffectActive");

                        streakValue = 0;
                        hitValue = 0;
                    }
                    phaseManager.inputOn = true;

                    StartCoroutine(UpdateMultiplier());
                    StartCoroutine(UpdateScore());
                }
            }

            // If the input was from a swipe and the button selected was the uppercut 
            if (swipeUp == true && selectedButton == 4)
            {
                // If the previous punch was sloppy 
                if (sloppyCheck == true)
                {
                    // Sloppy uppercut: like the hooks, the uppercut needs a pending up swipe.
                    hitValue = 1;
                    streakValue = 0;

                    StartCoroutine(UpdateScore());
                    StartCoroutine(UpdateSloppyPatience());

                    phaseManager.simon.SetTrigger("UppercutHit");

                    uppercutSloppy.SetTrigger("PunchActive");

                    feedbackManager.feedbackSloppy[4].SetTrigger("EffectActive");

                    swipeUp = false;

                    phaseManager.inputOn = true;
                    sfxManager.punchSelected = selectedButton;
                    sfxManager.PlayPunchSFX();
                }
                else
                {
                    streakValue++;
                    hitValue = 3;

                    // Multiplier before score, for the same reason as the perfect hook.
                    StartCoroutine(UpdateMultiplier());
                    StartCoroutine(UpdateScore());

                    phaseManager.simon.SetTrigger("UppercutHit");

                    uppercutPerfect.SetTrigger("PunchActive");

                    feedbackManager.feedbackPerfect[4].GetComponent<Image>().color = activeMultiplierColour;

                    feedbackManager.feedbackPerfect[4].SetTrigger("EffectActive");

                    swipeUp = false;

                    phaseManager.inputOn = true;
                    sfxManager.punchSelected = selectedButton;
                    sfxManager.PlayPunchSFX();
                }
            }
            else if (selectedButton == 4)
            {
                feedbackSpeechBubble.SetTrigger("SpeechForward");
                feedbackSpeechText.text = coachUppercutQuotes[UnityEngine.Random.Range(0, coachUppercutQuotes.Length)];
                coachFeedback.text = coachUppercutQuotes[UnityEngine.Random.Range(0, coachUppercutQuotes.Length)];
                streakValue = 0;
                hitValue = 0;
                StartCoroutine(UpdateMissPatience());

                feedbackManager.feedbackMiss[4].SetTrigger("EffectActive");

                phaseManager.simon.SetTrigger("UppercutHit");
                phaseManager.inputOn = true;
            }

            // If the input was from a swipe and the selected button was the duck 
            if (swipeDown == true && selectedButton == 5)
            {
                // If the previous punch was sloppy
                if (sloppyCheck == true)
                {
                    // The duck needs a pending down swipe, and in both scoring paths it also
                    // triggers the gym animation.
                    streakValue = 0;
                    hitValue = 1;

                    StartCoroutine(UpdateScore());
                    StartCoroutine(UpdateSloppyPatience());

                    phaseManager.simon.SetTrigger("DuckHit");
                    phaseManager.gym.SetTrigger("DuckActive");

                    feedbackManager.feedbackSloppy[5].SetTrigger("EffectActive");

                    swipeDown = false;

                    phaseManager.inputOn = true;
                    sfxManager.punchSelected = selectedButton;
                    sfxManager.PlayPunchSFX();
                }
                else
                {
                    streakValue++;
                    hitValue = 3;

                    StartCoroutine(UpdateMultiplier());
                    StartCoroutine(UpdateScore());

                    phaseManager.simon.SetTrigger("DuckHit");
                    phaseManager.gym.SetTrigger("DuckActive");

                    feedbackManager.feedbackPerfect[5].GetComponent<Image>().color = activeMultiplierColour;

                    feedbackManager.feedbackPerfect[5].SetTrigger("EffectActive");

                    swipeDown = false;

                    phaseManager.inputOn = true;
                    sfxManager.punchSelected = selectedButton;
                    sfxManager.PlayPunchSFX();
                }
            }
            else if (selectedButton == 5)
            {
                // Duck without a pending down swipe: counted as a miss and charged 3 patience.
                feedbackSpeechBubble.SetTrigger("SpeechForward");
                feedbackSpeechText.text = coachDuckQuotes[UnityEngine.Random.Range(0, coachDuckQuotes.Length)];
                coachFeedback.text = coachDuckQuotes[UnityEngine.Random.Range(0, coachDuckQuotes.Length)];
                streakValue = 0;
                hitValue = 0;
                StartCoroutine(UpdateMissPatience());

                feedbackManager.feedbackMiss[5].SetTrigger("EffectActive");               

                phaseManager.simon.SetTrigger("DuckHit");
                phaseManager.inputOn = true;
            }
        }
    }

    /// <summary>
    /// Charges a miss. The first check catches patience that is already below zero. Otherwise 3 is
    /// taken off, both bars are redrawn, and a result below zero ends the round. Example: from 5
    /// the value becomes 2, patienceBar entries 0 and 1 are lit and missBar[2] is shown; the next
    /// miss gives -1 and GameLose runs.
    /// </summary>
    private IEnumerator UpdateMissPatience()
    {
        // If there is no more life left in the patience bar
        if (patienceValue < 0)
        {
            // Setting analytic value
            Analytics.CustomEvent("PatienceOver");
            // End the game
            GameLose();
        }
        // If there is still patibce left in the bar
        else
        {
            patienceValue = patienceValue - 3; // Update the patience local value
            patienceText.text = patienceValue.ToString(); // Update the patience UI
            // The streak label is refreshed here because ButtonPressed has just reset streakValue
            // to 0 for the miss.
            multiplierUIText.text = streakValue.ToString();

            // Turn all patience bar sections off
            for (int i = 0; i < patienceBar.Length; i++)
            {
                patienceBar[i].SetActive(false);
            }

            // Toggle on patience bar sections depending on new patienceValue
            for (int i = 0; i < patienceValue; i++)
            {
                // A negative value skips this loop, leaving every section off.
                patienceBar[i].SetActive(true);
            }

            // Only values 0 to 2 touch missBar; at 3 or more, or below 0, the miss bar is left as
            // it was.
            switch (patienceValue)
            {
                case 2:
                    missBar[2].SetActive(true);
                    missBar[1].SetActive(false);
                    missBar[0].SetActive(false);
                    break;
                case 1:
                    missBar[1].SetActive(true);
                    missBar[0].SetActive(false);
                    missBar[2].SetActive(false);
                    break;
                case 0:
                    missBar[0].SetActive(true);
                    missBar[1].SetActive(false);
                    missBar[2].SetActive(false);
                    break;
            }

            // Check if there is no patience left after update
            if (patienceValue < 0)
            {
                // Set analytic value
                Analytics.CustomEvent("PatienceOver");
                // End the game
                GameLose();
            }

            // Hides the multiplier display whenever the streak is 0, which is always the case
            // after a miss.
            if (streakValue == 0)
            {
                multiplierUI.SetActive(false);
            }
            else
            {
                multiplierUI.SetActive(true);
            }
        }

        // The single yield makes this a coroutine, but all the work above has already run
        // synchronously inside StartCoroutine.
        yield return null;
    }

    /// <summary>
    /// Takes 1 patience for a sloppy hit and redraws both bars. Unlike a miss, it never calls
    /// GameLose. If patience is already below zero it is set to 0 without a redraw. Example: 1
    /// becomes 0 and missBar[0] is shown, the next sloppy hit gives -1, and the one after clamps it
    /// back to 0.
    /// </summary>
    private IEnumerator UpdateSloppyPatience()
    {
        // If the player reaches -1 patience
        if (patienceValue < 0)
        {
            patienceValue = 0; // Return the patience value back to 0 as it shouldn't go into negative values in this instance
        }
        // If the player still has at least 0 patience
        else
        {
            patienceValue = patienceValue - 1; // Update the patience local value
            patienceText.text = patienceValue.ToString(); // Update the patience UI

            // Only the speech bubble text changes here; coachFeedback keeps its previous text.
            feedbackSpeechBubble.SetTrigger("SpeechForward");
            feedbackSpeechText.text = coachSloppyQuotes[UnityEngine.Random.Range(0, coachSloppyQuotes.Length)];

            multiplierUIText.text = streakValue.ToString();

            // Turn all sections off
            for (int i = 0; i < patienceBar.Length; i++)
            {
                patienceBar[i].SetActive(false);
            }

            // Toggle on sections depending on new patienceValue
            for (int i = 0; i < patienceValue; i++)
            {
                patienceBar[i].SetActive(true);
            }

            switch (patienceValue)
            {
                case 2:
                    missBar[2].SetActive(true);
                    missBar[0].SetActive(false);
                    missBar[1].SetActive(false);
                    break;
                case 1:
                    missBar[1].SetActive(true);
                    missBar[0].SetActive(false);
                    missBar[2].SetActive(false);
                    break;
                case 0:
                    missBar[0].SetActive(true);
                    missBar[1].SetActive(false);
                    missBar[2].SetActive(false);
                    break;
            }

            if (streakValue == 0)
            {
                multiplierUI.SetActive(false);
            }
            else
            {
                multiplierUI.SetActive(true);
            }

        }

        yield return null;
    }

    /// <summary>
    /// Maps the streak to multiplierValue and its colour. Streaks 1 to 5 give a multiplier equal to
    /// the streak, 5 or more gives 5, and 0 leaves both unchanged. Example: a streak of 7 takes the
    /// first branch, gets multiplier 5 with colour 5, shows no random quote and matches no switch
    /// case.
    /// </summary>
    private IEnumerator UpdateMultiplier()
    {
        if (streakValue >= 5)
        {
            multiplierValue = 5;
            activeMultiplierColour = multiplierColour5;
        }
        else
        {
            // Streaks under 5, including 0, show a random quote drawn from every entry except the
            // last two.
            feedbackSpeechBubble.SetTrigger("SpeechForward");
            feedbackSpeechText.text = coachMultiplierQuotes[UnityEngine.Random.Range(0, coachMultiplierQuotes.Length - 2)];
        }

        // Quote 8 covers streaks from 150 to 249 and quote 9 any streak from 250 up. The success
        // sound plays at full volume on every such hit.
        if (streakValue >= 150 && streakValue < 250)
        {
            feedbackSpeechBubble.SetTrigger("SpeechForward");
            feedbackSpeechText.text = coachMultiplierQuotes[8];

            sfxManager.sfxSource.volume = 1;
            sfxManager.sfxSource.PlayOneShot(sfxManager.successSFX);
        }
        else if(streakValue >= 250)
        {
            feedbackSpeechBubble.SetTrigger("SpeechForward");
            feedbackSpeechText.text = coachMultiplierQuotes[9];

            sfxManager.sfxSource.volume = 1;
            sfxManager.sfxSource.PlayOneShot(sfxManager.successSFX);
        }

        // Sets the same values for a streak of 5 as the first branch and also colours the
        // multiplier label, which the first branch does not do. For streaks above 5 the label
        // keeps colour 5 from this case.
        switch (streakValue)
        {
            case 1:
                multiplierValue = 1;
                activeMultiplierColour = multiplierColour1;
                multiplierPerfect.color = multiplierColour1;
                break;
            case 2:
                multiplierValue = 2;
                activeMultiplierColour = multiplierColour2;
                multiplierPerfect.color = multiplierColour2;
                break;
            case 3:
                multiplierValue = 3;
                activeMultiplierColour = multiplierColour3;
                multiplierPerfect.color = multiplierColour3;
                break;
            case 4:
                multiplierValue = 4;
                activeMultiplierColour = multiplierColour4;
                multiplierPerfect.color = multiplierColour4;
                break;
            case 5:
                multiplierValue = 5;
                activeMultiplierColour = multiplierColour5;
                multiplierPerfect.color = multiplierColour5;
                break;
        }

        // Shown for any nonzero streak, together with the streak count below.
        if (streakValue == 0)
        {
            multiplierUI.SetActive(false);
        }
        else
        {
            multiplierUI.SetActive(true);
        }

        multiplierUIText.text = streakValue.ToString();

        yield return null;
    }

    /// <summary>
    /// Adds hitValue times multiplierValue and writes a new high score straight to PlayerPrefs when
    /// it is beaten. Example: a perfect hit (3) at multiplier 4 adds 12. A sloppy hit (1) straight
    /// afterwards still uses multiplier 4 and adds 4, because resetting the streak does not reset
    /// the multiplier.
    /// </summary>
    private IEnumerator UpdateScore()
    {
        // Update score
        scoreValue = scoreValue + (hitValue * multiplierValue);

        // Check if new highscore has been made
        if (scoreValue > PlayerPrefs.GetInt("HighScore"))
        {
            // Lets GameLose skip its fail-count decrement on the loss that follows.
            newScore = true;
            PlayerPrefs.SetInt("HighScore", scoreValue); // Set new highscore
        }

        // Update the score UI
        scoreText.text = scoreValue.ToString();

        yield return null;
    }

    /// <summary>
    /// Resets the board and values, then hands control to PhaseManager's begin popup and zeroes the
    /// level timer that ScoreProgress later grades.
    /// </summary>
    public void StartGame()
    {
        ResetGame();// Reset game board and values

        scoreText.text = scoreValue.ToString();

        // Initial Begin popup
        StartCoroutine(phaseManager.DisplayBeginPopup());

        // Set timer
         levelTimer.count = 0;
    }

    /// <summary>
    /// Returns to a fresh, unpaused round with empty phase state and hidden panels. currentRound,
    /// failValue, patienceValue, multiplierValue and streakValue are not changed here.
    /// </summary>
    public void ResetGame()
    {
        gameActive = true;
        // Set to true so that the PauseGame toggle below ends up unpaused, with timeScale 1.
        pauseCheck = true;

        scoreValue = 0;

        PauseGame();

        phaseManager.displayCheck = false;
        phaseManager.inputCheck = false;
        phaseManager.displayComplete = false;
        phaseManager.inputComplete = false;

        comboTimer.timerActive = false;
        levelTimer.timerActive = false;

        // Hides any punch sprite left visible from an earlier sequence.
        foreach (SpriteRenderer punch in phaseManager.punches)
        {
            if (punch.gameObject.activeSelf == true)
            {
                punch.gameObject.SetActive(false);
            }
        }

        phaseManager.activeSequence.Clear(); // Clear active sequence

        phaseManager.positionInSequence = 0; // Reset the sequence action position

        phaseManager.inputInSequence = 0; // Reset the sequence action position

        // Starts in the display phase with input off, so the sequence is shown before any input is
        // judged.
        phaseManager.displayOn = true;
        phaseManager.inputOn = false;
        phaseManager.popupOn = false;

        swipeLeft = false;
        swipeRight = false;
        swipeUp = false;
        swipeDown = false;

        coachSimon.CommandsReset();

        // Animator triggers stay set until they are consumed, so leftover lose and win triggers
        // are cleared to keep the panels from playing on their next show.
        losePanel.ResetTrigger("LoseForward");
        losePanel.ResetTrigger("LoseReverse");

        // Hide respawn UI
        uiPanelObj.SetActive(false);

        // Hide in the lose game UI
        losePanelObj.SetActive(false);

        // Hide in the restart game UI
        restartPanel.SetActive(false);
        pausePanelObj.SetActive(false);

        winPanel.ResetTrigger("WinForward");
        winPanel.ResetTrigger("WinReverse");
    }

    /// <summary>
    /// Toggles pause. The pulse bool is set from the old value, so it is on while paused. Pausing
    /// stops scaled time and hides the background collider at once. Unpausing restores time, and
    /// the collider comes back after UnPause's delay.
    /// </summary>
    public void PauseGame()
    {
        pausePulse.SetBool("Pulse", !pauseCheck);
        pauseCheck = !pauseCheck;

        if (pauseCheck == true)
        {
            Time.timeScale = 0;
            backgroundCollider.SetActive(false);
        }
        else
        {
            StartCoroutine(UnPause());
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so this delay only advances while timeScale is above 0.
    /// </summary>
    private IEnumerator UnPause()
    {
        yield return new WaitForSeconds(0.5f);
        backgroundCollider.SetActive(true);
    }

    /// <summary>
    /// Waits 2 seconds when PaidApp is 0, which includes a missing key because GetInt then returns
    /// 0, and 1 second when it is 1; any other value skips the wait. It then hides the lose UI,
    /// marks the game active and restarts the sequence through PhaseManager.ResetBegin.
    /// </summary>
    private IEnumerator ContinueDelay()
    {
        if(PlayerPrefs.GetInt("PaidApp") == 0)
        {
            yield return new WaitForSeconds(2.0f);
        }
        if (PlayerPrefs.GetInt("PaidApp") == 1)
        {
            yield return new WaitForSeconds(1f);
        }
        // Hide the UI and lose game
        uiPanelObj.SetActive(false);
        losePanelObj.SetActive(false);

        gameActive = true;

        // Start game
        StartCoroutine(phaseManager.ResetBegin());
    }

    /// <summary>
    /// Resumes a lost round. It clears the miss bar, sets failValue so the next loss shows the
    /// restart panel instead of another continue, resets the continue countdown and tops patience
    /// up to 5. The actual restart happens after ContinueDelay's wait.
    /// </summary>
    public void ContinueGame()
    {
        // Turn all miss sections off
        missBar[2].SetActive(false);
        missBar[1].SetActive(false);
        missBar[0].SetActive(false);

        failValue = 1;

        phaseManager.inputOn = false;
        multiplierUI.SetActive(false);

        continueTimer.ResetCountdown();
        // Turn off continue game panel
        restartPanel.SetActive(false);

        // Reset patience to 5
        if (patienceValue < 5)
        {
            // Only raised, never lowered: a loss at -1 resumes with 5 and sections 0 to 4 lit,
            // while patience above 5 is kept.
            patienceValue = 5;

            // Turn all sections off
            for (int i = 0; i < patienceBar.Length; i++)
            {
                patienceBar[i].SetActive(false);
            }

            // Toggle on sections depending on new patienceValue
            for (int i = 0; i < patienceValue; i++)
            {
                patienceBar[i].SetActive(true);
            }
        }

        // Reset animation and resume
        phaseManager.simon.SetBool("AnimationFinish", false);
        phaseManager.gym.SetBool("DisplayActive", true);

        // Start game
        StartCoroutine(ContinueDelay());
    }

    public void NextGame()
    {
    }

    /// <summary>
    /// Advances the round on the Arcade stage and speeds play up; on any other stage it ends the
    /// round with GameWin. A speed step multiplies the speeds of Simon, the speech bubbles, the
    /// demos and the feedback animators by 1.25 and displayDelay by 0.75, so two steps take a delay
    /// of 1.0 down to 0.5625.
    /// </summary>
    public void GameDifficultyIncrease()
    {
        if(PlayerPrefs.GetString("CurrentStage") == "Arcade")
        {
            // If it is before round 3
            if (currentRound < 3)
            {
                // Rounds 1 and 2 speed up the animations without changing the combo timer. The
                // sloppy and perfect loops below are bounded by feedbackMiss.Length, so those
                // arrays need at least as many entries as feedbackMiss.
                currentRound++;
                roundText.text = currentRound.ToString();

                phaseManager.simon.speed = phaseManager.simon.speed * 1.25f;
                phaseManager.displayDelay = phaseManager.displayDelay * 0.75f;

                feedbackSpeechBubble.speed = feedbackSpeechBubble.speed * 1.25f;
                comboTimer.slowSpeechBubble.speed = comboTimer.slowSpeechBubble.speed * 1.25f;

                foreach (Animator demo in phaseManager.demos)
                {
                    demo.speed = demo.speed * 1.25f;
                }

                foreach (Animator miss in feedbackManager.feedbackMiss)
                {
                    miss.speed = miss.speed * 1.25f;
                }

                for (int i = 0; i < feedbackManager.feedbackMiss.Length; i++)
                {
                    feedbackManager.feedbackSloppy[i].speed = feedbackManager.feedbackSloppy[i].speed * 1.25f;
                }

                for (int i = 0; i < feedbackManager.feedbackMiss.Length; i++)
                {
                    feedbackManager.feedbackPerfect[i].speed = feedbackManager.feedbackPerfect[i].speed * 1.25f;
                }
            }
            // If round is between 3 and 5
            else if (currentRound >= 3 && currentRound < 5)
            {
                // Rounds 3 and 4 take the same speed step and also add 0.5 to
                // comboTimer.timeStart.
                currentRound++;
                roundText.text = currentRound.ToString();

                comboTimer.timeStart += 0.5f;

                phaseManager.simon.speed = phaseManager.simon.speed * 1.25f;
                phaseManager.displayDelay = phaseManager.displayDelay * 0.75f;

                feedbackSpeechBubble.speed = feedbackSpeechBubble.speed * 1.25f;
                comboTimer.slowSpeechBubble.speed = comboTimer.slowSpeechBubble.speed * 1.25f;

                foreach (Animator demo in phaseManager.demos)
                {
                    demo.speed = demo.speed * 1.25f;
                }

                foreach (Animator miss in feedbackManager.feedbackMiss)
                {
                    miss.speed = miss.speed * 1.25f;
                }

                for (int i = 0; i < feedbackManager.feedbackMiss.Length; i++)
                {
                    feedbackManager.feedbackSloppy[i].speed = feedbackManager.feedbackSloppy[i].speed * 1.25f;
                }

                for (int i = 0; i < feedbackManager.feedbackMiss.Length; i++)
                {
                    feedbackManager.feedbackPerfect[i].speed = feedbackManager.feedbackPerfect[i].speed * 1.25f;
                }
            }
            // If round is at 8
            else if (currentRound == 8)
            {
                // Round 8 takes the same full step as rounds 3 and 4.
                currentRound++;
                roundText.text = currentRound.ToString();

                comboTimer.timeStart = comboTimer.timeStart + 0.5f;

                phaseManager.simon.speed = phaseManager.simon.speed * 1.25f;
                phaseManager.displayDelay = phaseManager.displayDelay * 0.75f;

                feedbackSpeechBubble.speed = feedbackSpeechBubble.speed * 1.25f;
                comboTimer.slowSpeechBubble.speed = comboTimer.slowSpeechBubble.speed * 1.25f;

                foreach (Animator demo in phaseManager.demos)
                {
                    demo.speed = demo.speed * 1.25f;
                }

                foreach (Animator miss in feedbackManager.feedbackMiss)
                {
                    miss.speed = miss.speed * 1.25f;
                }

                for (int i = 0; i < feedbackManager.feedbackMiss.Length; i++)
                {
                    feedbackManager.feedbackSloppy[i].speed = feedbackManager.feedbackSloppy[i].speed * 1.25f;
                }

                for (int i = 0; i < feedbackManager.feedbackMiss.Length; i++)
                {
                    feedbackManager.feedbackPerfect[i].speed = feedbackManager.feedbackPerfect[i].speed * 1.25f;
                }
            }
            else
            {
                // Rounds 5 to 7 and round 9 onward only advance the counter and add 0.5 to
                // comboTimer.timeStart, with no speed change.
                currentRound++;
                roundText.text = currentRound.ToString();

                comboTimer.timeStart = comboTimer.timeStart + 0.5f;
            }
        }
        else
        {
            GameWin();
        }
    }

    /// <summary>
    /// Stops both PhaseManager phases, marks the win, plays the finish sound and calls PauseGame.
    /// Because PauseGame toggles, this pauses only if play was running. It then shows the win
    /// panel, pauses the level timer and grades the round.
    /// </summary>
    public void GameWin()
    {
        phaseManager.displayCheck = false;
        phaseManager.inputCheck = false;
        phaseManager.displayComplete = false;
        phaseManager.inputComplete = false;

        gameActive = false;
        gameWin = true;

        sfxManager.PlayFinishSFX();

        PauseGame();

        winPanel.SetTrigger("WinForward");
        levelTimer.PauseCountdown();

        // Display game UI
        uiPanelObj.SetActive(true);

        // Grades the time into stars and saves them under the current stage and round.
        ScoreProgress();

    }

    /// <summary>
    /// Ends the round on a loss. It clears Simon's pending triggers for the current action, resets
    /// the sequence position and streak, stops both phases and shows the lose panel or the restart
    /// panel. It then runs the ad logic when PaidApp is 0 and stops all timers. activeSequence must
    /// hold an entry at positionInSequence, or the first lookup throws.
    /// </summary>
    public void GameLose()
    {
        sfxManager.StopTimerSFX();

        // Reset incase the user lost in the middle of the demo
        switch (phaseManager.activeSequence[phaseManager.positionInSequence])
        {
            // Each case clears both the demo trigger and the hit trigger for that action, so
            // neither fires after the fail trigger set below.
            case 0:
                phaseManager.simon.ResetTrigger("LeftHookTrigger");
                phaseManager.simon.ResetTrigger("LeftHookHit");
                break;
            case 1:
                phaseManager.simon.ResetTrigger("RightHookTrigger");
                phaseManager.simon.ResetTrigger("RightHookHit");
                break;
            case 2:
                phaseManager.simon.ResetTrigger("LeftJabTrigger");
                phaseManager.simon.ResetTrigger("LeftJabHit");
                break;
            case 3:
                phaseManager.simon.ResetTrigger("RightJabTrigger");
                phaseManager.simon.ResetTrigger("RightJabHit");
                break;
            case 4:
                phaseManager.simon.ResetTrigger("UppercutTrigger");
                phaseManager.simon.ResetTrigger("UppercutHit");
                break;
            case 5:
                phaseManager.simon.ResetTrigger("DuckTrigger");
                phaseManager.simon.ResetTrigger("DuckHit");
                phaseManager.gym.ResetTrigger("DuckActive");
                break;
        }

        // Sent before streakValue is zeroed, so it reports the streak actually reached.
        Analytics.CustomEvent("loseDifficultyStreak", new Dictionary<string, object>() { { "continueActive", failValue }, { "streakReached", streakValue }});

        phaseManager.punchSelected = 0;
        phaseManager.simon.SetTrigger("FailTrigger");

        phaseManager.positionInSequence = 0;
        phaseManager.inputInSequence = 0;

        streakValue = 0;

        phaseManager.displayCheck = false;
        phaseManager.inputCheck = false;
        phaseManager.displayComplete = false;
        phaseManager.inputComplete = false;
        gameActive = false;
        gameWin = false;

        sfxManager.PlayFinishSFX();

        // positionInSequence was set to 0 above, so this marks the demo of the first action in the
        // sequence as complete.
        phaseManager.demos[phaseManager.activeSequence[phaseManager.positionInSequence]].SetBool("DemoComplete", true);

        losePanel.SetTrigger("LoseForward");

        // Display game UI
        uiPanelObj.SetActive(true);

        // If this is first time screen
        if (failValue == 0)
        {
            // Show lose game panel
            losePanelObj.SetActive(true);
            // First loss only: the continue countdown runs alongside the lose panel.
            continueTimer.PlayCountdown();
        }

        // If this is continuation screen
        if (failValue == 1)
        {
            // Show restart panel
            restartPanel.SetActive(true);
        }

        // Show mid-bar ad on lose
        if (PlayerPrefs.GetInt("PaidApp") == 0)
        {
            // When PaidApp is 0, a loss that set a new high score only clears the flag and keeps
            // failCount. Any other loss lowers failCount, saves it and updates its label. ShowAd
            // runs in both cases.
            if (newScore)
            {
                newScore = false;
            }
            else
            {
                adManager.failCount--;
                PlayerPrefs.SetInt("FailCount", adManager.failCount);
                adManager.failDisplay.text = adManager.failCount.ToString();
            }

            adManager.ShowAd();
        }

        // The combo timer is reset as well as paused, so the next attempt starts its countdown
        // afresh.
        comboTimer.ResetCountdown();
        comboTimer.PauseCountdown();
        levelTimer.PauseCountdown();

        Analytics.CustomEvent("loseDifficulty", new Dictionary<string, object>() { { "continueActive", failValue }, { "roundReached", currentRound } });
    }

    /// <summary>
    /// Turns levelTimer.count into stars: up to 20 gives 3, above 20 up to 30 gives 2, and above 30
    /// up to 40 gives 1. A boundary value falls to the earlier branch, so exactly 30 gives 2. Above
    /// 40 no branch matches, and currentScore keeps its previous value, which is then saved.
    /// </summary>
    private void ScoreProgress()
    {
        // If the time is less than 20 seconds give the player 3 stars
        if (levelTimer.count <= 20)
        {
            currentScore = 3;
        }
        // If the player took between 20 seconds and 30 seconds, reward 2 stars
        else if (levelTimer.count >= 20 && levelTimer.count <= 30)
        {
            currentScore = 2;
        }
        // If the player took between 30 and 40 seconds, reward 1 star
        else if (levelTimer.count >= 30 && levelTimer.count <= 40)
        {
            currentScore = 1;
        }

        GameWinProgress();
    }


    /// <summary>
    /// Dispatches on the CurrentStage key. Arcade, the default set in Start, matches no case, so
    /// nothing is saved for it.
    /// </summary>
    private void GameWinProgress()
    {
        switch (PlayerPrefs.GetString("CurrentStage"))
        {   
            case "Novice":
                NoviceWinProgress();
                break;

            case "Amateur":
                AmateurWinProgress();
                break;

            case "Semi":
                SemiWinProgress();
                break;

            case "Pro":
                ProWinProgress();
                break;

            case "Champion":
                ChampionWinProgress();
                break;
        }
    }

    /// <summary>
    /// Saves stars for the round index stored under CurrentRound, 0 to 4. If NoviceProgress is not
    /// above that round, this is the furthest round cleared: the score is stored even if it is
    /// lower, and progress moves to round + 1. Otherwise only a better score replaces the old one.
    /// Missing keys read as 0, so a first clear of round 0 takes the first path. Example: with
    /// progress 2, round 1 keeps the best score, while round 2 stores the score and sets progress
    /// to 3.
    /// </summary>
    private void NoviceWinProgress()
    {
        switch (PlayerPrefs.GetInt("CurrentRound"))
        {
            case 0:

                 if (PlayerPrefs.GetInt("NoviceProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                 {
                     PlayerPrefs.SetInt("NoviceScore0", currentScore);

                       // Both branches set progress to 1, so the result of HasKey does not change
                       // the outcome.
                       if (!PlayerPrefs.HasKey("NoviceProgress"))
                       {
                           PlayerPrefs.SetInt("NoviceProgress", 1);
                       }
                       else
                       {
                           PlayerPrefs.SetInt("NoviceProgress", 1);
                       }    
                 }
                 else if (currentScore > PlayerPrefs.GetInt("NoviceScore0"))
                 {
                    PlayerPrefs.SetInt("NoviceScore0", currentScore);
                }
           
                break;
            case 1:

                 if (PlayerPrefs.GetInt("NoviceProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                 {
                    PlayerPrefs.SetInt("NoviceScore1", currentScore);
                    // Round 1 writes progress 2 directly, with the same result as the HasKey
                    // branches of the other rounds.
                    PlayerPrefs.SetInt("NoviceProgress", 2);
                }
                 else if (currentScore > PlayerPrefs.GetInt("NoviceScore1"))
                 {
                    PlayerPrefs.SetInt("NoviceScore1", currentScore);
                }
            
                break;

            case 2:

                 if (PlayerPrefs.GetInt("NoviceProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                 {
                     PlayerPrefs.SetInt("NoviceScore2", currentScore);

                    if (!PlayerPrefs.HasKey("NoviceProgress"))
                    {
                        PlayerPrefs.SetInt("NoviceProgress", 3);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("NoviceProgress", 3);
                    }
                }
                 else if (currentScore > PlayerPrefs.GetInt("NoviceScore2"))
                 {
                    PlayerPrefs.SetInt("NoviceScore2", currentScore);
                }
            
                break;
            case 3:

                 if (PlayerPrefs.GetInt("NoviceProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                 {
                     PlayerPrefs.SetInt("NoviceScore3", currentScore);

                    if (!PlayerPrefs.HasKey("NoviceProgress"))
                    {
                        PlayerPrefs.SetInt("NoviceProgress", 4);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("NoviceProgress", 4);
                    }
                }
                 else if (currentScore > PlayerPrefs.GetInt("NoviceScore3"))
                 {
                    PlayerPrefs.SetInt("NoviceScore3", currentScore);
                }
            
                break;
            case 4:

                 if (PlayerPrefs.GetInt("NoviceProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                 {
                     // The last round sets GameProgress to 1 instead of advancing NoviceProgress,
                     // which stays at 4, so replays of round 4 keep taking this path.
                     PlayerPrefs.SetInt("NoviceScore4", currentScore);

                    if (!PlayerPrefs.HasKey("NoviceProgress"))
                    {
                        PlayerPrefs.SetInt("GameProgress", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("GameProgress", 1);
                    }

                }
                 else if (currentScore > PlayerPrefs.GetInt("NoviceScore4"))
                 {
                    PlayerPrefs.SetInt("NoviceScore4", currentScore);
                }
            
                break;
        }
    }

    /// <summary>
    /// Follows the same rules as NoviceWinProgress with the Amateur keys; clearing round 4 sets
    /// GameProgress to 2.
    /// </summary>
    private void AmateurWinProgress()
    {
        switch (PlayerPrefs.GetInt("CurrentRound"))
        {
            case 0:

                if (PlayerPrefs.GetInt("AmateurProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("AmateurScore0", currentScore);

                    if (!PlayerPrefs.HasKey("AmateurProgress"))
                    {
                        PlayerPrefs.SetInt("AmateurProgress", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("AmateurProgress", 1);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("AmateurScore0"))
                {
                    PlayerPrefs.SetInt("AmateurScore0", currentScore);
                }
                
                break;
            case 1:

                if (PlayerPrefs.GetInt("AmateurProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("AmateurScore1", currentScore);
                    PlayerPrefs.SetInt("AmateurProgress", 2);
                }
                else if (currentScore > PlayerPrefs.GetInt("AmateurScore1"))
                {
                    PlayerPrefs.SetInt("AmateurScore1", currentScore);
                }
                
                break;

            case 2:

                if (PlayerPrefs.GetInt("AmateurProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("AmateurScore2", currentScore);

                    if (!PlayerPrefs.HasKey("AmateurProgress"))
                    {
                        PlayerPrefs.SetInt("AmateurProgress", 3);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("AmateurProgress", 3);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("AmateurScore2"))
                {
                    PlayerPrefs.SetInt("AmateurScore2", currentScore);
                }
                
                break;
            case 3:

                if (PlayerPrefs.GetInt("AmateurProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("AmateurScore3", currentScore);

                    if (!PlayerPrefs.HasKey("AmateurProgress"))
                    {
                        PlayerPrefs.SetInt("AmateurProgress", 4);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("AmateurProgress", 4);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("AmateurScore3"))
                {
                    PlayerPrefs.SetInt("AmateurScore3", currentScore);
                }
               
                break;
            case 4:

                if (PlayerPrefs.GetInt("AmateurProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("AmateurScore4", currentScore);

                    if (!PlayerPrefs.HasKey("AmateurProgress"))
                    {
                        PlayerPrefs.SetInt("GameProgress", 2);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("GameProgress", 2);
                    }

                }
                else if (currentScore > PlayerPrefs.GetInt("AmateurScore4"))
                {
                    PlayerPrefs.SetInt("AmateurScore4", currentScore);
                }
               
                break;
        }
    }

    /// <summary>
    /// Follows the same rules as NoviceWinProgress with the Semi keys; clearing round 4 sets
    /// GameProgress to 3.
    /// </summary>
    private void SemiWinProgress()
    {
        switch (PlayerPrefs.GetInt("CurrentRound"))
        {
            case 0:

                if (PlayerPrefs.GetInt("SemiProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("SemiScore0", currentScore);

                    if (!PlayerPrefs.HasKey("SemiProgress"))
                    {
                        PlayerPrefs.SetInt("SemiProgress", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("SemiProgress", 1);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("SemiScore0"))
                {
                    PlayerPrefs.SetInt("SemiScore0", currentScore);
                }
               
                break;
            case 1:

                if (PlayerPrefs.GetInt("SemiProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("SemiScore1", currentScore);
                    PlayerPrefs.SetInt("SemiProgress", 2);
                }
                else if (currentScore > PlayerPrefs.GetInt("SemiScore1"))
                {
                    PlayerPrefs.SetInt("SemiScore1", currentScore);
                }

                break;

            case 2:

                if (PlayerPrefs.GetInt("SemiProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("SemiScore2", currentScore);

                    if (!PlayerPrefs.HasKey("SemiProgress"))
                    {
                        PlayerPrefs.SetInt("SemiProgress", 3);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("SemiProgress", 3);
                    }

                }
                else if (currentScore > PlayerPrefs.GetInt("SemiScore2"))
                {
                    PlayerPrefs.SetInt("SemiScore2", currentScore);
                }

                break;
            case 3:

                if (PlayerPrefs.GetInt("SemiProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("SemiScore3", currentScore);

                    if (!PlayerPrefs.HasKey("SemiProgress"))
                    {
                        PlayerPrefs.SetInt("SemiProgress", 4);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("SemiProgress", 4);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("SemiScore3"))
                {
                    PlayerPrefs.SetInt("SemiScore3", currentScore);
                }
               
                break;
            case 4:

                if (PlayerPrefs.GetInt("SemiProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("SemiScore4", currentScore);

                    if (!PlayerPrefs.HasKey("SemiProgress"))
                    {
                        PlayerPrefs.SetInt("GameProgress", 3);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("GameProgress", 3);
                    }

                }
                else if (currentScore > PlayerPrefs.GetInt("SemiScore4"))
                {
                    PlayerPrefs.SetInt("SemiScore4", currentScore);
                }
               
                break;
        }
    }

    /// <summary>
    /// Follows the same rules as NoviceWinProgress with the Pro keys; clearing round 4 sets
    /// GameProgress to 4.
    /// </summary>
    private void ProWinProgress()
    {
        switch (PlayerPrefs.GetInt("CurrentRound"))
        {
            case 0:

                if (PlayerPrefs.GetInt("ProProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ProScore0", currentScore);

                    if (!PlayerPrefs.HasKey("ProProgress"))
                    {
                        PlayerPrefs.SetInt("ProProgress", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ProProgress", 1);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("ProScore0"))
                {
                    PlayerPrefs.SetInt("ProScore0", currentScore);
                }
               
                break;
            case 1:

                if (PlayerPrefs.GetInt("ProProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ProScore1", currentScore);
                    PlayerPrefs.SetInt("ProProgress", 2);
                }
                else if (currentScore > PlayerPrefs.GetInt("ProScore1"))
                {
                    PlayerPrefs.SetInt("ProScore1", currentScore);
                }
             
                break;

            case 2:

                if (PlayerPrefs.GetInt("ProProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ProScore2", currentScore);

                    if (!PlayerPrefs.HasKey("ProProgress"))
                    {
                        PlayerPrefs.SetInt("ProProgress", 3);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ProProgress", 3);
                    }

                }
                else if (currentScore > PlayerPrefs.GetInt("ProScore2"))
                {
                    PlayerPrefs.SetInt("ProScore2", currentScore);
                }
              
                break;
            case 3:

                if (PlayerPrefs.GetInt("ProProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ProScore3", currentScore);

                    if (!PlayerPrefs.HasKey("ProProgress"))
                    {
                        PlayerPrefs.SetInt("ProProgress", 4);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ProProgress", 4);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("ProScore3"))
                {
                    PlayerPrefs.SetInt("ProScore3", currentScore);
                }
              
                break;
            case 4:

                if (PlayerPrefs.GetInt("ProProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ProScore4", currentScore);

                    if (!PlayerPrefs.HasKey("ProProgress"))
                    {
                        PlayerPrefs.SetInt("GameProgress", 4);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("GameProgress", 4);
                    }

                }
                else if (currentScore > PlayerPrefs.GetInt("ProScore4"))
                {
                    PlayerPrefs.SetInt("ProScore4", currentScore);
                }
              
                break;
        }
    }

    /// <summary>
    /// Follows the same per-round rules with the Champion keys, except that round 4 stores its
    /// score without writing any progress key.
    /// </summary>
    private void ChampionWinProgress()
    {
        switch (PlayerPrefs.GetInt("CurrentRound"))
        {
            case 0:

                if (PlayerPrefs.GetInt("ChampionProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ChampionScore0", currentScore);

                    if (!PlayerPrefs.HasKey("ChampionProgress"))
                    {
                        PlayerPrefs.SetInt("ChampionProgress", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ChampionProgress", 1);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("ChampionScore0"))
                {
                    PlayerPrefs.SetInt("ChampionScore0", currentScore);
                }
               
                break;
            case 1:

                if (PlayerPrefs.GetInt("ChampionProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ChampionScore1", currentScore);
                    PlayerPrefs.SetInt("ChampionProgress", 2);
                }
                else if (currentScore > PlayerPrefs.GetInt("ChampionScore1"))
                {
                    PlayerPrefs.SetInt("ChampionScore1", currentScore);
                }
               
                break;

            case 2:

                if (PlayerPrefs.GetInt("ChampionProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ChampionScore2", currentScore);

                    if (!PlayerPrefs.HasKey("ChampionProgress"))
                    {
                        PlayerPrefs.SetInt("ChampionProgress", 3);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ChampionProgress", 3);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("ChampionScore2"))
                {
                    PlayerPrefs.SetInt("ChampionScore2", currentScore);
                }
               
                break;
            case 3:

                if (PlayerPrefs.GetInt("ChampionProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ChampionScore3", currentScore);

                    if (!PlayerPrefs.HasKey("ChampionProgress"))
                    {
                        PlayerPrefs.SetInt("ChampionProgress", 4);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ChampionProgress", 4);
                    }
                }
                else if (currentScore > PlayerPrefs.GetInt("ChampionScore3"))
                {
                    PlayerPrefs.SetInt("ChampionScore3", currentScore);
                }
              
                break;
            case 4:

                // Because ChampionProgress stays at 4, every clear of round 4 takes this path and
                // overwrites the stored score even when it is lower.
                if (PlayerPrefs.GetInt("ChampionProgress") <= PlayerPrefs.GetInt("CurrentRound"))
                {
                    PlayerPrefs.SetInt("ChampionScore4", currentScore);
                }
                else if (currentScore > PlayerPrefs.GetInt("ChampionScore4"))
                {
                    PlayerPrefs.SetInt("ChampionScore4", currentScore);
                }
               
                break;
        }
    }
}
