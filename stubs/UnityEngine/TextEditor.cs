// Stand-in for UnityEngine.TextEditor: Copy puts its content's text on the clipboard (GUIUtility.systemCopyBuffer).
namespace UnityEngine
{
    public class TextEditor
    {
        public GUIContent content = new GUIContent();

        public void OnFocus()
        {
        }

        public void Copy()
        {
            GUIUtility.systemCopyBuffer = content.text;
        }
    }
}
