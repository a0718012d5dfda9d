// Stand-in for UnityEngine.AnimationEvent: a function a clip would call at a time.
namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public string stringParameter;
    }
}
