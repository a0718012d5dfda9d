/*
 * Builds and runs an English-language account login window from an already loaded prefab. openView
 * clones the prefab, finds the login, register and tip sub-panels by child path, and wires every
 * button handler. The handlers check the input fields and then hand off to the
 * EngAndroidSDKManager singleton for password, fast (device-id), Facebook, register or bind login.
 * The register panel serves both registering and binding, and RegisterOnClick picks between them
 * by the title text that ToRegisterOnClick or TipOkOnClick wrote. All fields are filled by
 * openView, so it must run before any other instance method.
 */
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.start;
using com.game.utils;
using com.game.cmd;
using com.net;
using com.game.manager;
using Com.Game;
using Proto;

/// <summary>
/// Marks the class for XLua hotfixing, so its methods can be replaced from Lua at runtime.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class EngLoginView
{
    public delegate void AuthClickDelegate(string plat);

    /// <summary>
    /// Created on the first read of Instance and then shared by every caller.
    /// </summary>
    private static EngLoginView instance;
    private WWW curWWW;
    public GameObject obj;
    private GameObject registerObj;
    private GameObject loginObj;
    private Button btnLogin;
    private Button btnToRegister;
    private Button btnFbLogin;
    private Button btnCloseLogin;
    private Button btnFastLogin;
    private UIInput inpUserName;
    private UIInput inpPassword;

    private AuthClickDelegate clickDelegate;

    private Button btnTipOk;
    private Button btnTipCancel;

    private Button btnRegister;
    private Button btnCloseReg;
    private UIInput inpRegUserName;
    private UIInput inpRegNewPsw;
    private UIInput inpRegNewPsw1;

    private UILabel regTitle;

    private GameObject _tipObj;

    /// <summary>
    /// Reset to false by each openView and set to true only by ShowBindTip; while true, closing the
    /// register panel calls the SDK login callback.
    /// </summary>
    public bool IsFastLogin = false;

    /// <summary>
    /// Asset bundle path of the prefab; openView does not load it and takes the loaded GameObject
    /// instead.
    /// </summary>
    public string url
    {
        get { return "UI/Login/EngLoginView.assetbundle"; }
    }

    public static EngLoginView Instance
    {
        get
        {
            if (instance == null)
                instance = new EngLoginView();
            return instance;
        }
    }

    public void openView(GameObject view)
    {
        IsFastLogin = false;
        // The clone stays inactive while lookups and handlers are set up, and is shown near the
        // end of the method.
        obj = GameObject.Instantiate(view) as GameObject;
        obj.SetActive(false);
        // Child paths must match the prefab hierarchy; Transform.Find returns null for a missing
        // path, so the following .gameObject access throws.
        _tipObj = obj.transform.Find("tip").gameObject;
        _tipObj.SetActive(false);
        registerObj = obj.transform.Find("register").gameObject;
        loginObj = obj.transform.Find("login").gameObject;
        registerObj.SetActive(false);
        loginObj.SetActive(true);
        btnLogin = obj.transform.Find("login/btn_login").gameObject.GetComponent<Button>();
        btnToRegister = obj.transform.Find("login/btn_register").gameObject.GetComponent<Button>();
        btnFbLogin = obj.transform.Find("login/btn_facebookLogin").gameObject.GetComponent<Button>();
        btnCloseLogin = obj.transform.Find("login/bg/btn_close").gameObject.GetComponent<Button>();
        btnFastLogin = obj.transform.Find("login/btn_fastlogin").gameObject.GetComponent<Button>();
        inpUserName = obj.transform.Find("login/inp_account").gameObject.GetComponent<UIInput>();
        inpPassword = obj.transform.Find("login/inp_psw").gameObject.GetComponent<UIInput>();
        btnTipOk = obj.transform.Find("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
        btnTipCancel = obj.transform.Find("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();

        // Closing the login panel quits the whole application rather than hiding the window.
        btnCloseLogin.onClick = (go) =>
        {
            Application.Quit();
        };
        btnToRegister.onClick = ToRegisterOnClick;
        btnFbLogin.onClick = FbLoginOnClick;
        btnFastLogin.onClick = FastLoginOnClick;
        btnLogin.onClick = LoginOnClick;
        btnTipOk.onClick = TipOkOnClick;
        btnTipCancel.onClick = TipCancelOnClick;

        btnRegister = obj.transform.Find("register/btn_register").gameObject.GetComponent<Button>();
        btnCloseReg = obj.transform.Find("register/bg/btn_close").gameObject.GetComponent<Button>();
        inpRegUserName = obj.transform.Find("register/inp_username").gameObject.GetComponent<UIInput>();
        inpRegNewPsw = obj.transform.Find("register/inp_psw").gameObject.GetComponent<UIInput>();
        inpRegNewPsw1 = obj.transform.Find("register/inp_psw_confirm").gameObject.GetComponent<UIInput>();

        regTitle = obj.transform.Find("register/bg/biaoti/title_bg/title").gameObject.GetComponent<UILabel>();

        btnRegister.onClick = RegisterOnClick;
        // Returns to the login panel; in the fast-login bind flow, skipping the bind still
        // finishes login through CallLoginCallback, the same as the tip's cancel button.
        btnCloseReg.onClick = (go) =>
        {
            loginObj.SetActive(true);
            registerObj.SetActive(false);

            if (IsFastLogin)
            {
                EngAndroidSDKManager.GetInstance().CallLoginCallback();
            }
        };

        obj.SetActive(true);
        // Applied after activation and recursively, so every child widget renders on the TopUI
        // layer.
        SetLayer(obj, LayerMask.NameToLayer("TopUI"));

        SetLastLogin();
    }

    public void SetClickDelegate(AuthClickDelegate dele)
    {
        clickDelegate = dele;
    }

    /// <summary>
    /// Prefills the fields from the SDK's last saved account only when both username and password
    /// are non-empty, and hides the fast-login button in that case; otherwise the fields and the
    /// button are left as they were.
    /// </summary>
    void SetLastLogin()
    {
        string username, password;
        EngAndroidSDKManager.GetInstance().GetLastAccount(out username, out password);

        if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
        {
            inpUserName.value = username;
            inpPassword.value = password;
            btnFastLogin.SetActive(false);
        }
    }

    public void closeView()
    {
        if (obj != null)
        {
            obj.SetActive(false);
            GameObject.Destroy(obj);
        }
        obj = null;
    }

    /// <summary>
    /// Depth-first recursion that sets the layer on the object and on all of its descendants.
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

    private void ToRegisterOnClick(GameObject go)
    {
        loginObj.SetActive(false);
        registerObj.SetActive(true);
        // RegisterOnClick compares against this exact title text, so both strings must change
        // together.
        regTitle.text = "Register";
        btnRegister.label.text = "Register immediately";
    }

    private void FbLoginOnClick(GameObject go)
    {
        EngAndroidSDKManager.GetInstance().FacebookLogin();
    }

    private void FastLoginOnClick(GameObject go)
    {
        // The device's unique identifier is used as the account key for fast login.
        EngAndroidSDKManager.GetInstance().CallFastLoginApi(SystemInfo.deviceUniqueIdentifier);
    }

    private void LoginOnClick(GameObject go)
    {
        // Only empty or null is rejected; whitespace passes. The username is checked before the
        // password, and the first failure shows a tip and stops.
        if (string.IsNullOrEmpty(inpUserName.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("username is empty");
            return;
        }

        if (string.IsNullOrEmpty(inpPassword.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("password is empty");
            return;
        }

        EngAndroidSDKManager.GetInstance().CallLoginApi(inpUserName.value, inpPassword.value);
    }

    private void RegisterOnClick(GameObject go)
    {
        if (string.IsNullOrEmpty(inpRegUserName.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("new username is empty");
            return;
        }

        // The checks run in order: username, both password fields, then equality. The value sent
        // is the confirm field, which equals the first one by then.
        if (string.IsNullOrEmpty(inpRegNewPsw.value) || string.IsNullOrEmpty(inpRegNewPsw1.value))
        {
            EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
            return;
        }

        if (inpRegNewPsw.value != inpRegNewPsw1.value)
        {
            EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
            return;
        }

        // "Register" calls the register API. Any other title, such as "Bind User" set by
        // TipOkOnClick, binds the username and password instead.
        if (regTitle.text == "Register")
        {
            EngAndroidSDKManager.GetInstance().CallRegisterApi(inpRegUserName.value, inpRegNewPsw1.value);
        }
        else
        {
            EngAndroidSDKManager.GetInstance().CallBindUserApi(inpRegUserName.value, inpRegNewPsw1.value);
        }
    }

    /// <summary>
    /// 显示绑定提示框
    /// </summary>
    public void ShowBindTip()
    {
        // Flags the session as fast-login, so a later close of the register panel still calls the
        // login callback.
        _tipObj.SetActive(true);
        IsFastLogin = true;
    }

    #region 快速登录绑定账号操作 OnClick

    /// <summary>
    /// Switches to the register panel in bind mode; the "Bind User" title makes RegisterOnClick
    /// call CallBindUserApi.
    /// </summary>
    private void TipOkOnClick(GameObject go)
    {
        _tipObj.SetActive(false);
        loginObj.SetActive(false);
        registerObj.SetActive(true);
        regTitle.text = "Bind User";
        btnRegister.label.text = "Bind immediately";
    }

    /// <summary>
    /// Skips binding and completes login right away; IsFastLogin stays true.
    /// </summary>
    private void TipCancelOnClick(GameObject go)
    {
        _tipObj.SetActive(false);
        EngAndroidSDKManager.GetInstance().CallLoginCallback();
    }

    #endregion
}
