// Stand-in for UnityEngine.TextAsset: a text file loaded as an asset.
namespace UnityEngine
{
    /// <summary>
    /// Keeps text and bytes; text drops leading BOM.
    /// </summary>
    public class TextAsset : Object
    {
        readonly string content;
        readonly byte[] data;

        internal TextAsset(string text, byte[] bytes)
        {
            content = text;
            data = bytes;
        }

        public string text { get { return content.Length > 0 && content[0] == '\uFEFF' ? content.Substring(1) : content; } }

        public byte[] bytes { get { return data; } }

        public override string ToString() { return text; }
    }
}
