// A small working replacement of the standard assets' CrossPlatformInput (outside code): virtual
// axes and buttons that SetAxis, SetButtonDown and SetButtonUp change and the getters read back.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();

        public static void SetAxis(string name, float value) => axes[name] = value;

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;

        public static void SetButtonDown(string name) => buttons[name] = true;

        public static void SetButtonUp(string name) => buttons[name] = false;

        public static bool GetButtonDown(string name) => buttons.TryGetValue(name, out bool down) && down;

        /// <summary>
        /// True once a button has been released and not pressed since.
        /// </summary>
        public static bool GetButtonUp(string name) => buttons.TryGetValue(name, out bool down) && !down;

        public static void Reset()
        {
            axes.Clear();
            buttons.Clear();
        }
    }
}
