// Stand-in for the Aliyun OSS SDK's OssClient: puts and gets objects over plain HTTP at <endpoint>/<bucket>/<key>
// (no signing); the endpoint comes from the game's settings, so a run points it at a local server.
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Aliyun.OSS
{
    public class OssClient
    {
        static readonly HttpClient http = new HttpClient();
        readonly string endpoint;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            this.endpoint = endpoint.TrimEnd('/');
        }

        string Url(string bucketName, string key, string process = null)
        {
            return endpoint + "/" + bucketName + "/" + Uri.EscapeDataString(key) + (process == null ? "" : "?x-oss-process=" + Uri.EscapeDataString(process));
        }

        public PutObjectResult PutObject(string bucketName, string key, Stream content, ObjectMetadata metadata)
        {
            var body = new MemoryStream();
            content.CopyTo(body);
            byte[] bytes = body.ToArray();
            var request = new HttpRequestMessage(HttpMethod.Put, Url(bucketName, key)) { Content = new ByteArrayContent(bytes) };
            if (metadata.ContentType != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", metadata.ContentType);
            if (metadata.CacheControl != null) request.Headers.TryAddWithoutValidation("Cache-Control", metadata.CacheControl);
            // A failed request throws HttpRequestException here, where the SDK throws its
            // OssException.
            http.Send(request).EnsureSuccessStatusCode();
            return new PutObjectResult { ETag = Convert.ToHexString(MD5.HashData(bytes)) };
        }

        public IAsyncResult BeginGetObject(GetObjectRequest getObjectRequest, AsyncCallback callback, object state)
        {
            Task<OssObject> task = Task.Run(async () =>
            {
                var response = await http.GetAsync(Url(getObjectRequest.BucketName, getObjectRequest.Key, getObjectRequest.Process));
                response.EnsureSuccessStatusCode();
                byte[] bytes = await response.Content.ReadAsByteArrayAsync();
                string etag = response.Headers.ETag?.Tag.Trim('"') ?? Convert.ToHexString(MD5.HashData(bytes));
                return new OssObject { Content = new MemoryStream(bytes), Metadata = new ObjectMetadata { ETag = etag } };
            });
            // The state argument is ignored: the returned task's AsyncState is null, while the
            // SDK's IAsyncResult carries state through to the callback.
            if (callback != null) task.ContinueWith(t => callback(t));
            return task;
        }

        public OssObject EndGetObject(IAsyncResult asyncResult)
        {
            return ((Task<OssObject>)asyncResult).GetAwaiter().GetResult();
        }
    }

    public class GetObjectRequest
    {
        public GetObjectRequest(string bucketName, string key)
        {
            BucketName = bucketName;
            Key = key;
        }

        public string BucketName { get; }
        public string Key { get; }
        public string Process { get; set; }
    }

    public class ObjectMetadata
    {
        public string CacheControl { get; set; }
        public string ContentType { get; set; }
        public string ETag { get; set; }
    }

    public class PutObjectResult
    {
        public string ETag { get; set; }
    }

    public class OssObject
    {
        public Stream Content { get; set; }
        public ObjectMetadata Metadata { get; set; }
    }
}
