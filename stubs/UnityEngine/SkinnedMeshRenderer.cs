// Stand-in for UnityEngine.SkinnedMeshRenderer: a renderer of a skinned model; nothing is drawn.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        // A model comes with its material (the engine's default shader).
        public SkinnedMeshRenderer() { material = new Material(Shader.Find("Standard")); }
    }
}
