using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the miss, sloppy and perfect feedback animators, one per array slot, for GameManager to
/// play.
/// </summary>
public class FeedbackManager : MonoBehaviour {

    //Animation objects, fed by GameManager
    public Animator[] feedbackMiss;
    public Animator[] feedbackSloppy;
    public Animator[] feedbackPerfect;
}
