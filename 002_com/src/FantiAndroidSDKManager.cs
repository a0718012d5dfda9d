/*
 * Android manager that splits work between a Java class and a PlatformInterface helper. Init,
 * score upload and order lookup go to the Java class through CallSdkApi. Login, pay, role info and
 * statistics go to PlatformInterface, which is given the login and pay callbacks before each
 * request. Only the init reply comes back through AnySDKCallBack. Unlike AndroidSDKManager,
 * CallSdkApi here has no debug shortcut and always calls Java.
 */
using UnityEngine;
using LitJson;


public class FantiAndroidSDKManager : Assets.Plugins.SDKManager.SDKManager
{
    /// <summary>
    /// Set by SDKInit and run on a type 1 reply in AnySDKCallBack.
    /// </summary>
    private Assets.Plugins.SDKManager.SDK_InitCallback _initCallback;
    private Assets.Plugins.SDKManager.SDK_SwitchAccountCallback _switchAccountCallback;

    private const int TAG_INIT = 1;
    /// <summary>
    /// 登陆
    /// </summary>
    private const int TAG_LOGIN = 2;
    /// <summary>
    /// 支付
    /// </summary>
    private const int TAG_PAY = 3;
    /// <summary>
    /// 防沉迷
    /// </summary>
    private const int TAG_FCM = 4;

    private string SDK_JAVA_CLASS = "com.syribex.game.sdks.GameSDKManager";

    /// <summary>
    /// 初始化游戏
    /// </summary>
    /// <param name="initData"></param>
    /// <param name="callback"></param>
    public override void SDKInit(Assets.Plugins.SDKManager.SDKInitData initData, Assets.Plugins.SDKManager.SDK_InitCallback callback)
    {
        _initCallback = callback;
        CallSdkApi("init", SDK_JAVA_CLASS);

    }

    public override void SDKLogin(Assets.Plugins.SDKManager.SDKLoginData loginData, Assets.Plugins.SDKManager.SDK_LoginCallback callback)
    {
        // The callback is stored on PlatformInterface before Login is called, so the reply can
        // reach it; loginData is not used.
        PlatformInterface.LoginCallback = callback;
        //调用SDK接口
        PlatformInterface.Login();
    }

    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="payData"></param>
    public override void SDKPay(Assets.Plugins.SDKManager.SDKPayData payData)
    {

        //平台占用了从左往右1-4位，服id-角色id-用户id-充值类型
        string cp = payData.serverId + "_" + payData.roleId + "_" + PlatformInterface.accountName + "_" + payData.payMode;

        //设置接口回调
        PlatformInterface.PayCallback = payCallback;

        //goodsid,goodsname,cash,count,price,cp
        Debug.Log("SDKPay:" + payData.productId + "," + payData.productName + "," + 1 + "," + float.Parse(payData.amount.ToString()) + "," + cp);

        // With serverId "3", roleId "88", account "abc" and payMode 1000, cp is "3_88_abc_1000"
        // and the last argument is "google"; any other payMode selects the other channel string.
        // The count is fixed at 1, and an amount of 10 becomes 10f.
        PlatformInterface.Pay(payData.productId, payData.productName,
            "cash", 1, float.Parse(payData.amount.ToString()), cp, payData.payMode == 1000 ? "google" : "joycell");
    }

    /// <summary>
    /// 用户中心
    /// </summary>
    public override void SDKUserCenter()
    {
        // In this class the user center entry point logs out to the platform.
        PlatformInterface.GameToPlatformLogout();
    }

    /// <summary>
    /// 设置Uid
    /// </summary>
    public override void SDKSetUId(string Uid)
    {
        // Only logs; the Uid is not passed on.
        Debug.Log("setUId:" + Uid);
    }

    /// <summary>
    /// 上传分数
    /// </summary>
    /// <param name="topnid"></param>
    /// <param name="score"></param>
    public override void SDKUploadScore(string topnid, string score)
    {
        CallSdkApi("uploadScore", SDK_JAVA_CLASS, topnid, score);
    }

