/*
 * Builds the data for a wing advancement tip from a wing info message: the grow-table row for the
 * wing's level, its rewards, the colored advanced name, a player model wearing the advanced wing,
 * and a reward request. The instance methods read the message passed to the constructor. The
 * static AllAttr, and GetZhanli which calls it, read the wing held by the WingNewMode singleton
 * instead. AllAttr merges attributes from advancement, talent, growth, skills and wing equipment
 * into one dictionary. GetZhanli turns that total into a fight point for the player's job and
 * level.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingAdvancetipsMode : AdvancetipsMode
    {
        private WingInfoMsg_51_1 winginfo;

        public WingAdvancetipsMode(WingInfoMsg_51_1 winginfo)
        {
            this.winginfo = winginfo;
        }

        /// <summary>
        /// Looks up the SysWingGrowVo row whose id equals the wing level; Rewards and GetReward
        /// both go through this lookup.
        /// </summary>
        public SysWingGrowVo GetDataVo()
        {
            return BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)winginfo.lvl);
        }

        public int[][] Rewards()
        {
            SysWingGrowVo vo = GetDataVo();
            return vo.rewards;
        }
        public string AdvanceName()
        {
            // The wing level indexes WingAdvancedIdList directly, so level N needs an entry at
            // position N. That equipment's color picks the format string wrapped around its name.
            SysEquipVo equipvo = BaseDataMgr.instance.getEquipVo(Singleton<WingNewMode>.Instance.WingAdvancedIdList[(int)winginfo.lvl]);
            string colorformat = GoodsConst.ConvertColorFormat(equipvo.color, true);
            return string.Format(colorformat, equipvo.name);
        }

        public void LoadMode(Action<BaseDisplay> modelLoadCallBack)
        {
            RoleDisplay RoleModel = new RoleDisplay();
            Com.Game.Module.Role.ModelControl modelControl = null;
            // Runs once the model has loaded. The caller gets the display first, and positioning
            // follows only if a base GameObject was created.
            modelControl = new Com.Game.Module.Role.ModelControl((go) =>
            {
                modelLoadCallBack(RoleModel);
                if (RoleModel.GoBase)
                {
                    SetModel(RoleModel);
                }
            });
            // Uses the player's current job, weapon, fashion and wing star, but swaps in the
            // advanced wing id for this wing level.
            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, 
                MeVo.instance.FashionStar, Singleton<WingNewMode>.Instance.WingAdvancedIdList[(int)winginfo.lvl], MeVo.instance.WingStar, modelControl,1,true,0,false);
        }

        private void SetModel(RoleDisplay RoleModel)
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                float angle = 180f;
                // Facing angle per job: 1 faces 180 degrees, 2 faces 175 and 3 faces 150; any
                // other job keeps the 180 default.
                switch (MeVo.instance.job)
                {
                    case 1:
                        angle = 180;
                        break;
                    case 3:
                        angle = 150;
                        break;
                    case 2:
                        angle = 175;
                        break;
                }
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0, 25, 000);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
                // Puts the whole model on the TopUI layer. The idle action is set at once, and the
                // collider is disabled so the model takes no clicks.
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));

                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public void GetReward()
        {
            SysWingGrowVo vo = GetDataVo();
            Singleton<WingControl>.Instance.request8((byte)vo.level);
        }
        public static Dictionary<PropertyConst, int> AllAttr()
        {
            WingInfoMsg_51_1 winginfo = Singleton<WingNewMode>.Instance.winginfo;
            SysWingGrowVo GrowVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)winginfo.lvl);
            SysItemVo aptVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)GrowVo.aptitude_max[0]);
            int[][] talentattr = StringUtils.GetArrayStringToInt2(aptVo.attr);
            SysItemVo grovVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)GrowVo.grow_max[0]);
            int[] breakgradeattr = StringUtils.GetArrayStringToInt(grovVo.attr);
            // The current level's list is indexed by star minus one, so star 1 reads entry 0.
            PKeyValue[] advanceattrs = Singleton<WingNewMode>.Instance.GetWingGrowAttrs(winginfo.lvl)[winginfo.star - 1];
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            // Every source loop adds into the same dictionary, so a property that appears in
            // several sources ends up as their sum.
            for (int i=0;i<advanceattrs.Length;i++)
            {
                PropertyConst key=(PropertyConst)(int)advanceattrs[i].key;
                if (!dic.ContainsKey(key))
                {
                    dic.Add(key,(int)advanceattrs[i].val);
                }
                else
                {
                    dic[key] += (int)advanceattrs[i].val;
                }
            }
            //进阶基础属性
            for (int i = 0; i < talentattr.Length; i++)
            {
                PropertyConst key = (PropertyConst)talentattr[i][0];
                int val = (int)winginfo.talent * talentattr[i][1];
                if (!dic.ContainsKey(key))
                {
                    dic.Add(key, val);
                }
                else
                {
                    dic[key] += val;
                }
            }
            //培养属性
            for (int i = 0; i < talentattr.Length; i++)
            {
                PropertyConst key = (PropertyConst)talentattr[i][0];
                // Growth is grow times the growth item's first attr value in ten-thousandths,
                // times talent, times the base value, truncated to int. For example, grow 50, attr
                // 2000 (0.2), talent 3 and base 10 give 50*0.2*3*10 = 300.
                int val = (int)((float)winginfo.grow * ((float)(breakgradeattr[0]) / 10000.0f) * winginfo.talent * talentattr[i][1]);
                if (!dic.ContainsKey(key))
                {
                    dic.Add(key, val);
                }
                else
                {
                    dic[key] += val;
                }
            }
            //翅膀技能属性
            for (int i = 0; i < winginfo.skillList.Count; i++)
            {
                // Each skill id maps to one property key and a flat value in the skill base table.
                PropertyConst key = (PropertyConst)BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(winginfo.skillList[i].val).key;
                int val= BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(winginfo.skillList[i].val).value;
                if (!dic.ContainsKey(key))
                {
                    dic.Add(key, val);
                }
                else
                {
                    dic[key] += val;
                }
            }
            //翅膀六件基础属性
            for (int i = 0; i < Singleton<WingNewMode>.Instance.WingEquipList.Count; i++)
            {
                // Each wing equipment entry adds the property set for its goods id and star,
                // merged key by key.
                Dictionary<PropertyConst, int> equipproperty = GoodsConst.GetAdvanceEquipProperty(Singleton<WingNewMode>.Instance.WingEquipList[i].goodsId,Singleton<WingNewMode>.Instance.WingEquipList[i].star);
                foreach (KeyValuePair<PropertyConst,int> kp in equipproperty)
                {
                    if (dic.ContainsKey(kp.Key))
                    {
                        dic[kp.Key] += kp.Value;
                    }
                    else
                    {
                        dic[kp.Key] = kp.Value;
                    }
                }
            }
            return dic;
        }
        public uint GetZhanli()
        {
            // Comes from the static AllAttr, so it reflects the WingNewMode singleton's wing, not
            // this instance's message.
            Dictionary<PropertyConst, int> allAttr = AllAttr();
            return GoodsConst.CalcFightPoint(allAttr, VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level);
        }
    }
}
