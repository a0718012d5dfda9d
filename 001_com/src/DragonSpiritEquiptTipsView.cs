/*
 * Shows a tips popup for one dragon-spirit equipment item, opened through the OpenView overload
 * that stores the goods and a display state before the base open runs HandleAfterOpenView. That
 * handler fills the icon, name, grade, job and slot labels, toggles a red-dot marker on the
 * replace button and then, except in the NoBtns state, builds the attribute sections and relays
 * out the scroll table. CompareShow adds a fight-value comparison against the worn dragon-spirit
 * piece in the same slot. The replace button hands the slot and a color to DragonSpiritView, and
 * the demount button sends a request through DragonSpiritViewControl; both read pgoodsShow at
 * click time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class DragonSpiritEquiptTipsView : BaseView<DragonSpiritEquiptTipsView>
{
    /// <summary>
    /// Chosen by the caller of OpenView(equip, state) and read once in HandleAfterOpenView to
    /// decide which parts of the popup are shown.
    /// </summary>
    public enum EquiptTipsState
    {
        NoBtns,
        CompareShow,
        EquipListShow
    }

    private EquiptTipsState state;
    private GameObject EquiptTips;
    /// <summary>
    /// Must be set by OpenView(equip, state) before the view opens; the open handler, the attribute
    /// builders and both button handlers all read it.
    /// </summary>
    private PCustomDataType.PGoods pgoodsShow;
    private PCustomDataType.PEquip pequipShow;
    private ItemContainer itemShow;
    private UILabel lab_name;
    private UILabel lab_fightPoint;
    public UISprite lab_fightjiantou;
    private UILabel lab_job;
    private UILabel lab_parts;
    private UILabel lab_quality;

    //属性
    public GameObject baseAttrGo;
    public GameObject superAttrGo;
    public GameObject bestAttributeGo;

    private Button btn_replace;    //替换
    private Button btn_demount;    //卸下

    private Button btn_close;

    private SysEquipVo _equipVo;

    private GameObject panel;
    private UILabel activeno;
    public UIScrollView scrollView;
    public UITable table;
    /// <summary>
    /// Red-dot marker on the replace button, hidden at Init and switched on in HandleAfterOpenView
    /// only when a candidate with a higher fight value exists for the shown item's slot.
    /// </summary>
    private GameObject hhhd;


    /// <summary>
    /// InitBaseAttr replaces this with the dictionary GoodsConst.GetEquipProperty returns, so the
    /// initial instance only matters before the first build.
    /// </summary>
    private Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> attrDic = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
    /// <summary>
    /// Separator placed between a property name and its value in every attribute line.
    /// </summary>
    private readonly string AttrGap = "：";

    public override string url
    {
        get
        {
            return "UI/Tips/DragonSpiritEquiptTips/DragonSpiritEquiptTipsView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    protected override void Init()
    {
        // Children are looked up by path under the view root, so renaming a node in the prefab
        // breaks the matching lookup.
        panel = FindChild("panel");
        activeno = FindInChild<UILabel>("activeno");
        itemShow = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
        lab_name = FindInChild<UILabel>("lab_name");
        lab_quality = FindInChild<UILabel>("lab_quality");
        lab_fightPoint = FindInChild<UILabel>("lab_fightPoint");
        lab_fightjiantou = NGUITools.FindInChild<UISprite>(this.lab_fightPoint.gameObject, "jiantou");
        lab_job = FindInChild<UILabel>("lab_job");
        lab_parts = FindInChild<UILabel>("lab_parts");
        baseAttrGo = FindChild("panel/table/baseAttr");
        superAttrGo = FindChild("panel/table/superAttr");
        bestAttributeGo = FindChild("panel/table/bestAttribute");
        hhhd = FindChild("btnGrid/btn_replace/hhhd");
        hhhd.SetActive(false);
        
        btn_replace = FindInChild<Button>("btnGrid/btn_replace");
        // Handlers are attached once here but read pgoodsShow only when clicked, so they always
        // act on the item the popup was last opened with.
        btn_replace.onClick = delegate(GameObject r)
        {
            var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoodsShow.goodsId);
            // Find returns null when no piece occupies the shown item's slot; the slot is then
            // locked, as DragonSpiritView.onEquipClicked tells.
            PCustomDataType.PGoods repalceEquit = RoleMode.Instance.GetCurEquipSetList(0).Find(pg => pg.pos == this.pgoodsShow.pos);
            if (repalceEquit == null)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("DragonSpiritView_100"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                CloseView();
                return;
            }
            // The slot comes from the shown item's equip data and the color from the role item
            // already in that slot, and both go to DragonSpiritView before the popup closes.
            var rVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(repalceEquit.goodsId);
            DragonSpiritView.Instance.ChoiceEquiptipTrue();
            DragonSpiritView.Instance.UpdateChoiceEquiptsInfo((byte)vo.pos, (byte)rVo.color);
            CloseView();
        };
        btn_demount = FindInChild<Button>("btnGrid/btn_demount");
        btn_demount.onClick = delegate(GameObject r)
        {
            var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoodsShow.goodsId);
            // Action code 2 is the one DragonSpiritMode.UpdateDemountOrDress treats as a demount,
            // removing the list entry whose slot matches the reply's pos.
            DragonSpiritViewControl.Instance.requestDemountOrDress(2, pgoodsShow.id, (byte)vo.pos); CloseView();
        };

        // The scroll view sits on the same "panel" node stored in the panel field, so hiding panel
        // in the NoBtns state also hides the attribute sections.
        scrollView = this.FindInChild<UIScrollView>("panel");
        table = this.FindInChild<UITable>("panel/table");
        btn_close = this.FindInChild<Button>("btn_close");
        btn_close.onClick = delegate(GameObject c) { CloseView(); };
    }

    public void OpenView(PCustomDataType.PGoods equip, EquiptTipsState state)
    {
        pgoodsShow = equip;
        this.state = state;
        // The base open path then runs HandleAfterOpenView, which depends on the two fields set
        // just above.
        OpenView();
    }

    //页面打开后初始化数据
    protected override void HandleAfterOpenView()
    {
        // Refreshes the reused item icon for the new goods, with its tips disabled and a white
        // mask.
        itemShow.setTipsActive(false);
        itemShow.setGoods(pgoodsShow.goodsId, pgoodsShow.id, true);
        itemShow.updateGoodsSprite(true);
        itemShow.SetBind(pgoodsShow.bind);
        itemShow.setMaskColor(Color.white);

        // Kept in a field because CompareEquipt, InitBaseAttr and InitSuperAttr all read the slot
        // and other data from it.
        _equipVo = BaseDataMgr.instance.getEquipVo(pgoodsShow.goodsId);
        string forMate = GoodsConst.ConvertColorFormat(_equipVo.color, true);

        lab_name.text = string.Format(forMate, VoUtils.GetEquipNameShow(pgoodsShow));
        lab_quality.text = _equipVo.grade + LanguageManager.GetWord("EquiptTipsView_5500");

        // A job value of 0 shows one word alone; any other value shows a label word followed by
        // the job name from PlayerConst.
        if (_equipVo.job == 0)
            lab_job.text = ColorConst.Color1Text(LanguageManager.GetWord("EquiptTipsView_2900"));
        else
            lab_job.text = ColorConst.Color4Text(LanguageManager.GetWord("EquiptTipsView_3000")) + ColorConst.Color1Text(PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)_equipVo.job));

        lab_parts.text = ColorConst.Color4Text(LanguageManager.GetWord("EquiptTipsView_3100")) + ColorConst.Color1Text(GoodsConst.GetEquipPosName(_equipVo.pos));
        SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoodsShow.goodsId);
        // The red dot needs a role item in the shown item's slot; GetEquip is asked for candidates
        // matching that slot and that role item's color and grade, and only those whose
        // FightValueCC beats the shown item's are kept, e.g. shown 500 with candidates 480 and 520
        // leaves one, so the dot is shown.
        var repalceEquit = RoleMode.Instance.GetCurEquipSetList(0).Find(pg => pg.pos == this.pgoodsShow.pos);
        if (repalceEquit != null)
        {
         var lis =  DragonSpiritView.Instance.GetEquip((byte)pgoodsShow.pos, (byte)VoUtils.GetEquiptVo(repalceEquit).color, VoUtils.GetEquiptVo(repalceEquit).grade).Where(j => DragonSpiritView.FightValueCC(j) > DragonSpiritView.FightValueCC(this.pgoodsShow)).ToList(); 
         if (lis.Count > 0)
         {
             hhhd.SetActive(true);
         }
         else
         {
             hhhd.SetActive(false);
         }
        }
        else
        {
            hhhd.SetActive(false);
        }



        #region 状态
        // NoBtns returns early, so the attribute sections, scroll reset and table layout are
        // skipped and only activeno is made visible.
        if (state == EquiptTipsState.NoBtns)
        {
            panel.SetActive(false);
            btn_demount.SetActive(false);
            btn_replace.SetActive(false);
            NGUITools.SetActive(activeno, true);
            return;
        }
        else if (state == EquiptTipsState.CompareShow)
        {
            btn_demount.SetActive(false);
            btn_replace.SetActive(false);
            CompareEquipt();
        }
        else
        {
            // EquipListShow hides the fight comparison label and leaves the buttons as Init found
            // them.
            lab_fightPoint.gameObject.SetActive(false);
        }
        #endregion

        InitBaseAttr();
        InitSuperAttr();
        // Runs after the sections are filled and shown or hidden, so the table lays out against
        // their new sizes.
        scrollView.ResetPosition();
        table.Reposition();
    }

    private void CompareEquipt()
    {
        // Stays 0 when no worn dragon-spirit piece shares the slot, so the shown item then
        // compares against zero and always gets the green up arrow.
        uint useEquiptiFightValue = (uint)0;
        PCustomDataType.PGoods equipt = null;//当前穿戴的装备;
        // Scans the whole list without breaking, so if several entries shared the slot the last
        // one would be compared.
        for (int i = 0; i < DragonSpiritMode.Instance.DragonSpiritEquipList.Count; i++)
        {
            var vo =
                BaseDataMgr.instance.GetDataById<SysEquipVo>(
                    DragonSpiritMode.Instance.DragonSpiritEquipList[i].goodsId);
            if (vo.pos == _equipVo.pos)
            {
                equipt = DragonSpiritMode.Instance.DragonSpiritEquipList[i];
            }
        }
        if (equipt != null)
        {
            useEquiptiFightValue = DragonSpiritView.FightValueCC(equipt);
        }
        var notUseEquiptFightValue = DragonSpiritView.FightValueCC(pgoodsShow);
        // The larger value is always subtracted from, so the unsigned difference never wraps; e.g.
        // worn 1200 and shown 1000 give a red down arrow with 200, while equal values give a green
        // 0.
        if (useEquiptiFightValue > notUseEquiptFightValue)
        {
            lab_fightjiantou.spriteName = "zhiyin_3";
            lab_fightjiantou.transform.localRotation = Quaternion.Euler(0, 0, -90);
            lab_fightPoint.text = "[FF0001]" + (useEquiptiFightValue - notUseEquiptFightValue);
        }
        else
        {
            lab_fightjiantou.spriteName = "zhiyin_2";
            lab_fightjiantou.transform.localRotation = Quaternion.Euler(0, 0, 90);
            lab_fightPoint.text = "[09C600]" + (notUseEquiptFightValue - useEquiptiFightValue);
        }
        NGUITools.SetActive(this.lab_fightPoint, true);
    }

    #region 装备详细信息
    //基础属性
    private void InitBaseAttr()
    {
        // Lists each nonzero property as name, separator and value, skipping the four attack
        // min/max keys, then puts one attack range line first.
        string infoStr = string.Empty;
        if (_equipVo != null)
        {
            attrDic.Clear();
            attrDic = GoodsConst.GetEquipProperty(pgoodsShow);
            foreach (var item in attrDic.Keys)
            {
                if (attrDic[item] == 0 || item == Assets.Scripts.com.game.consts.PropertyConst.att_p_max ||
                    item == Assets.Scripts.com.game.consts.PropertyConst.att_p_min ||
                    item == Assets.Scripts.com.game.consts.PropertyConst.att_m_max ||
                    item == Assets.Scripts.com.game.consts.PropertyConst.att_m_min)
                    continue;
                infoStr += PlayerConst.getPropertyNameById(item, false) + AttrGap + string.Format("[5b3818]{0}[-]\n", attrDic[item]);
            }

            string physicalAttackStr = string.Empty;
            // Indexes the four attack keys directly, so it depends on GetEquipProperty returning
            // all of them; physical range wins, and magic range is used only when both physical
            // values are 0, e.g. min 30 and max 45 give "name：[09C600]30-45[-]".
            if (attrDic[Assets.Scripts.com.game.consts.PropertyConst.att_p_max] != 0 ||
                attrDic[Assets.Scripts.com.game.consts.PropertyConst.att_p_min] != 0)
            {
                physicalAttackStr =
                    PlayerConst.getPropertyNameById(Assets.Scripts.com.game.consts.PropertyConst.att_p_max, true) + AttrGap +
                    "[09C600]" + attrDic[Assets.Scripts.com.game.consts.PropertyConst.att_p_min] + "-" + attrDic[Assets.Scripts.com.game.consts.PropertyConst.att_p_max] + "[-]";
            }
            else if (attrDic[Assets.Scripts.com.game.consts.PropertyConst.att_m_max] != 0 || attrDic[Assets.Scripts.com.game.consts.PropertyConst.att_m_min] != 0)
            {
                physicalAttackStr =
                    PlayerConst.getPropertyNameById(Assets.Scripts.com.game.consts.PropertyConst.att_m_max, true) + AttrGap +
                    "[09C600]" + attrDic[Assets.Scripts.com.game.consts.PropertyConst.att_m_min] + "-" + attrDic[Assets.Scripts.com.game.consts.PropertyConst.att_m_max] + "[-]";
            }

            if (!string.IsNullOrEmpty(physicalAttackStr))
                infoStr = physicalAttackStr + "\n" + infoStr;
        }
        // The color prefix makes the value non-empty even with no lines, so baseAttrGo stays
        // visible whenever this runs.
        SetAttrValue(baseAttrGo, SubStringEndBr("[9d7354]" + infoStr));
    }


    //极品属性
    private void InitSuperAttr()
    {
        string infoStr = string.Empty;
        // Slot 13 gets no text, which leaves this section hidden by SetAttrValue.
        if (_equipVo.pos != 13)
        {
            if (!IdentifyPGoods.CanIdentify(pgoodsShow))
            {
                infoStr = "[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_5100");//"无法鉴定！";
            }
            else if (!IdentifyPGoods.IsIdentify(pgoodsShow))
            {
                infoStr = "[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_5200");//"待鉴定！";
            }
            else
            {
                var dic = pgoodsShow.equip[0].appraiseAttr;
                foreach (var item in dic)
                {
                    // Percent values are kept in hundredths and rounded to two decimals, e.g. 1250
                    // becomes "12.5%".
                    string attrValue = item.isPerc
                        ? (Math.Round((item.val/100f), 2) + "%")
                        : item.val.ToString();
                    string tempA = PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst) item.type, false) + AttrGap +
                                 attrValue;
                    infoStr = infoStr + ColorUtils.GetEquipColor(item.color, tempA) + "\n";
                }
            }
        }
        // With no prefix here, an empty string hides superAttrGo.
        SetAttrValue(superAttrGo, SubStringEndBr(infoStr));
    }

    //特色属性
    private void InitBestAttribute()
    {
        string infoStr = string.Empty;
        int count = 0;
        if (_equipVo != null)
        {
            // Each extra_attr entry is read as type, flag and value; flag 1 shows the value
            // divided by 100 with a percent sign, any other flag shows it as is.
            count = _equipVo.extra_attr.Length;
            if (count > 0)
            {
                foreach (var item in _equipVo.extra_attr)
                {
                    if (item[1] == 1)
                    {
                        infoStr +=
                            PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst) ((int) item[0]), false) + AttrGap +
                            string.Format("[09C600]{0}[-]\n", "+" + item[2]/100 + "%");
                    }
                    else
                    {
                        infoStr +=
                            PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst)((int)item[0]), false) + AttrGap +
                            string.Format("[09C600]{0}[-]\n", "+" + item[2]);
                    }
                }
            }
        }
        SetAttrValue(bestAttributeGo, SubStringEndBr("[9d7354]" + infoStr));
    }

    //更新属性，如果没有属性，藏属性TITLE和属性
    private void SetAttrValue(GameObject go, string value, string title = "")
    {
        // The value label is required, while the title is set only when a non-empty title is
        // passed and the node exists; the whole section is hidden when value is empty.
        UILabel mvalue = NGUITools.FindInChild<UILabel>(go, "lab_value");
        mvalue.text = value;
        if (!string.IsNullOrEmpty(title))
        {
            UILabel mTile = NGUITools.FindInChild<UILabel>(go, "title");
            if(mTile != null)
                mTile.text = title;
        }
        go.SetActive(!string.IsNullOrEmpty(value));
    }
    //去除换行符
    private string SubStringEndBr(string str)
    {
        // Removes exactly one trailing newline, so "a\nb\n" becomes "a\nb", while a one-character
        // string such as a lone "\n" is returned unchanged.
        if (!string.IsNullOrEmpty(str) && str.Length > 1)
        {
            char endchar = str[str.Length - 1];
            if (endchar.Equals('\n'))
            {
                str = str.Substring(0, (str.Length - 1));
            }
        }
        return str;
    }
    #endregion
}
