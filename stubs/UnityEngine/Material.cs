// Stand-in for UnityEngine.Material: a shader and its settings; nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }

        public Shader shader { get; set; }

        public Texture mainTexture { get; set; }

        public Color color { get; set; } = Color.white;

        public int renderQueue { get; set; }
        // The textures by property name; _MainTex is the main texture.
        public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
    }
}
