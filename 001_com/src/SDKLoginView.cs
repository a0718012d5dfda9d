/*
 * Shows the SDK login screen from a loaded prefab and an optional background texture.
 * GameConst.IsYingYongBao chooses the visible buttons: either the QQ and WeChat pair, or the login
 * and quit pair. The login and quit pair is also hidden for the listed SDK type values or when
 * IsFantiVer_2 is true. The login buttons pass a platform string ("qq", "wx" or "other") to the
 * delegate stored by SetClickDelegate, and nothing happens if none is set.
 */
using System;
using UnityEngine;
using Assets.Plugins.SDKManager;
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
using UnityEngine.SceneManagement;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SDKLoginView
{
    public delegate void AuthClickDelegate(string plat);

    private static SDKLoginView instance;
    private WWW curWWW;
    public GameObject obj;
    private Button btn_qq;
    private Button btn_wx;
    private Button btn_login;
    private Button btn_quit;
    private AuthClickDelegate clickDelegate;
    private UnityEngine.Object _bgTexture;
    private UITexture texBg;
    /// <summary>
    /// Uses ClientUpdate.login_bg as the bundle name when it is not empty; for example "abc" gives
    /// "EffectResource/DIZUN/UI/30015/abc.assetbundle".
    /// </summary>
    public static string SDKLoginBg
    {
        get
        {
	        if (ClientUpdate.login_bg != string.Empty)
		        return "EffectResource/DIZUN/UI/30015/" + ClientUpdate.login_bg + ".assetbundle";
	        else 
		        return "EffectResource/DIZUN/UI/30015/30015.assetbundle"; 
        }
    }

    public string url
    {
        get { return "UI/Login/SDKLoginView.assetbundle"; }
    }

    public static SDKLoginView Instance
    {
        get
        {
            if (instance == null)
                instance = new SDKLoginView();
            return instance;
        }
    }

    public void openView(GameObject view, UnityEngine.Object bgTextTure)
    {
        obj = GameObject.Instantiate(view) as GameObject;
		// Stored before ShowBg, which reads it.
		_bgTexture = bgTextTure;
		ShowBg ();
        btn_qq = obj.transform.Find("btn_qq").gameObject.GetComponent<Button>();
        btn_wx = obj.transform.Find("btn_wx").gameObject.GetComponent<Button>();
        btn_qq.onClick = qqOnClick;
        btn_wx.onClick = wxOnClick;
        btn_login = obj.transform.Find("btn_login").gameObject.GetComponent<Button>();
        btn_quit = obj.transform.Find("btn_quit").gameObject.GetComponent<Button>();
        btn_login.onClick = loginOnClick;
        btn_quit.onClick = quitOnClick;
        // The two button pairs are shown exclusively of each other.
        bool isYingyongbao = GameConst.IsYingYongBao();
		btn_qq.SetActive(isYingyongbao);
		btn_wx.SetActive(isYingyongbao);
        btn_login.SetActive(!isYingyongbao);
        btn_quit.SetActive(!isYingyongbao);


		// Overrides the choice above; when IsYingYongBao is false, this leaves all four buttons
		// hidden.
		if (Assets.Plugins.SDKManager.SDKType.GetValue() == "000401" || Assets.Plugins.SDKManager.SDKType.GetValue() == "000402" || Assets.Plugins.SDKManager.SDKType.GetValue() == "000403"||Assets.Plugins.SDKManager.SDKType.GetValue() == "290401" || GameConst.IsFantiVer_2())
        {
            btn_login.SetActive(false);
            btn_quit.SetActive(false);
        }

        SetLayer(obj, LayerMask.NameToLayer("TopUI"));
        AppStart.Setlog("a4", 1, string.Empty, GameConst.LOAD_STEP_URL, true);
    }
    /// <summary>
    /// texBg is looked up once and cached. After closeView destroys the clone, Unity's null check
    /// on the destroyed widget makes it look up again on the next open. The texture and
    /// pixel-perfect sizing are applied only when a background was passed.
    /// </summary>
    private void ShowBg()
	{
	  if(!texBg)
	     texBg = Tools.find(obj, "bg/bg").gameObject.GetComponent<UITexture>();
      if(_bgTexture)
      {
	     texBg.mainTexture = _bgTexture as Texture;
	     texBg.MakePixelPerfect();
	  }
	}

    public void SetClickDelegate(AuthClickDelegate dele)
    {
        clickDelegate = dele;
    }
    public bool IsOpen()
    {
        // False before openView, after closeView, and while the clone or any parent is inactive.
        return obj != null && obj.activeInHierarchy;
    }

    public void closeView()
    {
        if (obj != null)
        {
            obj.SetActive(false);
            GameObject.Destroy(obj);
        }   
        // texBg is not cleared here; ShowBg detects the destroyed widget itself.
        obj = null;
        btn_qq = null;
        btn_wx = null;
    }

    public void qqOnClick(GameObject go)
    {
        if (clickDelegate != null)
            clickDelegate("qq");
    }
    public void loginOnClick(GameObject go)
    {
        if (clickDelegate != null)
            clickDelegate("other");
    }
    public void quitOnClick(GameObject go)
    {
        Application.Quit();
    }
    public void wxOnClick(GameObject go)
    {
        if (clickDelegate != null)
            clickDelegate("wx");
    }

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
