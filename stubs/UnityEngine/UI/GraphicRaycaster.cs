// Stand-in for UnityEngine.UI.GraphicRaycaster: uGUI's hit tester (the namespace is named in using lines; the game's UI is NGUI, nothing is hit here).
namespace UnityEngine.UI
{
    public class GraphicRaycaster : Behaviour
    {
    }
}
