// Stand-in for the Unity engine (not the engine): the mouse, the keys and the screen, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { W, A, S, D, UpArrow, DownArrow }

    public static class Input
    {
        private static bool held, down;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static void SetMouseButton(bool value)
        {
            down = value && !held;
            held = value;
        }

        public static void SetKey(KeyCode key, bool value)
        {
            if (value) keys.Add(key);
            else keys.Remove(key);
        }

        internal static void EndFrame() => down = false;

        internal static void Clear()
        {
            held = down = false;
            keys.Clear();
            mousePosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Fixed at 1920 by 1080 in this stub, whereas Unity reports the real screen or window size.
    /// </summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
