// Stand-in for UnityEngine.WWW: reads a file path or file:// URL at once, fetches a loopback http:// URL in the background; a coroutine waits on it until isDone.
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Wraps a WebFetch task; progress and uploadProgress jump from 0 to 1, unlike Unity's
    /// fractional ones; error, bytes and text block until the fetch ends.
    /// </summary>
    public class WWW : System.IDisposable
    {
        readonly Task<WebFetch> fetch;
        AssetBundle bundle;

        public WWW(string url) : this(url, (byte[])null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            fetch = WebFetch.Start(url, postData);
        }

        public string url { get; private set; }

        public bool isDone { get { return fetch.IsCompleted; } }

        WebFetch Result { get { return fetch.Result; } }

        public string error { get { return Result.error; } }

        public byte[] bytes { get { return Result.data; } }

        public int bytesDownloaded { get { return isDone ? Result.data.Length : 0; } }

        public float progress { get { return isDone ? 1f : 0f; } }

        public float uploadProgress { get { return isDone ? 1f : 0f; } }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && error == null) bundle = AssetBundle.FromBytes(url, bytes);
                return bundle;
            }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        public void Dispose() { }
    }
}
