// Stand-in for UnityEngine.WaitForSeconds: a coroutine resumes once Time.time has moved on by the given seconds.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
