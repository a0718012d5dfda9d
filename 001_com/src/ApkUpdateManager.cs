/*
 * Decides whether a newer Android package must be fetched, downloads it on a background thread
 * with resume support, and hands it to the system installer. SetServerVersion (server XML) and
 * SetLocalVersion (local text) fill the shared static version, URL and size fields, and
 * CheckUpdate compares them, so both setters must run first. The callback stored by CheckUpdate is
 * invoked by CheckUpdate itself, by the LAN-warning button, by the fail tip's retry button and
 * after a partly successful download, to start the download step again. DownloadFromHttp polls a
 * DownloadHelp1 worker every frame, drives the progress view, and either installs the file or
 * offers retry or quit.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ApkUpdateManager
{
    private static UISlider slider;
    private static GameObject tipObj;
    /// <summary>
    /// Default relative name, replaced by the decoded pkg_url from SetServerVersion or by a
    /// matching channel entry in CheckChannelApk.
    /// </summary>
    public static string UpdatePkgUrl = "update.zip";
    /// <summary>
    /// Size in bytes; compared directly with the local file length, and divided by 1024 for the KB
    /// and MB figures shown to the user.
    /// </summary>
    public static int UpdatePkgSize = 0;
    /// <summary>
    /// Built in CheckUpdate from ServerApkVersion, so each server version gets its own file name
    /// and a partial file is only resumed for the same version.
    /// </summary>
    private static string LocalApkFilePath;
    /// <summary>
    /// Both versions are numeric strings parsed as UInt32; with these defaults "0" &lt;= "10000"
    /// holds, so no update is reported until SetServerVersion supplies a higher value.
    /// </summary>
    public static string ServerApkVersion = "0";
    public static string LocalApkVersion = "10000";
    private static EventDelegate.Callback downloadFunc = null;
    private static Button btnOne;
    private static Button btnTwo;
    private static UILabel labTip;
    private static DownloadHelp1 dl = null;
    public static string SubChannelId = string.Empty;

    private static List<ChannelApkInfo> channelApks = new List<ChannelApkInfo>();
    public enum UPDATE_PROGRESS_TYPE
    {
        DOWNLOADING = 1,
        INSTALLING,
        COMPLETE
    }

    /// <summary>
    /// Starts as COMPLETE, so CheckUpdating returns false until CheckUpdate begins a download.
    /// </summary>
    private static UPDATE_PROGRESS_TYPE UpdateProgress = UPDATE_PROGRESS_TYPE.COMPLETE;

    /// <summary>
    /// Set once the current worker has received any bytes; after a failure it chooses an automatic
    /// retry over the network-failure tip.
    /// </summary>
    static bool goDown = false;

    public static void CheckUpdate(EventDelegate.Callback callback)
    {
        downloadFunc = callback;
        SubChannelId = GetChannelId();
        // The path must be rebuilt here because ServerApkVersion may have changed since the last
        // call.
        LocalApkFilePath = Application.persistentDataPath + "/dzapk_"+ ServerApkVersion + ".apk";

        // No newer version: a package left from an earlier update is deleted and nothing else
        // runs, so the callback is never invoked.
        if (Convert.ToUInt32(ServerApkVersion) <= Convert.ToUInt32(LocalApkVersion))
        {
            if (File.Exists(LocalApkFilePath)) {
                File.Delete(LocalApkFilePath);
            }
            return;
        }

        DownloadHelp1.SaveLogFile("CheckUpdate:" + ServerApkVersion + "," + LocalApkVersion + "\n");

        // Must run before the size check below, because a matching channel entry replaces
        // UpdatePkgSize as well as the URL.
        CheckChannelApk();

        if (File.Exists(LocalApkFilePath))
        {
            FileInfo tFile = new FileInfo(LocalApkFilePath);
            // A file exactly as large as expected is treated as already downloaded and goes
            // straight to the installer.
            if (tFile.Length == UpdatePkgSize)
            {
                InstallApk(LocalApkFilePath);
                return;
            }
            else if (tFile.Length > UpdatePkgSize)
            {
                // A file larger than expected cannot be a partial copy of this package; a smaller
                // one is kept so DownloadHelp1 resumes from its length.
                File.Delete(LocalApkFilePath);
            }
        }

        UpdateProgress = UPDATE_PROGRESS_TYPE.DOWNLOADING;
        Debug.LogWarning("updatepkg:" + UpdatePkgUrl + "," + LocalApkFilePath);
        // On any network other than LAN the user first sees the size in whole MB and must press
        // the button; integer division truncates, e.g. 15,000,000 bytes shows as 14.
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            ShowInfo(string.Format(LanguageManager.GetWord("ApkUpdateManager_100"), UpdatePkgSize / 1024 / 1024, 0));
            UpdateView.Instance.button.gameObject.SetActive(true);

            UpdateView.Instance.button.GetComponent<Button>().onClick = delegate (GameObject temp)
            {
                UpdateView.Instance.button.gameObject.SetActive(false);
                if (downloadFunc != null)
                    downloadFunc();
            };
        } else
        {
            if (downloadFunc != null)
                downloadFunc();
        }
        
    }

    /// <summary>
    /// Only for one SDK type: the first entry whose Id equals SubChannelId overrides URL and size;
    /// with no match the server defaults stay.
    /// </summary>
    static void CheckChannelApk()
    {
        if (Assets.Plugins.SDKManager.SDKType.GetValue() != "000028")
            return;
        DownloadHelp1.SaveLogFile("channelId:" + SubChannelId + "\n");
        for (int i = 0; i < channelApks.Count; i++)
        {
            if (channelApks[i].Id == SubChannelId)
            {
                DownloadHelp1.SaveLogFile("Find SubchannelId:" + channelApks[i].url);
                UpdatePkgUrl = channelApks[i].url;
                UpdatePkgSize = channelApks[i].size;
                break;
            }
        }
    }

    public static bool CheckUpdating()
    {
        return UpdateProgress != UPDATE_PROGRESS_TYPE.COMPLETE;
    }

    /// <summary>
    /// If the XML fails to parse or lacks apkVersion2, nothing changes; URL and size are updated
    /// only when their attributes exist.
    /// </summary>
    public static void SetServerVersion(string text)
    {
        XMLNode root = XMLParser.Parse(text);
        if (root == null)
            return;
        var Version = root.GetNode("root>0")["@apkVersion2"];
        if (Version == null) return;
        ServerApkVersion = Version as string;

        var Url = root.GetNode("root>0")["@pkg_url"];
        if (Url != null)
            UpdatePkgUrl = com.game.utils.StringUtils.GetDecodeUrl(Url as string);

        var Size = root.GetNode("root>0")["@pkg_size"];
        // int.Parse throws on a non-numeric pkg_size, leaving the version and URL already updated.
        if (Size != null)
            UpdatePkgSize = int.Parse(Size as string);


        // The channel list is replaced only when apk nodes exist; otherwise the previous list is
        // kept.
        XMLNodeList list = root.GetNodeList("root>0>apk");
        if (list == null) return;
        channelApks = new List<ChannelApkInfo>();
        for (int i = 0; i < list.Count; i++)
        {
            XMLNode node = list[i] as XMLNode;
            ChannelApkInfo apkInfo = new ChannelApkInfo();
            apkInfo.Id = node["@id"] as string;
            apkInfo.url = com.game.utils.StringUtils.GetDecodeUrl(node["@url"] as string);
            // Each apk node needs numeric id-size data; a missing or non-numeric size attribute
            // throws and stops the loop.
            apkInfo.size = int.Parse(node["@size"] as string);
            channelApks.Add(apkInfo);
        }
    }

    public static void SetLocalVersion(string text)
    {
        string[] v = getLocalVersionString(text);
        if (v.Length == 2)
        {
            LocalApkVersion = v[0];
        }
    }

    /// <summary>
    /// Splits on CR and LF with empty entries removed, then takes the text after the first ':' of
    /// each line, e.g. "ver:10203\r\nres:5" gives {"10203", "5"}. The returned array always has
    /// length 2; for any other line count both entries are null, and a line without ':' throws.
    /// </summary>
    static string[] getLocalVersionString(string str)
    {
        char[] charSeparators = new char[] { '\r', '\n' };

        string[] v = str.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
        string[] s1 = new string[2];
        if (v.Length == 2)
        {
            s1[0] = v[0].Split(':')[1];
            s1[1] = v[1].Split(':')[1];
        }
        return s1;
    }

    /// <summary>
    /// Position and Leng are both in KB; the ratio is truncated to two decimal places of percent,
    /// e.g. 1536 / 4096 = 0.375 gives 37.5. Callers must ensure Leng is above zero.
    /// </summary>
    public static void UpdateDownloadProgress()
    {
        float r = (float)dl.Position / (float)dl.Leng;
        r = ((int)(r * 10000)) / 100f;

        ShowInfo(string.Format(LanguageManager.GetWord("ApkUpdateManager_200"), getBytesDes(dl.Leng), r));
        ShowProgress(r / 100);
    }

    public static void ShowInfo(string info)
    {
        if (UpdateView.Instance.labelLoading != null)
        {
            UpdateView.Instance.SetInfo(info);
        }
    }

    /// <summary>
    /// The slider is looked up once under the child named "silder" and cached; until the view
    /// object exists nothing is shown.
    /// </summary>
    public static void ShowProgress(float percent)
    {
        if (slider == null)
        {
            if (UpdateView.Instance.obj != null)
                slider = UpdateView.Instance.obj.transform.Find("silder").gameObject.GetComponent<UISlider>();
        }
        if (slider != null)
        {
            slider.value = percent;
            slider.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Objects are looked up and buttons wired only on the first call; retry reinvokes the stored
    /// callback, the second button quits. Texts are refreshed on every call.
    /// </summary>
    static void ShowNetFailTip()
    {
        if (tipObj == null)
        {
            tipObj = UpdateView.Instance.obj.transform.Find("tip").gameObject;
        }
        if (tipObj == null)
            return;
        if (btnOne == null)
        {
            btnOne = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
            btnTwo = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();

            btnOne.onClick = delegate (GameObject obj)
            {
                tipObj.SetActive(false);
                if (downloadFunc != null)
                    downloadFunc();
            };
            btnTwo.onClick = delegate (GameObject obj)
            {
                Application.Quit();
            };
            labTip = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/tip").gameObject.GetComponent<UILabel>();
        }
        btnOne.label.text = LanguageManager.GetWord("ApkUpdateManager_300");
        btnTwo.label.text = LanguageManager.GetWord("ApkUpdateManager_400");
        labTip.text = LanguageManager.GetWord("ApkUpdateManager_500");
        tipObj.SetActive(true);
    }

    /// <summary>
    /// Input is in KB: values under 1024 print as KB, others as MB truncated to two decimals, e.g.
    /// 1536 gives "1.5MB" and 51200 gives "50MB".
    /// </summary>
    static string getBytesDes(int Kbytes)
    {
        if (Kbytes < 1024)
        {
            return Kbytes + "KB";
        }
        float v = (float)Kbytes / 1024f;
        return ((int)(v * 100)) / 100f + "MB";
    }

    /// <summary>
    /// Runs as a coroutine; constructing DownloadHelp1 starts its thread at once, and this loop
    /// only reads its state once per frame.
    /// </summary>
    public static IEnumerator DownloadFromHttp()
    {
        ShowInfo(LanguageManager.GetWord("ApkUpdateManager_600"));
        dl = new DownloadHelp1(UpdatePkgUrl, LocalApkFilePath);
        // Leng is set here in KB to match the worker's Position units; the worker itself never
        // sets it.
        dl.Leng = (int)(UpdatePkgSize / 1024f);
        while (!dl.IsDone && dl.Err == null)
        {
            if (dl.Leng > 0)
            {
                UpdateDownloadProgress();
                if (dl.Download > 0)
                    goDown = true;
            }
            yield return 0;
        }
        // Success needs the worker done, without error, and Position equal to Leng; both are
        // truncated KB, e.g. 1,049,000 bytes gives 1024 on each side.
        if (dl.IsDone && dl.Err == null && dl.Position == dl.Leng)
        {
            InstallApk(LocalApkFilePath);
        }
        else
        {
            Debug.Log(dl.Err);
            // If any bytes arrived, the callback restarts the download, which resumes from the
            // partial file; if none arrived, the user is asked to retry or quit.
            if (goDown)
            {
                goDown = false;
                if (downloadFunc != null)
                    downloadFunc();
            }
            else
            ShowNetFailTip();
        }
    }

    /// <summary>
    /// Marks the state INSTALLING. On Android it opens a VIEW intent with the file URI and the
    /// package-archive MIME type, then quits the app; on other platforms only the message and state
    /// change.
    /// </summary>
    public static void InstallApk(string path)
    {
        ShowInfo(LanguageManager.GetWord("ApkUpdateManager_700"));
        UpdateProgress = UPDATE_PROGRESS_TYPE.INSTALLING;
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW"))
            using (AndroidJavaObject javaFile = new AndroidJavaObject("java.io.File", path))
            using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
            using (AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("fromFile", javaFile))
            using (AndroidJavaObject temp = intent.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive"))
            using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject app = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                app.Call("startActivity", intent);
                Application.Quit();
            }
        }

    }

    /// <summary>
    /// Only on Android with that SDK type is the id read from the Java platform class; otherwise,
    /// and for GetRegisterChannelId below, the result is empty.
    /// </summary>
    public static string GetChannelId()
    {
        if (Application.platform == RuntimePlatform.Android && Assets.Plugins.SDKManager.SDKType.GetValue()=="000028")
        {
            using (var jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform"))
            {
                return jc.CallStatic<string>("WGGetChannelId");
            }
        }

        return string.Empty;
    }

    public static string GetRegisterChannelId()
    {
        if (Application.platform == RuntimePlatform.Android && Assets.Plugins.SDKManager.SDKType.GetValue() == "000028")
        {
            using (var jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform"))
            {
                return jc.CallStatic<string>("WGGetRegisterChannelId");
            }
        }

        return string.Empty;
    }

    void Close(GameObject obj, bool isOk)
    {
        Application.Quit();
    }
}

/// <summary>
/// Downloads one URL to one file on its own thread, starting when constructed; the main thread
/// polls IsDone, Err and Position.
/// </summary>
class DownloadHelp1
{
    string StrUrl;
    string StrFileName;
    bool isDone = false;
    string err;
    int leng = 0;
    /// <summary>
    /// KB written to the file so far, counting bytes that were already present before this run.
    /// </summary>
    int position = 0;

    /// <summary>
    /// Bytes received in this run only, unlike position.
    /// </summary>
    public long Download = 0;

    bool isRun;

    System.Threading.Thread thred;

    public DownloadHelp1(string strUrl, string strFileName)
    {
        this.StrUrl = strUrl;
        this.StrFileName = strFileName;
        isRun = true;
        Download = 0;
        thred = new System.Threading.Thread(run);
        thred.Start();
    }

    public bool IsDone { get { return isDone; } }
    public string Err { get { return err; } }
    public int Leng { get { return leng; } set { leng = value; } }
    public int Position { get { return position; } }
    public void Close()
    {
        isRun = false;
    }

    /// <summary>
    /// Returns 0 when the file does not exist.
    /// </summary>
    public static long GetFileLeng(string StrFileName)
    {
        if (File.Exists(StrFileName))
        {
            FileStream fs = System.IO.File.OpenRead(StrFileName);
            long Fleng = fs.Length;
            fs.Close();
            return Fleng;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Resumes if the file exists: appends at its end and asks the server for the remaining range.
    /// Open failures set err and return before any request.
    /// </summary>
    public void run()
    {
        long lStartPos = 0;
        System.IO.FileStream fs = null;

        try
        {
        if (System.IO.File.Exists(StrFileName))
        {
            fs = System.IO.File.OpenWrite(StrFileName);
            lStartPos = fs.Length;
            // OpenWrite starts at offset 0, so the stream is moved to the end to append after the
            // existing bytes.
            fs.Seek(lStartPos, System.IO.SeekOrigin.Current);//移动文件流中的当前指针  
        }
        else
        {
            fs = new System.IO.FileStream(StrFileName, System.IO.FileMode.Create);
            lStartPos = 0;
        }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
            if (fs != null)
                fs.Close();
            err = ex.ToString();
            return;
        }

        try
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(StrUrl);
            if (lStartPos > 0)
                request.AddRange((int)lStartPos); //设置Range值   
            //向服务器请求,获得服务器回应数据流   
            System.IO.Stream ns = request.GetResponse().GetResponseStream();
            // Set before the first read, so progress starts at the resumed offset rather than 0.
            position = (int)((float)lStartPos / 1024);
            byte[] nbytes = new byte[512];
            int nReadSize = 0;
            nReadSize = ns.Read(nbytes, 0, 512);
            while (nReadSize > 0)
            {
                Download += nReadSize;
                fs.Write(nbytes, 0, nReadSize);
                lStartPos += nReadSize;
                position = (int)((float)lStartPos / 1024);
                nReadSize = ns.Read(nbytes, 0, 512);
            }
            fs.Close();
            ns.Close();
            // Only a stream that ended without an exception sets isDone; any exception leaves it
            // false and fills err instead.
            isDone = true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
            fs.Close();
            err = ex.ToString();
        }
    }

    /// <summary>
    /// OpenWrite creates the file if missing, and the position is moved to the end so each message
    /// is appended; failures are only written to the console.
    /// </summary>
    public static void SaveLogFile(string msg)
    {
        string filePath = Application.persistentDataPath + "/" + "log.txt";
        FileStream fs = null;

        System.Text.Encoding code = System.Text.Encoding.UTF8;
        byte[] bytes = code.GetBytes(msg);
        try
        {
            fs = System.IO.File.OpenWrite(filePath);
            fs.Position = fs.Length;
            fs.Write(bytes, 0, bytes.Length);
        }
        catch (Exception e)
        {
            Console.WriteLine(LanguageManager.GetWord("ApkUpdateManager_900"), e.ToString());
        }
        finally
        {
            if (fs != null)
                fs.Close();
        }
    }

    /// <summary>
    /// Builds raw request header text; with strPost null it is a GET whose Referer is the full URI,
    /// with a Range line when the offset is positive and a blank line at the end.
    /// </summary>
    private byte[] GetSendHeaders(Uri uri, long lStartPos)
    {
        string strRefererurl = null;
        string strPost = null;

        string strGetBasic = "{0} {1} HTTP/1.1\r\n" +
                            "Accept: text/html, application/xhtml+xml, */*\r\n" +
                            "Referer: {2}\r\n" +
                            "Accept-Language: zh-CN\r\n" +
                            "User-Agent: Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)\r\n" +
                            "Accept-Encoding: gzip, deflate\r\n" +
                            "Host: {3}\r\n" +
                            "Connection: Keep-Alive\r\n" +
                            "Cache-Control: no-cache\r\n";

        if (lStartPos > 0)
            strGetBasic += string.Format("Range:bytes={0}-\r\n", lStartPos);

        strGetBasic = string.Format(strGetBasic,
            string.IsNullOrEmpty(strPost) ? "GET" : "POST",
            uri.PathAndQuery,
            string.IsNullOrEmpty(strRefererurl) ? uri.AbsoluteUri : strRefererurl,
            uri.Host);

        if (string.IsNullOrEmpty(strPost))
            strGetBasic += "\r\n";
        else
        {
            int iPostLength = Encoding.UTF8.GetBytes(strPost).Length;
            strGetBasic += string.Format("Content-Type: application/x-www-form-urlencoded\r\n"
             + "Content-Length: {0}\r\n\r\n{1}\r\n", strPost.Length, strPost);
        }

        return Encoding.UTF8.GetBytes(strGetBasic);
    }
}

/// <summary>
/// One sub-channel package entry from the server XML: its id, decoded URL and size in bytes.
/// </summary>
class ChannelApkInfo
{
    public String Id;
    public String url;
    public int size;
}
