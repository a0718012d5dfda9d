/*
 * Supplies the advance tips view with data for a spellbook advance: the reward list, the coloured
 * name of the next tier, a preview model and the reward claim. Each instance method looks up the
 * SysSpellbook config row for the level in the message passed to the constructor. The static
 * AllAttr instead reads the current advance state from SpellbookMode. It combines base attributes,
 * talent and growth scaling, equipment bonuses and the bless value into one property table, and
 * can write the results into UI labels. GetZhanli turns that table into a fight point value.
 */
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using com.game.consts;

namespace com.game.module.Spellbook
{
internal class SpellbookAdvancetipsMode:AdvancetipsMode
{
    SpellbookAdvanceInfoMsg_125_1 m_CurSpellbookAdvanceInfo;

    public SpellbookAdvancetipsMode(SpellbookAdvanceInfoMsg_125_1 m_CurSpellbookAdvanceInfo)
    {
        this.m_CurSpellbookAdvanceInfo = m_CurSpellbookAdvanceInfo;
    }

    /// <summary>
    /// Config row keyed by the advance level in the stored message; each method below calls this
    /// again instead of caching it.
    /// </summary>
    public SysSpellbook GetDataVo()
    {
        return BaseDataMgr.instance.GetDataById<SysSpellbook>(m_CurSpellbookAdvanceInfo.lvl);
    }

    public int[][] Rewards()
    {
        SysSpellbook advanceVo = GetDataVo();
        return advanceVo.rewards;
    }

    public string AdvanceName()
    {
        SysSpellbook advanceVo = GetDataVo();

        string preStr = GoodsConst.ConvertColorFormat(advanceVo.color, true);
        // The tier shown is the next one, config level plus one, wrapped in the colour format for
        // the row's colour.
        string str = string.Format(LanguageManager.GetWord("AdvancetipsView_600"), advanceVo.level + 1);
        return string.Format(preStr, str);
    }
     
    /// <summary>
    /// Builds the model for the next level and hands it to the caller once it has loaded.
    /// </summary>
    public void LoadMode(Action<BaseDisplay> modelLoadCallBack)
    {
        SysSpellbook advanceVo = GetDataVo();
        SpellbookVo SpellbookModelVo = new SpellbookVo();
        SpellbookModelVo.m_Lvl = (uint)advanceVo.level + 1;
        Action<BaseDisplay> callback = null;
        // One-shot handler. It unsubscribes itself first, so a later load on the same vo does not
        // call it again. It then forwards the display and poses it with the row's show angle and
        // model scale, with its box collider switched off.
        callback = (BaseDisplay display) =>
        {
            SpellbookModelVo.ModelLoadCallBack -= callback;
            modelLoadCallBack(display);
            if (display.GoBase)
            {
                float value = 0;
                float v = advanceVo.show_angle;
                display.GoBase.transform.localPosition = new Vector3(0, value, 0);
                display.GoBase.transform.localRotation = Quaternion.Euler(display.GoBase.transform.localRotation.x, v, display.GoBase.transform.localRotation.z);
                float num = advanceVo.model_radio;
                display.GoBase.transform.localScale = new Vector3(num, num, num);
                var box = display.GoBase.GetComponentInChildren<BoxCollider>();
                box.enabled = false;
            }
        };
        SpellbookModelVo.ModelLoadCallBack += callback;
        DisplayCreater.CreateSpellbook(SpellbookModelVo, false, 10405);
    }

    public void GetReward()
    {
        SysSpellbook advanceVo = GetDataVo();
        Singleton<SpellbookControl>.Instance.GetAdvanceReward((byte)advanceVo.level);
    }

    //ilvl 传0时用当前等级
    public static Dictionary<PropertyConst, int> AllAttr(uint ilvl, List<UILabel> m_AttrNames = null, List<UILabel> m_AttrNum = null, List<UILabel> m_AttrAddnum = null)
    {
        // Uses the mode's current advance state, not the message held by an instance.
        SpellbookAdvanceInfoMsg_125_1 SpellbookAdvanceInfo = Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo;
        //1阶0星时传的默认数据
        if (SpellbookAdvanceInfo.lvl == 0)
        {
            SpellbookAdvanceInfo = new SpellbookAdvanceInfoMsg_125_1();
            SpellbookAdvanceInfo.lvl = 1;
            SpellbookAdvanceInfo.star = 1;
        }

        SysSpellbook aptitude = BaseDataMgr.instance.GetDataById<SysSpellbook>(SpellbookAdvanceInfo.lvl);

        // The first entry of aptitude_max names an item whose attr holds the key/coefficient pairs
        // used in the formula below.
        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)aptitude.aptitude_max[0]);
        var Attr = StringUtils.GetArrayStringToInt2(itemVo.attr);

