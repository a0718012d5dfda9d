// Stand-in for UnityEngine.Input: no keyboard or touch; the mouse button is up only in the frame after the player's tap (EngineLoop.Tap).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static Vector3 acceleration { get { return Vector3.zero; } }

        public static bool GetKey(KeyCode key) { return false; }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static bool GetMouseButton(int button) { return false; }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && EngineLoop.Tapped != null; }

        public static float GetAxis(string axisName) { return 0f; }
    }
}
