// Stand-in for UnityEngine.Profiling.Profiler: named timing samples; nothing is measured here (the namespace is named in using lines).
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }

        public static void EndSample() { }
    }
}
