/*
 * Connects the game to an Android platform SDK class. Static methods call into Java for login,
 * payment, order lists, area and role info, platform identity and web pages, while instance
 * methods take string replies. Login and payment replies are parsed with LitJson and handed to the
 * static LoginCallback and PayCallback delegates. LoginSuccess stores the user id and token in
 * accountName and accessToken, and payCallback copies that token into each payment result as
 * access_token. Logout and cancel replies start a new login.
 */
using System;
using UnityEngine;

/// <summary>
/// DealMessage sends these values as their int position, so OPEN_YYB_CARD is 0, WXPAY is 5 and
/// PDT_LEVEL_CHANGE is 21. Inserting or reordering members changes the codes Java receives.
/// </summary>
[Serializable]
public enum PLATFORM_DEAL_TYPE
{
    OPEN_YYB_CARD,//打开应用宝礼包
    QQ_SHARE,             //测试qq分享
    WX_SHARE_TEXT,        //测试微信文本分享
    WX_SHARE_PIC,         //测试微信图片分享
    WX_REQ_BIND,          //请求账号绑定
    WXPAY,                //微信购买
    WXALIPAY,              //支付宝购买
    QZONE_INVITE,           //qq空间邀请好友
    QDCARD,          //房卡
    QDMYAPPCOIN,           //可支付游戏内游戏币 
    QDMYBABYCOIN,           //可支付游戏内游戏币     
    QDMYVIP,           //可支付游戏内会员      
    QDMYTOOL,           //可支付游戏内游戏币
    QDMODIFYSENDCARDSHOW,    //发卡框兑换按钮显示模式
    QDSENDCARDUNIVERSAL,     //显示或隐藏发卡兑换对话框 
    QDFREECARD,              //直接给牌友赠送房卡
    SAVE_TO_AKEY_ACCOUNT,//arg1用户账号，arg2用户密码，arg3用户姓名（可为空），arg4用户身份证号（可为空）,本地注册的账号，在登陆界面出来后，检查，如果有账户，默认选中为A账户
    GET_AKEY_ACCOUNT,   //得到最近一次保存的账号，arg1用户账号，arg2用户密码，arg3用户姓名，arg4用户身份证号，在游戏内本地账户注册界面加载的时候调用，加载上次保存的账号
    PDT_TOTAL_ENTERGAME,
    PDT_WEBTOTAL,
    PDT_TOTAL_CREATEROLE,
    PDT_LEVEL_CHANGE,
}

public class PlatformInterface : MonoBehaviour
{
    /// <summary>
    /// accountName and accessToken are filled by LoginSuccess from the reply's userID and token.
    /// payCallback then copies accessToken into each payment result.
    /// </summary>
    public static string accountName;
    public static string accessToken;
    const String SDK_JAVA_CLASS = "com.velbedor.PlatformInterface";
    /// <summary>
    /// Both delegates take parsed JSON; when one is null, its reply is parsed and then dropped.
    /// </summary>
    public static Assets.Plugins.SDKManager.SDK_PayCallback    PayCallback;
    public static Assets.Plugins.SDKManager.SDK_LoginCallback  LoginCallback;


    #region Sdk

    private static void  callSdkApi(string apiName, params object[] args)
    {
        Debug.Log("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    /// <summary>
    /// Gives only the Java return code as a bool: any non-zero int, such as 1 or -1, gives true.
    /// </summary>
    public static bool Login()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<int>("doSdkLogin") != 0;
        }
    }

    /// <summary>
    /// The argument order differs from this method's own: type goes first, then itemid and
    /// itemName. A fixed short 0 goes between money and extData, so the Java method must take a
    /// short there and a float for money.
    /// </summary>
    public static void Pay(string itemid, string itemName, string type, int num, float money, string extData, string payChannel)
    {
        callSdkApi("doSdkPay", type, itemid, itemName, num, money, (short)0, extData, payChannel);
    }

