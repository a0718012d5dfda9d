// Stand-in for UnityEngine.GUIUtility: the system clipboard, kept in this process.
namespace UnityEngine
{
    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
