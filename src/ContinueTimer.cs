using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown on the lose screen; when it runs out, the lose panel closes and the restart panel
/// opens.
/// </summary>
public class ContinueTimer : MonoBehaviour
{
    //UI Text, sliders and images
    public Image timerFill;
    [HideInInspector]
    public bool timerActive = false;

    /// <summary>
    /// Overwritten in Start by a scene search, so an Inspector value is not kept.
    /// </summary>
    public GameManager gameManager;

    //Set start values
    public float clockSpeed = 0.5f;
    //Added value is for timer fill
    public float timeStart = 5f;
    //Added value is for timer fill
    [HideInInspector]
    public float count = 5f;

    //Needs to be set for every restart
    private void Start()
    {
        // The count is refilled when the scene loads; ResetCountdown refills it between uses.
        count = timeStart;
        gameManager = FindObjectOfType<GameManager>();
    }

    private void Update()
    {
        //If the timer is active, display on the UI
        if (timerActive)
        {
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

    //Timer plays - bool to true
    public void PlayCountdown()
    {
        timerActive = true;
    }

    //Timer Owrkings - If the countdown <= 0 - Retry game
    //Else, count down timer and update the fill
    public void Countdown()
    {
        if (count <= 0)
        {
            // Stays on this branch every frame until paused or reset, so these panel changes
            // repeat each frame.
            gameManager.failValue = 1;
            gameManager.restartPanel.SetActive(true);
            gameManager.losePanelObj.SetActive(false);
            count = 0;
        }
        else
        {
            //Lower the countdown variable
            count -= clockSpeed * Time.deltaTime;
            //Slider float equals amount of time passed, to show in UI - decreasing
            float timerFillAmount = (timeStart - count) / timeStart;
            //Update the fill
            timerFill.fillAmount = timerFillAmount;

        }
    }

    //End of Timer - Reset Slider fill
    public void ResetCountdown()
    {
        PauseCountdown();
        timerFill.fillAmount = 0;
        count = timeStart;
    }

}
