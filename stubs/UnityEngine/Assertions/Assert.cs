// Stand-in for UnityEngine.Assertions.Assert: a failed check is logged as an error (the namespace is named in using lines).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition)
        {
            if (!condition) Debug.LogError("Assertion failed");
        }
    }
}
