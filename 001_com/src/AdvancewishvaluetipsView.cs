/*
 * Shows a countdown pop-up for a bless value. The slider shows index1 as a fraction of index2, and
 * a label shows index1. A timer label counts down to blessExpire, measured against the server
 * timestamp. Update redraws the timer at most about once a second. It closes the pop-up once the
 * server time reaches blessExpire. The use button closes the pop-up and opens the advancement view
 * that matches the stored Tipstype. The close button, the wait button and the mask only close it.
 */
using System;
using UnityEngine;
using XLua;
using com.game.module.test;

[Hotfix(HotfixFlag.Stateless)]
public class AdvancewishvaluetipsView : BaseView<AdvancewishvaluetipsView>
{

    Button btn_close;
    Button btn_use;
    Button btn_wait;

    UILabel time;
    UILabel txt;
    UISlider slider;
    /// <summary>
    /// index1 is shown as text and as the numerator of the slider fraction; index2 is the
    /// denominator.
    /// </summary>
    int index1 = 0;
    int index2 = 0;
    /// <summary>
    /// Server timestamp at which the pop-up closes itself; it is compared directly with
    /// ServerTime.Timestamp.
    /// </summary>
    long blessExpire = 0;
    AdvancetipsView.Tipstype m_TipsType = AdvancetipsView.Tipstype.Wing;
    /// <summary>
    /// Starting at -1 makes the first countdown redraw happen almost immediately, since the
    /// real-time clock starts at zero.
    /// </summary>
    float lastUpdateDownCountTime = -1;
    /// <summary>
    /// Reused on each redraw as optional leading-zero prefixes for hours, minutes and seconds; when
    /// left null, string.Format writes them as empty text.
    /// </summary>
    string str1 = null;
    string str2 = null;
    string str3 = null;



    public override bool isDestroy
    {
        get { return true; }
    }

    public override string url
    {
        get
        {
            return "UI/Tips/WingTips/advancewishvaluetip.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    /// <summary>
    /// 显示很多信息的界面
    /// </summary>
    public void OpenView(int index1, int index2, long blessExpire, AdvancetipsView.Tipstype t = AdvancetipsView.Tipstype.Wing)
    {
        this.index1 = index1;
        this.index2 = index2;
        this.blessExpire = blessExpire;
        m_TipsType = t;
        base.OpenView();
    }

    protected override void Init()
    {

        FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e) => 
        {
            CloseView();
        };
        btn_close = FindInChild<Button>("close");
        btn_close.onClick = OnCloseClick;
        btn_use = FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        btn_wait = FindInChild<Button>("wait");
        btn_wait.onClick = OnWaitClick;
        time = FindInChild<UILabel>("value/time");
        txt = FindInChild<UILabel>("value/zhi/txt");
        slider = FindInChild<UISlider>("value/zhi");
    }

    protected override void HandleAfterOpenView()
    {
        //次数
        slider.value = (float)index1 / index2;
        txt.text = index1.ToString();
    }

    void OnCloseClick(GameObject obj)
    {
        CloseView();
    }

    void OnUseClick(GameObject obj)
    {
        // The pop-up closes first, and then the target view for the tip type opens; a type with no
        // branch only closes.
        CloseView();
        if (m_TipsType == AdvancetipsView.Tipstype.Wing)
        {
            Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingView>.Instance.OpenView(Assets.Scripts.com.game.module.Alchemy.Wing.WingViewType.Advanced);
        }
        else if (m_TipsType == AdvancetipsView.Tipstype.Mount)
        {
            Singleton<MountView>.Instance.OpenView(1, 1, false);
        }
        else if (m_TipsType == AdvancetipsView.Tipstype.Guard)
        {
            Singleton<Com.Game.Module.Role.RoleView>.Instance.OpenSprite();
        }
        else if (m_TipsType == AdvancetipsView.Tipstype.ShenBing)
        {
            Singleton<com.game.module.ShenBing.ShenBingView>.Instance.OpenView();
        }
        else if (m_TipsType == AdvancetipsView.Tipstype.Trump)
        {
            Singleton<Com.Game.Module.Trump.TrumpView>.Instance.OpenView(false, 1, 1, false);
        }
        else if (m_TipsType == AdvancetipsView.Tipstype.Spellbook)
        {
            Singleton<com.game.module.Spellbook.SpellbookView>.Instance.OpenView();
        }
        else if (m_TipsType == AdvancetipsView.Tipstype.Dancer)
        {
            Singleton<Com.Game.Module.Dancer.DancerAdvanceView>.Instance.OpenView();
        }
    }

    void OnWaitClick(GameObject obj)
    {
        CloseView();
    }

    public override void Update()
    {
        // The pop-up closes as soon as the server time reaches or passes the expiry, before any
        // countdown redraw in that frame.
        if (IsOpened && blessExpire <= com.game.module.SystemData.ServerTime.Instance.Timestamp)
        {
            CloseView();
            return;
        }

        // Throttled by real time, so the label is not reformatted every frame.
        if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1 && time != null)
        {
            time.text = GetDownCountStr();
			lastUpdateDownCountTime = Time.realtimeSinceStartup;
		}
        base.Update();
    }

    public string GetDownCountStr()
    {
        // Both timestamps are turned into DateTime values by the same helper, so their difference
        // is the time left.
        DateTime dtime = com.game.utils.TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp);//当前时间
        DateTime dtime2 = com.game.utils.TimeUtil.GetTime(blessExpire);

        TimeSpan time = dtime2 - dtime;
        // Only the hours, minutes and seconds parts are checked, so a span with a zero time of day
        // gives an empty string.
        if (time.Hours == 0 && time.Minutes == 0 && time.Seconds == 0)
        {

            return string.Empty;
        }

        str1 = null;
        str2 = null;
        str3 = null;

        if (time.Hours <= 9)
        {
            str1 = "0";
        }

        if (time.Minutes <= 9)
        {
            str2 = "0";
        }

        if (time.Seconds <= 9)
        {
            str3 = "0";
        }
        // Each part gets a "0" prefix when it is 9 or less. For example, 1 h 5 min 30 s becomes
        // "01：05：30[-]", with full-width colons and the NGUI closing colour tag.
        return string.Format("{0}" + time.Hours + "：{1}" + time.Minutes + "：{2}" + time.Seconds + "[-]",
                                                        str1,
                                                        str2,
                                                        str3);
    }
}
