// Stand-in for UnityEngine.SkinnedMeshRenderer: a renderer of a skinned model; nothing is drawn.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
