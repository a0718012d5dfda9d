/*
 * Supplies data for an advancement tips view of a ShenBing weapon. It wraps a WeaponInfoMsg_69_1
 * and finds its SysWeaponAadvance row by lvl. From that row it gives the rewards, a coloured name
 * for the next level, and a reward request. LoadMode builds a role preview that carries the next
 * level's weapon. The static AllAttr reads the current weapon from ShenBingMode, not the wrapped
 * message, and adds up attributes from grow, talent, skill and equipment sources into one
 * dictionary. GetZhanli turns that dictionary into a fight-point value.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Confirm;
using com.u3d.bases.display.character;
using UnityEngine;
using System;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using Proto;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.consts;
using com.game.cmd;
using com.net;
using com.u3d.bases.display;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.ShenBing
{
    class ShenBingAdvancetipsMode : AdvancetipsMode
    {
        private WeaponInfoMsg_69_1 ShenBinginfo;

        public ShenBingAdvancetipsMode(WeaponInfoMsg_69_1 ShenBinginfo)
        {
            this.ShenBinginfo = ShenBinginfo;
        }


        /// <summary>
        /// Fetches the config row keyed by the wrapped lvl again on every call.
        /// </summary>
        public SysWeaponAadvance GetDataVo()
        {
            return BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)this.ShenBinginfo.lvl);
        }
        public int[][] Rewards()
        {
            SysWeaponAadvance data = this.GetDataVo();
            return data.rewards;
        }
        public string AdvanceName()
        {
            SysWeaponAadvance data = this.GetDataVo();
            string nameFormat = GoodsConst.ConvertColorFormat(data.color, true);
            // The language entry is filled with the row's level plus one, so level 3 shows 4; the
            // result is then wrapped in the colour format.
            string str = string.Format(LanguageManager.GetWord("AdvancetipsView_100"), data.level + 1);
            return string.Format(nameFormat, str);
        }

        public void LoadMode(Action<com.u3d.bases.display.BaseDisplay> modelLoadCallBack)
        {
            RoleDisplay RoleModel = new RoleDisplay();

            Com.Game.Module.Role.ModelControl finishLoad = null;
            finishLoad = (GameObject o) =>
                {
                    // The caller's callback runs when loading finishes, even if GoBase is null,
                    // and before SetModel places the model.
                    modelLoadCallBack(RoleModel);
                    if (RoleModel.GoBase)
                    {
                        this.SetModel(RoleModel);
                    }
                };

            // The weapon level passed is lvl + 1, so the preview shows the next stage. Job, stars
            // and fashion come from MeVo.
            RoleModel.CreateRole((byte)MeVo.instance.job, this.ShenBinginfo.lvl + 1u, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, 0, MeVo.instance.WingStar, finishLoad, 1, true, 0, false);
        }

        private void SetModel(RoleDisplay RoleModel)
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                // Y rotation by job: 1 gives 180, 2 gives 175, 3 gives 150, and any other job
                // keeps 180.
                float ry = 180;
                switch (MeVo.instance.job)
                {
                    case 1:
                        ry = 180;
                        break;
                    case 3:
                        ry = 150;
                        break;
                    case 2:
                        ry = 175;
                        break;
                }

                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0, 25, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(ry, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                // "idel" must match the action name exactly as spelled in ActionMgr.
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public void GetReward()
        {
            SysWeaponAadvance vo = GetDataVo();

            // The row's level is cast to byte, so a value above 255 would wrap, for example 256
            // becomes 0.
            Singleton<ShenBingControl>.Instance.request8((byte)vo.level);
        }


        /// <summary>
        /// 获取圣兵所有的属性
        /// </summary>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> AllAttr()
        {
            WeaponInfoMsg_69_1 shenbing = Singleton<ShenBingMode>.Instance.ShenBinginfo;
            // lvl 0 is replaced by a local default record with lvl 1 and star 1, so the config
            // lookups below have a row; the stored info is left unchanged.
            if (shenbing.lvl == 0)
            {
                shenbing = new WeaponInfoMsg_69_1();
                shenbing.lvl = 1;
                shenbing.star = 1;
            }

            SysWeaponAadvance advance = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)shenbing.lvl);

            // The talent and grow ranges come from the item ids in the first element of
            // aptitude_max and grow_max, and each item's attr string is parsed into numbers.
            SysItemVo talentConstitution = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)advance.aptitude_max[0]);//资质范围
            int[][] talentAttrs = StringUtils.GetArrayStringToInt2(talentConstitution.attr);

            SysItemVo growConstitution = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)advance.grow_max[0]);//成长范围
            int[] growAttrs = StringUtils.GetArrayStringToInt(growConstitution.attr);

            //成长属性
            PCustomDataType.PKeyValue[] allGrowAttrs = Singleton<ShenBingMode>.Instance.GetShenBingGrowAttrs(shenbing.lvl)[shenbing.star - 1];
            // The per-star grow list is indexed by star - 1, so star 1 reads index 0.
            Dictionary<PropertyConst, int> allAttrDic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < allGrowAttrs.Length; i++)
            {
                PropertyConst key = (PropertyConst)allGrowAttrs[i].key;
                // Every source below merges the same way: a new key is added, and an existing key
                // accumulates.
                if (allAttrDic.ContainsKey(key) == false)
                {
                    allAttrDic.Add(key, (int)allGrowAttrs[i].val);
                }
                else
                {
                    allAttrDic[key] += (int)allGrowAttrs[i].val;
                }
            }
            //资质属性
            for (int i = 0; i < talentAttrs.Length; i++)
            {
                PropertyConst key = (PropertyConst)talentAttrs[i][0];
                // Talent term is talent × per-point value; for example, talent 5 and value 12 give
                // 60.
                int val = (int)shenbing.talent * talentAttrs[i][1];
                if (allAttrDic.ContainsKey(key) == false)
                {
                    allAttrDic.Add(key, val);
                }
                else
                {
                    allAttrDic[key] += val;
                }
            }
            //成长属性
            for (int i = 0; i < talentAttrs.Length; i++)
            {
                PropertyConst key = (PropertyConst)talentAttrs[i][0];
                // Grow term is grow × (growAttrs[0] / 10000) × talent × value, computed in float
                // and truncated toward zero. For example, 2 × 0.5 × 5 × 12 gives 60.
                int val = (int)((float)shenbing.grow * (growAttrs[0] / 10000.0f) * shenbing.talent * talentAttrs[i][1]);
                if (allAttrDic.ContainsKey(key) == false)
                {
                    allAttrDic.Add(key, val);
                }
                else
                {
                    allAttrDic[key] += val;
                }
            }
            //服用进阶丹的属性
            for (int i = 0; i < shenbing.skillList.Count; i++)
            {
                // Each entry's val is a SysSkillBaseVo id whose key and value are added.
                PropertyConst key = (PropertyConst)BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(shenbing.skillList[i].val).key;
                int val = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(shenbing.skillList[i].val).value;
                if (allAttrDic.ContainsKey(key) == false)
                {
                    allAttrDic.Add(key, val);
                }
                else
                {
                    allAttrDic[key] += val;
                }
            }
            //圣兵进阶属性
            for (int i = 0; i < Singleton<ShenBingMode>.Instance.ShenBingEquipList.Count; i++)
            {
                // Each equipped item contributes the attributes for its goodsId and star.
                Dictionary<PropertyConst, int> eqattr = GoodsConst.GetAdvanceEquipProperty(Singleton<ShenBingMode>.Instance.ShenBingEquipList[i].goodsId, Singleton<ShenBingMode>.Instance.ShenBingEquipList[i].star);
                foreach (KeyValuePair<PropertyConst, int> attr in eqattr)
                {
                    if (allAttrDic.ContainsKey(attr.Key))
                    {
                        allAttrDic[attr.Key] += attr.Value;
                    }
                    else
                    {
                        allAttrDic[attr.Key] = attr.Value;
                    }
                }
            }
            // Addition does not depend on order, so each key's total is the same whatever order
            // the sources are merged in.
            return allAttrDic;
        }
        public uint GetZhanli()
        {
            // Rebuilds AllAttr on every call and scores it with the attribute type for MeVo's job
            // and MeVo's level.
            return GoodsConst.CalcFightPoint(AllAttr(), VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level, true);
        }
    }
}
