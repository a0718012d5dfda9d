// Stand-in for UnityEngine.Networking.DownloadHandler: holds what a UnityWebRequest received.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }
}
