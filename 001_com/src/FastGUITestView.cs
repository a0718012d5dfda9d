/*
 * A test view loaded from an asset bundle onto the middle layer; Init finds five child widgets by
 * name and binds the btn_hc button to a handler that logs a message and closes the view through
 * the singleton instance.
 */
using UnityEngine;
using Aliyun.OSS;
using com.game.module.test;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class FastGUITestView : BaseView<FastGUITestView>
{
    private Button btn_hc;
    private UISlider sld_ls;
    private UIToggle ckb_nn;
    private UIInput inp_1;
    private Button btn_zlbb;


    public override string url
    {
        get
        {
            return "UI/FastGUITest/FastGUITestView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    /// <summary>
    /// initView must run before initClick, because initClick reads btn_hc, which stays null until
    /// initView assigns it.
    /// </summary>
    protected override void Init()
    {
        initView();
        initClick();
        initTextLanguage();
    }


    private void initView()
    {
        btn_hc = this.FindInChild<Button>("btn_hc");
        sld_ls = this.FindInChild<UISlider>("sld_ls");
        ckb_nn = this.FindInChild<UIToggle>("ckb_nn");
        inp_1 = this.FindInChild<UIInput>("inp_1");
        btn_zlbb = this.FindInChild<Button>("btn_zlbb");
    }

    private void initClick()
    {

      // The handler named onzlbbClick is bound to btn_hc, and btn_zlbb gets no handler here.
      btn_hc.onClick =onzlbbClick;
    }
    private void initTextLanguage()
    {
    }

    private void onzlbbClick(GameObject go)
    {
        Debug.Log("dssssssssssssssssssssssssssssssssssssssssssssssssssssssss");
        FastGUITestView.Instance.CloseView();
    }

}
