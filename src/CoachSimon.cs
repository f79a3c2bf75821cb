using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coach's command text for the current step of the active sequence and hides all
/// commands between sequences.
/// </summary>
public class CoachSimon : MonoBehaviour {

    //Command Objects
    public GameObject leftHookCommand;
    public GameObject rightHookCommand;
    public GameObject leftjabCommand;
    public GameObject rightJabCommand;
    public GameObject uppercutCommand;
    public GameObject duckCommand;
    //Active check - activates the correct command on play
    public bool commandActive;
    //Needed to confirm which command is needed, using PhaseManager check
    public PhaseManager phaseManager;

    PulseCommand pulseCommand;

    // Use this for initialization
    public void Start()
    {
        // Requires phaseManager to be assigned in the Inspector; this line only re-fetches the
        // same component from that object.
        phaseManager = phaseManager.gameObject.GetComponent<PhaseManager>();

    }

    //Called within PlaySequence method
    public void CoachCommands()
    {
        // Does nothing while commandActive is false, so callers must set it before asking for a
        // command.
        if (commandActive)
        {
            //Depending on the Active Sequence of the game, check the active command
            switch (phaseManager.activeSequence[phaseManager.positionInSequence])
            {
                //Activate the left hook command
                case 0:
                    leftHookCommand.SetActive(true);
                    pulseCommand = leftHookCommand.gameObject.GetComponent<PulseCommand>();
                    // Each command object needs a PulseCommand component, or this line throws.
                    pulseCommand.growthComplete = true;
                    break;
                //Activate the right hook command
                case 1:
                    rightHookCommand.SetActive(true);
                    pulseCommand = rightHookCommand.gameObject.GetComponent<PulseCommand>();
                    pulseCommand.growthComplete = true;
                    break;
                //Activate the left jab command
                case 2:
                    leftjabCommand.SetActive(true);
                    pulseCommand = leftjabCommand.gameObject.GetComponent<PulseCommand>();
                    pulseCommand.growthComplete = true;
                    break;
                //Activate the right jab command
                case 3:
                    rightJabCommand.SetActive(true);
                    pulseCommand = rightJabCommand.gameObject.GetComponent<PulseCommand>();
                    pulseCommand.growthComplete = true;
                    break;
                //Activate the uppercut command
                case 4:
                    uppercutCommand.SetActive(true);
                    pulseCommand = uppercutCommand.gameObject.GetComponent<PulseCommand>();
                    pulseCommand.growthComplete = true;
                    break;
                //Activate the duck command
                case 5:
                    duckCommand.SetActive(true);
                    pulseCommand = duckCommand.gameObject.GetComponent<PulseCommand>();
                    pulseCommand.growthComplete = true;
                    break;
            }
        }
    }
    //Called to reset all commands at the end of each sequence
    public void CommandsReset()
    {
        // Every command is hidden, whichever was shown, so no text from the last sequence stays
        // visible.
        leftHookCommand.SetActive(false);
        rightHookCommand.SetActive(false);
        leftjabCommand.SetActive(false);
        rightJabCommand.SetActive(false);
        uppercutCommand.SetActive(false);
        duckCommand.SetActive(false);

        pulseCommand = leftHookCommand.gameObject.GetComponent<PulseCommand>();
        // Zero scale and zero delay put each command back at its start state, so it grows again
        // the next time it is shown.
        pulseCommand.transform.localScale = Vector3.zero;
        pulseCommand.textGrowDelay = 0;

        pulseCommand = rightHookCommand.gameObject.GetComponent<PulseCommand>();
        pulseCommand.transform.localScale = Vector3.zero;
        pulseCommand.textGrowDelay = 0;

        pulseCommand = leftjabCommand.gameObject.GetComponent<PulseCommand>();
        pulseCommand.transform.localScale = Vector3.zero;
        pulseCommand.textGrowDelay = 0;

        pulseCommand = rightJabCommand.gameObject.GetComponent<PulseCommand>();
        pulseCommand.transform.localScale = Vector3.zero;
        pulseCommand.textGrowDelay = 0;

        pulseCommand = uppercutCommand.gameObject.GetComponent<PulseCommand>();
        pulseCommand.transform.localScale = Vector3.zero;
        pulseCommand.textGrowDelay = 0;

        pulseCommand = duckCommand.gameObject.GetComponent<PulseCommand>();
        pulseCommand.transform.localScale = Vector3.zero;
        pulseCommand.textGrowDelay = 0;
    }
}
