/*
 * Runs the startup hot update as a coroutine. It works out the local asset and apk versions from
 * saved and bundled version files, loads the bootstrap bundles and shows the update view, then
 * reads the server's XML list. From there it either points the user to a new package, or downloads
 * changed asset files into persistent storage, checking each one's size and MD5, and records the
 * new version. ClientStart and OnButtonClick share state through the static netWorkState. Queued
 * files live in currentAssetFiles, downLoadList and totalSize during one run. PlayerPrefs keeps
 * per-file md5 values and the branch version across runs. GetLocalAssetBundlePath lets downloaded
 * files take priority over bundled ones of the same name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System;
using System.Security.Cryptography;
using com.game.start;

public class ClientUpdate  {
	private string codeMd5;
	/// <summary>
	/// Base URL of the bundled read-only assets. It is the fallback source when no downloaded copy
	/// exists in persistent storage.
	/// </summary>
	public static string dataPathURL {
		get {
			return Application.streamingAssetsPath + "/";
		}
	}
	/// <summary>
	/// Replaced at startup by the second line of info.txt. It serves as the server list host
	/// through UpdateURL and as the base of every asset file download.
	/// </summary>
	public static string domain = "http://update.example";
	/// <summary>
	/// Read once when the class is first initialised. Downloaded files, LocalVersion.txt and the
	/// wipe on a newer bundled version all work under this folder.
	/// </summary>
	internal static string persistentDataPath = Application.persistentDataPath;

    public static string login_logo = "";
    public static string login_bg = "";

    private static string FilePersistentDataPath {
		get {
			return "file://" + persistentDataPath + "/";	
		}
	}

	public static readonly string fontAssetFileName = "UI/Font/SimHei.assetbundle";
	public static readonly string commonAssetFileName = "UI/Common/common.assetbundle";
	public static readonly string language = "Design/zh.assetbundle";


	public static readonly string fileExtension = ".assetbundle";
	
	/// <summary>
	/// Per-run lookup from file name to its queued entry. It lets entries from later versions in
	/// the server list replace or cancel a file that an earlier version already queued.
	/// </summary>
	private static Dictionary< string, AssetFileDes> currentAssetFiles = new Dictionary< string, AssetFileDes>();
	/// <summary>
	/// Files to fetch in this run, in the order they were first met in the list. It is cleared when
	/// ClientStart begins and again when a run ends normally.
	/// </summary>
	public static List< AssetFileDes> downLoadList = new List<AssetFileDes>();
	
	/// <summary>
	/// Sum of the size attributes of queued files. Each size is checked against the downloaded byte
	/// count, so the total is in bytes.
	/// </summary>
	public static int totalSize{ get; private set; }
	public static int downedSize { get; private set; }
		
	/// <summary>
	/// updateInit turns true once the UI root is in place. updateFinish turns true when a run ends
	/// normally or when the server list cannot be fetched.
	/// </summary>
	public static bool updateInit = false;
	public static bool updateFinish = false;

	/// <summary>
	/// Server folder under domain that holds this run's files. It comes from the list's dir
	/// attribute and falls back to "a" when that attribute is absent.
	/// </summary>
	public static string urlSubDir { get; private set; }

	/// <summary>
	/// Turns the five XML entities back into characters. "&amp;amp;" is replaced last, so
	/// "&amp;amp;lt;" becomes "&amp;lt;" rather than "&lt;". For example "a=1&amp;amp;b=2" becomes
	/// "a=1&amp;b=2".
	/// </summary>
	public static string GetDecodeUrl(string url)
	{
		string[] Entitys = new string[]{"&lt;", "&gt;", "&apos;", "&quot;", "&amp;"}; 
		string[] Specials = new string[]{"<", ">", "'", "\"", "&"}; 
		for(int i=0; i<Entitys.Length; i++){ 
			url = url.Replace(Entitys[i], Specials[i]);
		}
		return url;
	}

    /// <summary>
    /// Packs two version numbers into one comparable integer: 2 and 15 give 2015. The ordering
    /// holds only while the second number stays below 1000.
    /// </summary>
    public static int GetInLocalBranchVersion(int first, int second)
    {
        return first * 1000 + second;
    }

    /// <summary>
    /// Stores the branch version the first time it is seen, and afterwards only raises it, so a
    /// lower value never replaces a higher saved one.
    /// </summary>
    private static void UpdateLocalBranchVersion(int branchVer)
    {
        if (!PlayerPrefs.HasKey("LocalBranchVersion"))
        {
            PlayerPrefs.SetInt("LocalBranchVersion", branchVer);
            Debug.LogWarning("init LocalBranchVersion=" + branchVer);
        }
        else
        {
            int currentVer = PlayerPrefs.GetInt("LocalBranchVersion", 0);
            if (currentVer < branchVer)
            {
                PlayerPrefs.SetInt("LocalBranchVersion", branchVer);
                Debug.LogWarning("init LocalBranchVersion1=" + branchVer);
            }
        }
    }

	/// <summary>
	/// gameObject hosts the UI root, which is created here unless init is true. The steps run
	/// strictly in order: info.txt, the local versions, the bundled versions, the five bundles, the
	/// network check, the server list, then downloads. call runs only at the normal end or when the
	/// server list is unreachable.
	/// </summary>
	public static IEnumerator ClientStart(GameObject gameObject, UpdateFinish call, bool init = false)
	{
        yield return 0;
        AppStart.StepLog(null, 8002);

        // Clears the per-run queue and lookup so a repeated call does not carry over entries from
        // an earlier run.
        currentAssetFiles.Clear();
		downLoadList.Clear();
		Debug.Log("currentSavePath:"+persistentDataPath);
        Debug.Log("currentStreamPath:" + Application.streamingAssetsPath);
		// On a first start the host survives scene loads and gets a UIRoot instance at local z
		// -30. With init true the root must already exist, because the next line looks up its
		// viewtree by path.
		if(!init)
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			addChild(gameObject, (GameObject)UnityEngine.Resources.Load("zh_CN/prefab/ui/UIRoot"), -30);
            AppStart.Setlog("a2", 1);

        }
		com.game.module.ViewTree.go = gameObject.transform.Find("uiroot(Clone)/viewtree").gameObject;

        // info.txt is read before any network use because it sets domain. Its first line is a
        // dotted version whose second and third parts must be integers that feed the branch
        // version; its second line is the host. For example, a first line of "1.2.15" stores
        // branch 2015 if that is higher than the saved value.
        ClientUpdate.updateInit = true;
        // load version info
        string infoPath = GetLocalAssetBundlePath("info.txt", false);

        // 必须先获取package的版本，设置URL
        if (!string.IsNullOrEmpty(infoPath))
        {
            WWW infoAsset = new WWW(infoPath);
            yield return infoAsset;
            if (infoAsset.error != null)
            {
                Debug.LogError("获取本地版本文件失败");
                infoAsset.Dispose();
            }
            else
            {
                char[] seps = new char[] { '\r', '\n' };
                string[] infoLines = infoAsset.text.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                // With fewer than two non-empty lines, domain and the branch version stay as they
                // were.
                if (infoLines.Length >= 2)
                {
                    domain = infoLines[1].Trim();

                    string branchVersion = infoLines[0].Trim();
                    char[] sep = new char[] { '.' };
                    string[] branchs = branchVersion.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                    int branchValue = GetInLocalBranchVersion(int.Parse(branchs[1]), int.Parse(branchs[2]));
                    UpdateLocalBranchVersion(branchValue);
                }
                infoAsset.Dispose();
            }
        }

        // Local versions come from the saved LocalVersion.txt when it exists. Otherwise they come
        // from Version.txt, in persistent or streaming storage. Both files use the two-line
        // key:value format that SaveVersionInfo writes.
        string localAssetVersion = "";
        string localApkVersion = "";
        // 1》 读取本地版本文件
        string saveVersionPath = ClientUpdate.GetLocalAssetBundlePath("LocalVersion.txt", true);
        //IF EXIST A LONG TIME AGO，THE VERSION WILL BE THE RESULT
        bool isExistLocalVersionFile = false;
        // An empty path means there is no saved copy. isExistLocalVersionFile then stays false, so
        // the bundled versions are written out further down.
        if (saveVersionPath != string.Empty)
        {
            isExistLocalVersionFile = true;
            WWW versionAsset = new WWW(saveVersionPath);
            yield return versionAsset;
            if (versionAsset.error != null)
            {
                Debug.LogError("获取本地版本文件失败");
                versionAsset.Dispose();
            }
            else
            {
                string[] serverValues = getLocalVersionString(versionAsset.text);
                if (serverValues.Length == 2)
                {
                    localApkVersion = serverValues[0].Trim();
                    localAssetVersion = serverValues[1].Trim();
                }
                versionAsset.Dispose();
            }
        }
        else
        {
            string localVersionPath = ClientUpdate.GetLocalAssetBundlePath("Version.txt", false);
            if (localVersionPath != string.Empty)
            {
                WWW versionAsset = new WWW(localVersionPath);
                yield return versionAsset;
                if (versionAsset.error != null)
                {
                    Debug.LogError("获取本地版本文件失败");
                    Debug.LogError("error : " + versionAsset.error);
                    versionAsset.Dispose();
                }
                else
                {
                    string[] serverValues = getLocalVersionString(versionAsset.text);
                    if (serverValues.Length == 2)
                    {
                        localApkVersion = serverValues[0].Trim();
                        localAssetVersion = serverValues[1].Trim();
                    }
                    versionAsset.Dispose();
                }
            }
        }

        // load streaming version info
        string streamingVersionPath = dataPathURL + "Version.txt";
        // The bundled Version.txt always supplies the apk version. It also supplies the asset
        // version when no local one was found, as after a fresh install.
        string streamingApkVersion = "";
        string streamingAssetVersion = "";
        WWW request = new WWW(streamingVersionPath);
        yield return request;
        if (request.error == null)
        {
            string[] serverValues = getLocalVersionString(request.text);
            if ( serverValues.Length == 2)
            {
                streamingApkVersion = serverValues[0].Trim();
                streamingAssetVersion = serverValues[1].Trim();
                Debug.LogWarning("apk Versiontxt: " + streamingApkVersion + "," + streamingAssetVersion);
                // 安装后客户端没有更新，但是资源版本不为0
                if (string.IsNullOrEmpty(localAssetVersion))
                {
                    localAssetVersion = streamingAssetVersion;
                }
                localApkVersion = streamingApkVersion.Trim();
            }

            // 当本地版本和安装包的版本不一致时。 要删除本地版本
            if ( Convert.ToUInt32(streamingAssetVersion) > Convert.ToUInt32(localAssetVersion) )
            {
                // A bundled asset version above the local one deletes every folder and file in
                // persistent storage, so older downloads stop overriding the new bundled assets
                // through GetLocalAssetBundlePath. For example, bundled 120 against local 118
                // wipes the folder and sets local to 120.
                DirectoryInfo persistentFolders = new DirectoryInfo( persistentDataPath + "/");
                if ( persistentFolders.Exists )
                {
                    float time = Time.time;
                    DirectoryInfo[] folders = persistentFolders.GetDirectories();
                    for (int i = 0; i < folders.Length; i++)
                    {
                        folders[i].Delete(true);
                    }
                    FileInfo[] files = persistentFolders.GetFiles();
                    for (int i = 0; i < files.Length; i++)
                    {
                        files[i].Delete();
                    }
                    Debug.Log( "delete file Time:" + (Time.time - time));
                }
                localAssetVersion = streamingAssetVersion;
                // for next update
                isExistLocalVersionFile = false;
            }

            // Writes LocalVersion.txt when none existed or after a wipe, so later starts read the
            // saved versions first.
            if (!isExistLocalVersionFile)
            {
                SaveVersionInfo(localAssetVersion, streamingApkVersion, persistentDataPath, "LocalVersion.txt");
            }
        }
        else
        {
            Debug.LogError("获取APK的版本文件失败");
            Debug.LogError("error : " + request.error);
        }
        // load font asset
        string fontPath = GetLocalAssetBundlePath(ClientUpdate.fontAssetFileName, false);
        // The font, common, language, background and update-view bundles load in this order. A
        // failure on any of them ends the coroutine without calling call.
        WWW fontAsset = new WWW(fontPath);
        Debug.Log("获取本地字体文件");
        yield return fontAsset;
        if (fontAsset.error != null)
        {
            Debug.LogError("获取本地字体文件失败：" + fontAsset.error + "\n" + fontPath);
            fontAsset.Dispose();
            yield break;
        }
        // The font and common bundles stay loaded and are passed to the update view through
        // setResource.
        AssetBundle fontAssetBundle = fontAsset.assetBundle;




        // load common asset
        string commonPath = GetLocalAssetBundlePath(ClientUpdate.commonAssetFileName, false);
        WWW commonAsset = new WWW(commonPath);
        yield return commonAsset;
        if (commonAsset.error != null)
        {
            Debug.LogError("获取本地common图集失败:" + commonAsset.error + "\n" + commonPath);
            commonAsset.Dispose();
            yield break;
        }
        AssetBundle commonAssetBundle = commonAsset.assetBundle;


        // load language
        string languagePath = GetLocalAssetBundlePath(ClientUpdate.language, false);
        WWW languageAsset = new WWW(languagePath);
        yield return languageAsset;
        if (languageAsset.error != null)
        {
            Debug.LogError("获取语言文件失败:" + languageAsset.error + "\n" + languagePath);
            languageAsset.Dispose();
            yield break;
        }
        // The language text is installed before the update view calls LanguageManager.GetWord. The
        // bundle is then unloaded together with every object loaded from it.
        TextAsset asset = languageAsset.assetBundle.mainAsset as TextAsset;
        LanguageManager.SetUp(asset.text);
        languageAsset.assetBundle.Unload(true);
        languageAsset.Dispose();

        // load update background
        string updateViewBgPath = GetLocalAssetBundlePath(UpdateView.RandomBgPath, false);
        WWW updateViewBg = new WWW(updateViewBgPath);
        yield return updateViewBg;
        if (updateViewBg.error != null)
        {
            Debug.LogError("获取本地加载文件LoadingBg失败");
            updateViewBg.Dispose();
            yield break;
        }

        // load update view
        UpdateView view = UpdateView.Instance;
        string updateViewPath = GetLocalAssetBundlePath(view.url, false);
        WWW updateView = new WWW(updateViewPath);
        yield return updateView;
        
        // The start logo is destroyed once the update-view request finishes, whether or not that
        // request succeeded.
        GameObject logo = gameObject.transform.Find("uiroot(Clone)/viewtree/Logo").gameObject;
        GameObject.DestroyImmediate(logo);
        AppStart.Setlog("a3", 1);
        if (updateView.error != null)
        {
            Debug.LogError("获取本地加载文件View失败");
            updateView.Dispose();
            yield break;
        }
        // The view is parented under the view tree with a neutral local transform. Its bundle is
        // unloaded with false, so the instantiated view keeps its loaded objects.
        view.openView(updateView.assetBundle.mainAsset as GameObject);
        view.ShowBg(updateViewBg.assetBundle.mainAsset);

        view.obj.transform.parent = com.game.module.ViewTree.go.transform;
        view.obj.transform.localPosition = new Vector3(0, 0, 0);
        view.obj.transform.localRotation = Quaternion.identity;
        view.obj.transform.localScale = Vector3.one;

        updateView.assetBundle.Unload(false);
        // Shows the local version as v<apk>.<asset>, for example v3.120.
        view.setCurrentVersion("v" + localApkVersion + "." + localAssetVersion);

        view.setResource( fontAssetBundle, commonAssetBundle );

        yield return 0;
        updateViewBg.assetBundle.Unload(false);
        updateViewBg.Dispose();
        fontAsset.Dispose();
        // What the button does depends on netWorkState at click time: it either opens the package
        // URL or confirms a download.
        view.button.GetComponent<Button>().onClick += OnButtonClick;

        // 检查网络状态
        while ( netWorkState == NetWorkState.Net_Disabled)
        {
			// Keeps showing the network failure message while the device is unreachable, and
			// leaves the loop as soon as any connection appears. The loop runs only while the
			// shared state is still Net_Disabled.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				view.SetInfo(LanguageManager.GetWord("UpdateView.NetFail"));
				yield return 5;
			}
			else
			{
				netWorkState = NetWorkState.CanDown;
			}
        }
        // On a carrier data connection the state is CanDown and the mobile-data tip is shown. On
        // any other connection, downloads may start straight away.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            netWorkState = NetWorkState.CanDown;
            view.SetInfo(LanguageManager.GetWord("UpdateView.NetTip"));
        }
        else
        {
            netWorkState = NetWorkState.Down_OK;
        }

        AppStart.StepLog(null, 8003);
        //加载地址
        string serverVersionPath = UpdateURL + "/update_"+Assets.Plugins.SDKManager.SDKType.GetValue()+".xml?random=" + UnityEngine.Random.Range(1, int.MaxValue);

        // The list file name carries the SDK type and a random query value, so each request URL
        // differs and no cached response for an earlier URL can be returned.
        Debug.Log("serverVersionPath:" + serverVersionPath);

        // 检查服务器版本
        WWW serverversionAsset = new WWW(serverVersionPath);
        string serverApkVersion = "";
        string serverAssetVersion = "";
        // 超过五秒请求不到算超时
        float currentTime = Time.time;
        // Each attempt gets 5 seconds before it is replaced by a new request. The third timeout
        // gives up: timeouts raise tryIndex to 1, 2, then 3, which reaches tryMax. That makes
        // three attempts and about 15 seconds at most.
        int tryIndex = 0;
        int tryMax = 3;
        bool isSuccess = true;
        while (true)
        {
            if (Time.time - currentTime > 5.0f)
            {
                tryIndex++;
                if (tryIndex >= tryMax)
                {
                    isSuccess = false;
                    break;
                }
                serverversionAsset.Dispose();
                serverversionAsset = new WWW(serverVersionPath);
                currentTime = Time.time;
            }
            if (serverversionAsset.isDone)
            {
                break;
            }
            yield return 0;
        }
        // On a timeout or request error, the view shows the server failure, updateFinish is set
        // and call still runs, so startup continues on the current local assets.
        if (!isSuccess || serverversionAsset.error != null)
        {
            Debug.LogError("服务器访问失败 " + serverVersionPath);
            serverversionAsset.Dispose();
            view.setLasetVersion("");
            view.SetInfo(LanguageManager.GetWord("UpdateView.ServerFail"));
            updateFinish = true;
            if (call != null)
            {
                call();
            }
            yield break;
        }
        AppStart.StepLog(null, 8004);

        XMLNode root = default(XMLNode);
        // The list is parsed into root, which is reused below for pkg_url, dir and the version
        // entries. A list without a usable assetVersion ends the coroutine here without calling
        // call.
        string[] serverXmlValues = getVersionString(serverversionAsset.text, out root);
        if (serverXmlValues != null && serverXmlValues.Length == 2)
        {
            serverApkVersion = serverXmlValues[0].Trim();
            serverAssetVersion = serverXmlValues[1].Trim();
        }
        else
        {
            view.setLasetVersion("");
            view.SetInfo(LanguageManager.GetWord("UpdateView.ServerFail"));
            serverversionAsset.Dispose();
            yield break;
        }
        Debug.Log("构建版本: " + serverApkVersion + "." + serverAssetVersion);
        view.setLasetVersion("构建版本: " + serverApkVersion + "." + serverAssetVersion);
        serverversionAsset.Dispose();
        Debug.Log("streamingApkVersion: " + streamingApkVersion + ", compare value = " + (serverApkVersion.CompareTo(streamingApkVersion) > 0));
        // A server apk version above the bundled one replaces the asset update. The decoded
        // pkg_url becomes the button target, the state becomes Client_Update, and the coroutine
        // ends with call not invoked. Versions compare as unsigned integers, so "10" counts as
        // above "9".
        if (Convert.ToUInt32(serverApkVersion) > Convert.ToUInt32(streamingApkVersion) )
        {
            Debug.Log("Enter update process..");
            object announce = root.GetNode("root>0")["@assetVersion"];
            object url = root.GetNode("root>0")["@pkg_url"];

            view.SetNewApkVersion();
            _openUrl = GetDecodeUrl(url.ToString());
            netWorkState = NetWorkState.Client_Update;
            view.button.SetActive(true);
            serverversionAsset.Dispose();
            yield break;
        }
        // Both asset versions must be integer strings at this point, or int.Parse throws.
        int intServerAssetVersion = int.Parse(serverAssetVersion);
        int intLocalAssetVersion = int.Parse(localAssetVersion);

        // When an UpdateDataManager instance exists, it gets the local apk version. The coroutine
        // then waits frame by frame until CheckUpdating returns false.
        UpdateDataManager updateManager = UpdateDataManager.Instance;
        if (updateManager != null)
        {
            updateManager.LocalApkVersion = localApkVersion;
            updateManager.CheckUpdate();
            Debug.LogWarning("apk updateManager result1:" + updateManager.LocalApkVersion);
            while (updateManager.CheckUpdating())
            {
                yield return 0;
            }
            Debug.LogWarning("apk updateManager result2:");
        }
        
        
        int versionCompare = intServerAssetVersion.CompareTo(intLocalAssetVersion);
        // 检查资源版本
        if (versionCompare > 0)
        {
            // Only a server asset version above the local one builds a download queue. Equal or
            // lower versions go straight to the common end, which clears state and calls call.
            object dirAsset = root.GetNode("root>0")["@dir"];
            if (dirAsset == null)
            {
                urlSubDir = "a";
            }
            else
            {
                urlSubDir = dirAsset as string;
            }
            // Version entries are scanned in list order to find where to start. Result 1 (the
            // local version itself) starts after that entry; result 2 (a newer version or newer
            // branch) starts at that entry. For example, with entries at asset versions 118, 119
            // and 120 and a local version of 119, only the 120 entry's items are queued. If no
            // entry matches, nothing is queued.
            XMLNodeList versionList = root.GetNodeList("root>0>version");
            int updateIndex = System.Int32.MaxValue;

            bool updateIndexChecked = false;
            // The stored value is -1 when no branch version was ever saved, which turns off the
            // branch comparison in CheckUpdateVersion.
            int localBranchVer = PlayerPrefs.GetInt("LocalBranchVersion", -1);
            Debug.Log("localBranchVer:" + localBranchVer);
            int fileBranchVer = -2;

            for (int i = 0; i < versionList.Count; ++i)
            {
                XMLNode version = versionList[i] as XMLNode;
                if (!updateIndexChecked)
                {
                    int result = CheckUpdateVersion(version["@id"].ToString(), 
                        localAssetVersion, localBranchVer, ref fileBranchVer);
                    if (result == 1)
                    {
                        updateIndex = i;
                        updateIndexChecked = true;
                    }
                    else if (result == 2) {
                        updateIndex = i - 1;
                        updateIndexChecked = true;
                    }
                }
                if (i <= updateIndex)
                {
                    continue;
                }

                XMLNodeList itemList = version.GetNodeList("item");
                if (itemList != null)
                {
                    for (int j = 0; j < itemList.Count; ++j)
                    {
                        XMLNode item = itemList[j] as XMLNode;
                        // Every item must carry a name, an md5 and a size that is an integer
                        // string.
                        AssetFileDes assetFile = new AssetFileDes(item["@name"] as string, item["@md5"] as string, int.Parse(item["@size"] as string));
                        // The md5 saved after this file's last successful download. A listed md5
                        // equal to it keeps the file out of the queue.
                        string currentMd5 = PlayerPrefs.GetString("md5_" + assetFile.fileName, "");
                        
                        // 添加新的资源文件
                        if (!currentAssetFiles.ContainsKey(assetFile.fileName) &&
                            (assetFile.md5 != string.Empty) && (assetFile.length != 0))
                        {
	                        // 使用MD5检查更新文件
							if (currentMd5 != assetFile.md5)
	                        {
	                            // The first sighting of a file that has an md5 and a non-zero size
	                            // is queued only when its md5 differs from the saved one.
	                            downLoadList.Add(assetFile);
	                            totalSize += assetFile.length;
	                            currentAssetFiles.Add(assetFile.fileName, assetFile);
	                        }
                        }
                        else
                        {
                            // 老版本文件兼容， 覆盖新版本文件， size为0之后，忽略该文件
							if ((assetFile.md5 == string.Empty) || (assetFile.length == 0))
							{
								// A later entry with an empty md5 or zero size cancels a file that
								// is already queued and takes its size back out of the total.
								if(currentAssetFiles.ContainsKey(assetFile.fileName)){
									// 去掉size为0的info文件，不让其影响更新大小
									AssetFileDes removedFileDes = currentAssetFiles[assetFile.fileName];
									totalSize -= removedFileDes.length;
									currentAssetFiles.Remove( assetFile.fileName );
									downLoadList.Remove( removedFileDes);
									continue;
								}
							}
                            // 文件列表包含文件，且md5值不同
                            if (currentAssetFiles.ContainsKey(assetFile.fileName) && currentMd5 != assetFile.md5)
                            {
                                // A later entry with a different md5 replaces the queued md5 and
                                // length, so the newest listed copy is fetched and counted. For
                                // example, a file queued at 100 and listed again at 150 moves
                                // totalSize from 100 to 150.
                                AssetFileDes currentFileDes = currentAssetFiles[assetFile.fileName];
                                totalSize -= currentFileDes.length;
                                currentFileDes.length = assetFile.length;
                                currentFileDes.md5 = assetFile.md5;
                                totalSize += currentFileDes.length;
                            }
                        }
                    }
                }
            }

            if (downLoadList.Count > 0)
            {
                // When anything is queued, the total size is shown before any download starts.
                view.setSize(totalSize);
                if (netWorkState == NetWorkState.CanDown)
                {
                    netWorkState = NetWorkState.Down_OK;
                }
                if (netWorkState == NetWorkState.CanDown)
                {
                    view.button.SetActive(true);
                }
                // 等待移动网络确认
                while (netWorkState == NetWorkState.CanDown)
                {
                    // Waits while the state is CanDown. OnButtonClick moves it to Down_OK.
                    yield return 5;
                }
            }

            foreach (AssetFileDes file in downLoadList)
            {
                // Files are fetched one at a time from domain/urlSubDir/fileName. Each must pass
                // status 200, the exact listed length, a case-insensitive MD5 match and the folder
                // check before it is written. Any failure ends the coroutine and leaves
                // LocalVersion.txt unchanged, so the next start queues the unfinished files again.
                UnityEngine.Networking.UnityWebRequest download = UnityEngine.Networking.UnityWebRequest.Get(domain  + "/" + urlSubDir + "/" + file.fileName);
                UnityEngine.AsyncOperation uwr = download.Send();
                // The view gets the live request to display progress, and is reset with null after
                // every outcome.
                view.SetDownLoading(download, file.length);
                yield return uwr;
                if (download.error != null || download.responseCode != 200)
                {
                    Debug.LogError("文件访问失败:" + download.url);
                    view.SetDownLoading(null, 0);
                    download.Dispose();
                    yield break;
                }
                if (download.downloadHandler.data.Length != file.length)
                {
                    Debug.LogError("文件更新大小失败:" + download.url);
                    view.SetDownLoading(null, 0);
                    download.Dispose();
                    yield break;
                }
                if (!string.Equals(GetFileMD5(download.downloadHandler.data), file.md5.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    Debug.LogError("文件MD5校验失败:" + download.url);
                    view.SetDownLoading(null, 0);
                    download.Dispose();
                    yield break;
                }
                // Resolves the full target path and rejects any file name that lands outside the
                // persistent folder, such as one starting with "../".
                string targetFullPath = Path.GetFullPath(persistentDataPath + "/" + file.fileName);
                string rootFullPath = Path.GetFullPath(persistentDataPath).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
                if (!targetFullPath.StartsWith(rootFullPath, StringComparison.Ordinal))
                {
                    Debug.LogError("文件路径无效:" + file.fileName);
                    view.SetDownLoading(null, 0);
                    download.Dispose();
                    yield break;
                }
                if (!CreateFile(persistentDataPath, file.fileName, download.downloadHandler.data))
                {
                    Debug.LogError("存储下载的资源文件失败，请检查客户端空间:" + file.fileName);
                    view.SetDownLoading(null, 0);
                    download.Dispose();
                    yield break;
                }
                // The md5 is saved only after the file is on disk, so a run that stops earlier
                // downloads this file again next time.
                PlayerPrefs.SetString("md5_" + file.fileName, file.md5);
                Debug.Log("已下载" + download.url + " length:" + file.length);
                view.SetDownLoading(null, 0);
                download.Dispose();
            }

            // Raises the stored branch to the last packed branch value read while searching for
            // the starting entry.
            if (fileBranchVer > localBranchVer)
            {
                PlayerPrefs.SetInt("LocalBranchVersion", fileBranchVer);
            }

            // 存储版本信息
            if (!SaveVersionInfo(serverAssetVersion, localApkVersion, persistentDataPath, "LocalVersion.txt"))
            {
                // The new asset version is saved only after every file is written. If the save
                // fails, the coroutine ends without calling call.
                Debug.LogError("存储当前版本失败:Version.txt");
                yield break;
            }
            Debug.Log("共更新文件数:" + downLoadList.Count);
        }

        // Common end of a normal run: clears the queue, sets updateFinish and calls call.
        serverversionAsset.Dispose();
        currentAssetFiles.Clear();
        downLoadList.Clear();
        updateFinish = true;

        if (call != null)
        {
            call();
        }
	}

	public static bool IsTWVersion() {
		string pid = Assets.Plugins.SDKManager.SDKType.GetValue();
		return (pid == "000401" || pid == "000402" || pid == "290401");
	}
	
	public static string GetLocalAssetBundlePath(string assetsName, bool forceLocal = false)
	{
		string resultPath = string.Empty;
		string localPath = persistentDataPath + "/" + assetsName;
		if (File.Exists(localPath))
		{
			resultPath = FilePersistentDataPath + assetsName;
		}else if(!forceLocal){
			resultPath = dataPathURL + assetsName;
		}
		return resultPath;
	}
	
    private static string[] getLineString(string str)
    {
        char[] seps = new char[] { '\r', '\n' };
        return str.Split(seps, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Sets the refs only when the text has exactly two non-empty lines. Each takes the text
    /// between the first and second colon; otherwise both keep their values.
    /// </summary>
    private static void setVersionString(string str, ref string apkVer, ref string assetVer)
    {
        char[] seps = new char[] { '\r', '\n' };
        string[] lines = str.Split(seps, StringSplitOptions.RemoveEmptyEntries);
        if (lines.Length == 2)
        {
            apkVer = lines[0].Split(new char[] { ':' })[1];
            assetVer = lines[1].Split(new char[] { ':' })[1];
        }
    }

    /// <summary>
    /// Reads the format SaveVersionInfo writes: "apk-version:3" and "assetVersion:120" give "3" and
    /// "120". The result always has two elements, which stay null unless the text has exactly two
    /// non-empty lines.
    /// </summary>
    private static string[] getLocalVersionString(string str)
    {
        char[] seps = new char[] { '\r', '\n' };
        string[] lines = str.Split(seps, StringSplitOptions.RemoveEmptyEntries);
        string[] result = new string[2];
        if (lines.Length == 2)
        {
            result[0] = lines[0].Split(new char[] { ':' })[1];
            result[1] = lines[1].Split(new char[] { ':' })[1];
        }
        return result;
    }

    /// <summary>
    /// Splits a version id on dots. Returns 2 when parts three and four, packed like
    /// GetInLocalBranchVersion, exceed a stored branch. Returns 1 when part two equals the local
    /// asset version, 2 when part two is numerically higher, and 0 otherwise. For example, id
    /// a.121.2.16 with local 120 and stored branch 2015 sets resultBranchVer to 2016 and returns 2.
    /// </summary>
    private static int CheckUpdateVersion(string str, string localAssetVersion, int localBranchVer, ref int resultBranchVer)
    {
        char[] seps = new char[] { '.' };
        string[] strs = str.Split(seps, StringSplitOptions.RemoveEmptyEntries);
        if (localBranchVer >= 0 && strs.Length >= 4)
        {
            int branchVersion = int.Parse(strs[2]) * 1000 + int.Parse(strs[3]);
            resultBranchVer = branchVersion;
            if (branchVersion > localBranchVer)
            {
                Debug.LogWarning("large branch:" + localBranchVer + "," + branchVersion);
                return 2;
            }
        }
        if (strs.Length >= 2 && localAssetVersion == strs[1])
        {
            return 1;
        }
        else if (strs.Length >= 2 && int.Parse(localAssetVersion) < int.Parse(strs[1]))
        {
            return 2;
        }
        return 0;
    }

    public static string localVersionStr = "";
    public static string announceUrl = "";

    /// <summary>
    /// Parses the list into result and reads the attributes of root&gt;0. announce goes to
    /// announceUrl, the parsed root goes to UpdateDataManager when one exists, and assetVersion is
    /// split on dots. The first part loses its first character, so "v3.120" gives "3" and "120".
    /// Returns null when parsing fails, or when assetVersion is missing or has fewer than two
    /// parts.
    /// </summary>
    private static string[] getVersionString(string str, 
        out XMLNode result)
    {

        XMLNode root = (XMLNode)XMLParser.Parse(str);
        result = root;
        if (root == null)
        {
            return null;
        }
        
        var node = root.GetNode("root>0");
        var announce = node["@announce"];
        if (announce != null)
        {
            announceUrl = announce as string;
        }

        if (UpdateDataManager.Instance != null)
        {
            UpdateDataManager.Instance.SetPkgConfig(root);
        }

        var ver = node["@assetVersion"];
        if (ver == null)
        {
            return null;
        }
        string versionStr = ver as string;
        ClientUpdate.localVersionStr = versionStr;
        char[] seps = new char[] { '.' };
        string[] versions = versionStr.Split(seps, StringSplitOptions.RemoveEmptyEntries);
        if (versions.Length >= 2)
        {
            return new string[]{versions[0].Substring(1), versions[1]};
        }
        return null;
    }

	
    private static List<AssetFileDes> getAllFileDes(TextAsset txt)
    {
        string[] contents = getLineString(txt.text);
        List<AssetFileDes> assetFiles = new List<AssetFileDes>();
        if (contents.Length % 3 != 0)
        {
            Debug.LogWarning("文件列表解析格式错误");
        }
        for (int i = 0; i < contents.Length - 2; i += 3)
        {
            AssetFileDes assetFile = new AssetFileDes(contents[i], contents[i + 1], int.Parse(contents[i + 2]));
            assetFiles.Add(assetFile);
        }
        return assetFiles;
    }

    /// <summary>
    /// Writes the apk line first, then the asset line, in the key:value form that
    /// getLocalVersionString reads back.
    /// </summary>
    private static bool SaveVersionInfo(string assetVersion, string apkVersion, string path, string fileName)
    {
        string content = "apk-version:" + apkVersion + "\r\n" + "assetVersion:" + assetVersion;
        return CreateFile(path, fileName, System.Text.Encoding.UTF8.GetBytes(content));
    }

    /// <summary>
    /// Creates the folder part of path/fileName, up to its last slash, then writes the bytes,
    /// replacing any existing file. Only IOException is caught; it is logged and returned as false.
    /// The stream is closed whatever happens.
    /// </summary>
    private static bool CreateFile(string path, string fileName, byte[] bytes)
    {
        Stream fileStream = null;
        string filePath = path + "/" + fileName;
        int lastIndex = filePath.LastIndexOf('/');
        string childPath = filePath.Substring(0, lastIndex);
        bool result = false;
        try
        {
            DirectoryInfo info = new DirectoryInfo(childPath);
            if (!info.Exists)
            {
                Debug.Log("创建文件夹:" + childPath);
                info.Create();
            }
            Debug.Log("创建文件:" + filePath);
            FileInfo t = new FileInfo(filePath);
            fileStream = new FileStream(t.FullName,  FileMode.Create ,FileAccess.Write  );
            fileStream.Write(bytes, 0, bytes.Length);
            fileStream.Flush();
            result = true;
        }
        catch (IOException e)
        {
            Debug.LogError("写文件失败:" + e.Message);
        }
        finally
        {
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
            }
        }
        
        return result;
    }

    /// <summary>
    /// Creates an empty child at local z equal to layer, with identity rotation and unit scale, on
    /// the parent's layer. With a null parent the new object is left at the scene root.
    /// </summary>
    public static GameObject addChild(GameObject parent, float layer = 0)
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform transform = go.transform;
            transform.parent = parent.transform;
            transform.localPosition = new Vector3(0, 0, layer);
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// Client_Update makes the button open the package URL. Net_Disabled means no connection has
    /// been seen yet. CanDown means a download waits for confirmation, and Down_OK means downloads
    /// may run.
    /// </summary>
    private enum NetWorkState:int
    {
        Client_Update = 0,
        Net_Disabled,
        CanDown,
        Down_OK,
    }

    /// <summary>
    /// Static, so it keeps its value across ClientStart calls and is read by OnButtonClick.
    /// </summary>
    private static NetWorkState netWorkState = NetWorkState.Net_Disabled;

    private static UIWidgetContainer.VoidDelegate ce;


    /// <summary>
    /// In Client_Update it opens OpenURL and keeps the button. In CanDown it allows downloads and
    /// hides the clicked button. In any other state a click does nothing.
    /// </summary>
    public static void OnButtonClick(GameObject obj)
    {
        if (netWorkState == NetWorkState.Client_Update)
        {
            Application.OpenURL(OpenURL);
        }
        else if (netWorkState == NetWorkState.CanDown)
        {// 等待移动网络确认
            netWorkState = NetWorkState.Down_OK;
            obj.SetActive(false);
        }
    }
    static string _openUrl = "https://http://portal.example/main.php";
    public static string OpenURL
    {
        get
        {
            return _openUrl;
        }
    }
    /// <summary>
    /// A non-zero PlayerPrefs flag, keyed by SDK type, switches the list host to a fixed test
    /// address. Otherwise the host read from info.txt is used.
    /// </summary>
    public static string UpdateURL
    {
        get
        {
            int isTest = PlayerPrefs.GetInt("Is_Test_Update_Mode" + Assets.Plugins.SDKManager.SDKType.GetValue(), 0);
            if(isTest == 0)
            {
                return domain;
            }else{
				return "http://update.example/update_list";
			}
        }
    }

    /// <summary>
    /// Instantiates prefab and places it like the other overload. When instantiation fails or
    /// parent is null, the instance is returned without placement.
    /// </summary>
    public static GameObject addChild(GameObject parent, GameObject prefab, float  layer = 0)
    {
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform transform = go.transform;
            transform.parent = parent.transform;
            transform.localPosition = new Vector3(0, 0, layer);
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// Produces the 32-character lowercase hex MD5 of data. ClientStart compares it with the listed
    /// md5 ignoring case.
    /// </summary>
    private static string GetFileMD5(byte[] data)
    {
        StringBuilder stringBuilder = new StringBuilder();
        using (MD5 mD5 = MD5.Create())
        {
            byte[] hash = mD5.ComputeHash(data);
            foreach (byte b in hash)
            {
                stringBuilder.Append(b.ToString("x2"));
            }
        }
        return stringBuilder.ToString();
    }

}
