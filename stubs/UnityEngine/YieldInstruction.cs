// Stand-in for UnityEngine.YieldInstruction: base of what a coroutine can wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
