/*
 * Boots the game client. On start it reads the Android launch time and carrier, sets screen and
 * frame-rate options, and picks the SDK type. It then either runs the client update coroutine or
 * goes straight to appStart. appStart loads a code asset bundle, turns its bytes into an assembly
 * through a static GetCodeBytes method, and attaches com.game.Main from that assembly as a
 * component. Static helpers build query-string URLs for step, launch-timing and payment logs. They
 * send them as fire-and-forget requests through coroutines on the single instance held in This.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using com.game;
using Assets.Plugins.SDKManager;

namespace com.game.start
{
	public class AppStart : MonoBehaviour
	{
	    /// <summary>
	    /// IsDebug is true only when this is 0; with 1, every debug branch below is skipped and the
	    /// update and logging paths run.
	    /// </summary>
	    private static int debug = 1;
	    public static bool isSubPackage = false;    //是否子包 用以子包快速进入游戏
		public const ushort START_STEP_SET_SDKTYPE = 8001;//SHDK初始化
		public const ushort START_STEP_ASSET_UPDATE_START = 8002;//开始热更
		public const ushort START_STEP_ASSSET_UPDATE_SERVERGET_START = 8003;//请求服务器列表
		public const ushort START_STEP_ASSET_UPDATE_SERVERGET_OVER = 8004;//请求服务器列表结束
		public const ushort START_STEP_ASSET_UPDATED = 8005;//热更新结束
	    /// <summary>
	    /// Steps already reported by StepLog, with the step number as both key and value, so each
	    /// step is sent at most once per process.
	    /// </summary>
	    private static System.Collections.Generic.Dictionary<int, int> logCache = new System.Collections.Generic.Dictionary<int, int>();
	    /// <summary>
	    /// Assigned only in the non-debug path of loadMain, to the assembly built from the code
	    /// bundle.
	    /// </summary>
	    public static System.Reflection.Assembly MainAssembly;
		private const string CODE_FILE_NAME = "Code/Assembly-CSharp.assetbundle";
	    public static string versionName = "1";
		/// <summary>
		/// The running instance; the static log methods start their request coroutines on it, so
		/// they depend on Start having assigned it.
		/// </summary>
		private static AppStart This;
		public static Camera MainCamera;
	    private static long setTime = 0;
        /// <summary>
        /// Time mark of the previous type-1 Setlog call, in seconds; 0 means no call has happened
        /// yet.
        /// </summary>
        private static long upTime = 0;
        /// <summary>
        /// Accumulates "pos:seconds|" entries for type-1 logs and is never cleared, so each sent
        /// report carries every entry so far.
        /// </summary>
        private static string logTypeStr1 = "";
        private static string logTypeStr2 = "";
        /*公共日志用的字段*/
        private static long startTime = 0; //启动时间
        private static string Operators = "";

		void Start()
		{  
            //公共字段赋值
            if (Application.platform == RuntimePlatform.Android)
		    {
                string onCreateTime1 = GetOncreateTime();
                // Only the first ten characters are parsed, so 1234567890123 becomes 1234567890,
                // which Setlog then treats as seconds comparable with getLocalTimestamp.
                string onCreateTime = onCreateTime1.Substring(0, 10);
		        startTime = long.Parse(onCreateTime);

                // 获取运营商加入到log当中
                Operators = GetOperators();
            }

            // Records the first timing mark; with send left false it builds no URL, so it does not
            // need This, which is assigned only below.
            Setlog("a1", 1);

            This = this;
		    MainCamera = Camera.main;
			initApp ();

		    if (IsDebug())
		    {
		        appStart();
		    }
		    else
		    {
		        // ClientStart receives appStart as a callback, so loading the main code waits
		        // until the update coroutine invokes it.
		        StartCoroutine(ClientUpdate.ClientStart(gameObject, appStart, false));
		    }
		}

        //获取运营商
        public string GetOperators()
        {
            // Calls a static Java method on the Android game activity class; on other platforms an
            // empty carrier name is returned.
            if (Application.platform == RuntimePlatform.Android)
            {
                using (var androidJavaClass = new AndroidJavaClass("com.syribex.game.GameActivity"))
                {
                    return androidJavaClass.CallStatic<string>("getOperators");
                }
            }
            return string.Empty;
        }

	    public string GetOncreateTime()
	    {
            // Off Android this returns "0", though Start calls it only on Android.
            if (Application.platform == RuntimePlatform.Android)
            {
                using (var androidJavaClass = new AndroidJavaClass("com.syribex.game.GameActivity"))
                {
                    return androidJavaClass.CallStatic<string>("getOncreateTime");
                }
            }
            return "0";
        }

	    

	    public void update()
        {
            UpdateView.Instance.UpdateDownLoadSize();
        }
    	private void initApp()
		{
		    // -1 keeps the screen from sleeping while the game runs.
		    Screen.sleepTimeout = -1;
		    Application.targetFrameRate = 30;
		    Application.runInBackground = true;   
		    if (IsDebug())
		    {
		        // Debug mode uses a fixed SDK type string instead of asking the platform.
		        SetSDKType("900000");
		    }
		    else
		    {
                //获取平台SDK类型
                if (Application.platform == RuntimePlatform.Android)
                {
                    using (var androidJavaClass = new AndroidJavaClass("com.syribex.game.GameActivity"))
                    {
                        // The Java method's return value is not read, so this branch does not call
                        // SetSDKType itself.
                        androidJavaClass.CallStatic("getSDKType");
                    }
                }
            }
		}

        public void SetSDKType(string value)
        {
            // The log methods return early until SDKType is initialised, so nothing is reported
            // before this line runs.
            SDKType.init(value);
            if (value == "000502"
                || value == "002001"
                || value == "001101"
                || value == "292001")
            {
                // Only these SDK type values get an UpdateDataManager component on this object.
                gameObject.AddComponent<UpdateDataManager>();
            }
            // This is the first point where SDKType is initialised, so the step can pass StepLog's
            // initialisation check.
            StepLog(null, START_STEP_SET_SDKTYPE);
        }

        public void SetApkInfo(string value)
        {
            versionName = value;
            char[] separator = {'.'};
            // For example "1.2.3" splits into "1", "2" and "3"; entries 1 and 2 are used, so the
            // value needs at least three dot-separated parts.
            string[] apkInfo = versionName.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);

            //此结构是为了快速获取文件缓存到的版本
            int localBranchVersion = ClientUpdate.GetInLocalBranchVersion(int.Parse(apkInfo[1]), int.Parse(apkInfo[2]));
		    // LocalBranchVersion is only ever raised: it is written when absent or when the new
		    // value is greater, so a stored 5 stays 5 when the APK gives 4.
		    if (!PlayerPrefs.HasKey("LocalBranchVersion"))
		    {
		        PlayerPrefs.SetInt("LocalBranchVersion", localBranchVersion);
                Debug.LogWarning("init LocalBranchVersion:" + localBranchVersion);
            }
		    else
		    {
		        int curVersion = PlayerPrefs.GetInt("LocalBranchVersion", 0);
                if (curVersion < localBranchVersion)
                {
                    PlayerPrefs.SetInt("LocalBranchVersion", localBranchVersion);
                    Debug.LogWarning("init LocalBranchVersion1:" + localBranchVersion);
                }
            }
        }

        public static bool IsDebug()
        {
            return debug == 0;
        }

        private void appStart()
        {
            // Reached either directly in debug mode or as ClientStart's callback, so the updated
            // step is sent only after updating has finished.
            StepLog(null, START_STEP_ASSET_UPDATED);
            StartCoroutine(loadMain());
        }

        private IEnumerator loadMain()
        {
            string codeAssetPath = ClientUpdate.GetLocalAssetBundlePath(CODE_FILE_NAME, false);
            WWW www = new WWW(codeAssetPath);
            yield return www;

            // On a load error the method only logs and returns, and no Main component is added.
            if (www.error != null)
            {
                www.Dispose();
                Debug.LogError("脚本文件加载错误");
            }
            else
            {
                AssetBundle ab = www.assetBundle;
                TextAsset txt = ab.mainAsset as TextAsset;
                Debug.Log("txt size:" + txt.bytes.Length);
                try
                {
                    // Only the first assembly whose name matches is searched; if it has no
                    // com.game.Main, type stays AppStart.
                    System.Type type = typeof (AppStart);

                    Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
                    foreach (Assembly a in assemblies)
                    {
                        // The trailing comma makes the match exact, excluding other assemblies
                        // whose names merely begin with Assembly-CSharp.
                        if (a.FullName.StartsWith("Assembly-CSharp,"))
                        {
                            System.Type t = a.GetType("com.game.Main");
                            if (t != null)
                            {
                                type = t;
                            }
                            break;
                        }
                    }
                    if (IsDebug())
                    {
                        Debug.Log("Use current Main Assembly.....");
                    }
                    else
                    {
                        // Drops 24 leading and 8 trailing bytes: from a 1000-byte asset, bytes 24
                        // to 991 are kept, 968 in all.
                        byte[] codeBytes = new byte[txt.bytes.Length - 32];
                        System.Array.Copy(txt.bytes, 24, codeBytes, 0, codeBytes.Length);

                        //再次验证
                        MethodInfo m = type.GetMethod("GetCodeBytes");
                        object[] arg = {codeBytes};
                        // GetCodeBytes is invoked as a static method with a null target on the
                        // Main type of the current assembly, and its result is what Assembly.Load
                        // receives.
                        codeBytes = (byte[]) m.Invoke(null, arg);
                        var mainAssembly = Assembly.Load(codeBytes);
                        MainAssembly = mainAssembly;
                        Debug.Log("load main: assembly == null " + (mainAssembly == null));
                        // From here on, type refers to com.game.Main in the newly loaded assembly,
                        // not the built-in one.
                        type = mainAssembly.GetType("com.game.Main");
                    }
                    var main = gameObject.AddComponent(type);
                    Debug.Log("gameObject.AddComponent(type) main == null " + (main == null));
                    // Passing false frees the bundle data but keeps objects already loaded from
                    // it.
                    ab.Unload(false);
                    www.Dispose();
                }
                catch (System.Exception ex)
                {
                    // Any failure while loading or attaching Main is only logged with its stack
                    // trace, and startup goes no further.
                    Debug.Log("Exception:" + ex.StackTrace);
                }
            }
        }

        public static void StepLog(string url, int step)
        {
            if (IsDebug())
            {
                return;
            }
            // A step skipped here is not cached, so it can still be reported once SDKType is
            // initialised.
            if (!SDKType.IsInited())
            {
                return;
            }
            if (logCache.ContainsKey(step))
            {
                return;
            }
            // The step is marked before the request starts, so a failed request is never retried.
            logCache.Add(step, step);

            if (url == null)
            {
                // A null url selects one of two default endpoints, chosen by
                // SDKType.IsFantiSDKManager.
                url = SDKType.IsFantiSDKManager() ? "http://statis-tw.example:8001/load_step" : "http://statis.example:8001/load_step";
            }

            // Device values are URL-escaped; step is numeric and os_version is a fixed string.
            url = url + "?cmd=set";
            url = url + "&step=" + step;
            url = url + "&imei=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);
            url = url + "&platform=" + WWW.EscapeURL(SDKType.GetValue());
            url = url + "&os=" + WWW.EscapeURL(SystemInfo.operatingSystem);
            url = url + "&os_version=2.3.4";
            url = url + "&device=" + WWW.EscapeURL(SystemInfo.deviceModel);
            url = url + "&screen=" + WWW.EscapeURL(Screen.width + "*" + Screen.height);

            This.StartCoroutine(realStepLog(url));
        }

	    public static void StepLog2(string url, string StartTime, string type, string UseTime, string info, string serverId)
	    {
	        if (IsDebug())
	        {
	            return;
	        }
	        if (!SDKType.IsInited())
	        {
	            return;
	        }
	        if (url == string.Empty)
	        {
	            url = "http://203.0.113.10:8201/load_step"; //首包启动log
	        }
	        // Setlog passes "1" for launch timing. Any other value, including the empty string
	        // from type-2 Setlog calls, sends create_dot without a type parameter.
	        if (type == "1")
	        {
	            url = url + "?cmd=load_dot"; //首包启动log
	            url = url + "&type=" + type;
	        }
	        else
	        {
	            url = url + "?cmd=create_dot"; //创角log
	        }
	        url = url + "&imei=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);
	        url = url + "&platform=" + WWW.EscapeURL(SDKType.GetValue());
	        url = url + "&os=" + WWW.EscapeURL(SystemInfo.operatingSystem);
	        url = url + "&os_version=7.0";
	        url = url + "&device=" + WWW.EscapeURL(SystemInfo.deviceModel);
	        url = url + "&screen=" + WWW.EscapeURL(Screen.width + "*" + Screen.height);
	        url = url + "&server_id=" + WWW.EscapeURL(serverId);
	        // Operators is filled in Start only on Android; elsewhere it stays empty.
	        url = url + "&mno=" + WWW.EscapeURL(Operators);
            url = url + "&nm=" + WWW.EscapeURL(getnetwork());
	        // start_time and use_time are appended unescaped; Setlog passes plain numbers or empty
	        // strings here.
	        url = url + "&start_time=" + StartTime;
            url = url + "&use_time=" + UseTime;
	        url = url + "&info=" + WWW.EscapeURL(info);
            Debug.Log("log_url:" + url);
            This.StartCoroutine(realStepLog(url));
        }
        //充值记录
	    public static void StepPayLog(string url, string info, string serverId, string accname, string roleName, string roleId
	        , string roleLvl, string roleVip)
	    {
	        // Same guards as StepLog2, but payment logs are not de-duplicated, so every call sends
	        // a request.
	        if (IsDebug())
	        {
	            return;
	        }
	        if (!SDKType.IsInited())
	        {
	            return;
	        }
	        if (url == string.Empty)
	        {
	            url = "http://203.0.113.10:8201/load_step"; //首包启动log
	        }

	        url = url + "?cmd=pay_dot";  //充值log
	        url = url + "&imei=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier);
	        url = url + "&platform=" + WWW.EscapeURL(SDKType.GetValue());
	        url = url + "&os=" + WWW.EscapeURL(SystemInfo.operatingSystem);
	        url = url + "&os_version=7.0";
	        url = url + "&device=" + WWW.EscapeURL(SystemInfo.deviceModel);
	        url = url + "&screen=" + WWW.EscapeURL(Screen.width + "*" + Screen.height);
	        url = url + "&server_id=" + WWW.EscapeURL(serverId);
	        url = url + "&mno=" + WWW.EscapeURL(Operators);
            url = url + "&nm=" + WWW.EscapeURL(getnetwork());
	        url = url + "&accname=" + accname;
	        url = url + "&role_name=" + roleName;
	        url = url + "&role_id=" + roleId;
	        url = url + "&role_lvl=" + roleLvl;
	        url = url + "&role_vip=" + roleVip;
	        url = url + "&info=" + WWW.EscapeURL(info);
            Debug.Log("pay_log_url:" + url);
            This.StartCoroutine(realStepLog(url));
        }
        //**网络判断**//
	    private static string getnetwork()
	    {
            // LAN reachability is reported as Wi-Fi and carrier data as mobile network; anything
            // else, including no connection, gives the failure text.
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            { 
                return  "Wi-Fi";
            }
            else if ( Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                return "移动网络";
            }
            return "获取网络失败";
        }

        //本地log日志小工具
        //pos  调用函数的位置标识
        //type 1启动log 2分区log
        //sendflag false 游戏中 true 切换服务器
        //url 发送的url 若无传空
        //serverId 无传空
        public static void Setlog(string pos,int type,string serverId = "",string url = "", bool send = false)
        {
            // Does nothing off Android, where startTime is never set.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (type == 1)
                {
                    string now = string.Empty;
                    // The first call stores startTime as the mark, so the first two entries are
                    // both measured from startTime. Later entries measure from the previous call:
                    // with startTime 100 and calls at 103, 105 and 109, the entries are 3, 5 and
                    // 4.
                    if (upTime == 0)
                    {
                        now = (getLocalTimestamp() - startTime).ToString();
                        upTime = startTime;
                    }
                    else
                    {
                        now = (getLocalTimestamp() - upTime).ToString();
                        upTime = getLocalTimestamp();
                    }

                    logTypeStr1 += "" + pos + ":" + now + "|";
                    if (send)
                    {
                        // The total sent is the time since startTime, independent of the per-entry
                        // marks.
                        long n = getLocalTimestamp() - startTime;
                        string info = "启动读图|" + n + "|" + logTypeStr1;
                        StepLog2(url, startTime.ToString(), type.ToString(), n.ToString(), info, string.Empty);
                    }
                }
                else
                {
                    // Type-2 logs replace the previous text instead of accumulating, and are sent
                    // immediately with the server id.
                    logTypeStr2 = getLocalTimestamp2() + "-->" + pos;
                    StepLog2(url, string.Empty, string.Empty, string.Empty, logTypeStr2, serverId);
                }
            }
        }
	    static long getLocalTimestamp()
        {
            // Subtracts the .NET tick count of the Unix epoch and divides by 10,000,000 ticks per
            // second, giving whole UTC seconds since 1970.
            return (System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
        }
	    static string getLocalTimestamp2()
	    {
	        // Local date-time text in the culture's default format, used only as a label in the
	        // log info.
	        return System.DateTime.Now.ToLocalTime().ToString();
	    }
        private static IEnumerator realStepLog(string url)
	    {
	        // The response body is ignored; only a request error is logged.
	        WWW www = new WWW(url);
	        yield return www;

	        if (www.error != null)
	        {
	            Debug.LogError("step日志错误：" + www.error);
	        }
	    }
	}
}
