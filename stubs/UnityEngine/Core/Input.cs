// Stand-in for the Unity engine's Input: keys, axes and touches come from the player's typed commands.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Fingers held on the screen: a pointer down on a control button until its pointer up.
        internal static int touches;
        public static int touchCount { get { return touches; } }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        /// <summary>Typed command `key NAME`: the key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        /// <summary>Typed command `axis NAME value`.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void endFrame()
        {
            keysDown.Clear();
        }
        internal static void reset()
        {
            endFrame();
            axes.Clear();
            touches = 0;
        }
    }
}
