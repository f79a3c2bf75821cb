using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour {

    GameManager gameManager;
    public int buttonValue;
    //Used for command ratio addition - when sloppy or jab add to total
    public bool sloppyCheck = false;
    public bool jabCheck = false;

	// Use this for initialization
	void Start ()
    {
        // Assumes exactly one GameManager in the scene; if none exists, taps throw a null
        // reference.
        gameManager = FindObjectOfType<GameManager>();
	}

   /// <summary>
   /// Needs a collider on this object, since OnMouseUp only fires for colliders.
   /// </summary>
   public void OnMouseUp()
    {
        //Confirms which animation/correct answer checks to play dependant on the button's value when active
        gameManager.ButtonPressed(buttonValue, sloppyCheck, jabCheck);
    }
}
