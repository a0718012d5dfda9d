/*
 * Bridges the shared SDK interface to one static Java class on Android. Each override packs its
 * arguments, either as plain strings or as a JSON object built with LitJson, and hands them to
 * CallSdkApi, which calls the static Java method of the same name. Init and login store their
 * callbacks in fields, and the Java side answers later through AnySDKCallBack with a string whose
 * first digit picks the operation. A request method therefore has to run before its reply arrives,
 * and pay replies go to the base-class payCallback. In debug mode no Java call is made, so no
 * replies come back.
 */
using UnityEngine;
using LitJson;


public class AndroidSDKManager : Assets.Plugins.SDKManager.SDKManager
{
    /// <summary>
    /// Set by SDKInit and run by AnySDKCallBack on a type 1 reply; a later SDKInit replaces it.
    /// </summary>
    private Assets.Plugins.SDKManager.SDK_InitCallback _initCallback;
    // login
    private Assets.Plugins.SDKManager.SDK_LoginCallback _loginCallback;
    /// <summary>
    /// Stays null until the first login request; if a type 2 reply arrives before that, it is
    /// parsed and then dropped.
    /// </summary>
    private Assets.Plugins.SDKManager.SDK_SwitchAccountCallback _switchAccountCallback;

    /// <summary>
    /// These values equal the type digits handled in AnySDKCallBack, but the switch there uses
    /// literals, so changing a constant does not change dispatch.
    /// </summary>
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

    /// <summary>
    /// Fully qualified name of the Java class that every call here targets; CallSdkApi also falls
    /// back to it when given a null class name.
    /// </summary>
    private string SDK_JAVA_CLASS = "com.syribex.game.sdks.GameSDKManager";

    /// <summary>
    /// 初始化游戏
    /// </summary>
    /// <param name="initData"></param>
    /// <param name="callback"></param>
    public override void SDKInit(Assets.Plugins.SDKManager.SDKInitData initData, Assets.Plugins.SDKManager.SDK_InitCallback callback)
    {
        _initCallback = callback;
        // Only the request is sent here; the callback runs later from AnySDKCallBack, and never if
        // CallSdkApi returns early in debug mode.
        CallSdkApi("init", SDK_JAVA_CLASS);

    }

    /// <summary>
    /// 登陆游戏
    /// </summary>
    /// <param name="loginData"></param>
    /// <param name="callback"></param>
    public override void SDKLogin(Assets.Plugins.SDKManager.SDKLoginData loginData, Assets.Plugins.SDKManager.SDK_LoginCallback callback)
    {
        _loginCallback = callback;
        // loginData is not forwarded, so the Java login method receives no arguments.
        CallSdkApi("login", SDK_JAVA_CLASS);
        
    }

    /// <summary>
    /// 认证（检查登录状态，如果已登陆则返回），调用方需要得到平台标识，平台标识参考文档
    /// </summary>
    /// <param name="plat"></param>
    public override void SDKAuth(string plat)
    {
        // The platform tag is sent as one JSON string, so plat "abc" becomes {"plat":"abc"}.
        JsonData json = new JsonData();
        json["plat"] = plat;
        CallSdkApi("auth", SDK_JAVA_CLASS, JsonMapper.ToJson(json));
    }

    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="payData"></param>
    public override void SDKPay(Assets.Plugins.SDKManager.SDKPayData payData)
    {
        JsonData json = new JsonData();
        json["orderId"] = payData.orderId;
        json["serverId"] = payData.serverId;
        json["serverName"] = payData.serverName;
        json["roleId"] = payData.roleId;
        json["roleLevel"] = payData.roleLevel;
        json["roleName"] = payData.roleName;
        // amount is an int and is sent as text, so 10 becomes "10"; the other copied fields are
        // already strings.
        json["amount"] = payData.amount.ToString();
        json["productNum"] = payData.productNum;
        json["productName"] = payData.productName;
        json["zoneId"] = payData.zoneId;
        // The Java side receives the product id under the key goodsCode, not productId.
        json["goodsCode"] = payData.productId;
        json["channel"] = payData.channel;
        // Optional keys are left out only when null; SDKPayData defaults them to empty strings, so
        // they are normally sent with empty values.
        if (payData.extInfo != null)
        {
            json["extInfo"] = payData.extInfo;
        }
        if (payData.extInfo2 != null)
        {
            json["extInfo2"] = payData.extInfo2;
        }
        if (payData.extInfo3 != null)
        {
            json["extInfo3"] = payData.extInfo3;
        }
        
        // The payment result arrives later as a type 3 reply in AnySDKCallBack, not as a return
        // value.
        CallSdkApi("pay", SDK_JAVA_CLASS, JsonMapper.ToJson(json));
    }

