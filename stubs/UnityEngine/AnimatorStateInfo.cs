// Stand-in for UnityEngine.AnimatorStateInfo: the state an Animator is in (none runs: empty).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float length { get; set; }

        public bool loop { get; set; }
    }
}
