/*
 * Bridges the game's SDK layer to an Android Java plugin and to an HTTP account service.
 * Overridden SDKManager entry points and helper methods send most requests through CallSdkApi,
 * which calls a static Java method by name on one of three class names. Replies come back as
 * prefixed strings to AnySDKCallBack, which picks the stored init, login or pay callback by the
 * leading digit. Account login, quick registration, registration, password change, binding, server
 * choice and role creation instead post a signed JSON body through LoginControl.HttpRequestPost
 * coroutines. SDKLogin must run before a login completes so that _loginCallback is set, and userid
 * and IsFacebook are shared state written by each successful login and read by later requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.SDKManager;
using com.game.module;
using com.game.module.login;
using com.game.module.test;
using com.game.utils;
using LitJson;
using UnityEngine;

/// <summary>
/// Every public entry point either calls into Java or starts a coroutine and returns at once, so
/// results always arrive later through callbacks and never as return values.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class EngAndroidSDKManager : SDKManager
{
    /// <summary>
    /// Java class names set by the constructor; CallSdkApi resolves them with AndroidJavaClass, so
    /// a method missing on the Java side fails only when it is called.
    /// </summary>
    private string SDK_JAVA_CLASS;
    private string UTILS_JAVA_CLASS;
    private string SDK_IMP_JAVA_CLASS;
    /// <summary>
    /// Account service endpoints, each taking one form field "json" that carries the signed request
    /// body.
    /// </summary>
    private string API_LOGIN_URL;
    private string API_FAST_LOGIN_URL;
    private string API_REGISTER_URL;
    private string API_CHG_PSW_URL;
    private string API_CHOOSE_SERVER_URL;
    private string API_CREATE_ROLE_URL;
    private string API_BIND_USER_URL;
    /// <summary>
    /// Set by SDKInit and fired when a type-1 reply reaches AnySDKCallBack.
    /// </summary>
    private SDK_InitCallback _initCallback;
    /// <summary>
    /// Set by SDKLogin and fired by CallLoginCallback or by a type-2 reply; while it is null, a
    /// login still updates userid but nobody is told.
    /// </summary>
    private SDK_LoginCallback _loginCallback;
    private SDK_SwitchAccountCallback _switchAccountCallback;
    private const int TAG_INIT = 1;
    private const int TAG_LOGIN = 2;
    private const int TAG_PAY = 3;
    private const int TAG_FCM = 4;
    private const int TAG_FBSHARE = 5;
    public static EventDelegate.Callback ShareCallback;
    /// <summary>
    /// Stays "unknown" until a login succeeds, and is then sent as "uid" by the password change,
    /// bind, choose-server and create-role requests.
    /// </summary>
    public string userid;
    /// <summary>
    /// True after a native login (a type-2 reply) and false after any account service login; it
    /// makes server and role requests send uType "fb" instead of an empty string.
    /// </summary>
    public bool IsFacebook;

    public EngAndroidSDKManager()
    {
        this.SDK_JAVA_CLASS = "com.syribex.game.sdks.GameSDKManager";
        this.UTILS_JAVA_CLASS = "com.syribex.game.Utils";
        this.SDK_IMP_JAVA_CLASS = "com.syribex.game.sdks.GameSDKEnOfficial";
        this.API_LOGIN_URL = "http://games.example/api.php?c=dizun&a=login";
        this.API_FAST_LOGIN_URL = "http://games.example/api.php?c=dizun&a=quickRegister";
        this.API_REGISTER_URL = "http://games.example/api.php?c=dizun&a=register";
        this.API_CHG_PSW_URL = "http://games.example/api.php?c=dizun&a=changePwd";
        this.API_CHOOSE_SERVER_URL = "http://games.example/api.php?c=dizun&a=chooseServer";
        this.API_CREATE_ROLE_URL = "http://games.example/api.php?c=dizun&a=createRole";
        this.API_BIND_USER_URL = "http://games.example/api.php?c=dizun&a=bindUser";
        this.userid = "unknown";
    }

    /// <summary>
    /// Casts the base singleton, so a null instance gives null and an instance of another
    /// SDKManager subclass throws InvalidCastException.
    /// </summary>
    public static new EngAndroidSDKManager GetInstance()
    {
        return ((EngAndroidSDKManager)SDKManager.instance);
    }

    /// <summary>
    /// Only starts native init; the callback runs later, when Java replies with a message starting
    /// with "1".
    /// </summary>
    public override void SDKInit(SDKInitData initData, SDK_InitCallback callback)
    {
        _initCallback = callback;
        CallSdkApi("init", SDK_JAVA_CLASS);
    }

    /// <summary>
    /// Opens the in-game account view instead of calling native login; the callback stored here
    /// fires only once one of the account requests or a native login succeeds.
    /// </summary>
    public override void SDKLogin(SDKLoginData loginData, SDK_LoginCallback callback)
    {
        _loginCallback = callback;
        OpenLoginView();
    }

    /// <summary>
    /// The result comes back asynchronously as a type-2 reply to AnySDKCallBack.
    /// </summary>
    public void FacebookLogin()
    {
        CallSdkApi("login", SDK_JAVA_CLASS);
    }

    public void StartProgress(string msg)
    {
        CallSdkApi("startProgress", UTILS_JAVA_CLASS, msg);
    }
    public void DimssProgress()
    {
        CallSdkApi("dimssProgress", UTILS_JAVA_CLASS);
    }
    public void ShowTip(string tip)
    {
        CallSdkApi("showTip", UTILS_JAVA_CLASS, tip);
    }
    /// <summary>
    /// Turns a server error code into a tip; codes outside 1 to 25, including the success code 0,
    /// leave msg empty and show nothing.
    /// </summary>
    private void ShowCodeTip(int code)
    {
        string msg = string.Empty;
            switch (code)
            {
                case 1:
                msg= "receive data failed";
                    break;
                case 2:
                msg= "validation fields cannot be empty";
                    break;
                case 3:
                msg= "validation fields is not correct";
                    break;
                case 4:
                    msg = "missing the unique ID of one-key-registered user";
                    break;
                case 5:
                    msg = "the unique ID of one-key-registered user does not exist";
                    break;
                case 6:
                msg= "user name must be a combination of English letters, Numbers, and Underscores between 2 to 20 characters";
                    break;
                case 7:
                msg= "user password must be a combination of English letters, Numbers, and Special symbols between 5 to 20 characters";
                    break;
                case 8:
                msg= "user name has been registered, please re-enter the user name";
                    break;
                case 9:
                msg= "user name was not found, please re-enter the user name";
                    break;
                case 10:
                msg = "third-party user ID must be a combination of English letters, Numbers, and Underscores between 2 to 20 characters";
                    break;
                case 11:
                msg= "third-party user ID has been registered successfully, do not register constantly";
                    break;
                case 12:
                    msg = "user account or password is wrong, please check them";
                    break;
                case 13:
                msg= "quick registered user ID does not exist, please check them";
                    break;
                case 14:
                msg= "Lack of server ID, please re-enter";
                    break;
                case 15:
                msg= "user ID does not exist, please check the user ID";
                    break;
                case 16:
                msg = "third party registered user ID does not exist, please check the user ID";
                    break;
                case 17:
                msg= "role name cannot be empty, please re-enter the role name again";
                    break;
                case 18:
                msg= "role name has already existed, please re-enter the role name again";
                    break;
                case 19:
                msg= "user old password is wrong, please contact customer service if necessary";
                    break;
                case 20:
                msg= "order ID cannot be empty";
                    break;
                case 21:
                msg= "recharge amount cannot be empty";
                    break;
                case 22:
                    msg = "recharge channel cannot be empty";
                    break;
                case 23:
                    msg = "recharge order information has been recorded, do not repeat it";
                    break;
                case 24:
                    msg = "third-party registered user ID does not exist, please check the third party user registration ID";
                    break;
                case 25:
                    msg = "user IMEI unavailable";
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(msg))
            {
                ShowTip(msg);
            }

    }
    /// <summary>
    /// Returns early while the view is already shown, so repeated calls don't stack views;
    /// otherwise closes any stale instance before loading a new one.
    /// </summary>
    public void OpenLoginView()
    {
        if (EngLoginView.Instance.obj != null && EngLoginView.Instance.obj.activeInHierarchy == true)
        {
            return;
        }
        EngLoginView.Instance.closeView();

        CoroutineManager.StartCoroutine(this.ShowLoginView(), true);
    }

    /// <summary>
    /// Loads the login view prefab from the local asset bundle path; on failure it only logs and
    /// disposes, so no view appears and the login callback never fires.
    /// </summary>
    public IEnumerator ShowLoginView()
    {
        var loginView = EngLoginView.Instance;
        var localPath = ClientUpdate.GetLocalAssetBundlePath(loginView.url);
        WWW load = new WWW(localPath);
        yield return load;
        if (load.error != null)
        {
            Debug.LogError("获取本地加载文件View失败");
            load.Dispose();
        }
        else
        {
            // openView must run before the transform lines, because it is what sets loginView.obj.
            loginView.openView(load.assetBundle.mainAsset as GameObject);
            loginView.obj.transform.parent = ViewTree.go.transform;
            loginView.obj.transform.localPosition = new Vector3(0, 0, 0);
            loginView.obj.transform.localRotation = UnityEngine.Quaternion.identity;
            loginView.obj.transform.localScale = UnityEngine.Vector3.one;
            // Unload(false) frees the bundle but keeps the loaded prefab and its instance alive.
            load.assetBundle.Unload(false);
            yield return 0;
        }
    }
    /// <summary>
    /// Packs the order into JSON for the native pay call; amount is sent as a string, productId
    /// goes out under "goodsCode", and the two ext fields are left out when null instead of being
    /// written as JSON null.
    /// </summary>
    public override void SDKPay(SDKPayData payData)
    {
        JsonData payJO = new JsonData();
        payJO["orderId"] = payData.orderId;
        payJO["serverId"] = payData.serverId;
        payJO["serverName"] = payData.serverName;
        payJO["roleId"] = payData.roleId;
        payJO["roleName"] = payData.roleName;
        payJO["amount"] = payData.amount.ToString();
        payJO["productNum"] = payData.productNum;
        payJO["productName"] = payData.productName;
        payJO["zoneId"] = payData.zoneId;
        payJO["goodsCode"] = payData.productId;
        payJO["channel"] = payData.channel;

        if (payData.extInfo != null)
        {
            payJO["extInfo"] = payData.extInfo;
        }
        if (payData.extInfo2 != null)
        {
            payJO["extInfo2"] = payData.extInfo2;
        }
        CallSdkApi("pay", SDK_JAVA_CLASS, JsonMapper.ToJson(payJO));
    }

    /// <summary>
    /// After a native login the native session is closed first, so the account view that follows
    /// starts from a logged-out state.
    /// </summary>
    public override void SDKUserCenter()
    {
        if (IsFacebook == true)
        {
            SDKLogout();
        }
        OpenLoginView();
    }

    public override void SDKLogout()
    {
        CallSdkApi("logout", SDK_JAVA_CLASS);
    }

    /// <summary>
    /// Only logs; the UID is not passed on.
    /// </summary>
    public override void SDKSetUId(string Uid)
    {
        Debug.Log("setUId:" + Uid);
    }

    public override void SDKUploadScore(string topnid, string score)
    {
        CallSdkApi("uploadScore", SDK_JAVA_CLASS, topnid, score);
    }

    public override void SDKOrderInfo(string orderId)
    {
        CallSdkApi("getOrderInfo", SDK_JAVA_CLASS, orderId);
    }

    public override void SDKEnterScene(string data)
    {
        CallSdkApi("enterScene", SDK_JAVA_CLASS, data);
    }

    public override void PayFeedback(string data)
    {
        CallSdkApi("payFeedback", SDK_JAVA_CLASS, data);
    }

    public override void SetGoodsCode(string data)
    {
        CallSdkApi("setGoodsCode", SDK_JAVA_CLASS, data);
    }

    /// <summary>
    /// Expects serverId as a JSON number and roleName as a string; SDKLoginStastic instead expects
    /// serverId as a string.
    /// </summary>
    public override void SDKRoleCreate(string data)
    {
        JsonData dataJn = JsonMapper.ToObject(data);
        CallCreateRoleApi((int)dataJn["serverId"], (string)dataJn["roleName"]);
    }

    /// <summary>
    /// Parses serverId from a string field, e.g. {"serverId":"12"} sends server 12; a null parse
    /// result sends nothing.
    /// </summary>
    public override void SDKLoginStastic(string data)
    {
        JsonData dataJn = JsonMapper.ToObject(data);
        if (dataJn != null)
        {
            CallChooseServerApi(int.Parse((string)dataJn["serverId"]));
        }
    }

    public override void SDKRoleUpgrade(string data)
    {
        CallSdkApi("roleUpgrade", SDK_JAVA_CLASS, data);
    }

    /// <summary>
    /// Args are passed through as the Java method's parameters, e.g. SDKUploadScore(t, s) calls
    /// static uploadScore(t, s); a null className falls back to SDK_JAVA_CLASS, and the using block
    /// disposes the Java class handle after each call.
    /// </summary>
    private void CallSdkApi(string apiName, string className, params object[] args)
    {
        Debug.Log("call api:" + apiName);
        if (className == null)
        {
            className = SDK_JAVA_CLASS;
        }
        using (AndroidJavaClass jo = new AndroidJavaClass(className))
        {
            jo.CallStatic(apiName, args);
        }
    }

    /// <summary>
    /// Reports an account service login in the same shape as a native login, but with an empty auth
    /// token; AnySDKCallBack fills that token for native logins.
    /// </summary>
    public void CallLoginCallback()
    {
        JsonData loginInfoJson = new JsonData();
        Debug.LogWarning("englogincallback:" + userid);
        loginInfoJson["loginUserId"] = userid;
        loginInfoJson["loginAuthToken"] = string.Empty;
        if (_loginCallback != null)
        {
            _loginCallback(loginInfoJson);
        }
    }

    /// <summary>
    /// key is the lowercase MD5 hex of username + timestamp + a fixed suffix, e.g. user "ab" at ts
    /// 12345 hashes "ab12345" followed by that suffix; the body goes out as one form field "json"
    /// and 20f is passed to HttpRequestPost.
    /// </summary>
    public void CallLoginApi(string username, string password)
    {
        this.StartProgress("processing");
        int ts = TimeUtil.GetTimeStamp();
        string key = GetMd5Hash(username + ts + "YOUR_API_SALTlogin");
        JsonData jo = new JsonData();
        jo["uName"] = username;
        jo["uPwd"] = password;
        jo["timeStamp"] = ts;
        jo["key"] = key;
        List<string> keys = new List<string>();
        List<string> values = new List<string>();
        keys.Add("json");
        values.Add(JsonMapper.ToJson(jo));
        CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(this.API_LOGIN_URL, keys, values, delegate(string result)
        {
            this.DimssProgress();
            Debug.LogWarning("loginResult:" + result + "," + (_loginCallback != null));
            // An empty result counts as failure; a reply that is not a JSON object is ignored
            // after the progress is dismissed.
            if (result == string.Empty)
            {
                this.ShowTip("login fail");
                return;
            }
            JsonData jo2 = JsonMapper.ToObject(result);
            if (jo2.IsObject)
            {
                int code = (int)jo2["code"];
                if (code == 0)
                {
                    this.ShowTip("login success");
                    // The id must be a JSON integer; it is stored as a string so it matches what
                    // native logins put in userid.
                    this.userid = ((int)jo2["id"]).ToString();
                    this.IsFacebook = false;
                    // Credentials are saved before the callback so GetLastAccount already returns
                    // them inside that callback.
                    this.SaveLastAccount(username, password);
                    this.CallLoginCallback();
                }
                else
                {
                    this.ShowCodeTip(code);
                }
            }
        }, 20f));
    }

    /// <summary>
    /// The key omits any user name and hashes only timestamp + suffix; on success userid is set but
    /// the login callback is not fired, and the bind tip is shown instead, so CallBindUserApi can
    /// later send this id.
    /// </summary>
    public void CallFastLoginApi(string imei)
    {
        this.StartProgress("processing");
        Debug.LogWarning("imei:" + imei);
        int ts = TimeUtil.GetTimeStamp();
        string key = GetMd5Hash(ts + "YOUR_API_SALTquickRegister");
        JsonData jo = new JsonData();
        jo["IMEI"] = imei;
        jo["timeStamp"] = ts;
        jo["key"] = key;
        List<string> keys = new List<string>();
        List<string> values = new List<string>();
        keys.Add("json");
        values.Add(JsonMapper.ToJson(jo));
        CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(this.API_FAST_LOGIN_URL, keys, values, delegate(string result)
        {
            this.DimssProgress();
            Debug.LogWarning("fastLoginResult:" + result + "," + (_loginCallback != null));
            if (result == string.Empty)
            {
                this.ShowTip("fast login fail");
                return;
            }
            JsonData jo2 = JsonMapper.ToObject(result);
            if (jo2.IsObject)
            {
                int code = (int)jo2["code"];
                if (code == 0)
                {
                    this.userid = ((int)jo2["id"]).ToString();
                    this.IsFacebook = false;
                    EngLoginView.Instance.ShowBindTip();
                }
                else
                {
                    this.ShowCodeTip(code);
                }
            }
        }, 20f));
    }

    /// <summary>
    /// Same signing and handling as CallLoginApi, plus a completeRegistration call on
    /// SDK_IMP_JAVA_CLASS after the login callback has run.
    /// </summary>
    public void CallRegisterApi(string username, string password)
    {
        this.StartProgress("processing");
        int ts = TimeUtil.GetTimeStamp();
        string key = GetMd5Hash(username + ts + "YOUR_API_SALTregister");
        JsonData jo = new JsonData();
        jo["uName"] = username;
        jo["uPwd"] = password;
        jo["timeStamp"] = ts;
        jo["key"] = key;
        List<string> keys = new List<string>();
        List<string> values = new List<string>();
        keys.Add("json");
        values.Add(JsonMapper.ToJson(jo));
        CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(this.API_REGISTER_URL, keys, values, delegate(string result)
        {
            Debug.LogWarning("registerResult:" + result);
            this.DimssProgress();
            if (result == string.Empty)
            {
                this.ShowTip("register fail");
                return;
            }
            JsonData jo2 = JsonMapper.ToObject(result);
            if (jo2.IsObject)
            {
                int code = (int)jo2["code"];
                if (code == 0)
                {
                    this.ShowTip("register success");
                    this.userid = ((int)jo2["id"]).ToString();
                    this.IsFacebook = false;
                    this.SaveLastAccount(username, password);
                    this.CallLoginCallback();
                    this.CallSdkApi("completeRegistration", SDK_IMP_JAVA_CLASS);
                }
                else
                {
                    this.ShowCodeTip(code);
                }
            }
        }, 20f));
    }

    /// <summary>
    /// Sends the current userid, so it only makes sense after a login; on success the stored name
    /// is kept, because SaveLastAccount skips the empty name, and only the password is replaced.
    /// </summary>
    public void CallChgPswApi(string oldPassword, string newPassword)
    {
        this.StartProgress("processing");
        int ts = TimeUtil.GetTimeStamp();
        string key = GetMd5Hash(ts + "YOUR_API_SALTchangePwd");
        JsonData jo = new JsonData();
        jo["uid"] = userid;
        jo["uOldPwd"] = oldPassword;
        jo["uNewPwd"] = newPassword;
        jo["timeStamp"] = ts;
        jo["key"] = key;
        List<string> keys = new List<string>();
        List<string> values = new List<string>();
        keys.Add("json");
        values.Add(JsonMapper.ToJson(jo));
        CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(this.API_CHG_PSW_URL, keys, values, delegate(string result)
        {
            Debug.LogWarning("chgpswResult:" + result);
            this.DimssProgress();
            if (result == string.Empty)
            {
                this.ShowTip("change password fail");
                return;
            }
            JsonData jo2 = JsonMapper.ToObject(result);
            if (jo2.IsObject)
            {
                int code = (int)jo2["code"];
                if (code == 0)
                {
                    this.SaveLastAccount(string.Empty, newPassword);
                    this.ShowTip("change password success");
                }
                else
                {
                    this.ShowCodeTip(code);
                }
            }
        }, 20f));
    }

    /// <summary>
    /// Sends the userid set by quick registration together with the new name and password; success
    /// is then handled as a full login, with the id replaced by the one the server returns.
    /// </summary>
    public void CallBindUserApi(string username, string password)
    {
        this.StartProgress("processing");
        int ts = TimeUtil.GetTimeStamp();
        string key = GetMd5Hash(username + ts + "YOUR_API_SALTbindUser");
        JsonData jo = new JsonData();
        jo["uid"] = this.userid;
        jo["uName"] = username;
        jo["uPwd"] = password;
        jo["timeStamp"] = ts;
        jo["key"] = key;
        List<string> keys = new List<string>();
        List<string> values = new List<string>();
        keys.Add("json");
        values.Add(JsonMapper.ToJson(jo));
        CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(this.API_BIND_USER_URL, keys, values, delegate(string result)
        {
            this.DimssProgress();
            Debug.LogWarning("bindUserResult:" + result + "," + (_loginCallback != null));
            if (result == string.Empty)
            {
                this.ShowTip("bind user fail");
                return;
            }
            JsonData jo2 = JsonMapper.ToObject(result);
            if (jo2.IsObject)
            {
                int code = (int)jo2["code"];
                if (code == 0)
                {
                    this.ShowTip("bind user success");
                    this.userid = ((int)jo2["id"]).ToString();
                    this.IsFacebook = false;
                    this.SaveLastAccount(username, password);
                    this.CallLoginCallback();
                }
                else
                {
                    this.ShowCodeTip(code);
                }
            }
        }, 20f));
    }

    /// <summary>
    /// Fire-and-forget: no progress display and no result handling, so a failed request goes
    /// unnoticed here.
    /// </summary>
    public void CallChooseServerApi(int serverId)
    {
        int ts = TimeUtil.GetTimeStamp();
        string key = GetMd5Hash(ts + "YOUR_API_SALTchooseServer");
        JsonData jo = new JsonData();
        jo["uid"] = this.userid;
        jo["uType"] = (!IsFacebook) ? string.Empty : "fb";
        jo["serverID"] = serverId;
        jo["timeStamp"] = ts;
        jo["key"] = key;
        List<string> keys = new List<string>();
        List<string> values = new List<string>();
        keys.Add("json");
        values.Add(JsonMapper.ToJson(jo));
        CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(this.API_CHOOSE_SERVER_URL, keys, values));
    }

    /// <summary>
    /// Also fire-and-forget; uType tells the server whether userid came from a native login or the
    /// account service.
    /// </summary>
    public void CallCreateRoleApi(int serverId, string roleName)
    {
        int ts = TimeUtil.GetTimeStamp();
        string key = GetMd5Hash(ts + "YOUR_API_SALTcreateRole");
        JsonData jo = new JsonData();
        jo["uid"] = this.userid;
        jo["uType"] = (!IsFacebook) ? string.Empty : "fb";
        jo["serverID"] = serverId;
        jo["roleName"] = roleName;
        jo["timeStamp"] = ts;
        jo["key"] = key;
        List<string> keys = new List<string>();
        List<string> values = new List<string>();
        keys.Add("json");
        values.Add(JsonMapper.ToJson(jo));
        CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(this.API_CREATE_ROLE_URL, keys, values));
    }

    /// <summary>
    /// Returns null for null input; otherwise a 32-character lowercase hex string, two characters
    /// per hash byte.
    /// </summary>
    public string GetMd5Hash(string input)
    {
        System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create();
        byte[] data;
        if (input == null)
        {
            return null;
        }
        // Convert the input string to a byte array and compute the hash.
        data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }

    /// <summary>
    /// A null or empty argument keeps what was stored before, which lets a password change update
    /// only the password.
    /// </summary>
    private void SaveLastAccount(string name, string password)
    {
        if (!string.IsNullOrEmpty(name))
        {
            PlayerPrefs.SetString("EngUserName", name);
        }
        if (!string.IsNullOrEmpty(password))
        {
            PlayerPrefs.SetString("EngPassword", password);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns empty strings for any value never saved.
    /// </summary>
    public void GetLastAccount(out string username, out string password)
    {
        username = PlayerPrefs.GetString("EngUserName", string.Empty);
        password = PlayerPrefs.GetString("EngPassword", string.Empty);
    }

    public void CompleteTutorial()
    {
        CallSdkApi("completeTutorial", SDK_IMP_JAVA_CLASS);
    }

    public void QueryInventory()
    {
        CallSdkApi("queryInventory", SDK_IMP_JAVA_CLASS);
    }

    /// <summary>
    /// Runs the native call at most once per install; the PlayerPrefs flag goes from 0 to 1 after
    /// the first call.
    /// </summary>
    public void FirstLogout()
    {
        int firstLogout = PlayerPrefs.GetInt("Google_Play_Has_Logout", 0);
        if (firstLogout == 0)
        {
            CallSdkApi("firstLogout", SDK_IMP_JAVA_CLASS);
            PlayerPrefs.SetInt("Google_Play_Has_Logout", 1);
        }
    }

    /// <summary>
    /// Replies look like "&lt;digit&gt;_&lt;payload&gt;": the first character picks the type and
    /// Substring(2) drops it and its separator; type 2 payloads are masked in the log, and any type
    /// other than 1, 2 or 3 is ignored.
    /// </summary>
    public override void AnySDKCallBack(string sResponse)
    {
        Debug.Log("Android回调Unity:" + (sResponse.StartsWith("2") ? "2_***" : sResponse));
        int responseType = int.Parse(sResponse.Substring(0, 1));
        sResponse = sResponse.Substring(2);
        if (responseType == 1)
        {
            // Only for these two SDKType values is the init payload read as a number into
            // initResult; the callback still fires for every type.
            if (SDKType == "000064" || SDKType == "009999")
            {
                initResult = int.Parse(sResponse);
            }
            if (_initCallback != null)
            {
                Debug.Log("initOk");
                _initCallback();
            }
        }
        else if (responseType == 2)
        {
            JsonData loginInfoJson = new JsonData();
            // The first part is the user id and the rest is rejoined as the token, e.g.
            // "123_ab_cd" gives uid "123" and token "ab_cd"; the payload needs at least one '_'.
            string[] arrays = sResponse.Split(new char[] { '_' });
            string userUid = arrays[0];
            string userIdArrayString;
            userIdArrayString = MergeArray(arrays);
            Debug.Log("user_id:" + userUid);
            this.userid = userUid;
            this.IsFacebook = true;
            loginInfoJson["loginUserId"] = userUid;
            loginInfoJson["loginAuthToken"] = userIdArrayString;
            if (_loginCallback != null)
            {
                _loginCallback(loginInfoJson);
            }
        }
        else if (responseType == 3)
        {
            // A pay result that parses to null is only logged, and payCallback is not called.
            JsonData payResultJson = JsonMapper.ToObject(sResponse);
            if (payResultJson != null)
            {
                if (payCallback != null)
                {
                    payCallback(payResultJson);
                }
            }
            else
            {
                Debug.LogWarning("sdk payback error:" + sResponse);
            }
        }
    }

    /// <summary>
    /// Joins the parts from index 1 on with '_', putting back the separators that Split removed,
    /// e.g. {"1","a","b","c"} gives "a_b_c"; length 2 returns the only part unchanged.
    /// </summary>
    private string MergeArray(string[] arrays)
    {
        int length = arrays.Length;
        if (length == 2)
        {
            return arrays[1];
        }
        else
        {
            int i = 0;
            string tempString = arrays[1];
            i = 2;
            for (; i < length; i++)
            {
                tempString += "_" + arrays[i];
            }
            return tempString;
        }
    }

    /// <summary>
    /// url must contain '|' and is passed in swapped order, e.g. "x|y" sends "y" and then "x"
    /// between title and content.
    /// </summary>
    public override void FacebookShare(string title, string url, string content)
    {
        string[] ss = url.Split(new char[] { '|' });
        CallSdkApi("FacebookShare", SDK_IMP_JAVA_CLASS, title, ss[1], ss[0], content);
    }
}
