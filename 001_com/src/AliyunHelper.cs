/*
 * Wraps an Aliyun OSS client as a lazily created singleton for uploading and downloading files;
 * Init must run first because it creates the client from GameConfig. Background work, either a
 * thread or an OSS async callback, reports through a one-element string array: empty string means
 * pending, null means failure, and anything else is the result. TryCallback polls that slot every
 * 0.5 s with vp_Timer and then calls the callback from the timer. Downloads wait in downNow and
 * run one at a time; when one finishes, the most recently added item still waiting runs next.
 */
using System;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using Aliyun.OSS;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class AliyunHelper
{
    /// <summary>
    /// Receives the upload ETag, or for downloads "filename#etag", or null on failure.
    /// </summary>
    public delegate void EtagCallback(string eTag);

    private OssClient client;
    public static AliyunHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AliyunHelper();
            }
            return instance;
        }
    }
    static AliyunHelper instance;

    #region 下载

    /// <summary>
    /// One queued download; callbacks from repeated requests for the same file are combined into
    /// etagCallback.
    /// </summary>
    class DownItem
    {
        public string fileToDownload;
        public EtagCallback etagCallback;
        public int w;
        public int h;
    }
    /// <summary>
    /// Capped at 10 entries: adding an 11th drops the oldest one at index 0.
    /// </summary>
    List<DownItem> downNow = new List<DownItem>();
    /// <summary>
    /// True while a download is running, so only one runs at a time.
    /// </summary>
    bool onDownload = false;

    #endregion
    public void Init()
    {
        UnityEngine.Debug.Log("初始化阿里云存储");
        client = new OssClient("http://" + GameConfig.AliYun_endpoint, GameConfig.AliYun_Key, GameConfig.AliYun_Psw);
    }
    /// <summary>
    /// Polling starts before the thread; the upload sends the file under its own file name, and the
    /// callback gets the ETag or null.
    /// </summary>
    public void AsyncPutObject(string filePath, EtagCallback etagCallback)
    {
        string[] eTag = new string[1];
        eTag[0] = string.Empty;
        if (etagCallback != null)
        {
            this.TryCallback(eTag, etagCallback);
        }
        new Thread(() => { this._AsyncPutObject(filePath, eTag); }).Start();
    }
    void _AsyncPutObject(string filePath, string[] eTag)
    {
        try
        {
            using (var fs = File.Open(filePath, FileMode.Open))
            {
                UnityEngine.Debug.Log("AsyncPutObject2   " + filePath);
                var metadata = new ObjectMetadata();
                metadata.CacheControl = "No-Cache";
                metadata.ContentType = "png";
                var r = client.PutObject(GameConfig.AliYun_Bucket, Path.GetFileName(filePath), fs, metadata);
                eTag[0] = r.ETag;
            }
        }
        catch (Exception ex)
        {
            eTag[0] = null;
            UnityEngine.Debug.LogException(ex);
        }
    }
    /// <summary>
    /// 异步下载对象  
    /// </summary>
    public void AsyncGetObject(string fileToDownload, EtagCallback etagCallback, int w = 0, int h = 0)
    {
        // A repeated request for the same file merges its callback; removing it before adding it
        // keeps one delegate from being attached twice.
        var it = downNow.Find(i => i.fileToDownload == fileToDownload);
        if (it == null)
        {
            it = new DownItem();
            it.fileToDownload = fileToDownload;
            it.etagCallback = etagCallback;
            it.w = w;
            it.h = h;
            downNow.Add(it);
            if (downNow.Count > 10)
            {
                downNow.RemoveAt(0);
            }
        }
        else if (it.etagCallback == null)
        {
            it.etagCallback = etagCallback;
        }
        else
        {
            it.etagCallback -= etagCallback;
            it.etagCallback += etagCallback;
        }
        // Starts this item only if no other download is running.
        AsyncGetObject(it);
    }

    void AsyncGetObject(DownItem it)
    {
        if (onDownload)
            return;
        var fileToDownload = it.fileToDownload;
        var etagCallback = it.etagCallback;
        var w = it.w;
        var h = it.h;
        onDownload = true;

        string[] eTag = new string[1] { string.Empty };
        // On completion this clears the flag, removes the item, and starts the last queued item.
        // Callbacks run only on success, and because it.etagCallback is read at that point,
        // callbacks merged during the download are included.
        this.TryCallback(eTag, delegate (string e) {
            onDownload = false;
            downNow.Remove(it);
            if (downNow.Count > 0)
            {
                AsyncGetObject(downNow[downNow.Count - 1]);
            }
            if ((e != null) && (it.etagCallback != null))
            {
                try
                {
                    it.etagCallback(e);
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogException(ex);
                }
            }
        });
        try
        {
            int readLength;
            byte[] buf;
            string directoryName = Path.GetDirectoryName(fileToDownload);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
            var req = new GetObjectRequest(GameConfig.AliYun_Bucket, Path.GetFileName(fileToDownload));
            // When both sizes are positive, OSS resizes the image to exactly w×h and the saved
            // file gets a suffix, so "x.png" at 64x64 becomes "x.png_64_64".
            if (w > 0 && h > 0)
            {
                req.Process = string.Format("image/resize,m_fixed,w_{0},h_{1}", w, h);
                fileToDownload = fileToDownload + "_" + w + "_" + h;
            }
            client.BeginGetObject(req, ar =>
            {
                try
                {
                    OssObject ossObject = client.EndGetObject(ar);
                    using (Stream stream = ossObject.Content)
                    {
                        using (FileStream stream2 = File.Open(fileToDownload, FileMode.Create))
                        {
                            // Copies the object to disk in 4096-byte chunks.
                            buf = new byte[4096];
                            while ((readLength = stream.Read(buf, 0, 4096)) != 0)
                            {
                                stream2.Write(buf, 0, readLength);
                            }
                        }
                    }
                    eTag[0] = Path.GetFileName(fileToDownload) + "#" + ossObject.Metadata.ETag;
                }
                catch (Exception ex)
                {
                    eTag[0] = null;
                    UnityEngine.Debug.LogException(ex);
                }
            }, null);
        }
        catch (Exception)
        {
            // A failure before the request starts also ends polling, with null.
            eTag[0] = null;
        }
    }

    /// <summary>
    /// Reschedules itself every 0.5 s until the slot is no longer empty; null counts as done, so
    /// the callback may receive null.
    /// </summary>
    void TryCallback(string[] eTag, EtagCallback etagCallback)
    {
        vp_Timer.In(0.5f, delegate
        {
            if (eTag[0] != string.Empty)
            {
                etagCallback(eTag[0]);
            }
            else
            {
                this.TryCallback(eTag, etagCallback);
            }
        }, null);
    }

}
