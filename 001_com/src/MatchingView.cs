/*
 * Shows a top-layer "matching" popup and lets the player cancel the wait. OpenView stores the
 * cancel callback and opens the view, and Init wires the cancel button to CancelMatch, which runs
 * that callback. Update redraws the status label with a cycling number of trailing dots. The view
 * listens to MapMode data updates and closes itself when code 40000 arrives.
 */
using Assets.Scripts.com.game.module.map;
using UnityEngine;
using System;
using com.game;
using com.game.manager;
using com.game.module.map;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;



public class MatchingView : BaseView<MatchingView>
{
    #region field;

    /// <summary>
    /// Base text of the status label; Update appends zero to three dots to it on every refresh.
    /// </summary>
    public string content = LanguageManager.GetWord("MatchingView_100");// "正在匹配中";

    private string _cancelText = LanguageManager.GetWord("MatchingView_200");//  "取消";
    private Button btnCancel;
    private UILabel matchTime;
    public Action CancelMatchCallBack;    
    /// <summary>
    /// Time after which Update next redraws the label, throttling redraws to every half second.
    /// </summary>
    private float nextTime;
    private float nextShowTipsTime;
    #endregion;

    #region properites;

    public override string url
    {
        get
        {
            return "UI/Public/MatchingView.assetbundle";
        }
    }
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override void CloseView()
    {
        base.CloseView();
    }
    public string cancelText
    {
        get
        {
            return _cancelText;
        }
        // The button exists only after Init, so a value set earlier is stored and applied when
        // Init assigns the label.
        set
        {
            _cancelText = value;
            // Unity's bool conversion is false for a null or destroyed component, so the label is
            // touched only while the button is alive.
            if (btnCancel)
            {
                btnCancel.label.text = value;
            }
        }
    }
    #endregion;

    # region private methods;
    protected override void Init()
    {
        btnCancel = this.FindInChild<Button>("btn_cel");
        btnCancel.onClick = CancelMatch;
        btnCancel.label.text = cancelText;
        matchTime = this.FindInChild<UILabel>("time");
    }

    public override void Update()
    {
        if (Time.time > nextTime)
        {
            nextTime = Time.time + 0.5f;
            string val = content;
            // Whole seconds of game time modulo 4 picks the dot count: at Time.time 6.7, 6 % 4 = 2
            // gives two dots, and the cycle is 0, 1, 2, 3.
            int count = (int)Time.time % 4;
            for (int i = 0; i < count; i++)
            {
                val += ".";
            }

            matchTime.text = val;
        }
    }
    #endregion;

    #region public methods;
    public void OpenView(Action callBack)
    {
        CancelMatchCallBack = callBack;
        base.OpenView();
    }

    /// <summary>
    /// Clicking does not close the view itself; closing is left to the callback or to the 40000
    /// update.
    /// </summary>
    public void CancelMatch(GameObject go)
    {
        // With no callback stored, the click does nothing.
        if (CancelMatchCallBack != null)
        {
            CancelMatchCallBack();
        } 
    }
    #endregion

    #region
    public override void RegisterUpdateHandler()
    {
        Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
    }
    public override void CancelUpdateHandler()
    {
        Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        if (code == 40000)
        {
            CloseView();
        }
    }
    #endregion
}
