// Stand-in helper (no Unity type): fetches what WWW and UnityWebRequest ask for. Plain paths and file:// read the file at once (done before the caller's next line, never in a race with it); http(s):// only to this machine (loopback), in the background; any other host is refused with an error.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class WebFetch
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public byte[] data = new byte[0];
        public string error;
        public long responseCode;

        public static Task<WebFetch> Start(string url, byte[] postData)
        {
            if (LocalPath(url) != null) return Task.FromResult(Run(url, postData).Result);
            return Task.Run(() => Run(url, postData));
        }

        static async Task<WebFetch> Run(string url, byte[] postData)
        {
            WebFetch result = new WebFetch();
            try
            {
                string path = LocalPath(url);
                if (path != null)
                {
                    if (File.Exists(path)) result.data = File.ReadAllBytes(path);
                    else result.error = "Couldn't open file " + path;
                    return result;
                }
                Uri uri;
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                {
                    result.error = "unsupported URL " + url;
                    return result;
                }
                if (!IsLoopback(uri.Host))
                {
                    result.error = "Cannot connect to destination host " + uri.Host + " (the engine stand-in reaches only this machine)";
                    return result;
                }
                HttpResponseMessage response = postData == null
                    ? await http.GetAsync(uri)
                    : await http.PostAsync(uri, new ByteArrayContent(postData));
                result.responseCode = (long)response.StatusCode;
                result.data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) result.error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                result.error = e.Message;
            }
            return result;
        }

        internal static string LocalPath(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return Uri.UnescapeDataString(url.Substring(7));
            return url.Contains("://") ? null : url;
        }

        static bool IsLoopback(string host)
        {
            IPAddress address;
            if (host == "localhost") return true;
            return IPAddress.TryParse(host.Trim('[', ']'), out address) && IPAddress.IsLoopback(address);
        }
    }
}
