// Stand-in for the Unity engine's input (Input, Touch, TouchPhase, KeyCode): not the engine; the
// example sets the touches and held keys for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public enum KeyCode
    {
        Escape,
        Home,
        Menu
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    }
}