    /// <summary>
    /// 查询订单信息
    /// </summary>
    /// <param name="orderId"></param>
    public override void SDKOrderInfo(string orderId)
    {
        CallSdkApi("getOrderInfo", SDK_JAVA_CLASS, orderId);
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    /// <param name="data"></param>
    public override void SDKEnterScene(string data)
    {
        // data must be a JSON object with roleName, roleId, guildName and gold; a missing key, or
        // a non-string value for roleName or guildName, throws.
        JsonData jd = JsonMapper.ToObject(data);

        PlatformInterface.SetRoleInfo((string)jd["roleName"], jd["roleId"].ToString());
        Debug.Log("SDKEnterScene:" + jd["roleId"].ToString());

        PlatformInterface.SetGameUnionName((string)jd["guildName"]);
        // gold is turned into text and then parsed, so both a JSON number and a numeric string
        // work, for example 500 or "500".
        PlatformInterface.SetGameGoldBalance(int.Parse(jd["gold"].ToString()));

        // Role, guild and gold are set before these two reports are sent.
        PlatformInterface.DealMessage(PLATFORM_DEAL_TYPE.PDT_TOTAL_ENTERGAME, string.Empty ); //完成落地页的转化统计
        PlatformInterface.DealMessage(PLATFORM_DEAL_TYPE.PDT_WEBTOTAL, string.Empty); //xUtils上报接口调用
    }

    public override void SDKRoleCreate(string data)
    {
        JsonData jd = JsonMapper.ToObject(data);
        PlatformInterface.DealMessage(PLATFORM_DEAL_TYPE.PDT_TOTAL_CREATEROLE, (string)jd["roleName"]); //完成角色创建的转化统计
    }


    public override void SDKLoginStastic(string data)
    {
        JsonData jd = JsonMapper.ToObject(data);
        // serverId and serverName must be JSON strings, because the casts fail on numbers.
        PlatformInterface.SetAreaInfo((string)jd["serverId"], (string)jd["serverName"]);
    }

    public override void SDKRoleUpgrade(string data)
    {
        JsonData jd = JsonMapper.ToObject(data);
        // level may be a JSON number or a string, since only its text is sent.
        PlatformInterface.DealMessage(PLATFORM_DEAL_TYPE.PDT_LEVEL_CHANGE,jd["level"].ToString());
    }

    /// <summary>
    /// facebook 分享
    /// </summary>
    /// <param name="title"></param>
    /// <param name="url"></param>
    /// <param name="content"></param>
    public override void FacebookShare(string title, string url, string content)
    {
        Debug.Log("call FacebookShare:" + url);
        OBNELIXShareSdk.FacebookShare(title, url, content);
    }


    /// <summary>
    /// 调用java接口
    /// </summary>
    /// <param name="apiName">接口名称</param>
    /// <param name="className">调用类名</param>
    /// <param name="args"></param>
    private void CallSdkApi(string apiName, string className, params object[] args)
    {
        Debug.Log("call api:" + apiName);
       
        // Falls back to SDK_JAVA_CLASS for a null name; every caller in this class passes it
        // anyway.
        if (className == null)
        {
            className = SDK_JAVA_CLASS;
        }
        using (AndroidJavaClass cls = new AndroidJavaClass(className))
        {
            cls.CallStatic(apiName, args);
        }
    }


    /// <summary>
    /// 回调函数
    /// </summary>
    /// <param name="sResponse">返回数据</param>
    public override void AnySDKCallBack(string sResponse)
    {
        Debug.Log("Android回调Unity:" + sResponse);
        // Uses the same reply format as AndroidSDKManager, but only type 1 is handled and every
        // other type is ignored.
        int functionType = int.Parse(sResponse.Substring(0, 1));
        sResponse = sResponse.Substring(2);
        switch (functionType)
        {
            case 1:
                {
                    if (SDKType == Assets.Plugins.SDKManager.SDKChannelConstants.SDK_JALREVIK ||
                    SDKType == Assets.Plugins.SDKManager.SDKChannelConstants.SDK_JALREVIK_TEST)
                    {
                        initResult = int.Parse(sResponse);

                    }

                    if (_initCallback != null)
                    {
                        Debug.Log("initOk");
                        _initCallback.Invoke();
                    }

                    break;
                }
        }

    }
}
