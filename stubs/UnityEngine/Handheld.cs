// Stand-in for UnityEngine.Handheld: device features; this host does not vibrate.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
