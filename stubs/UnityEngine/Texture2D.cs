// Stand-in for UnityEngine.Texture2D: a texture whose image bytes are kept but not decoded.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        byte[] image;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            image = data;
            return data != null && data.Length > 0;
        }
    }
}
