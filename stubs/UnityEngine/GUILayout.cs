// Stand-in for UnityEngine.GUILayout: immediate-mode debug layout; nothing is drawn.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }
}
