/*
 * Loading-screen controller shared by the update flow, created lazily as a plain singleton rather
 * than a component. openView must run first: it instantiates the prefab and caches its widgets by
 * hierarchy path, and most other methods use those widgets without null checks. It shows labelled
 * progress, a two-button tip dialog whose callbacks are cleared before they run, and byte-based
 * progress across several UnityWebRequests. closeView destroys the view and resets the singleton,
 * so the next Instance call creates a fresh one.
 */
using UnityEngine;
using UnityEngine.Networking;

public class UpdateView {
	
	private static UpdateView instance = null;
	
	public UILabel labelLoading;
		
	public GameObject obj;
		
	private UISlider slider;
		
	private UILabel percentLabel;
		
	/// <summary>
	/// Total bytes set by setSize and used as the divisor in UpdateDownLoadSize.
	/// </summary>
	private float totalSize = 0.0f;
		
	/// <summary>
	/// Sum of the sizes of requests already finished.
	/// </summary>
	private int dowlodSize = 0;
		
	/// <summary>
	/// Size in bytes of the request in curWWW.
	/// </summary>
	private int curBytes;
		
	private UnityWebRequest curWWW;
		
	private UILabel _versionInfo;
	
	private GameObject _tipObj;
	private UILabel labTip;
	private Button btnOne;
	private Button btnTwo;
	private UITexture texBg;
	private EventDelegate.Callback oneCallBack;
	private EventDelegate.Callback twoCallBack;
	
	public static int RandomFGIndex = 0;
	private string _info = string.Empty;
	/// <summary>
	/// Static so the bundles outlive closeView; they are released by ClearOldFont.
	/// </summary>
	private static AssetBundle _font = null;
	private static AssetBundle _common = null;

    public string url
	{
		get
		{
            return "UI/Loading/LoadingView.assetbundle";
        }
	}
	
	/// <summary>
	/// Returns 5 whichever SDK check passes.
	/// </summary>
	private static byte BgCount
	{
		get
		{
            if (Assets.Plugins.SDKManager.SDKType.IsFantiSDKManager())
            {
                return 5;
            }
			return 5;
		}	
	}

	public static string RandomBgPath
    {
        get
        {
            return "UI/Loading/bg/mtly_loading.assetbundle";
        }

    }

    /// <summary>
    /// A non-empty ClientUpdate.login_bg is used as the bundle file name; otherwise the default
    /// background is returned.
    /// </summary>
    public static string SelmeMexBgPath
    {
        get
        {
            if(ClientUpdate.login_bg != string.Empty)
            {
                return "EffectResource/DIZUN/UI/30015/" + ClientUpdate.login_bg + ".assetbundle";
            }
            return "EffectResource/DIZUN/UI/30015/30015_hssn.assetbundle";
        }
    }

	/// <summary>
	/// SDK checks run in order and the first true one picks the bundle; if none match, the last
	/// path is used.
	/// </summary>
	public static string ElneTiaBgPath
    {
        get
        {
            if (Assets.Plugins.SDKManager.SDKType.Islqhs() || Assets.Plugins.SDKManager.SDKType.Isryzg() || Assets.Plugins.SDKManager.SDKType.Isemgz() 
                || Assets.Plugins.SDKManager.SDKType.Ispyw_mhwz())
            {
				return "UI/Loading/bg/otherBG.assetbundle";
            }
			else if (Assets.Plugins.SDKManager.SDKType.Is9377())
            {
                return "UI/Loading/bg/selmemex.assetbundle";
            }
            else if (Assets.Plugins.SDKManager.SDKType.Is9377_qyljz())
            {
                return "UI/Loading/bg/velralia_qyljz_loading.assetbundle";
            }
            else if (Assets.Plugins.SDKManager.SDKType.Is9377_bqjdszx())
            {
                return "UI/Loading/bg/velralia_bqjdszx_loading.assetbundle";
            }
            else if (Assets.Plugins.SDKManager.SDKType.Is9377_mgfkw())
            {
                return "UI/Loading/bg/velralia_mgfkw_loading.assetbundle";
            }
            else if (Assets.Plugins.SDKManager.SDKType.Is9377_sndcm())
            {
                return "UI/Loading/bg/velralia_sndcm_loading.assetbundle";
            }
			else if (Assets.Plugins.SDKManager.SDKType.Is9377_zxpyc())
			{
				return "UI/Loading/bg/velralia_zxpyc_loading.assetbundle";
			}
            else
            {
				return "UI/Loading/bg/elnetia.assetbundle";
            }
        }
    }

