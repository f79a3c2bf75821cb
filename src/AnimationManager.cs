/*
 * Resets the game's time scale to normal on start and fires the menu's reverse animation.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    public Animator menuAnim;

    private void Start()
    {
        Time.timeScale = 1;
    }

    public void MenuPlayReverse()
    {
        menuAnim.SetTrigger("MenuReverse");
    }
}
