using UnityEngine;

public class AnimationTrigger : StateMachineBehaviour {

    //When a button is pressed, play its animation only and no idle
    public bool isIdle;
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
        int layerIndex)
    {
        // Leaving a non-idle state turns idle back on; leaving the idle state turns it off, so
        // only the pressed button's animation plays.
        if (!isIdle)
        {
            animator.SetBool ("IdleActive", true);
        }
        else
        {
            animator.SetBool("IdleActive", false);
        }
    }

}
