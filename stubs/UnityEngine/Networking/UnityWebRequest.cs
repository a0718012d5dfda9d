// Stand-in for UnityEngine.Networking.UnityWebRequest: a GET of a file path, file:// or loopback http:// URL; Send starts it and returns the operation a coroutine waits on.
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : System.IDisposable
    {
        Task<WebFetch> fetch;

        public UnityWebRequest(string url)
        {
            this.url = url;
            downloadHandler = new DownloadHandler();
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public string url { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public AsyncOperation Send()
        {
            fetch = WebFetch.Start(url, null);
            DownloadHandler handler = downloadHandler;
            return new AsyncOperation(fetch.ContinueWith(t => { if (handler != null) handler.data = t.Result.data; }));
        }

        public bool isDone { get { return fetch != null && fetch.IsCompleted; } }

        public string error { get { return isDone ? fetch.Result.error : null; } }

        public long responseCode { get { return isDone ? fetch.Result.responseCode : 0; } }

        public float downloadProgress { get { return isDone ? 1f : 0f; } }

        public void Dispose() { }
    }
}
