/*
 * Builds the tip data for one mount advance level from the server message given at construction.
 * The level's config row is looked up again on each call and used to format a coloured title, list
 * the rewards and send the reward request. LoadMode previews the next level's mount on a role
 * model and lays the model out for the UI once it has loaded. AllAttr is static and reads the
 * current info from the MountAdvanceMode singleton rather than from this instance, summing five
 * attribute sources per key, and GetZhanli turns that sum into a fight-point number.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Mount;
using Com.Game.Module.Role;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
internal class MountAdvancetipsMode : AdvancetipsMode
{
    /// <summary>
    /// Server message whose lvl is the id for config lookups; GetDataVo uses lvl, LoadMode uses lvl
    /// + 1.
    /// </summary>
    private MountAdvanceInfoMsg_68_1 m_CurMountInfo;
    public MountAdvancetipsMode(MountAdvanceInfoMsg_68_1 m_CurMountInfo)
    {
        this.m_CurMountInfo = m_CurMountInfo;
    }
    public SysMountAdvance GetDataVo()
    {
        // Fresh config lookup on every call, so a change to lvl in the held message shows up in
        // the next call.
        return BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)m_CurMountInfo.lvl);
    }

    public int[][] Rewards()
    {
        SysMountAdvance vo = GetDataVo();
        return vo.rewards;
    }

    public string AdvanceName()
    {
        SysMountAdvance vo = GetDataVo();
        // The converted colour string is then used as a format string with the name as its
        // argument.
        string colox = GoodsConst.ConvertColorFormat(vo.color, true);
        // The shown level is one above the config level, e.g. level 3 is shown as 4 in the
        // localized template.
        string name = string.Format(LanguageManager.GetWord("AdvancetipsView_300"), vo.level + 1);
        return string.Format(colox, name);
    }

    public void LoadMode(Action< com.u3d.bases.display.BaseDisplay > modelLoadCallBack)
    {
        // Uses the next advance row (lvl + 1), so the preview shows the mount the player is
        // advancing to, not the current one.
        var dataVo = BaseDataMgr.instance.GetDataById<SysMountAdvance>(m_CurMountInfo.lvl + 1u);
        RoleDisplay RoleModel = new RoleDisplay();
        Com.Game.Module.Role.ModelControl callBack = null;
        // The caller gets the display first; layout runs only if GoBase is set.
        callBack = new Com.Game.Module.Role.ModelControl((o) =>
        {
            modelLoadCallBack((com.u3d.bases.display.BaseDisplay)RoleModel);
            if (RoleModel.GoBase)
            {
                SetModel(RoleModel, dataVo);
            }
        });
        RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, callBack, 1);
        // The mount id passed is the next row's level value.
        RoleModel.ChangeMount((uint)dataVo.level, 1, 0, 0);
    }
    void SetModel(RoleDisplay RoleModel, SysMountAdvance dataVo)
    {
        // Lets the callback run without a model object without throwing.
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            NGUITools.SetActive(RoleModel.GoBase, true);
            RoleModel.GoBase.transform.localPosition = new Vector3(0, 25, 0);
            NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
            // Sets the cloth's action to "idel" at once and turns off its collider.
            RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            
            // Hides every child of the cloth object, leaving only the body and mount visible.
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);

            // model_radio is a percentage, cast to float before dividing: 150 gives a uniform
            // scale of 1.5.
            float scale = (float)dataVo.model_radio / 100;
            RoleModel.GoBase.transform.localScale = new Vector3(scale, scale, scale);
            // Turns the model about the vertical axis by show_angle degrees.
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(dataVo.show_angle, Vector3.up);
        }
    }
    public void GetReward()
    {
        SysMountAdvance dataVo = GetDataVo();
        // The config level is narrowed to a byte for the request.
        Singleton<MountAdvanceControl>.Instance.request8((byte)dataVo.level);
    }

    /// <summary>
    /// Sums per-attribute totals from grow attributes for the current star, talent times each
    /// per-point maximum, the grow-scaled talent share, skill bonuses and equipped items; a key
    /// found in several sources is added up, not replaced.
    /// </summary>
    public static Dictionary<PropertyConst, int> AllAttr()
    {
        MountAdvanceInfoMsg_68_1 m_CurMountInfo = Singleton<MountAdvanceMode>.Instance.m_CurMountInfo;
        SysMountAdvance dataVo = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)m_CurMountInfo.lvl);
        // The first aptitude_max entry is an item id whose attr string parses into [attribute key,
        // value] pairs.
        SysItemVo telantMaxDataVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)dataVo.aptitude_max[0]);
        int[][] telantMax = StringUtils.GetArrayStringToInt2(telantMaxDataVo.attr);

        SysItemVo growDataVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)dataVo.grow_max[0]);
        int[] growMax = StringUtils.GetArrayStringToInt(growDataVo.attr);

        // Expects star of at least 1: star 1 selects element 0 of the per-star grow list.
        PCustomDataType.PKeyValue[] growAttr = Singleton<MountAdvanceMode>.Instance.GetWingGrowAttrs(m_CurMountInfo.lvl)[m_CurMountInfo.star - 1];

        Dictionary<PropertyConst, int> maxAttr = new Dictionary<PropertyConst, int>();

        for (int i = 0; i < growAttr.Length; i++)
        {
            PropertyConst tempKey = (PropertyConst)growAttr[i].key;
            if (!maxAttr.ContainsKey(tempKey))
            {
                maxAttr.Add(tempKey, (int)growAttr[i].val);
            }
            else
            {
                maxAttr[tempKey] += (int)growAttr[i].val;
            }
        }

        for (int i = 0; i < telantMax.Length; i++)
        {
            PropertyConst tempKey = (PropertyConst)telantMax[i][0];
            // Talent 20 with a per-point value of 5 adds 100 to that key.
            int tempVal = (int)m_CurMountInfo.talent * telantMax[i][1];
            if (!maxAttr.ContainsKey(tempKey))
            {
                maxAttr.Add(tempKey, tempVal);
            }
            else
            {
                maxAttr[tempKey] += tempVal;
            }
        }

        for (int i = 0; i < telantMax.Length; i++)
        {
            PropertyConst tempKey = (PropertyConst)telantMax[i][0];
            // growMax[0] is in ten-thousandths: grow 50 with 2000 gives 50 × 0.2 = 10, then ×
            // talent 20 × 5 = 1000, truncated to int.
            int tempVal = (int)((m_CurMountInfo.grow * (growMax[0] / 10000f)) * m_CurMountInfo.talent * telantMax[i][1]);
            if (!maxAttr.ContainsKey(tempKey))
            {
                maxAttr.Add(tempKey, tempVal);
            }
            else
            {
                maxAttr[tempKey] += tempVal;
            }
        }

        //加入战灵技能
        for (int i = 0; i < m_CurMountInfo.skillList.Count; ++i)
        {
            // Each skill id maps to one config row that adds a single value to a single attribute
            // key.
            PropertyConst attkey = (PropertyConst)BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(m_CurMountInfo.skillList[i].val).key;
            int vaule = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(m_CurMountInfo.skillList[i].val).value;
            if (!maxAttr.ContainsKey(attkey))
            {
                maxAttr.Add(attkey, vaule);
            }
            else
            {
                maxAttr[attkey] += vaule;
            }

        }

        // Each equipped item adds the properties that GoodsConst gives for its goods id and star.
        for (int i = 0; i < Singleton<MountAdvanceMode>.Instance.WingEquipList.Count; ++i)
        {
            Dictionary<PropertyConst, int> dicEquipProp = GoodsConst.GetAdvanceEquipProperty(Singleton<MountAdvanceMode>.Instance.WingEquipList[i].goodsId, Singleton<MountAdvanceMode>.Instance.WingEquipList[i].star);
            foreach (KeyValuePair<PropertyConst, int> item in dicEquipProp)
            {
                if (maxAttr.ContainsKey(item.Key))
                {
                    maxAttr[item.Key] += item.Value;
                }
                else
                {
                    maxAttr[item.Key] = item.Value;
                }
            }
        }

        return maxAttr;
    }

    public uint GetZhanli()
    {
        // Runs the whole AllAttr sum again on every call, then scores it with the player's job
        // attack type and level.
        return GoodsConst.CalcFightPoint(AllAttr(), VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level);
    }
}
