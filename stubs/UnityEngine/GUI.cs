// Stand-in for UnityEngine.GUI: immediate-mode debug buttons and boxes; nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static Color backgroundColor { get; set; } = Color.white;

        public static Color contentColor { get; set; } = Color.white;

        public static bool Button(Rect position, string text) { return false; }

        public static void Box(Rect position, string text) { }
    }
}
