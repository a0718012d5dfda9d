// Stand-in for UnityEngine.Font: a font asset; no glyphs are rendered.
namespace UnityEngine
{
    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size) { }
    }
}
