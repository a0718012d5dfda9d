/*
 * When the locally recorded data version differs from the app version, this code downloads that
 * version's zip package over a hand-written HTTP/1.1 socket request and extracts it into the
 * persistent data folder. SetPkgConfig fills the package list from XML. CheckUpdate then picks
 * this version's entry and either reuses an already complete zip or starts the DownloadFromHttp
 * coroutine. DownloadHelp downloads on its own thread, resuming a partial file with a Range
 * header, while the coroutine polls it each frame and then starts UpdateDownLoad on a worker
 * thread. The worker writes extractProgress and unzipDone, and Update on the main thread reads
 * them to report progress and finally store the version in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;

using System.IO;


using Ionic.Zip;
using System.Text;
using System.Collections.Generic;

using System.Threading;
using System.Net.Sockets;
using System.Net;
using Ionic.Crc;
using System.Net.NetworkInformation;

/// <summary>
/// Singleton component: Instance stays null until Start runs, so callers must not use it from
/// another object's Awake.
/// </summary>
public class UpdateDataManager : MonoBehaviour {
    /// <summary>
    /// Stages of an update; COMPLETE is also the idle state that UpdateProgress starts in.
    /// </summary>
    public enum UPDATE_PROGRESS_TYPE
    {
        DOWNLOADING = 0x01,
        UNZIPING = 0x02,
        COMPLETE = 0X03
    }

    private static UpdateDataManager instance;
    private string LocalUpdateZipPath;
    private string LocalVersionPath;

    private string LocalPersistentDataPath;

    /// <summary>
    /// PlayerPrefs key holding the app version whose package was last fully extracted.
    /// </summary>
    private string DataVersion = "SplitDataVersion";

    /// <summary>
    /// Replaced by SetPkgInfo when the config has an entry for LocalApkVersion; otherwise this
    /// default stays.
    /// </summary>
    public string UpdatePkgUrl = "update.zip";

    /// <summary>
    /// Expected package size in bytes; 0 means unknown, and then CheckUpdate never treats an
    /// existing zip as complete.
    /// </summary>
    public int UpdatePkgSize = 0;
    /// <summary>
    /// Must be assigned before CheckUpdate, because it names the zip file and is compared with the
    /// stored data version.
    /// </summary>
    public string LocalApkVersion = string.Empty;

    //更新状态
    //1，下载中 2，解压中
    private UPDATE_PROGRESS_TYPE UpdateProgress = UPDATE_PROGRESS_TYPE.COMPLETE;

    /// <summary>
    /// Fraction 0..1 written by the extraction thread and read every frame by Update on the main
    /// thread.
    /// </summary>
    private float extractProgress = 0f;
    /// <summary>
    /// Set by the extraction thread only after the zip has been extracted and deleted; Update reads
    /// it to finish the update.
    /// </summary>
    private bool unzipDone = false;

    //下载进度
    DownloadHelp dl;
    /// <summary>
    /// Records that the current attempt received data, so a failure restarts silently instead of
    /// asking the user.
    /// </summary>
    bool goDown = false;

    //切分资源列表
    List<UpdateDataInfo> updateDataInfos = new List<UpdateDataInfo>();

    /// <summary>
    /// Builds paths from the version, e.g. version "1.2" gives "update_1.2.zip", so a zip left by
    /// another version is never reused.
    /// </summary>
    void initPath()
    {
        LocalUpdateZipPath = ClientUpdate.persistentDataPath + "/update_"+ LocalApkVersion + ".zip";
        LocalVersionPath = ClientUpdate.persistentDataPath + "/Version.txt";
        LocalPersistentDataPath = ClientUpdate.persistentDataPath;
    }

    public static UpdateDataManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {

    }

    void Start()
    {
        instance = this;
    }
    /// <summary>
    /// True from the start of a download or extraction until Update marks it COMPLETE.
    /// </summary>
    public bool CheckUpdating()
    {
        return UpdateProgress != UPDATE_PROGRESS_TYPE.COMPLETE;
    }

    /// <summary>
    /// SetPkgConfig should have run first, or SetPkgInfo finds no entry and the default URL and
    /// size are used; e.g. stored "1.1" against app "1.2" means an update is needed.
    /// </summary>
    public void CheckUpdate()
    {

        initPath();

        string dataVersion = PlayerPrefs.GetString(DataVersion, string.Empty);
        if(dataVersion == this.LocalApkVersion)
        {
            return;
        }
        Debug.LogWarning("need update:" + dataVersion + "," + this.LocalApkVersion);

        SetPkgInfo();

        // A zip left from an earlier run: the exact expected size means it is complete and goes
        // straight to extraction; a larger file cannot be a partial download and is deleted; a
        // smaller one is kept so the download resumes from its length.
        if(File.Exists(this.LocalUpdateZipPath))//READY TO INSTALL
        {
            FileInfo f = new FileInfo(LocalUpdateZipPath);
            if(this.UpdatePkgSize > 0 && f.Length == this.UpdatePkgSize)
            {
                UpdateProgress = UPDATE_PROGRESS_TYPE.UNZIPING;
                Thread p = new Thread(UpdateDownLoad);
                p.Start();
                return;
            }
            else if(f.Length > this.UpdatePkgSize)
            {
                File.Delete(LocalUpdateZipPath);
            }
        }

        // Set before the coroutine starts so CheckUpdating reports true at once.
        UpdateProgress = UPDATE_PROGRESS_TYPE.DOWNLOADING;
        
        Debug.LogWarning("updatepkg:" + UpdatePkgUrl + "," + LocalUpdateZipPath );
        StartCoroutine(DownloadFromHttp(this.UpdatePkgUrl, LocalUpdateZipPath));

    }

    #region get setting respone
    /// <summary>
    /// Expects data elements under root&gt;0&gt;data with version, url and size attributes; each
    /// size must parse as an int, or int.Parse throws.
    /// </summary>
    public void SetPkgConfig(XMLNode root)
    {
        updateDataInfos.Clear();
        //先获取总版本数，
        XMLNodeList nodeLst = root.GetNodeList("root>0>data");
        // With no data nodes the list stays empty, so SetPkgInfo leaves the URL and size
        // unchanged.
        if (nodeLst == null)
        {
            return;
        }

        updateDataInfos = new List<UpdateDataInfo>();

        for (int i = 0; i < nodeLst.Count; i++)
        {
            XMLNode data = nodeLst[i] as XMLNode;
            UpdateDataInfo info = new UpdateDataInfo();
            info.version = data["@version"] as string;
            info.url = data["@url"] as string;
            info.size = int.Parse(data["@size"] as string);

            updateDataInfos.Add(info);
        }

    }

    /// <summary>
    /// Linear scan without a break, so with duplicate versions the last matching entry wins; no
    /// match leaves the previous values.
    /// </summary>
    public void SetPkgInfo()
    {
        for (int i = 0; i < updateDataInfos.Count; i++)
        {
                if (updateDataInfos[i].version == LocalApkVersion)
            {
                UpdatePkgUrl = updateDataInfos[i].url;
                UpdatePkgSize = updateDataInfos[i].size;
            }
        }


    }
    #endregion

    /// <summary>
    /// Only acts while extracting; download progress is pushed by the coroutine instead.
    /// </summary>
    public void Update() { 
        if (UpdateProgress == UPDATE_PROGRESS_TYPE.UNZIPING)
        {
            // Truncates to two decimals, e.g. 0.45678 gives (int)4567.8 = 4567, then 45.67.
            float percent = ((int)(extractProgress * 10000) / 100f);
            UpdateView.Instance.SetDataInfo(LanguageManager.GetWord("UpdateDataManager_100", percent.ToString()) , extractProgress);
            // Once the version is saved, later CheckUpdate calls return early without downloading.
            if (unzipDone)
            {
                //更新数据版本（PlayerPrefs只能在主线程调用）
                PlayerPrefs.SetString(DataVersion, this.LocalApkVersion);
                UpdateProgress = UPDATE_PROGRESS_TYPE.COMPLETE;
            }
        }
    }


    #region Download

    /// <summary>
    /// Position and Leng are both in KB, e.g. 512 of 2048 gives 0.25, shown as "25" with a slider
    /// value of 0.25; only called once Leng &gt; 0, so the division has a non-zero divisor.
    /// </summary>
    public void UpdateDownloadProgress()
    {
        float percent = (float)dl.Position / (float)dl.Leng;
        percent = (int)(percent * 10000) / 100f;
        UpdateView.Instance.SetDataInfo(LanguageManager.GetWord("UpdateDataManager_200", getBytesDes(dl.Leng) ,percent.ToString()), percent / 100f);

    }
    /// <summary>
    /// ExtractProgress handler; it writes the same extractProgress field as the loop in
    /// UpdateDownLoad, and events with no total are ignored.
    /// </summary>
    private void zip_DownLoadExtractProgress(object sender, ExtractProgressEventArgs e)
    {
        if (e.EntriesTotal <= 0)
        {
            return;
        }
        extractProgress = e.EntriesExtracted * 1.0f;
        extractProgress = extractProgress / e.EntriesTotal;

    }

    /// <summary>
    /// Runs on a background thread started by CheckUpdate or DownloadFromHttp; entries are
    /// extracted one by one so each path can be checked first, overwriting existing files.
    /// </summary>
    private void UpdateDownLoad()
    {
        UpdateProgress = UPDATE_PROGRESS_TYPE.UNZIPING;
        ZipFile zip1 = new ZipFile(this.LocalUpdateZipPath, System.Text.Encoding.UTF8);
        //开始解压
        zip1.ExtractProgress += new EventHandler<ExtractProgressEventArgs>(zip_DownLoadExtractProgress);
        int entriesTotal = zip1.Count;
        int entriesExtracted = 0;
        foreach (ZipEntry entry in zip1)
        {
            // Entries whose resolved path falls outside the data folder, such as names with "..",
            // are skipped with a warning.
            if (IsInsideFolder(LocalPersistentDataPath, entry.FileName))
            {
                entry.Extract(LocalPersistentDataPath, ExtractExistingFileAction.OverwriteSilently);
            }
            else
            {
                Debug.LogWarning("skip zip entry outside data folder:" + entry.FileName);
            }
            // Skipped entries are counted as well, so progress reaches 1 at the end.
            entriesExtracted++;
            if (entriesTotal > 0)
            {
                extractProgress = entriesExtracted * 1.0f / entriesTotal;
            }
        }
        //解压结束
        zip1.Dispose();  
        //解压完毕后即可删除下载的压缩包
        File.Delete(LocalUpdateZipPath);

        //数据版本由主线程在Update中保存
        unzipDone = true;


    }

    /// <summary>
    /// Compares absolute paths: the root gets a trailing separator so a sibling such as "/p2/x"
    /// does not match root "/p", and folder "/p" with entry "../x" resolves to "/x" and returns
    /// false; an empty folder means the current directory.
    /// </summary>
    private static bool IsInsideFolder(string folder, string entryName)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string target = Path.GetFullPath(Path.Combine(root, entryName));
        return target.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Input is in KB: 800 gives "800KB", and 1536 gives 1.5 then (int)150 / 100 = "1.5MB",
    /// truncated to two decimals.
    /// </summary>
    private string getBytesDes(int Kbytes)
    {
        if (Kbytes < 1024)
        {
            return Kbytes + "KB";
        }
        else
        {
            //MB
            float kb = (Kbytes * 1.0f) / 1024;
            return (int)(kb * 100) / 100.0f + "MB";
        }
    }

    /// <summary>
    /// DownloadHelp starts its own thread in the constructor, and this coroutine polls it once per
    /// frame until it finishes or reports an error.
    /// </summary>
    IEnumerator DownloadFromHttp(string strUrl, string strFileName)
    {
        dl = new DownloadHelp(strUrl, strFileName);
        while (!dl.IsDone && dl.Err == null)
        {
            if (dl.Leng > 0)
            {
                UpdateDownloadProgress();
                if (dl.Position > 0)
                {
                    // goDown is set only once the reported position is above zero, meaning data
                    // actually arrived in this attempt.
                    goDown = true;
                }
            }
            // Yields for one frame between polls.
            yield return 0;
        }
        if (dl.IsDone && dl.Err == null)
        {
            Thread p = new Thread(UpdateDownLoad);
            p.Start();
        }
        else
        {
            Debug.Log(dl.Err);
            // A failed attempt that had received data restarts automatically and resumes from the
            // file's length; goDown is cleared so the next attempt retries silently only if it too
            // gets data.
            if (goDown)
            {
                goDown = false;
                StartCoroutine(DownloadFromHttp(strUrl, strFileName));
            }
            else//权限的问题
            {
                // Failure before any data arrived: the tip's first button retries the download and
                // the second quits the application.
                UpdateView.Instance.ShowTip(LanguageManager.GetWord("UpdateDataManager_300"),LanguageManager.GetWord("UpdateDataManager_400"), LanguageManager.GetWord("UpdateDataManager_500") ,
                    () => { StartCoroutine(DownloadFromHttp(strUrl, strFileName)); },
                        () =>{
                        Application.Quit();
                    }
                    );
            }
        }
    }
    #endregion


    /// <summary>
    /// Quits the application whatever the arguments are.
    /// </summary>
    private void Close(GameObject obj, bool isOk)
    {
        Application.Quit();
    }

}

/// <summary>
/// Performs one GET on a thread started by the constructor, appending to the target file; the main
/// thread polls IsDone, Err, Leng and Position, which the download thread writes without locks.
/// </summary>
class DownloadHelp
{
    private string StrUrl;
    private string StrFileName;
    private bool isDone;
    private string err;
    /// <summary>
    /// Total package size in KB: (resume offset + Content-Length) / 1024.
    /// </summary>
    private int leng;
    /// <summary>
    /// Bytes in the file so far, including the resume offset, in KB.
    /// </summary>
    private int position;
    /// <summary>
    /// Cleared by Close; the header and body loops check it between receives.
    /// </summary>
    bool isRun;
    Thread thred;


    public DownloadHelp(string strUrl, string strFileName)
    {
        this.StrUrl = strUrl;
        this.StrFileName = strFileName;

        this.isRun = true;

        thred = new Thread(run);
        thred.Start();
    }

    public bool IsDone
    {
        get
        {
            return isDone;
        }
    }

    public String Err
    {
        get
        {
            return err;
        }
    }

    public int Leng
    {
        get
        {
            return leng;
        }
    }

    public int Position
    {
        get
        {
            return position;
        }
    }

    public void Close()
    {
        isRun = false;
    }



    //断点文件
    public static long GetFileLeng(string StrFileName)
    {
        if (File.Exists(StrFileName))
        {
            FileStream fs = File.OpenRead(StrFileName);
            long l = fs.Length;
            fs.Close();
            return l;
        }
        return 0;
    }

    void run()
    {
        long lStartPos = 0;
        FileStream writeFile = null;
        try
        {
        // An existing file becomes the resume point: its length is the Range start and new bytes
        // are appended after it.
        if (File.Exists(StrFileName))
        {
            writeFile = File.OpenWrite(StrFileName);
            lStartPos = writeFile.Length;
            // The stream starts at position 0, so seeking by the length from Current puts the
            // pointer at the end.
            writeFile.Seek(lStartPos, SeekOrigin.Current); //移动文件流中的当前指针 
        }
        else
        {
            writeFile = new FileStream(StrFileName, FileMode.Create);
            lStartPos = 0;
        }
        }
        catch (Exception e)
        {
            if (writeFile != null)
                writeFile.Close();
            err = e.ToString();
            SaveLogFile("down exception:" + err + "\n");
            return;
        }

        try
        {
            string host = new Uri(StrUrl).Host;
            Debug.LogWarning("host:" + host);
            // Only the first resolved address is used, to pick the socket's address family;
            // Connect itself goes by host name and port.
            IPAddress ip = Dns.GetHostAddresses(host)[0];
            
            Socket sok = new Socket( ip.AddressFamily,SocketType.Stream , ProtocolType.Tcp);
            // Send and receive time out after 3000 ms, and the catch below turns a timeout into
            // err.
            sok.SendTimeout = 3000;
            sok.ReceiveTimeout = 3000;
            Uri uri = new Uri(StrUrl);
            sok.Connect(uri.Host, uri.Port);

            //发送头
            if (sok.Connected)
            {
                // The request includes a Range header only when resuming, i.e. when lStartPos > 0.
                byte[] heads = GetSendHeaders(uri, lStartPos);
                sok.Send(heads);
            }
            //读头

            StringBuilder sb = new StringBuilder();
            string content = string.Empty;

            // Reads the header one byte at a time so that no body bytes are consumed before the
            // blank line.
            while (isRun)
            {
                byte[] rh = new byte[1];
                int read = sok.Receive(rh, 1, SocketFlags.None);
                if (read == 0)
                {
                    throw new IOException("connection closed in the response headers");
                }
                char c = (char)rh[0];
                sb.Append(c);
                string all = sb.ToString();
                if (all.IndexOf("\r\n\r\n") > 0)
                {
                    //response ok
                    string all_upper = all.ToUpper();
                    // The header is upper-cased so names match case-insensitively, and the status
                    // code is the text after "HTTP/1.1 " up to the next space, e.g. "HTTP/1.1 206
                    // PARTIAL CONTENT" gives "206".
                    string head302 = "HTTP/1.1 ";
                    int i = all_upper.IndexOf(head302);
                    string rs = all_upper.Substring(i + head302.Length);
                    int ie = rs.IndexOf(" ");
                    rs = rs.Substring(0, ie);
                    switch (rs)
                    {
                        // 200 means the server sent the whole package, so the partial file is
                        // truncated and the offset reset; 206 keeps the existing bytes; any other
                        // status is stored in err and the download ends.
                        case "200":
                            lStartPos = 0;
                            writeFile.SetLength(0);
                            break;
                        case "206"://断点续传
                            break;
                        default:
                            SaveLogFile("head error:" + all_upper + "\n");
                            writeFile.Close();
                            sok.Close();
                            err = all_upper;
                            return;
                    }

                    // With 206 the Content-Length is only the remaining part; the space after the
                    // colon is allowed by Int64.Parse below.
                    head302 = "CONTENT-LENGTH:";
                    i = all_upper.IndexOf(head302);
                    content = all_upper.Substring( i + head302.Length );
                    ie = content.IndexOf("\r\n");
                    content = content.Substring(0, ie);
                    
                    //查找CONTENT_LENTH的值
                    break;
                }
                
            }

            //接收压缩包
            long contentFullLeng = Int64.Parse(content);
            // E.g. offset 1,048,576 plus content 2,097,152 bytes gives 3072 KB.
            this.leng = (int)((lStartPos + contentFullLeng) / 1024);

            byte[] bs = new byte[1024*100];//缓冲区100kb 要小于包的长度
            int reads = 0;
            long readed = 0;

            // Each pass first writes the previous chunk and then stops once Content-Length bytes
            // have arrived; a receive of 0 throws, leaving the partial file to resume from.
            do
            {
                if (reads > 0)
                {
                    lStartPos += reads;
                    readed += reads;
                    writeFile.Write(bs, 0, reads);
                    // E.g. after 1,150,976 bytes in total, position is 1124 KB.
                    this.position = (int)(lStartPos / 1024);
                }

                if (readed >= contentFullLeng)
                {
                    break;
                }

                reads = sok.Receive(bs);
                if (reads == 0)
                {
                    throw new IOException("connection closed after " + readed + " of " + contentFullLeng + " bytes");
                }

            }
            while (reads >= 0 && isRun);

            sok.Shutdown(SocketShutdown.Both);
            sok.Close();
            writeFile.Close();

            // Set only after the socket and file are closed, so the coroutine sees a finished
            // file.
            isDone = true;
        }
        catch (Exception e)
        {
            Debug.Log(StrUrl);
            writeFile.Close();
            err = e.ToString();
            SaveLogFile("down exception:" + err + "\n");
        }
    }


    /// <summary>
    /// Appends to log.txt by moving to its end; open or write failures only go to Console.
    /// </summary>
    private void SaveLogFile(string msg)
    {
        FileStream fs = null;
        string fileName = ClientUpdate.persistentDataPath + "/log.txt";
        Encoding u = Encoding.UTF8;
        byte[] bytes = u.GetBytes(msg);
        try
        {
            fs = File.OpenWrite(fileName);

            fs.Position = fs.Length;
            fs.Write(bytes, 0, bytes.Length);
        }
        catch (Exception ex)
        {
            Console.WriteLine("文件打开失败{0}", ex.ToString());
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
            }
        }
    }

    /// <summary>
    /// strReferer and strFormVariables are always null here, so this builds a GET with the absolute
    /// URI as Referer, e.g. "Range:bytes=500-" when resuming at 500, ended by a blank line.
    /// </summary>
    private byte[] GetSendHeaders(Uri uri, long lStartPos)
    {
        string strReferer = null;
        string strFormVariables = null;

        string strRequest = "{0} {1} HTTP/1.1\r\n"
                + "Accept: text/html, application/xhtml+xml, */*\r\n"
                + "Referer: {2}\r\n"
                + "Accept-Language: zh-CN\r\n"
                + "User-Agent: Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)\r\n"
                + "Accept-Encoding: gzip, deflate\r\n"
                + "Host: {3}\r\n"
                + "Connection: Keep-Alive\r\n"
                + "Cache-Control: no-cache\r\n"
                ;
        if (lStartPos > 0)
        {
            strRequest += string.Format("Range:bytes={0}-\r\n", lStartPos);
        }

        strRequest = string.Format(strRequest,
                String.IsNullOrEmpty(strFormVariables) ? "GET" : "POST",
                uri.PathAndQuery,
                String.IsNullOrEmpty(strReferer) ? uri.AbsoluteUri : strReferer,
                uri.Host);

        if (string.IsNullOrEmpty(strFormVariables))
        {
            strRequest += "\r\n";
        }
        else
        {
            int iContentLen = Encoding.UTF8.GetBytes(strFormVariables).Length;
            strRequest += ("Content-Type: application/x-www-form-urlencoded\r\n"
                    + "Content-Length: {0}\r\n"
                    + "\r\n"
                    + "{1}\r\n");

            strRequest = string.Format(strRequest, strFormVariables.Length, strFormVariables);
        }

        return Encoding.UTF8.GetBytes(strRequest);
    }

}


/// <summary>
/// One package entry from the config: version, URL and size in bytes.
/// </summary>
class UpdateDataInfo
{
    public string version;
    public string url;
    public int size;
}
