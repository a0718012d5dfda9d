// Stand-in for UnityEngine.Collider: a shape for hit tests; nothing collides.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
