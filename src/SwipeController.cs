using UnityEngine;

/// <summary>
/// Reads swipes from the pointer. A direction is true for the one frame in which a held pointer
/// moves past the dead zone, while it is still down, so GameManager latches it before the
/// target's OnMouseUp arrives on release.
/// </summary>
public class SwipeController : MonoBehaviour
{
    public float deadZone = 100f;
    [HideInInspector] public bool swipeLeft, swipeRight, swipeUp, swipeDown;

    private bool isDragging = false;
    private Vector3 startTouch;

    private void Update()
    {
        swipeLeft = swipeRight = swipeUp = swipeDown = false;

        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            startTouch = Input.mousePosition;
        }
        else if (!Input.GetMouseButton(0))
        {
            isDragging = false;
        }

        if (isDragging)
        {
            Vector3 swipeDelta = Input.mousePosition - startTouch;

            //Past the dead zone - the larger axis decides the direction, once per press
            if (swipeDelta.magnitude > deadZone)
            {
                if (Mathf.Abs(swipeDelta.x) > Mathf.Abs(swipeDelta.y))
                {
                    swipeLeft = swipeDelta.x < 0;
                    swipeRight = swipeDelta.x > 0;
                }
                else
                {
                    swipeDown = swipeDelta.y < 0;
                    swipeUp = swipeDelta.y > 0;
                }
                isDragging = false;
            }
        }
    }
}
