/*
 * Defines the shared SDK surface: data holders for init, login and pay requests, a table of
 * channel code strings, a MonoBehaviour base class whose virtual methods mostly do nothing, and a
 * static holder for the active channel code. Platform subclasses override the virtual methods to
 * reach a native SDK. The base class acts as a fallback whose only real work is in SDKInit, which
 * calls its callback at once. SDKType.init must run before SDKManager.InitSDKComponent, because
 * the component copies the static channel code into its own SDKType field when it is created. The
 * SDKType helpers then classify that code, mostly by parsing it as an integer and testing ranges
 * or exact values.
 */
using UnityEngine;
using LitJson;

namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// Holds the two names given to the constructor; both fields are public and can be changed
    /// afterwards.
    /// </summary>
    public class SDKInitData
    {
        public string receiver;
        public string callbackMethod;
        public SDKInitData(string receiverName, string callbackMethodName)
        {
            receiver = receiverName;
            callbackMethod = callbackMethodName;
        }
    }

    /// <summary>
    /// Init data with preset connection values filled in by the constructor; callers can overwrite
    /// any field afterwards because all are public.
    /// </summary>
    public class SDKJalrevikInitData : SDKInitData
    {
        public string appkey;
        public string channel;
        public string serverUrl;
        public string sdkServerUrl;

        public string sdkAppId;
        public string sdkAppKey;
        public SDKJalrevikInitData(string receiverName, string callbackMethodName):base(receiverName, callbackMethodName)
        {
            appkey = "YOUR_APP_KEY";
            channel = "0103";
            serverUrl = "http://anyapi.mobile.sdkplatform.example";
            sdkServerUrl = "http://api.mobile.sdkplatform.example";

            sdkAppId = "YOUR_APP_KEY";
            sdkAppKey = "0103";
        }

    }

    /// <summary>
    /// loginWay defaults to "1" and showServer to false; every other field stays null unless a
    /// caller sets it.
    /// </summary>
    public class SDKLoginData
    {
        public string loginWay;
        public string serverUrl;
        public string serverPort;
        public bool showServer;
        public string serverId;
        public string extInfo;
        public string extInfo2;
        public string extInfo3;
        public SDKLoginData()
        {
            loginWay = "1";
            showServer = false;
        }
    }

    /// <summary>
    /// Describes one purchase. Most fields are strings, but amount and payMode are ints.
    /// AndroidSDKManager sends amount as text, while FantiAndroidSDKManager converts it to a float
    /// and selects "google" when payMode is 1000.
    /// </summary>
    public class SDKPayData
    {
        public string payWay;
        public int amount;
        public string rate;
        public string productId;
        public string productName;
        public string productNum;
        public string notifyUrl;
        public string appName;
        public string orderId;
        public string serverId;
        public string zoneId;
        public string serverName;
        public string coinName;
        /// <summary>
        /// 公钥
        /// </summary>
        public string publicKey;
        /// <summary>
        /// 私钥
        /// </summary>
        public string privateKey;
        /// <summary>
        /// 游戏等级
        /// </summary>
        public string gameLevel;
        public string roleId;
        public string roleName;
        public string roleLevel;
        public string userId;
        public string userName;
        public string balance;
        public string extInfo;
        public string extInfo2;
        public string extInfo3;
        /// <summary>
        /// 支付方式
        /// </summary>
        public int payMode;

        public string sandboxMode; // 0 正式  1 沙箱
        public string channel;
        /// <summary>
        /// Every string field gets a non-null default, and several are non-empty (amount 10,
        /// orderId "123", productId "1001", productNum "1"). A caller that forgets to set them
        /// sends these values.
        /// </summary>
        public SDKPayData()
        {
            payWay = "1";
            amount = 10;
            rate = string.Empty;
            productId = "1001";
            productName = "测试商品名称";
            productNum = "1";
            notifyUrl = "http://www.baidu.com";
            appName = string.Empty;
            orderId = "123";
            serverId = string.Empty;
            serverName = string.Empty;
            coinName = string.Empty;
            publicKey = string.Empty;
            privateKey = string.Empty;
            gameLevel = string.Empty;
            roleId = string.Empty;
            roleName = string.Empty;
            roleLevel = string.Empty;
            userId = "627";
            userName = string.Empty;
            balance = string.Empty;
            extInfo = string.Empty;
            extInfo2 = "交易标题";
            extInfo3 = string.Empty;
            sandboxMode = "0";
            channel = string.Empty;
        }
    }

    /// <summary>
    /// Channel codes are strings compared by exact text, so leading zeros count. Some names share
    /// one code: SDK_NOSDK and SDK_NOSDK_SIMPLE are both "900000", SDK_TAI_XINWO and SDK_TAI_SPLIT
    /// are both "002001", and SDK_YW_CHHJ and SDK_YW_MWXYS are both "200000". Equality checks
    /// cannot tell these apart.
    /// </summary>
    public class SDKChannelConstants
    {
        public const string SDK_360 = "000011";
        public const string SDK_WANDOUJIA = "000012";
        public const string SDK_BAIDU = "000013";
        public const string SDK_XIAOMI = "000014";
        public const string SDK_UCWEB = "000015";
        public const string SDK_PPS = "000016";
        public const string SDK_OPPO = "000017";
        public const string SDK_DANGLE = "000018";
        public const string SDK_MUZHIWAN = "000019";
        public const string SDK_ANDROIDMARKET = "000020";
        public const string SDK_VIVO = "000021";
        public const string SDK_SOUGOU = "000022";
        public const string SDK_LIANXIANG = "000023";
        public const string SDK_YINGYONGHUI = "000024";
        public const string SDK_3GMENHU = "000025";
        public const string SDK_3GMENHU2 = "000107";
        public const string SDK_HUAWEI = "000026";
        public const string SDK_SANXIN = "000027";
        public const string SDK_YINGYONGBAO = "000028";
        public const string SDK_JINSAN = "000029";
        public const string SDK_ALI = "000030";
        public const string SDK_JIYOU = "000031";
        public const string SDK_MUMAYI = "000032";
        public const string SDK_JINGLI = "000033";
        public const string SDK_KUPAI = "000034";
        public const string SDK_PIPAWANG = "000035";
        public const string SDK_NDUO = "000036";
        public const string SDK_SUONI = "000037";
        public const string SDK_ZHILE = "000038";
        public const string SDK_XINLANG = "000039";
        public const string SDK_YOUYI = "000040";
        public const string SDK_BASHI = "000041";
        public const string SDK_PAOJIAO = "000042";
        public const string SDK_JIFENG = "000043";
        public const string SDK_4399GZ = "000044";
        public const string SDK_4399BJ = "000103";
        public const string SDK_8849 = "000045";
        public const string SDK_XUNLEI = "000047";
        public const string SDK_YOUKU = "000048";
        public const string SDK_WANPU = "000049";
        public const string SDK_XNEO = "000050";
        public const string SDK_37WAN = "000051";
        public const string SDK_37WAN2 = "000105";
        public const string SDK_37WAN3 = "000106";
        public const string SDK_MEIZU = "000052";
        public const string SDK_QINGTING = "000053";
        public const string SDK_ANDROIDSCJ = "000055";
        public const string SDK_YIQI = "000056";
        public const string SDK_TIANYU = "000057";
        public const string SDK_YIZHI = "000058";
        public const string SDK_PKPK = "000059";
        public const string SDK_1188 = "000060";
        public const string SDK_ANYOU = "000061";
        public const string SDK_DINGKAI = "000062";
        public const string SDK_MOQI = "000063";
        /// <summary>
        /// The Android managers' AnySDKCallBack parses an integer init result only for this code
        /// and SDK_JALREVIK_TEST.
        /// </summary>
        public const string SDK_JALREVIK = "000064";
        public const string SDK_JALREVIKZHAIZHU = "000108";
        public const string SDK_JALREVIK_TEST = "009999";
        public const string SDK_TTGAME = "000065";
        public const string SDK_TTGAME2 = "000100";
        public const string SDK_TTGAME3 = "000101";
        public const string SDK_TTGAME4 = "000102";
        public const string SDK_TIANYIDA = "000066";
        public const string SDK_KAIFU = "000067";
        public const string SDK_KAOPU = "000068";
        public const string SDK_ZHANGYOU = "000069";
        public const string SDK_BOYA = "000070";
        public const string SDK_LEHE = "000071";
        public const string SDK_SHIZIMAO = "000072";
        public const string SDK_SAIZONG = "000073";
        public const string SDK_YIGUO = "000074";
        public const string SDK_BAORUAN = "000075";
        public const string SDK_ANWO = "000076";
        public const string SDK_HTC = "000077";
        public const string SDK_OUPENG = "000078";
        public const string SDK_SHOUYOUZHIJIA = "000079";
        public const string SDK_YOULONG = "000080";
        public const string SDK_YOUYOU = "000081";
        public const string SDK_SHENMIQUDAO = "000082";
        public const string SDK_SHOUYOUTIANXIA = "000083";
        public const string SDK_HANGXUN = "000084";
        public const string SDK_QIANCHI = "000085";
        public const string SDK_PINGAN = "000086";
        public const string SDK_37937 = "000087";
        public const string SDK_RUANYOU = "000088";
        public const string SDK_TIANJI = "000089";
        public const string SDK_APK8 = "000090";
        public const string SDK_TANGGUO = "000091";
        public const string SDK_YOUXIBAO = "000092";
        public const string SDK_7JIAZI = "000093";
        public const string SDK_7JIAZI2 = "000094";
        public const string SDK_7JIAZI3 = "000095";
        public const string SDK_7JIAZI4 = "000096";
        public const string SDK_7JIAZI5 = "000097";
        public const string SDK_7JIAZI6 = "000098";
        public const string SDK_7JIAZI7 = "000099";
        public const string SDK_CHACHAANDROID = "000104";
        public const string SDK_KANSHU1 = "000109";
        public const string SDK_KANSHU2 = "000113";
        public const string SDK_KANSHU3 = "000114";
        public const string SDK_YMOW1 = "000110";
        public const string SDK_YMOW2 = "000111";
        public const string SDK_YMOW3 = "000112";
        public const string SDK_BDTB = "000115";
        public const string SDK_WXRD = "000116";
        public const string SDK_SGLLQCPS = "000117";
        public const string SDK_HQFY = "000118";
        public const string SDK_49Y = "000119";
        public const string SDK_ANFENG = "000120";
        public const string SDK_KUGOU = "000121";
        public const string SDK_BSJ = "000145";
        public const string SDK_LESHI = "000146";
        public const string SDK_YINGYONGBAO_LIANYUN = "000183";
        public const string SDK_ZSZN = "000184";
        public const string SDK_FENGHUO = "000185";
        public const string SDK_TAI_XINWO = "002001";
        public const string SDK_TAI_IOS = "292001";
        public const string SDK_PP = "100007";
        public const string SDK_KUAIYONG = "100008";
        public const string SDK_TONGBUTUI = "100009";
        public const string SDK_ITOOLS = "100010";
        public const string SDK_BAIDUYUEYU = "100011";
        public const string SDK_XX = "100015";
        public const string SDK_PINGGUOYUAN = "100012";
        public const string SDK_AISI = "100013";
        public const string SDK_XYPINGGUO = "100014";
        public const string SDK_IXNEO = "100016";
        public const string SDK_HAIMA = "100017";
        public const string SDK_IJALREVIK = "100018";
        public const string SDK_8000001 = "100019";
        public const string SDK_8000002 = "100020";
        public const string SDK_IOS_JALREVIK = "100021";
        public const string SDK_IPINGGUO = "100022";
        /// <summary>
        /// This code is not all digits, so the integer-parsing SDKType checks return false for it.
        /// </summary>
        public const string SDK_IOS_XNEO = "a200000";
        public const string SDK_OFFICIAL_IOS_TW = "290003";
        public const string SDK_IOS_ENGLISH = "291001";
        public const string SDK_IOS_QUICK_APPSTORE = "200001";
        public const string SDK_IOS_QUICK_APPSTORE_NEW = "200002";
        public const string SDK_IOS_HZRE = "200003";
        public const string SDK_NOSDK = "900000";
        public const string SDK_NOSDK_SIMPLE = "900000";
        public const string SDK_NOSDK_FANTI = "900001";
        public const string SDK_NOSDK_ENGLISH = "900002";
        /// <summary>
        /// SDKType.IsAndroidEnSDKManager matches this code and 001003, 001004, 001007 to 001010,
        /// 001012 and 001013, but not 001002, 001005, 001006 or 001011.
        /// </summary>
        public const string SDK_OFFICIAL_ENGLISH_AD = "001001";
        public const string SDK_OFFICIAL_ENGLISH = "001003";
        public const string SDK_OFFICIAL_ENGLISH2 = "001004";
        public const string SDK_OFFICIAL_ENGLISH3 = "001007";
        public const string SDK_OFFICIAL_ENGLISH4 = "001008";
        public const string SDK_OFFICIAL_ENGLISH5 = "001009";
        public const string SDK_ENGLISH_MOB = "001002";
        public const string SDK_ENGLISH_MOB_SPLIT = "001005";
        public const string SDK_ENGLISH_MOB_OBB = "001006";
        public const string SDK_CHANGYOU_ENG = "001010";
        public const string SDK_BAIDU_ENG = "001011";
        public const string SDK_TCL_ENG = "001012";
        public const string SDK_APUS_ENG = "001013";
        /// <summary>
        /// Codes 000401 to 000403 parse to 401 to 403, inside the range tested by
        /// SDKType.IsFantiSDKManager and IsAndroidFanSDKManager.
        /// </summary>
        public const string SDK_GOOGLE_TW = "000401";
        public const string SDK_GASH_TW = "000402";
        public const string SDK_QOOAPP_TW = "000403";
        /// <summary>
        /// 290401 is in the second range tested by SDKType.IsFantiSDKManager but not by
        /// IsAndroidFanSDKManager.
        /// </summary>
        public const string SDK_FANTASY_IOS_TW = "290401";
        public const string SDK_KEYBOARD = "000147";
        public const string SDK_KUAIYONG_ANDROID = "000148";
        public const string SDK_XINMA_ZQB = "000501";
        public const string SDK_XINMA_ZQB_SPLIT = "000502";
        public const string SDK_XINMA_EN_GP = "001101";
        public const string SDK_XINMA_EN_TOTAL = "001102";
        public const string SDK_XINMA_EN_IOS = "291101";
        public const string SDK_TAI_SPLIT = "002001";
        public const string SDK_TAI_TOTAL = "002002";
        public const string SDK_YW_CHHJ = "200000";
        public const string SDK_YW_MWXYS = "200000";
    }

    /// <summary>
    /// InitSDKComponent adds this class as is, so without a subclass every SDK request is ignored
    /// and only init completes.
    /// </summary>
    public class SDKManager : MonoBehaviour
    {
        /// <summary>
        /// Holds the last component created by InitSDKComponent; each call replaces it, and it
        /// stays null until the first call.
        /// </summary>
        public static SDKManager instance;
        /// <summary>
        /// AndroidSDKManager reads this when a pay reply arrives, and FantiAndroidSDKManager hands
        /// it to the platform inside SDKPay, so it must be set before paying.
        /// </summary>
        public SDK_PayCallback payCallback;
        /// <summary>
        /// The shown subclasses write it only for Jalrevik channels, so other channels keep 0.
        /// </summary>
        public int initResult;
        /// <summary>
        /// Channel code of this component; it is empty until SetSDKType runs, and becomes null if
        /// the static SDKType was never initialised.
        /// </summary>
        public string SDKType = string.Empty;

        /// <summary>
        /// Virtual so a subclass can react to the channel code; the base version only logs and
        /// stores it.
        /// </summary>
        public virtual void SetSDKType(string value)
        {
            Debug.Log("Set SDK type:" + value);
            this.SDKType = value;
        }

        /// <summary>
        /// Adds a plain SDKManager, not a subclass, so the returned component has the base
        /// behaviour. The fully qualified name picks the static SDKType class rather than the
        /// string field of the same name.
        /// </summary>
        public static SDKManager InitSDKComponent(GameObject parent)
        {
            instance = parent.AddComponent<SDKManager>();
            instance.SetSDKType(Assets.Plugins.SDKManager.SDKType.GetValue());
            return instance;
        }

        public virtual void SDKInit(SDKInitData initData, SDK_InitCallback callback)
        {
            // Completes init at once without any native call; a null callback throws
            // NullReferenceException here.
            callback.Invoke();
        }

        public virtual void SDKLogin(SDKLoginData loginData, SDK_LoginCallback callback)
        {
        }

        public virtual void SDKAuth(string plat)
        {
        }

        public virtual void SDKPay(SDKPayData payData)
        {
        }

        public virtual void SDKDestroy()
        {
        }

        public virtual void SDKRegister()
        {
        }

        public virtual void SDKUserCenter()
        {
        }

        public virtual void SDKExitGame(string data = "")
        {
        }

        public virtual void SDKKillGame()
        {
        }

        public virtual void SDKLogout()
        {
        }

        public virtual void SDKGetUserInfo()
        {
        }

        public virtual void SDKOrderInfo(string orderId)
        {
        }

        public virtual void SDKSetContext()
        {
        }

        public virtual void SDKSwitchAccount(SDK_SwitchAccountCallback callback)
        {
        }

        public virtual void SDKRecycle()
        {
        }

        public virtual void SDKUploadScore(string topnid, string score)
        {
        }

        public virtual void SDKRealNameRegister()
        {
        }

        public virtual void SDKSetUId(string Uid)
        {
        }

        /// <summary>
        /// The platform side reports results here as one string; subclasses parse it, while the
        /// base only logs it.
        /// </summary>
        public virtual void AnySDKCallBack(string sResponse)
        {
            Debug.Log("AnySDKCallback Content : " + sResponse);
        }

        public virtual void SDKEnterScene(string data)
        {
        }

        public virtual void SDKRoleCreate(string data)
        {
        }

        public virtual void OtherPay()
        {
        }

        public virtual void SDKRoleUpgrade(string data)
        {
        }

        public virtual void SDKLoginStastic(string data)
        {
        }

        public virtual void FacebookShare(string title, string url, string content)
        {
        }

        public virtual void SetGoodsCode(string data)
        {
        }

        public virtual void PayFeedback(string data)
        {
        }

        public virtual void extFunc(string type, string data = "")
        {
        }
    }

    public class SDKType
    {
        /// <summary>
        /// Null until init runs, which is exactly what IsInited reports.
        /// </summary>
        private static string type;

        /// <summary>
        /// Calling it again replaces the code, and no check is made on its format.
        /// </summary>
        public static void init(string sdkType)
        {
            type = sdkType;
        }

        /// <summary>
        /// Returns null if init has not run.
        /// </summary>
        public static string GetValue()
        {
            return type;
        }

        public static bool IsInited()
        {
            return type != null;
        }

        public static bool IsFantiSDKManager()
        {
            int value;
            // TryParse drops leading zeros, and fails for null or non-digit codes, which then
            // count as false: "000450" gives 450, "a200000" gives false.
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            // Two ranges, each with an inclusive lower and exclusive upper bound: 401 to 499 and
            // 290401 to 290499, so "000499" is true and "000500" is false.
            return value >= 401 && value < 500 || value >= 290401 && value < 290500;
        }

        public static bool IsAndroidFanSDKManager()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            // Same first range as IsFantiSDKManager without the 290401 to 290499 range, so
            // "290401" gives false here.
            return value >= 401 && value < 500;
        }

        public static bool Islqhs()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            // Matches the inclusive range 210140 to 210143 plus five single integer values.
            return value >= 210140 && value <= 210143 || value == 210002 || value == 210261 || value == 210006 || value == 210007 || value == 210300 || value == 210320;
        }

        public static bool Isryzg()
        {
            // Compares text exactly, so "10002" does not match. Unlike the parsing helpers, it
            // throws NullReferenceException when init has not run.
            return GetValue().Equals("010002");
        }

        public static bool Ischhj()
        {
            // Uses the same exact text comparison as Isryzg, and fails the same way when no code
            // is set.
            return GetValue().Equals("000200");
        }

        public static bool Is9377()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            // The comparison is on the parsed integer, so both "210220" and "0210220" match;
            // Is9377_qyljz tests the same value.
            return value == 210220;
        }

        public static bool Isemgz()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            // The comparison is on the parsed integer, so "010212" matches as well as "10212".
            return value == 10212;
        }

        public static bool Is9377_qyljz()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            return value == 210220;
        }

        public static bool Ispyw_mhwz()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            return value == 290801;
        }

        public static bool Is9377_bqjdszx()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            return value == 210221;
        }

        public static bool Is9377_mgfkw()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            return value == 210222;
        }

        public static bool Is9377_sndcm()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            return value == 210223;
        }

        public static bool Is9377_zxpyc()
        {
            int value;
            if (!int.TryParse(type, out value))
            {
                return false;
            }
            return value == 210224;
        }

        public static bool IsAndroidEnSDKManager()
        {
            // Plain string equality with no parsing, so a null code gives false instead of
            // throwing.
            return type == "001003" || type == "001004" || type == "001007" || type == "001008" || type == "001009"
                || type == "001001" || type == "001012" || type == "001013" || type == "001010";
        }
    }


}
