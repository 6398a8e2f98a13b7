/*
 * Detects swipes and taps and sends them by SendMessage to every object in MessageTarget, using
 * the method names HeroController defines. A swipe is decided once the tracked finger moves more
 * than minDistance from its start. Any touch that ends without a swipe is sent as a tap. The send
 * flags suppress single directions, but a suppressed swipe still counts as a swipe.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityGameApp
{
    public class SwipeHandler2 : MonoBehaviour
    {
        private static class Events
        {
            public const string OnSwipeRight = "OnSwipeRight";
            public const string OnSwipeLeft = "OnSwipeLeft";
            public const string OnSwipeUp = "OnSwipeUp";
            public const string OnSwipeDown = "OnSwipeDown";
            public const string OnTap = "OnTap";
        }

        /// <summary>
        /// Assigned in the inspector; every listed object receives every event sent.
        /// </summary>
        public List<GameObject> MessageTarget;
        public bool sendUpMessage = true;
        public bool sendDownMessage = true;
        public bool sendLeftMessage = true;
        public bool sendRightMessage = true;

        private Touch startTouch = new Touch();
        private float distance;
        /// <summary>
        /// Screen pixels the finger must move before a swipe is recognised.
        /// </summary>
        private float minDistance = 100f;
        private bool hasSwiped;

        private void Update()
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    startTouch = touch;
                }

                // Only the finger that began most recently is tracked, matched by fingerId.
                if (touch.phase == TouchPhase.Moved && hasSwiped == false &&  (startTouch.fingerId == touch.fingerId))
                {
                    // Start minus current, so a positive deltaX means the finger moved left and
                    // OnSwipeLeft is sent.
                    float deltaX = startTouch.position.x - touch.position.x;
                    float deltaY = startTouch.position.y - touch.position.y;
                    distance = Mathf.Sqrt((deltaX * deltaX) + (deltaY * deltaY));

                    if (distance > minDistance)
                    {
                        // Equal x and y movement counts as vertical.
                        bool horizontalSwipe = Mathf.Abs(deltaX) > Mathf.Abs(deltaY);

                        if (horizontalSwipe && deltaX > 0 && sendLeftMessage)
                        {
                            // DontRequireReceiver lets targets without a matching method ignore
                            // the message without an error.
                            MessageTarget.ForEach(t => t.SendMessage(Events.OnSwipeLeft, SendMessageOptions.DontRequireReceiver));
                        }
                        else if (horizontalSwipe && deltaX <= 0 && sendRightMessage)
                        {
                            MessageTarget.ForEach(t => t.SendMessage(Events.OnSwipeRight, SendMessageOptions.DontRequireReceiver));
                        }
                        else if ((horizontalSwipe == false) && deltaY > 0 && sendDownMessage)
                        {
                            MessageTarget.ForEach(t => t.SendMessage(Events.OnSwipeDown, SendMessageOptions.DontRequireReceiver));
                        }
                        else if ((horizontalSwipe == false) && deltaY <= 0 && sendUpMessage)
                        {
                            MessageTarget.ForEach(t => t.SendMessage(Events.OnSwipeUp, SendMessageOptions.DontRequireReceiver));
                        }
                        // Set even when the direction's flag stopped the message. A left swipe
                        // with sendLeftMessage off fails every branch, sends nothing, and also
                        // sends no tap when the touch ends.
                        hasSwiped = true;
                    }
                }

                // The Ended phase of any finger clears the state, not only the tracked finger; a
                // touch that ends without a swipe is a tap.
                if (touch.phase == TouchPhase.Ended)
                {
                    // A touch counts as a tap when it never moved more than minDistance from its
                    // start.
                    if (hasSwiped == false)
                    {
                        MessageTarget.ForEach(t => t.SendMessage(Events.OnTap, SendMessageOptions.DontRequireReceiver));
                    }
                    startTouch = new Touch();
                    hasSwiped = false;
                }
            }
        }
    }
}
