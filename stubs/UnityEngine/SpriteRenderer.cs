// Stand-in for UnityEngine.SpriteRenderer: a 2D sprite's renderer with its sorting layer and order; nothing is drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