        //成长上限
        SysItemVo itemVoGrow = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)aptitude.grow_max[0]);
        var AttrGrow = StringUtils.GetArrayStringToInt(itemVoGrow.attr);

        // ilvl only picks which level's base attributes are read; talent, growth and the default
        // for level 0 still come from the current state.
        uint lvl = ilvl == 0 ? SpellbookAdvanceInfo.lvl : ilvl;

        List<PKeyValue[]> atts = Singleton<SpellbookMode>.Instance.GetSpellbookAttrList(lvl);

        // Only the first attribute list of that level is used.
        PKeyValue[] attd = Singleton<SpellbookMode>.Instance.GetSpellbookAttrList(lvl)[0];

        Dictionary<PropertyConst, int> all = new Dictionary<PropertyConst, int>();

        //首先默认加上固定的属性
        all[PropertyConst.ratio_ice_frost] = all[PropertyConst.ratio_thunder] = all[PropertyConst.ratio_fire_wall] = 2000;

        //其次加上装备属性
        foreach (PGoods pgoods in Singleton<SpellbookMode>.Instance.SpellbookEquipList)
        {
            // Equipment bonuses are summed per property, so the same property on two items adds
            // up.
            Dictionary<PropertyConst, int> properot = GoodsConst.GetAdvanceEquipProperty(pgoods);
            foreach (KeyValuePair<PropertyConst, int> kv in properot)
            {
                if (all.ContainsKey(kv.Key))
                {
                    all[kv.Key] += kv.Value;
                }
                else
                {
                    all[kv.Key] = kv.Value;
                }
            }
        }

        //最后计算左边的数值
        int idx = 0;
        foreach (PKeyValue kv in attd)
        {
            // Worked example: val 100, talent 5, coefficient 20, grow 50 and AttrGrow[0] 2000 give
            // 100 + 5*20 + 50*0.2*5*20 = 1200, before any equipment bonus is added.
            float v = kv.val;
            for (int i = 0; i < Attr.Length; i++)
            {
                if (Attr[i][0] == kv.key)
                {
                    //计算公式：天赋*资质系数+成长*成长上限比例*天赋*资质系数
                    v += SpellbookAdvanceInfo.talent * Attr[i][1] + SpellbookAdvanceInfo.grow * (AttrGrow[0] / 10000f) * SpellbookAdvanceInfo.talent * Attr[i][1];
                }
            }

            //加符石属性
            if (all.ContainsKey((PropertyConst)kv.key))
            {
                // The equipment total for this key is folded in here, and the entry is overwritten
                // with the combined value at the end of the loop.
                v += all[(PropertyConst)kv.key];
            }

            //更新控件
            if (m_AttrNames != null)
            {
                // Labels are indexed in step with attd, so each label list needs at least as many
                // entries as the level has attributes. m_AttrNum and m_AttrAddnum are used
                // whenever m_AttrNames is given.
                m_AttrNames[idx].text = PlayerConst.getPropertyNameById((PropertyConst)kv.key) + "：";
                // The current level fills the plain value label; any other level fills the green
                // added-value label.
                if (lvl == SpellbookAdvanceInfo.lvl)
                {
                    m_AttrNum[idx].text = VoUtils.GetAttrValue(kv.key, 0u, (uint)v);
                }
                else
                {
                    m_AttrAddnum[idx].text = string.Format("[09C600]{0}[-]", VoUtils.GetAttrValue(kv.key, 0u, (uint)v));
                }
            }
           
            //灵力属性需要加祝福值
            if (kv.key == (uint)PropertyConst.charm)
            {
                // Bless is added after the labels are written, so it appears in the returned table
                // but not on screen.
                v += Singleton<SpellbookMode>.Instance.m_CurSpellbookAdvanceInfo.bless;
            }     

            // The cast truncates the fraction, so 1200.7 becomes 1200. Properties that come only
            // from equipment keep their summed value.
            all[(PropertyConst)kv.key] = (int)v;
            ++idx;          
        } 
   

        return all;
    }

    /// <summary>
    /// Fight point of the current level's full attribute table.
    /// </summary>
    public uint GetZhanli()
    {
        return GoodsConst.CalcFightPoint(AllAttr(0), true);
    }
     


}
}
