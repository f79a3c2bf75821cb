/*
 * Runs a round-based repeat-the-sequence game: each round appends one random index to
 * activeSequence, plays the whole sequence back through Simon's animator, sprites and coach audio,
 * then steps through it again for input. Update polls displayCheck and inputCheck every frame and
 * calls DisplayPhase or InputPhase, which call a ShowActive method once per frame until
 * positionInSequence reaches the sequence length. At that point a popup coroutine takes over.
 * DisplayBeginPopup sets displayCheck, DisplayCompletePopup sets inputCheck, and
 * InputCompletePopup raises difficulty and starts DisplayBeginPopup again. Pacing between steps
 * comes from DisplayWait setting Simon's IdleActive bool after displayDelay, which
 * ShowActiveDisplay reads back as its gate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhaseManager : MonoBehaviour
{
    /// <summary>
    /// Phase flags polled by Update. The popup coroutines set them, and DisplayPhase or InputPhase
    /// clears them once positionInSequence reaches the end of activeSequence.
    /// </summary>
    [HideInInspector] public bool displayCheck;
    [HideInInspector] public bool inputCheck;
    /// <summary>
    /// Raised when playback reaches the end and cleared by DisplayCompletePopup. While it is true,
    /// ShowActiveDisplay does nothing.
    /// </summary>
    [HideInInspector] public bool displayComplete;
    [HideInInspector] public bool inputComplete;
    /// <summary>
    /// Indexed by the values stored in activeSequence, which range from 0 to punches.Length - 1, so
    /// demos must hold at least as many entries as punches.
    /// </summary>
    public Animator[] demos;
    public SpriteRenderer[] punches;
    public Animator[] feedback;
    public Animator simon;
    public Animator gym;
    [HideInInspector] public int punchSelected;
    /// <summary>
    /// Only DisplayBeginPopup changes this list, appending one index per round. positionInSequence
    /// walks it in both phases and is set back to 0 between them.
    /// </summary>
    [HideInInspector] public List<int> activeSequence;
    [HideInInspector] public int positionInSequence;
    [HideInInspector] public int inputInSequence;
    [HideInInspector] public bool gameLaunch;
    /// <summary>
    /// When true, ShowActiveInput counts the current step as answered, advances both counters and
    /// clears the flag again.
    /// </summary>
    [HideInInspector] public bool inputOn;
    [HideInInspector] public bool popupOn;
    /// <summary>
    /// Set by ResetBegin and consumed by the first idle check in ShowActiveDisplay. That check then
    /// keeps displayOn true instead of starting the idle wait.
    /// </summary>
    [HideInInspector] public bool resetCheck;
    /// <summary>
    /// Chooses the stage of ShowActiveDisplay: true shows the current step, false hides it and
    /// waits to advance.
    /// </summary>
    [HideInInspector] public bool displayOn = true;
    public float punchDelay = 1.0f;
    public float idleDelay = 0.25f;
    public float popupDelay = 1.0f;
    /// <summary>
    /// Not read from PlayerPrefs, so DisplayWait always uses this serialized value.
    /// </summary>
    [HideInInspector] public float displayDelay = 1.0f;
    public GameObject idleScreen;
    public GameObject displayBeginPopup;
    public GameObject displayCompleteScreen;
    public GameObject inputCompleteScreen;
    public Animator roundComplete;
    private ComboTimer comboTimer;
    private CoachSimon coachSimon;
    private LevelTimer levelTimer;
    private LevelValues levelValues;
    private PulseCommand pulseCommand;
    private GameManager gameManager;
    private SFXManager sfxManager;
    private UnityAdManager adManager;

    public void Start()
    {
        comboTimer = FindObjectOfType<ComboTimer>();
        coachSimon = FindObjectOfType<CoachSimon>();
        levelTimer = FindObjectOfType<LevelTimer>();
        levelValues = FindObjectOfType<LevelValues>();
        gameManager = FindObjectOfType<GameManager>();
        sfxManager = FindObjectOfType<SFXManager>();
        adManager = FindObjectOfType<UnityAdManager>();

        // PlayerPrefs.GetFloat returns 0 for a missing key, so the inspector defaults are replaced
        // even on a first run. A zero delay makes each WaitForSeconds resume on the next frame.
        punchDelay = PlayerPrefs.GetFloat("PunchDelay");
        idleDelay = PlayerPrefs.GetFloat("IdleDelay");
        popupDelay = PlayerPrefs.GetFloat("PopupDelay");

        positionInSequence = 0;
        inputInSequence = 0;
    }

    private void Update()
    {
        // DisplayPhase runs before the input check, so if both flags were set, one frame would
        // drive both phases.
        if (displayCheck)
        {
            DisplayPhase();
            coachSimon.commandActive = true;
        }

        // The else branch runs on every frame outside the input phase. It pauses the level timer,
        // keeps the combo countdown reset while the game is active and shows the banner.
        if (inputCheck)
        {
            InputPhase();
            coachSimon.commandActive = false;

            // Each Set is paired with a Reset of the opposite trigger, so only one banner
            // direction is left pending in the animator.
            adManager.bannerAd.GetComponent<Animator>().SetTrigger("AdReverse");
            adManager.bannerAd.GetComponent<Animator>().ResetTrigger("AdForward");

            levelTimer.PlayCountdown();
            comboTimer.PlayCountdown();
        }
        else
        {
            if (gameManager.gameActive)
            {
                comboTimer.ResetCountdown();
            }

            levelTimer.PauseCountdown();

            // GetInt also returns 0 when PaidApp was never stored, so the banner is shown by
            // default.
            if (PlayerPrefs.GetInt("PaidApp") == 0)
            {
                adManager.bannerAd.GetComponent<Animator>().SetTrigger("AdForward");
                adManager.bannerAd.GetComponent<Animator>().ResetTrigger("AdReverse");
            }
        }
    }

    public void DisplayPhase()
    {
        // Clearing displayCheck before starting the coroutine stops Update from calling this
        // again, so DisplayCompletePopup starts only once.
        if (positionInSequence >= activeSequence.Count)
        {
            displayComplete = true;
            displayCheck = false;
            StartCoroutine(DisplayCompletePopup());
        }
        else if (positionInSequence < activeSequence.Count)
        {
            ShowActiveDisplay();
        }
    }

    public void ShowActiveDisplay()
    {
        // The displayComplete guard stops any step from replaying after the end was reached but
        // before DisplayCompletePopup resets positionInSequence.
        if (positionInSequence < activeSequence.Count && !displayComplete)
        {
            // Stage one re-runs every frame while displayOn is true. It replays the coach command,
            // sprite, demo and Simon trigger for the current index until Simon's IdleActive is
            // true.
            if (displayOn)
            {
                coachSimon.CoachCommands();
                sfxManager.coachCommand = activeSequence[positionInSequence];
                sfxManager.PlayCoachCommandSFX();
                sfxManager.audioPlay = false;
                punches[activeSequence[positionInSequence]].gameObject.SetActive(true);
                demos[activeSequence[positionInSequence]].SetBool("DemoComplete", true);
                demos[activeSequence[positionInSequence]].SetTrigger("DemoActive");

                switch (activeSequence[positionInSequence])
                {
                    case 0:
                        simon.SetTrigger("LeftHookTrigger");
                        simon.SetTrigger("LeftHookHit");
                        break;
                    case 1:
                        simon.SetTrigger("RightHookTrigger");
                        simon.SetTrigger("RightHookHit");
                        break;
                    case 2:
                        simon.SetTrigger("LeftJabTrigger");
                        simon.SetTrigger("LeftJabHit");
                        break;
                    case 3:
                        simon.SetTrigger("RightJabTrigger");
                        simon.SetTrigger("RightJabHit");
                        break;
                    case 4:
                        simon.SetTrigger("UppercutTrigger");
                        simon.SetTrigger("UppercutHit");
                        break;
                    case 5:
                        simon.SetTrigger("DuckTrigger");
                        simon.SetTrigger("DuckHit");
                        break;
                    default:
                        break;
                }

                // Once IdleActive is true, stage one ends. displayOn goes false and IdleActive is
                // scheduled to turn false after displayDelay. When resetCheck is set, it is only
                // consumed here and stage one repeats on the next frame.
                if (simon.GetBool("IdleActive"))
                {
                    Debug.Log("You are idle");
                    demos[activeSequence[positionInSequence]].ResetTrigger("DemoActive");
                    if (!resetCheck)
                    {
                        displayOn = false;
                        StartCoroutine(DisplayWait(false));
                    }
                    else
                    {
                        resetCheck = false;
                    }
                }
            }

            // Stage two can run in the same frame that stage one cleared displayOn. It hides the
            // sprite and resets the triggers every frame until IdleActive turns false. Example
            // with displayDelay 1.0: step 0 is shown, about one second later step 0 is hidden and
            // positionInSequence becomes 1, and stage one then waits for IdleActive to come back
            // true.
            if (!displayOn)
            {
                sfxManager.audioPlay = true;
                coachSimon.CommandsReset();
                punches[activeSequence[positionInSequence]].gameObject.SetActive(false);
                switch (activeSequence[positionInSequence])
                {
                    case 0:
                        simon.ResetTrigger("LeftHookTrigger");
                        simon.ResetTrigger("LeftHookHit");
                        break;
                    case 1:
                        simon.ResetTrigger("RightHookTrigger");
                        simon.ResetTrigger("RightHookHit");
                        break;
                    case 2:
                        simon.ResetTrigger("LeftJabTrigger");
                        simon.ResetTrigger("LeftJabHit");
                        break;
                    case 3:
                        simon.ResetTrigger("RightJabTrigger");
                        simon.ResetTrigger("RightJabHit");
                        break;
                    case 4:
                        simon.ResetTrigger("UppercutTrigger");
                        simon.ResetTrigger("UppercutHit");
                        break;
                    case 5:
                        simon.ResetTrigger("DuckTrigger");
                        simon.ResetTrigger("DuckHit");
                        // Only the duck step also clears the gym's DuckActive trigger.
                        gym.ResetTrigger("DuckActive");
                        break;
                    default:
                        break;
                }

                // Advancing here and scheduling IdleActive true makes the next step wait another
                // displayDelay before stage one can finish it.
                if (!simon.GetBool("IdleActive"))
                {
                    demos[activeSequence[positionInSequence]].SetBool("DemoComplete", false);
                    StartCoroutine(DisplayWait(true));
                    displayOn = true;
                    positionInSequence++;
                }
            }
        }
    }

    /// <summary>
    /// Shared pacing timer for both phases. Several calls can overlap, and the one that finishes
    /// last decides Simon's IdleActive value.
    /// </summary>
    private IEnumerator DisplayWait(bool idleActive)
    {
        yield return new WaitForSeconds(displayDelay);
        simon.SetBool("IdleActive", idleActive);
    }

    public void InputPhase()
    {
        // Reuses positionInSequence, which DisplayCompletePopup reset to 0, so input walks the
        // same sequence from its start.
        if (positionInSequence >= activeSequence.Count)
        {
            inputComplete = true;
            inputCheck = false;
            StartCoroutine(InputCompletePopup());
        }
        else if (positionInSequence < activeSequence.Count)
        {
            ShowActiveInput();
        }
    }

    public void ShowActiveInput()
    {
        if (positionInSequence < activeSequence.Count)
        {
            // Keeps displayOn true so that the next display phase starts in stage one.
            displayOn = true;
            // Until inputOn is set, the current punch sprite and Simon trigger are re-applied
            // every frame.
            if (!inputOn)
            {
                punches[activeSequence[positionInSequence]].gameObject.SetActive(true);
                switch (activeSequence[positionInSequence])
                {
                    case 0:
                        simon.SetTrigger("LeftHookTrigger");
                        break;
                    case 1:
                        simon.SetTrigger("RightHookTrigger");
                        break;
                    case 2:
                        simon.SetTrigger("LeftJabTrigger");
                        break;
                    case 3:
                        simon.SetTrigger("RightJabTrigger");
                        break;
                    case 4:
                        simon.SetTrigger("UppercutTrigger");
                        break;
                    case 5:
                        simon.SetTrigger("DuckTrigger");
                        break;
                    default:
                        break;
                }
            }
            else if (inputOn)
            {
                punches[activeSequence[positionInSequence]].gameObject.SetActive(false);
                switch (activeSequence[positionInSequence])
                {
                    case 0:
                        simon.ResetTrigger("LeftHookTrigger");
                        break;
                    case 1:
                        simon.ResetTrigger("RightHookTrigger");
                        break;
                    case 2:
                        simon.ResetTrigger("LeftJabTrigger");
                        break;
                    case 3:
                        simon.ResetTrigger("RightJabTrigger");
                        break;
                    case 4:
                        simon.ResetTrigger("UppercutTrigger");
                        break;
                    case 5:
                        simon.ResetTrigger("DuckTrigger");
                        break;
                    default:
                        break;
                }
                // positionInSequence drives the end check in InputPhase, while inputInSequence
                // counts answered steps and is reset in InputCompletePopup.
                inputInSequence++;
                positionInSequence++;
                inputOn = false;
                StartCoroutine(DisplayWait(false));
            }
        }
    }

    /// <summary>
    /// Restarts the display phase over the existing sequence without appending a step. resetCheck
    /// changes the first idle check that follows.
    /// </summary>
    public IEnumerator ResetBegin()
    {
        resetCheck = true;

        // The first launch waits popupDelay before the opening coach command. Later calls play it
        // at once.
        if (!gameLaunch)
        {
            yield return new WaitForSeconds(popupDelay);
            sfxManager.coachCommand = 6;
            sfxManager.PlayCoachCommandSFX();
            gameLaunch = true;
        }
        else
        {
            sfxManager.coachCommand = 6;
            sfxManager.PlayCoachCommandSFX();
        }

        gym.SetBool("DisplayActive", true);
        displayBeginPopup.SetActive(true);
        yield return new WaitForSeconds(popupDelay);
        displayBeginPopup.SetActive(false);
        pulseCommand = displayBeginPopup.gameObject.GetComponent<PulseCommand>();
        pulseCommand.ResetPulse();
        pulseCommand.growthComplete = true;
        // The integer Random.Range excludes its upper bound, so the pick is a valid index from 0
        // to punches.Length - 1.
        punchSelected = UnityEngine.Random.Range(0, punches.Length);
        displayCheck = true;
        displayOn = true;
    }

    public IEnumerator DisplayBeginPopup()
    {
        if (!gameLaunch)
        {
            yield return new WaitForSeconds(popupDelay);
            sfxManager.coachCommand = 6;
            sfxManager.PlayCoachCommandSFX();
            gameLaunch = true;
        }
        else
        {
            sfxManager.coachCommand = 6;
            sfxManager.PlayCoachCommandSFX();
        }

        gym.SetBool("DisplayActive", true);
        displayBeginPopup.SetActive(true);
        yield return new WaitForSeconds(popupDelay);
        displayBeginPopup.SetActive(false);
        pulseCommand = displayBeginPopup.gameObject.GetComponent<PulseCommand>();
        pulseCommand.ResetPulse();
        pulseCommand.growthComplete = true;
        punchSelected = UnityEngine.Random.Range(0, punches.Length);
        // Grows the sequence by one per round. For example, [2, 0] becomes [2, 0, 4] if 4 is
        // drawn, and all of it is played back.
        activeSequence.Add(punchSelected);
        // Waits another popupDelay after hiding the popup before the display phase begins.
        yield return new WaitForSeconds(popupDelay);
        displayCheck = true;
    }

    /// <summary>
    /// Ends playback: it shows the completion screen for popupDelay, then rewinds
    /// positionInSequence and sets inputCheck to start the input phase.
    /// </summary>
    public IEnumerator DisplayCompletePopup()
    {
        coachSimon.CommandsReset();
        sfxManager.coachCommand = 7;
        sfxManager.PlayCoachCommandSFX();
        gym.SetBool("DisplayActive", false);
        displayCompleteScreen.SetActive(true);
        yield return new WaitForSeconds(popupDelay);
        displayCompleteScreen.SetActive(false);
        pulseCommand = displayCompleteScreen.gameObject.GetComponent<PulseCommand>();
        pulseCommand.ResetPulse();
        pulseCommand.growthComplete = true;
        displayComplete = false;
        positionInSequence = 0;
        inputCheck = true;
    }

    /// <summary>
    /// Runs after the last input. It shows the round banner, raises difficulty between two fixed
    /// one-second waits, and loops back into DisplayBeginPopup.
    /// </summary>
    public IEnumerator InputCompletePopup()
    {
        sfxManager.StopTimerSFX();
        roundComplete.SetTrigger("RoundForward");
        coachSimon.CommandsReset();
        sfxManager.coachCommand = 8;
        sfxManager.PlayCoachCommandSFX();
        yield return new WaitForSeconds(1.0f);
        gameManager.GameDifficultyIncrease();
        yield return new WaitForSeconds(1.0f);
        roundComplete.SetTrigger("RoundReverse");
        yield return new WaitForSeconds(popupDelay);
        // The counters are reset after this call, but DisplayBeginPopup yields at least once
        // before it sets displayCheck. That means the reset always lands before the next display
        // phase reads them.
        StartCoroutine(DisplayBeginPopup());
        inputComplete = false;
        positionInSequence = 0;
        inputInSequence = 0;
    }
}
