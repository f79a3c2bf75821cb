using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stopwatch for one attempt at a sequence. Counts down from timeStart, ends the game when it hits
/// zero, and starts hint speech at halfway.
/// </summary>
public class ComboTimer : MonoBehaviour
{
    //Timer UI
    public Text timer;
    public Image timerFill;
    public Image timerBackground;
    //References and settings for colour change Countdown
    public Color startColour;
    public Color endColour;
    [HideInInspector]
    public bool timerActive = false;
    [HideInInspector]
    public float count = 0;

    LevelValues levelValues;
    GameManager gameManager;
    SFXManager sfxManager;

    //Added value is for timer fill
    public float clockSpeed = 0.5f;
    //Added value is for timer fill
    public float timeStart = 5f;

    public bool timerCheck = false;
    public bool speechCheck = true;

    public Animator stopwatchAnim;
    public bool animationPlay = true;

    public Text slowSpeechText;
    public Animator slowSpeechBubble;

    // Use this for initialization
    public void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        levelValues = FindObjectOfType<LevelValues>();
        sfxManager = FindObjectOfType<SFXManager>();
        // Stored settings replace the Inspector defaults; if a key has never been saved, the value
        // read is 0.
        clockSpeed = PlayerPrefs.GetFloat("ComboClockSpeed");
        timeStart = PlayerPrefs.GetFloat("ComboTimeStart");

        // With a timeStart of 0 the first tick ends the game, and the fill division by timeStart
        // has no meaning.
        count = timeStart;
    }

    private void Update()
    {
        //If the timer is active, display on the UI
        if (timerActive)
        {
            // Clearing this lets the next PlayCountdown or ResetCountdown fire its stopwatch
            // trigger once.
            animationPlay = false;
            DisplayCountdown();
        }
    }

    //Called on Update when Timer Active == true
    public void DisplayCountdown()
    {
        Countdown();
    }

    //Timer paused - bool to false 
    public void PauseCountdown()
    {
        timerActive = false;
    }

    //Called within PlaySequence within Game Manager
    //Play stopwatch animation - if stopwatch is already playing, stop
    //Else play the cwintdown, start animation and bool set to true
    public void PlayCountdown()
    {
        timerActive = true;
        if (!animationPlay)
        {
            stopwatchAnim.SetTrigger("WatchForward");
            animationPlay = true;
        }
        // Clears any pending reverse trigger so the stopwatch does not flip straight back.
        stopwatchAnim.ResetTrigger("WatchReverse");

    }

    //Timer Owrkings - If the countdown <= 0 lose the game
    //Else, count down timer and convert into User readable display
    //Call first hint methods when time is half complete
    public void Countdown()
    {
        if (count <= 0)
        {
            //Prevents retry before UI has played
            timerActive = false;
            UnityEngine.Analytics.Analytics.CustomEvent("TimeOver");
            // Timing out loses the game and swaps the feedback text for a random slow quote.
            gameManager.GameLose();
            gameManager.coachFeedback.text = gameManager.coachSlowQuotes[Random.Range(0, gameManager.coachSlowQuotes.Length)];

            // Clamped to 0 so the timer sits at zero rather than going negative.
            count = 0;
        }
        else
        {
            //Lower the countdown variable
            count -= clockSpeed * Time.deltaTime;
            //Round the count time to a realistic time display
            timer.text = (1 + Mathf.Floor(count)).ToString();
            //Slider float equals amount of time passed, to show in UI - decreasing
            float timerFillAmount = (timeStart - count) / timeStart;
            //Update the fill
            timerFill.fillAmount = timerFillAmount;
            //Half way through decreasing, start hints - if hint active dont play again
            if (count <= timeStart / 2)
            {
                // Hides the slow hint while the main feedback bubble is showing, so the two
                // bubbles never overlap.
                if (!gameManager.feedbackSpeechBubble.GetBool("SpeechActive"))
                {
                    slowSpeechBubble.GetComponent<Image>().enabled = true;
                    slowSpeechBubble.GetComponentInChildren<Text>().enabled = true;
                    StartCoroutine(SlowDialogue());
                }
                else
                {
                    slowSpeechBubble.GetComponent<Image>().enabled = false;
                    slowSpeechBubble.GetComponentInChildren<Text>().enabled = false;
                }
                //Ensures commands are not skipped - speech text is maintained until speech true again
                speechCheck = false;
                //Used to trigger Warning Stopwatch UI animation
                timerCheck = true;
                // Called every frame past halfway, so SFXManager is expected to avoid restarting
                // the sound.
                sfxManager.PlayTimerSFX();
            }
            else
            {
                speechCheck = true;
                sfxManager.timerPlay = true;
                timerCheck = false;
                sfxManager.StopTimerSFX();
            }
            
            //Used to edit the colour of the background during countdown - 
            timerBackground.color = Color.Lerp(startColour, endColour, timerFillAmount);
        }
    }

    //End of Timer - ResetSlider fill and text
    public void ResetCountdown()
    {
        // Plays the reverse animation only if the forward one has started since the last reset.
        if (!animationPlay)
        {
            stopwatchAnim.SetTrigger("WatchReverse");
            animationPlay = true;
        }
        stopwatchAnim.ResetTrigger("WatchForward");
        PauseCountdown();
        timerBackground.color = startColour;
        timerFill.fillAmount = 0;
        // Refilling count here lets the next PlayCountdown start a full countdown.
        count = timeStart;
    }

    //If gameManager's set speech bubble is not active, play a random quote
    //Finish on trigger parameter
    public IEnumerator SlowDialogue()
    {
        // speechCheck is cleared by Countdown just after the first hint frame, so a new quote is
        // picked only once per half-time pass.
        if (speechCheck)
        {
            slowSpeechText.text = gameManager.coachSlowQuotes[Random.Range(0, gameManager.coachSlowQuotes.Length)];
            slowSpeechBubble.SetTrigger("SpeechForward");
        }
        yield return null;
    }
}