    /// <summary>
    /// Created on first access and again after closeView clears it.
    /// </summary>
    public static UpdateView Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UpdateView();
            }
            return instance;
        }
    }

	 /// <summary>
    /// 显示tip
    /// </summary>
	public void ShowTip(string msg, string text1, string text2, EventDelegate.Callback callback1 = null, EventDelegate.Callback  callback2 = null)
    {
        labTip.text = msg;
        btnOne.label.text = text1;
        // Replaces any callbacks still pending from an earlier tip.
        oneCallBack = callback1;
        btnTwo.label.text = text2;
		twoCallBack = callback2;
        _tipObj.SetActive(true);
		// An empty second text hides the second button and centres the first at x = 0, keeping its
		// y; otherwise the fixed two-button positions are restored.
		if(string.IsNullOrEmpty(text2))
		{
			btnOne.transform.localPosition = new Vector3(0, btnOne.transform.localPosition.y);
			btnTwo.SetActive(false);
		}
		else
		{
			btnOne.transform.localPosition = new Vector3(-81.59628f, -17.16864f);
			btnTwo.SetActive(true);
		}
            
    }

	public GameObject button {get; private set;}

    /// <summary>
    /// The view stays inactive while its children are looked up and wired, and becomes visible only
    /// once set up.
    /// </summary>
    public void openView(GameObject view)
    {
        obj = GameObject.Instantiate(view) as GameObject;
        obj.SetActive(false);

        slider = obj.transform.Find("silder").gameObject.GetComponent<UISlider>();
        // A small non-zero start value; SetDataInfo keeps the same floor.
        slider.value = 0.001f;

        _tipObj = obj.transform.Find("tip").gameObject;
        _tipObj.SetActive(false);

        labTip = obj.transform.Find("tip/tanchuang1/tip").gameObject.GetComponent<UILabel>();
        btnOne = obj.transform.Find("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
        btnTwo = obj.transform.Find("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();
        btnOne.onClick = new UIWidgetContainer.VoidDelegate(ButtonOneClick);
        btnTwo.onClick = new UIWidgetContainer.VoidDelegate(ButtonTwoClick);

        labelLoading = obj.transform.Find("txtinxianshi/loadinglabel").gameObject.GetComponent<UILabel>();
        labelLoading.gameObject.SetActive(true);
        labelLoading.text = null;


        percentLabel = obj.transform.Find("txtinxianshi/percent").gameObject.GetComponent<UILabel>();
        percentLabel.gameObject.SetActive(false);


        _versionInfo = obj.transform.Find("VersionInfo").gameObject.GetComponent<UILabel>();
        _versionInfo.gameObject.SetActive(false);

        button = obj.transform.Find("button").gameObject;
        //防止热更新结束闪现热更新范本版本号
        setLasetVersion(string.Empty);

        obj.SetActive(true);
        texBg = obj.transform.Find("bg/bg").gameObject.GetComponent<UITexture>();
    }

    /// <summary>
    /// The callback is cleared before it is invoked, so a callback that opens a new tip can install
    /// its own callbacks without them being wiped afterwards.
    /// </summary>
    private void ButtonOneClick(GameObject go)
    {
        _tipObj.SetActive(false);
        if(oneCallBack != null)
        {
            EventDelegate.Callback callBack = oneCallBack;
            oneCallBack = null;
            callBack();
        }
    }

    private void ButtonTwoClick(GameObject go)
    {
        _tipObj.SetActive(false);
        if(twoCallBack != null)
        {
            EventDelegate.Callback callBack = twoCallBack;
            twoCallBack = null;
            callBack();
        }
        
    }

    public void ShowBg(UnityEngine.Object texture)
    {
        texBg.mainTexture = texture as Texture;
    }

    public void SetInfo(string info)
    {
        if (labelLoading != null)
        {
            labelLoading.text = info;
        }
    }

    /// <summary>
    /// Clearing instance makes the next Instance call build a new view, and the nulled labelLoading
    /// turns a late SetInfo into a no-op.
    /// </summary>
    public void closeView()
    {
        if (obj != null)
        {
            GameObject.Destroy(obj);
        }
        obj = null;
        labelLoading = null;
        slider = null;
        _versionInfo = null;
        instance = null;
    }

    /// <summary>
    /// Only _font is tested before both bundles are unloaded, and true also unloads the objects
    /// loaded from them.
    /// </summary>
    public static void ClearOldFont()
    {
        if (_font != null)
        {
             _font.Unload(true);
             _common.Unload(true);
            _font = null;
            _common = null;
        }
    }

    /// <summary>
    /// The version text is set but stays hidden.
    /// </summary>
    public void setCurrentVersion(string version)
    {
        Debug.Log("currentVersion:" + version);
        _versionInfo.text = version;
        _versionInfo.gameObject.SetActive(false);
    }

    public void setResource(AssetBundle font, AssetBundle common)
    {
        _font = font;
        _common = common;
    }

    public void setLasetVersion(string version)
    {
        _versionInfo.text = version;
        _versionInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// E.g. 3,145,728 bytes is shown as "3MB" with 0.00% progress.
    /// </summary>
    public void setSize(int bytes)
    {
        _info = LanguageManager.GetWord("UpdateView.DataSize") + getBytesDes(bytes);
        slider.value = 0.001f;// 还在初始
        labelLoading.gameObject.SetActive(true);
        slider.gameObject.SetActive(true);

        totalSize = bytes;
        labelLoading.text = _info + LanguageManager.GetWord("UpdateView.DownloadSize") + "0.00%";
    }

    public void SetDataInfo(string info, float percent)
    {
        slider.value = (percent > 0.001f) ? percent : 0.001f;// 还在初始
        labelLoading.gameObject.SetActive(true);
        slider.gameObject.SetActive(true);
        labelLoading.text = info;
    }

    /// <summary>
    /// Progress is finished bytes plus the current request's share, e.g. 1000 + 0.4 × 500 = 1200 of
    /// 2000 gives 0.6, shown by "{0:P}" in the current culture's percent format.
    /// </summary>
    public void UpdateDownLoadSize()
    {
        if (obj != null && curWWW != null)
        {
            float curSize = dowlodSize;

            curSize += curWWW.downloadProgress * curBytes;
            float percent = curSize / totalSize;
            slider.value = percent;

            labelLoading.text = _info + LanguageManager.GetWord("UpdateView.DownloadSize") + string.Format("{0:P}", percent);
        }
    }

    /// <summary>
    /// Confirming invokes the onClick of the view's "button" object, while cancelling only closes
    /// the tip.
    /// </summary>
    public void SetNewApkVersion()
    {
        labelLoading.text = LanguageManager.GetWord("UpdateView.NewApkVersion");

        ShowTip(LanguageManager.GetWord("UpdateView.NewApkVersion"), LanguageManager.GetWord("ConfirmView.Ok"), LanguageManager.GetWord("ConfirmView.Cancel"), () => { button.GetComponent<Button>().onClick.Invoke(button); });
    }


    /// <summary>
    /// Called as each new request starts: the previous request's size is added to the finished
    /// total first, so the first call adds 0.
    /// </summary>
    public void SetDownLoading(UnityWebRequest www, int bytes)
    {
        //一个文件下载完毕 
        dowlodSize += curBytes;
        curWWW = www;
        curBytes = bytes;

        UpdateDownLoadSize();
    }

    /// <summary>
    /// Takes bytes: under 1024 gives "B", under 1 MB gives whole truncated KB (1536 gives "1KB"),
    /// otherwise MB truncated to two decimals (5,500,000 gives "5.24MB").
    /// </summary>
    private string getBytesDes(int bytes)
    {
        if (bytes < 1024)
        {
            return bytes + "B";
        }
        else
        {
            if (bytes / 1024 < 1024)
            {
                //KB
                return bytes / 1024 + "KB";
            }
            else
            {
                //MB
                float kb = (bytes * 1.0f) / 1024 / 1024;
                return ((int)(kb * 100)) / 100.0f + "MB";
            }
        }
    }

    /// <summary>
    /// Applies the layer depth-first to the object and all of its descendants.
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;

        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            SetLayer(child.gameObject, layer);
        }
    }

}
