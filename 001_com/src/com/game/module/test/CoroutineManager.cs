using System.Collections;

namespace com.game.module.test
{
    /// <summary>Runs a coroutine for code that is no MonoBehaviour, on TaskManager's host object.</summary>
    public static class CoroutineManager
    {
        public static CoroutineTask StartCoroutine(IEnumerator routine, bool autoStart = true)
        {
            return new CoroutineTask(routine, autoStart);
        }

        public static void StopCoroutine(CoroutineTask task)
        {
            if (task != null)
            {
                task.Stop();
            }
        }
    }
}
