// Stand-in for UnityEngine.Sprite: a 2D image asset; nothing is drawn.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
