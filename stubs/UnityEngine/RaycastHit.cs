// Stand-in for UnityEngine.RaycastHit: what a ray hit (no physics runs: only the object the player taps).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Collider collider { get; set; }

        internal Transform hitTransform;

        public Transform transform { get { return hitTransform ?? (collider == null ? null : collider.transform); } }
    }
}
