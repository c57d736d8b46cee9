// Stands in for the Unity engine: UnityEngine.Input. The host or a test sets the touches, the mouse position, the buttons
// and the text typed in a frame.
namespace UnityEngine
{
    public static class Input
    {
        private static readonly bool[] _held = new bool[3], _down = new bool[3], _up = new bool[3];

        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Vector3 mousePosition { get; set; }
        // Typed this frame: '\b' erases, '\n' confirms.
        public static string inputString { get; set; } = "";

        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return _held[button]; }
        public static bool GetMouseButtonDown(int button) { return _down[button]; }
        public static bool GetMouseButtonUp(int button) { return _up[button]; }

        // Presses or releases a button; GetMouseButtonDown/Up then report it until the end of the next frame.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed == _held[button]) return;
            _held[button] = pressed;
            (pressed ? _down : _up)[button] = true;
        }

        internal static void EndFrame()
        {
            global::System.Array.Clear(_down, 0, 3);
            global::System.Array.Clear(_up, 0, 3);
            inputString = "";
        }
    }
}
