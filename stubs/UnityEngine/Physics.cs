// Stand-in for UnityEngine.Physics: no physics scene here, so a ray hits nothing but the object the player taps (EngineLoop.Tap).
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            GameObject tapped = EngineLoop.Tapped;
            hitInfo = new RaycastHit { hitTransform = tapped == null ? null : tapped.transform };
            return tapped != null;
        }
    }
}
