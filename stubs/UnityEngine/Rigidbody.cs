// Stand-in for UnityEngine.Rigidbody: physics body; no physics runs.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
