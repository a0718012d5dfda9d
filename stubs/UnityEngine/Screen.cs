// Stand-in for UnityEngine.Screen: a fixed-size screen; sleepTimeout kept.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }

        public static int sleepTimeout { get; set; }
    }
}
