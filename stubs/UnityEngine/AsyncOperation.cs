// Stand-in for UnityEngine.AsyncOperation: background work a coroutine can wait on until isDone.
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        readonly Task work;
        readonly bool doneAlready;

        internal AsyncOperation(Task work) { this.work = work; }

        internal AsyncOperation(bool done) { doneAlready = done; }

        public bool isDone { get { return doneAlready || (work != null && work.IsCompleted); } }

        public float progress { get { return isDone ? 1f : 0f; } }
    }
}
