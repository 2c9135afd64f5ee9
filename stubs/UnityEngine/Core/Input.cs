// Stand-in for the Unity engine's Input: keys, axes and buttons come from the player's typed commands.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> buttons = new HashSet<string>();
        private static readonly HashSet<string> buttonsDown = new HashSet<string>();
        private static readonly HashSet<string> buttonsUp = new HashSet<string>();

        // Fingers held on the screen: a pointer down on a control button until its pointer up.
        internal static int touches;
        public static int touchCount { get { return touches; } }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }

        /// <summary>Typed command `key NAME`: the key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        /// <summary>Typed command `axis NAME value`.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        /// <summary>Typed commands `press NAME` / `release NAME`.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            if (down && buttons.Add(buttonName)) buttonsDown.Add(buttonName);
            if (!down && buttons.Remove(buttonName)) buttonsUp.Add(buttonName);
        }

        internal static void endFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
        }
        internal static void reset()
        {
            endFrame();
            axes.Clear();
            buttons.Clear();
            touches = 0;
        }
    }
}
