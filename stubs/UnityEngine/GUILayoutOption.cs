// Stand-in for UnityEngine.GUILayoutOption: a layout option of GUILayout; nothing is drawn.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
    }
}
