// Stand-in for UnityEngine.Animator: keeps the parameters set on it; no state machine runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public bool applyRootMotion { get; set; }

        public void SetInteger(string name, int value) { integers[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }
}
