using UnityEngine;

/// <summary>
/// Plays the punch, coach and timer sounds. The three sources are found by tag by MusicManager,
/// which mutes or restores them.
/// </summary>
public class SFXManager : MonoBehaviour
{
    //Audio sources
    public AudioSource sfxSource;
    public AudioSource coachSource;
    public AudioSource timerSource;

    //Punch clips, in move order 0 to 5
    public AudioClip[] punchSFX;
    //Coach lines - 0 to 5 the moves, 6 begin, 7 your turn, 8 round complete
    public AudioClip[] coachSFX;
    public AudioClip successSFX;
    public AudioClip finishSFX;

    //Set by PhaseManager and GameManager before each call
    [HideInInspector] public int coachCommand;
    [HideInInspector] public int punchSelected;
    //Cleared by PhaseManager once a move's line has played, so it is said once per move
    [HideInInspector] public bool audioPlay = true;
    //Cleared once the timer warning starts, set back by ComboTimer in the first half of the count
    [HideInInspector] public bool timerPlay = true;

    //Called every frame of the display phase - only plays while audioPlay is true
    public void PlayCoachCommandSFX()
    {
        if (audioPlay)
        {
            coachSource.PlayOneShot(coachSFX[coachCommand]);
        }
    }

    public void PlayPunchSFX()
    {
        sfxSource.PlayOneShot(punchSFX[punchSelected]);
    }

    //Called every frame past half time - starts the warning once
    public void PlayTimerSFX()
    {
        if (timerPlay)
        {
            timerSource.Play();
            timerPlay = false;
        }
    }

    public void StopTimerSFX()
    {
        timerSource.Stop();
    }

    public void PlayFinishSFX()
    {
        sfxSource.PlayOneShot(finishSFX);
    }
}