    /// <summary>
    /// The returned string is discarded; CallStatic&lt;string&gt; still matters because it makes
    /// the lookup use a String return type.
    /// </summary>
    public static void GetPayList(bool isStrangeRefresh, string category)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic<string>("getPayList", isStrangeRefresh,category);
        }
    }

    /// <summary>
    /// These two overloads reach Java getOrderList methods taking no arguments or two strings.
    /// </summary>
    public static void getOrderList()
    {
        callSdkApi("getOrderList");
    }
    public static void getOrderList(string serverId, string roleId)
    {
        callSdkApi("getOrderList", serverId, roleId);
    }
    /// <summary>
    /// 支付到账后反馈到账
    /// </summary>
    /// <param name="billNo"></param>
    public static void payFeedback(string billNo)
    {
        callSdkApi("payFeedback", billNo);
    }

    /// <summary>
    /// Java receives the member's position as an int, so QDCARD arrives as 8, with mess as the
    /// accompanying string.
    /// </summary>
    public static void DealMessage(PLATFORM_DEAL_TYPE type, string mess)
    {
        callSdkApi("DealMessage", (int)type, mess);
    }

    public static void GameToPlatformLogout()
    {
        callSdkApi("GameToPlatformLogout");
    }

    public static void SetAreaInfo(string areaID, string areaName)
    {
        callSdkApi("SetAreaInfo", areaID, areaName);
    }

    public static void SetRoleInfo(string roleName, string roleID)
    {
        callSdkApi("SetRoleInfo", roleName, roleID);
    }

    public static void SetGameUnionName(string name)
    {
        callSdkApi("SetGameUnionName", name);
    }

    public static void SetGameGoldBalance(int gold)
    {
        callSdkApi("SetGameGoldBalance", gold);
    }

    public static int GetPlatformID()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<int>("GetPlatformID");
        }

    }
    /// <summary>
    /// These Java names start lowercase, while GetPlatformID's does not; each string must match the
    /// Java method name exactly.
    /// </summary>
    public static string GetPlatformName()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("getPlatformName");
        }
    }

    public static string GetEveData()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("getEveData");
        }
    }

    public static string GetClientId()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("getClientId");
        }
    }

    public static void DownloadClientURL()
    {
        callSdkApi("OpenDownloadUrl");
    }

    public static void FlurryTotalUI(string uiDefineName)
    {
        callSdkApi("FlurryTotal", uiDefineName);
    }

    public static void OpenUrlByBrowser(string url)
    {
        callSdkApi("openUrl", url);
    }

    /// <summary>
    /// Java receives url first and then x, y, width and height, which is not this method's
    /// parameter order.
    /// </summary>
    public static void openWebView(int x, int y, int width, int height, string url)
    {
        callSdkApi("openWebView", url, x, y, width, height);
    }

    /// <summary>
    /// Unlike openWebView, this calls openWebViewActivity with only the url.
    /// </summary>
    public static void OpenWebView(string url)
    {
        callSdkApi("openWebViewActivity", url);
    }

    /// <summary>
    /// A non-zero int from the Java ExitGame gives true.
    /// </summary>
    public static bool ExitGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<int>("ExitGame") != 0;
        }
    }

    /// <summary>
    /// Copies userID and token into a new object as loginUserId and loginAuthToken, storing both in
    /// the static fields along the way. For example, {"userID":"42","token":"t"} gives loginUserId
    /// "42" and loginAuthToken "t".
    /// </summary>
    void LoginSuccess(string msg)
    {
        Debug.Log( "LoginSuccessCallback");
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
        if (jsonData != null)
        {
            LitJson.JsonData loginData = new LitJson.JsonData();
            loginData["loginUserId"] = accountName = (string)jsonData["userID"];
            loginData["loginAuthToken"] = accessToken = (string)jsonData["token"];
            if(LoginCallback !=null)
                LoginCallback(loginData);
        }
        else
        {
            Debug.Log("LoginCallback data error");
        }
    }

    /// <summary>
    /// Requests the Login scene first and then starts a new SDK login, so the game goes back to its
    /// login screen.
    /// </summary>
    void PlatformToGameLogout(string msg)
    {
        Application.LoadLevel("Login");
        Debug.Log("PlatformToGameLogout:"+msg);
        Login();
    }

    /// <summary>
    /// A cancelled login immediately starts another one.
    /// </summary>
    void LoginCancel(string msg)
    {
        Debug.Log("LoginCancel  "+msg);
        Login();
    }
    /// <summary>
    /// A reply with a missing or empty billNo is dropped without calling PayCallback. Otherwise the
    /// stored accessToken is added as access_token, which is whatever the last LoginSuccess set.
    /// </summary>
    void payCallback(string msg)
    {
        Debug.Log("payCallback   "+msg);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(msg);
        if (jsonData != null)
        {
            if (jsonData["billNo"] == null || jsonData["billNo"].ToString() == string.Empty)
                return;
            jsonData["access_token"] = accessToken;
            if (PayCallback != null)
                PayCallback(jsonData);
        }
        else
        {
            Debug.Log("payCallback data error");
        }
    }

    /// <summary>
    /// Unlike the other replies, this one is static and is parsed with SimpleJSON rather than
    /// LitJson.
    /// </summary>
    public static void getPayListCallback(string msg)
    {
        Debug.Log( msg);
        SimpleJSON.JSONNode jsonNode = SimpleJSON.JSONNode.Parse(msg);
    }

    #endregion
}
