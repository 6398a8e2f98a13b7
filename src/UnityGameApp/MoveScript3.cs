/*
 * Turns touch swipes into CrossPlatformInput virtual controls. A horizontal swipe sets the
 * Horizontal axis to -1 or 1, a downward swipe presses Space and an upward swipe presses Jump.
 * Each touch yields at most one swipe, and its start is cleared when a touch ends. Jump and Crouch
 * presses are released on the next frame that reads them as down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityGameApp
{
    public class MoveScript3 : MonoBehaviour
    {
        private Touch initialTouch = new Touch();
        private float distance;
        private bool hasSwiped;

        private void Update()
        {
            // A Jump press raised by a swipe is released on the next frame that reads it as down.
            if (CrossPlatformInputManager.GetButtonDown("Jump"))
            {
                CrossPlatformInputManager.SetButtonUp("Jump");
            }

            // Crouch is released the same way as Jump.
            if (CrossPlatformInputManager.GetButtonDown("Crouch"))
            {
                CrossPlatformInputManager.SetButtonUp("Crouch");
            }

            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    // Every touch that begins replaces the start, so with several fingers the one
                    // that began last is measured against.
                    initialTouch = touch;
                }
                if (touch.phase == TouchPhase.Moved && hasSwiped == false)
                {
                    // Start minus current, so a finger moving left gives a positive deltaX. For
                    // example, 300 to 150 gives 150 and sets Horizontal to -1.
                    float deltaX = initialTouch.position.x - touch.position.x;
                    float deltaY = initialTouch.position.y - touch.position.y;
                    // Distance is in screen pixels; a swipe needs more than 100.
                    distance = Mathf.Sqrt((deltaX * deltaX) + (deltaY * deltaY));
                    // Equal x and y movement counts as vertical.
                    bool horizontalSwipe = Mathf.Abs(deltaX) > Mathf.Abs(deltaY);

                    if (distance > 100)
                    {
                        if (horizontalSwipe && deltaX > 0)
                        {
                            // The axis keeps this value; it is not set back to 0 here.
                            CrossPlatformInputManager.SetAxis("Horizontal", -1f);
                        }
                        else if (horizontalSwipe && deltaX <= 0)
                        {
                            CrossPlatformInputManager.SetAxis("Horizontal", 1f);
                        }
                        else if ((horizontalSwipe == false) && deltaY > 0)
                        {
                            CrossPlatformInputManager.SetButtonDown("Space");
                        }
                        else if ((horizontalSwipe == false) && deltaY <= 0)
                        {
                            CrossPlatformInputManager.SetButtonDown("Jump");
                        }

                        // Blocks further swipes from the same touch until a touch ends.
                        hasSwiped = true;
                    }
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    initialTouch = new Touch();
                    hasSwiped = false;
                }
            }
        }
    }
}
