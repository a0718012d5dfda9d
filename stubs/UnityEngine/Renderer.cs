// Stand-in for UnityEngine.Renderer: the materials a visible object would be drawn with; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] list = new Material[0];

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return list.Length > 0 ? list[0] : null; }
            set { list = new[] { value }; }
        }

        public Material[] materials { get { return list; } set { list = value ?? new Material[0]; } }
    }
}