    /// <summary>
    /// 注册
    /// </summary>
    public override void SDKRegister()
    {
        CallSdkApi("register", SDK_JAVA_CLASS);
    }

    /// <summary>
    /// 用户中心
    /// </summary>
    public override void SDKUserCenter()
    {
        CallSdkApi("userCenter", SDK_JAVA_CLASS);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public override void SDKExitGame(string data="")
    {
        // data is passed through unchanged; with the default it is an empty string.
        CallSdkApi("quitGame", SDK_JAVA_CLASS, data);
    }

    /// <summary>
    /// 彻底关闭游戏
    /// </summary>
    public override void SDKKillGame()
    {
        CallSdkApi("killGame", SDK_JAVA_CLASS);
    }

    /// <summary>
    /// 设置Uid
    /// </summary>
    public override void SDKSetUId(string Uid)
    {
        Debug.Log("setUId:" + Uid);
        // The Uid goes as a raw string argument, not wrapped in JSON as in SDKAuth.
        CallSdkApi("setUid", SDK_JAVA_CLASS, Uid);
    }

    /// <summary>
    /// 注销
    /// </summary>
    public override void SDKLogout()
    {
        CallSdkApi("logout", SDK_JAVA_CLASS);
    }

    /// <summary>
    /// 获取用户信息
    /// </summary>
    public override void SDKGetUserInfo()
    {
    }

    /// <summary>
    /// 上传分数
    /// </summary>
    /// <param name="topnid"></param>
    /// <param name="score"></param>
    public override void SDKUploadScore(string topnid, string score)
    {
        // Both values go as two separate string arguments, in this order.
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
    /// 设置上下文
    /// </summary>
    public override void SDKSetContext()
    {
        CallSdkApi("setContext", SDK_JAVA_CLASS);
    }
    /// <summary>
    /// 切换账号
    /// </summary>
    public override void SDKSwitchAccount(Assets.Plugins.SDKManager.SDK_SwitchAccountCallback callback)
    {

        _switchAccountCallback = callback;
        CallSdkApi("switchAccount", SDK_JAVA_CLASS);
    }

    /// <summary>
    /// 回收
    /// </summary>
    public override void SDKRecycle()
    {
        CallSdkApi("anySdkRecycle", SDK_JAVA_CLASS);
    }
    /// <summary>
    /// 进入场景
    /// </summary>
    /// <param name="data"></param>
    public override void SDKEnterScene(string data)
    {
        

        CallSdkApi("enterScene", SDK_JAVA_CLASS, data);
    }
    /// <summary>
    /// 支付行为回传
    /// </summary>
    /// <param name="data"></param>
    public override void PayFeedback(string  data)
    {
       
        CallSdkApi("payFeedback", SDK_JAVA_CLASS, data);
    }
    public override void SetGoodsCode(string data)
    {
        CallSdkApi("setGoodsCode", SDK_JAVA_CLASS, data);



    }
    public override void SDKRoleCreate(string data)
    {




        CallSdkApi("createRole", SDK_JAVA_CLASS, data);
    }
    public override void SDKLoginStastic(string data)
    {



        CallSdkApi("loginStastic", SDK_JAVA_CLASS, data);
    }

    public override void SDKRoleUpgrade(string data)
    {



        CallSdkApi("roleUpgrade", SDK_JAVA_CLASS, data);
    }

    public override void extFunc(string type, string data = "")
    {
        // type and data go as two arguments, so one Java entry point serves several operations
        // chosen by type.
        CallSdkApi("extFunc", SDK_JAVA_CLASS, type, data);
    }

    /// <summary>
    /// 调用java接口
    /// </summary>
    /// <param name="apiName">接口名称</param>
    /// <param name="className">调用类名</param>
    /// <param name="args"></param>
    private void CallSdkApi(string apiName, string className, params object[] args)
    {
        Debug.LogError("call api:" + apiName);
        // In debug builds the method returns right after logging, so no Java call is made and no
        // reply will reach AnySDKCallBack.
        if (com.game.start.AppStart.IsDebug())
        {
            return;
            
        }
        // A null class name falls back to SDK_JAVA_CLASS; every caller in this class passes it
        // anyway.
        if (className == null)
        {
            className = SDK_JAVA_CLASS;
        }
        // The using block disposes the Java class reference after the single static call.
        using (AndroidJavaClass cls = new AndroidJavaClass(className))
        {
            // args become the Java method's parameters in order, so the Java class must declare a
            // static method with this name and matching parameter types.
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
        // The first character is the type digit and the second is a separator that is dropped: a
        // reply of 3, one separator character, then {...} gives type 3 and payload {...}. A
        // non-digit first character makes int.Parse throw, and a reply shorter than two characters
        // makes Substring throw.
        int functionType = int.Parse(sResponse.Substring(0, 1));
        sResponse = sResponse.Substring(2);
        // Types other than 1 to 3 match no case and do nothing; type 4 is matched but also does
        // nothing.
        switch (functionType)
        {
            case 1:
                {
                    // Only Jalrevik channels get an integer init result, stored in initResult;
                    // int.Parse throws on anything else. Other channels ignore the payload.
                    if (SDKType == Assets.Plugins.SDKManager.SDKChannelConstants.SDK_JALREVIK ||
                    SDKType == Assets.Plugins.SDKManager.SDKChannelConstants.SDK_JALREVIK_TEST)
                    {
                        initResult = int.Parse(sResponse);

                    }

                    // Init completes for every channel, whether or not a result code was parsed
                    // above.
                    if (_initCallback != null)
                    {
                        Debug.Log("initOk");
                        _initCallback.Invoke();
                    }

                    break;
                }
            case 2:
                {
                    //登陆回调Func
                    Debug.Log("LoginOK");
                    JsonData jd = JsonMapper.ToObject(sResponse);
                    if (jd != null)
                    {
                        if (_loginCallback != null)
                        {
                            _loginCallback.Invoke(jd);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("login callback error:" + sResponse);
                    }
                    break;
                }
            case 3:
                {
                    //支付回调
                    JsonData jd = JsonMapper.ToObject(sResponse);
                    if (jd != null)
                    {
                        // payCallback is the base-class field, so the pay reply goes to whatever
                        // was assigned there last on this component.
                        if (payCallback != null)
                        {
                            payCallback.Invoke(jd);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("sdk payback error:" + sResponse);
                    }
                    break;
                }
            case 4:
                {
                    break;
                }
        }

    }


    /// <summary>
    /// Joins the elements from index 1 onward with underscores and always skips index 0:
    /// {"x","a","b"} gives "a_b", and a two-element array gives just "a". The array must hold at
    /// least two elements, or reading arrays[1] throws.
    /// </summary>
    private string MergeArray(string[] arrays)
    {
        int arrayLength = arrays.Length;
        if (arrayLength== 2)
        {
            return arrays[1];
        }
        int i = 0;
        string result= arrays[1];
        i = 2;     
        for (; i < arrayLength; i++)
        {         
            result += "_" + arrays[i];
        }
        return result;
    }
}
