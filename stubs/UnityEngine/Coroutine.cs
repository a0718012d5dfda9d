// Stand-in for UnityEngine.Coroutine: a running IEnumerator with its nested routines and what it waits on; advanced once a frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeAt;
        int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        bool Ready()
        {
            object w = waitingOn;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= resumeAt;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).done;
            // Any other yielded value waits until the next frame here. After WaitForEndOfFrame,
            // Unity resumes in the same frame, once that frame is rendered.
            return true;
        }

        internal void Step()
        {
            if (done || steppedFrame == Time.frameCount || !Ready()) return;
            steppedFrame = Time.frameCount;
            waitingOn = null;
            while (stack.Count > 0 && !done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    stack.Push((IEnumerator)current);
                    continue;
                }
                waitingOn = current;
                if (current is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                return;
            }
            done = true;
        }
    }
}
