/*
 * Popup tips for one contract level. A caller uses OpenView(contractVO, container, isSign), which
 * stores the config and the signed state, places the popup near the clicked widget, and then opens
 * the base view. HandleAfterOpenView then builds the content from those fields. A signed contract
 * shows only its description and the signed label. An unsigned contract whose goods are in the bag
 * offers a plain sign button. Otherwise that same button is turned into a make action, using
 * material needs and a gold cost worked out by ContractMode, and a diamond sign is offered from
 * VIP 6 upward. moneyCost and compositeList carry data from HandleAfterOpenView to OnComposite.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;

using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;

using UnityEngine;
using com.game.module.Contract;
using Com.Game.Module.Tips;
using com.game.Public.Message;

namespace com.game.module.Contract
{
/// <summary>
/// 契约提示
/// </summary>
public class ContractTipsView : BaseView<ContractTipsView> 
{
    /// <summary>
    /// The grid holding the sign buttons. It is repositioned after the buttons are shown or hidden.
    /// </summary>
    private UIGrid menuBtns;
    private Button btn_vipSign;
    private UILabel lab_name;
    private UILabel lab_desc;
    private UILabel lab_desc2;
    private Button btn_sign;
    private ItemContainer item;
    private UIWidgetContainer mask;
    private UILabel lab_attr;
    private UISprite spr_diban;
    private Button btn_close;
    private UILabel lab_sign;
    private UILabel lab_cost;

    public override string url
    {
        get
        {
            return "UI/Tips/ContractTipsView.assetbundle";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }
    public override bool IsAdaptive
    {
        get
        {
            return false;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
             return ShowTweenType.ALPHA;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return false;
        }
    }

    protected override void Init()
    {
        // Clicking the mask outside the panel closes the tips.
        FindInChild<UIWidgetContainer>("mask").onClick = (e) => {CloseView();};

        btn_close = this.FindInChild<Button>("btn_close");
        btn_close.onClick = (e) => { CloseView(); };

        menuBtns = this.FindInChild<UIGrid>("btnMenu");
        lab_name = this.FindInChild<UILabel>("lab_name");
        lab_desc = this.FindInChild<UILabel>("lab_desc");
        lab_desc2 = this.FindInChild<UILabel>("lab_desc2");
        lab_desc2.SetActive(false);
        item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
        item.setTipsActive(false);
        lab_attr = this.FindInChild<UILabel>("lab_attr");
        spr_diban = this.FindInChild<UISprite>("spr_diban");
        btn_sign = this.FindInChild<Button>("btnMenu/btn_sign");
        btn_vipSign = this.FindInChild<Button>("btnMenu/btn_vipSign");
        // These handlers are only defaults. HandleAfterOpenView reassigns them on each opening,
        // depending on the mode.
        btn_sign.onClick = OnSignClick;
        btn_vipSign.onClick = OnVipSignClick;
        lab_cost = btn_vipSign.FindInChild<UILabel>("lab_cost");
        lab_sign = this.FindInChild<UILabel>("lab_sign");
    }

    protected override void HandleAfterOpenView()
    {
        //显示物品
        item.setGoods(contractVO.goods[0], 0u, true);
        item.updateGoodsSprite(true);
        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(contractVO.goods[0]);
        lab_name.text = vo.name;
        lab_name.color = GoodsConst.ConvertColor(vo.color,false);
        //显示属性
        string attriName = PlayerConst.getPropertyNameById((PropertyConst)(int)contractVO.att[0], true);
        //加
        lab_attr.text = attriName + "+" + contractVO.att[1];
        lab_attr.color = lab_name.color;
        //获取
        int u = GoodsMode.Instance.getGoodsCountInBag((uint)vo.id);
        bool hasTarget = (u > 0) ? true : false;
        lab_sign.SetActive(isSign);
        // isDestroy is false, so the view is reused. Enabled states left disabled by an earlier
        // opening must be reset here.
        btn_sign.isEnabled = true;
        btn_vipSign.isEnabled = true;
        
        // A signed contract hides every button and shows only the signed label and the full
        // description.
        menuBtns.SetActive(!isSign);
        lab_desc.SetActive(!isSign && !hasTarget);
        lab_desc2.SetActive(isSign || hasTarget);
        lab_desc2.text = ColorConst.Color1Text(vo.desc);
        if (!isSign)
        {
            // Both buttons start hidden, and each branch below turns back on only the ones it
            // needs.
            btn_sign.SetActive(false);
            btn_vipSign.SetActive(false);

            if (hasTarget)
            {
                btn_sign.label.text = LanguageManager.GetWord("ContractTipsView_100");
                // btn_sign may still be wired to OnComposite from an earlier opening, so the sign
                // handler is set again here.
                btn_sign.onClick = OnSignClick;
                btn_sign.SetActive(true);
            }
            else
            {
                btn_sign.SetActive(true);
                btn_vipSign.SetActive(true);
                lab_cost.text = contractVO.diam.ToString();
                btn_sign.label.text = LanguageManager.GetWord("ContractTipsView_200");
                // With no goods in the bag, the sign button is reused to request making the goods
                // from materials.
                btn_sign.onClick = OnComposite;
                //显示多少材料是不能打造的
                int unCompNum = 0;
                // moneyCost is reset before CalcCompMatNeed adds to it by ref, together with
                // unCompNum, which counts materials that cannot be made.
                moneyCost = 0ul;
                compositeList = ContractMode.Instance.CalcCompMatNeed((uint)vo.id,ref unCompNum,ref moneyCost);

                //显示缺少的数量
                List<PCustomDataType.PGoods> listGoods = GoodsMode.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Contract, (byte)contractVO.type);
                //公式
                int[] argument = StringUtils.GetArrayStringToInt(vo.formula);
                string templateDesc = string.Empty;
                // An empty or missing formula falls back to a message asking for one of the item
                // itself.
                if (argument == null || argument.Length == 0)
                {
                    templateDesc = string.Format(LanguageManager.GetWord("ContractTipsView_300"), vo.name, 1);
                }
                else
                {
                    templateDesc = string.Format(LanguageManager.GetWord("ContractTipsView_400"), BaseDataMgr.instance.GetDataById<SysItemVo>((uint)argument[0]).name, argument[1]);
                }


                //有需要打造的材料
                if (unCompNum > 0)
                {
                    SysContractVo vo1 = BaseDataMgr.instance.GetContractVO((int)contractVO.type, 1);
                    string contractName = BaseDataMgr.instance.GetDataById<SysItemVo>(vo1.goods[0]).name;

                    templateDesc += string.Format(LanguageManager.GetWord("ContractTipsView_500"), contractName, unCompNum);

                    btn_sign.isEnabled = false;
                }else
                {
                    string color = string.Empty;
                    //是否代金够
                    if (MeVo.instance.gold < moneyCost)
                    {
                        color = "[ff0000]";
                        templateDesc += "\n" +color + LanguageManager.GetWord("ContractTipsView_600") + moneyCost; 
                    }else
                    {
                        templateDesc += "\n" + LanguageManager.GetWord("ContractTipsView_1000") + moneyCost;
                    }
                }
                lab_desc.text = templateDesc;
                // Below VIP 6 the diamond sign button shows the VIP requirement and stays
                // disabled.
                if (MeVo.instance.vip < 6)
                {
                    btn_vipSign.label.text = string.Format(LanguageManager.GetWord("ContractTipsView_700"), 6);
                    btn_vipSign.isEnabled = false;
                }else
                {
                    btn_vipSign.label.text = LanguageManager.GetWord("ContractTipsView_800");
                    btn_vipSign.onClick = OnVipSignClick;
                }
            }
        }

        menuBtns.Reposition();
    }

    CoroutineTask coroutineTask;
    private List<PCustomDataType.POneKeyGemUpgrade> compositeList;

    /// <summary>
    /// If a click lands outside the view, the tips close. A click inside registers the handler
    /// again one frame later through AddGlobalClick. Clicks with a null target, or made while the
    /// view is closed, are ignored.
    /// </summary>
    private void OnGlobalClickHandler(GameObject e)
    {
        if (!IsOpened || e == null)
            return;
        
        if (!CommonMode.IsChild(gameObject, e))
        {
            CloseView();
        }
        else
        {
            coroutineTask = CoroutineManager.StartCoroutine(AddGlobalClick(), true);
        }
    }
    IEnumerator AddGlobalClick()
    {
        yield return 1;
        UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler, false);
    }

    /// <summary>
    /// Sends a normal sign request (true) for this type and level, then closes without waiting for
    /// a reply.
    /// </summary>
    void OnSignClick(GameObject go)
    {
        ContractControl.Instance.ReqContractDo(true, contractVO.type, contractVO.lvl);
        CloseView();
    }

    ulong moneyCost = 0ul;
    private void OnComposite(GameObject go)
    {
        // The make request is sent only when there are materials to make and the gold check
        // passes. A failed gold check leaves the view open, and an empty list shows a message.
        if(compositeList != null && compositeList.Count > 0)
        {
            if(GoodsConst.isGoldEnough(moneyCost))
            {
                ContractControl.Instance.ReqComposite(compositeList);
                CloseView();
            }
        }else
        {
            MessageManager.Show(LanguageManager.GetWord("ContractTipsView_900"),MessageManager.ShowType.NORMAL);
        }
        
    }

    void OnVipSignClick(GameObject go)
    {
        // Signing with diamonds sends false to ReqContractDo and closes only when the diamond cost
        // diam can be paid.
        if (GoodsConst.isDiamEnough(contractVO.diam))
        {
            ContractControl.Instance.ReqContractDo(false, contractVO.type, contractVO.lvl);
            CloseView();
        }
    }

    SysContractVo contractVO;
    bool isSign = false;
    /// <summary>
    /// 打开契约提示界面
    /// </summary>
    /// <param name="contractVO">目标契约配置</param>
    /// <param name="container">container，用于为了知道父控件属于哪个</param>
    /// <param name="isSign">是否已签订，默认为false</param>
    public void OpenView(SysContractVo contractVO, GameObject container = null,bool isSign = false)
    {
        this.contractVO = contractVO;
        this.isSign = isSign;
        if(container != null)
        {
            // The popup is placed at the clicked container's world position. With a null
            // container, SetClickWorldPos is not called.
            SetClickWorldPos(container.transform.position.x, container.transform.position.y);
        }
        popupRule = Com.Game.Module.Tips.PopupRule.A_AutoRule;
        OpenView();
    }

    public override float GetPanelWidth()
    {
        return spr_diban.width;
    }

    public override float GetPanelHeight()
    {
        // The height counts the close button's background on top of the backing sprite, so the
        // popup rule allows room for it.
        return spr_diban.height + btn_close.background.height;
    }
}
}
