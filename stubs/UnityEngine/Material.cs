// Stand-in for UnityEngine.Material: a shader and its settings; nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader { get; set; }
    }
}
