// Stand-in for UnityEngine.RaycastHit: what a ray hit (no physics runs: never filled).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Collider collider { get; set; }

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
}
