/*
 * Compares a trump before and after advancing, based on one advance-info message. GetDataVo looks
 * up the advance config row for the message's lvl, and the reward, name, model and advance-request
 * methods all start from that row. LoadMode builds a model for the next level, attaches a callback
 * that removes itself after one call, and then creates the display. The static AllAttr does not
 * use the wrapped message. It reads the current advance info from the TrumpMode singleton and adds
 * equipment bonuses and aptitude and growth terms to the per-level base attributes. It can also
 * write the results into UI labels, and GetZhanli turns its result into a fight point.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using com.game.data;
using com.game.vo;
using Proto;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.manager;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 法宝突破前后对比Mode
    /// </summary>
    class TrumpAdvancetipsMode : AdvancetipsMode
    {
        private Proto.TrumpAdvanceInfoMsg_38_49 m_CurTrumpAdvanceInfo;//法宝突破数据

        public TrumpAdvancetipsMode(Proto.TrumpAdvanceInfoMsg_38_49 m_CurTrumpAdvanceInfo)
        {
            this.m_CurTrumpAdvanceInfo = m_CurTrumpAdvanceInfo;
        }

        /// <summary>
        /// Looks the row up again on every call instead of caching it, so each member sees the
        /// current table entry for this lvl.
        /// </summary>
        public SysTrumpAdvance GetDataVo()
        {
            return BaseDataMgr.instance.GetDataById<SysTrumpAdvance>(m_CurTrumpAdvanceInfo.lvl);
        }

        public int[][] Rewards()
        {
            SysTrumpAdvance trumpAdvanceVo = GetDataVo();
            return trumpAdvanceVo.rewards;
        }

        public string AdvanceName()
        {
            SysTrumpAdvance trumpAdvanceVo = GetDataVo();
            string colorStr = GoodsConst.ConvertColorFormat(trumpAdvanceVo.color, true);
            // The displayed level is the row's level plus one; colorStr is then used as a format
            // string that wraps this text in the row's color.
            string str = string.Format(LanguageManager.GetWord("AdvancetipsView_400"), trumpAdvanceVo.level + 1);
            return string.Format(colorStr, str);
        }

        public void LoadMode(Action<BaseDisplay> modelLoadCallBack)
        {
            SysTrumpAdvance trumpAdvanceVo = GetDataVo();
            //加载法宝模型
            TrumpVo trumpModelVo = TrumpLogic.CreateTrumpVo(m_CurTrumpAdvanceInfo.lvl + 1u, (byte)TrumpConst.TrumpLoadType.NoAction);
            Action<BaseDisplay> callback = null;
            // The variable is declared first so the lambda can refer to itself and unsubscribe,
            // which makes it run only once per load.
            callback = (display) =>
            {
                trumpModelVo.ModelLoadCallBack -= callback;
                // The caller gets the display before the position, rotation and scale below are
                // applied.
                modelLoadCallBack(display);
                if (display.GoBase)
                {
                    float oy = 0;
                    float ry = trumpAdvanceVo.show_angle;

                    display.GoBase.transform.localPosition = new Vector3(0, oy, 0);
                    display.GoBase.transform.localRotation = Quaternion.Euler(display.GoBase.transform.localRotation.x, ry, display.GoBase.transform.localRotation.z);

                    float scale = TrumpView.ModelDisplayScale(trumpModelVo.trumpId);
                    // The base display scale is multiplied by model_radio only when the model vo
                    // has an advance config.
                    if (trumpModelVo.SysAdvance != null)
                        scale *= trumpAdvanceVo.model_radio;
                    display.GoBase.transform.localScale = new Vector3(scale, scale, scale);
                    var CapsuleColliders = display.GoBase.GetComponentInChildren<BoxCollider>();
                    CapsuleColliders.enabled = false;
                }
            };
            trumpModelVo.ModelLoadCallBack += callback;
            PetDisplay.CreatePet(trumpModelVo);
        }

        /// <summary>
        /// 进阶
        /// </summary>
        public void GetReward()
        {
            SysTrumpAdvance trumpAdvanceVo = GetDataVo();
            // Sends the config row's level, narrowed to a byte, as the advance request.
            Singleton<TrumpControl>.Instance.Send_54((byte)trumpAdvanceVo.level);//发送进阶到下级信息
        }

        /// <summary>
        /// 法宝总属性
        /// </summary>
        public static Dictionary<PropertyConst, int> AllAttr(uint ilvl,
            List<UILabel> m_AttrNames = null, List<UILabel> m_AttrNum = null, List<UILabel> m_AttrAddnum = null)
        {
            // The config row and the aptitude and growth items come from the singleton's current
            // lvl, even when ilvl asks for another level.
            SysTrumpAdvance trumpAdvancVo =
                BaseDataMgr.instance.GetDataById<SysTrumpAdvance>(Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl);
            SysItemVo aptitudeMax = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)trumpAdvancVo.aptitude_max[0]);
            // Each row is read as [attribute key, coefficient]; the key is matched against
            // attribute keys below.
            int[][] aptitudeVaule = StringUtils.GetArrayStringToInt2(aptitudeMax.attr);
            SysItemVo SysGrowMax = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)trumpAdvancVo.grow_max[0]);
            int[] GrowCoefficient = StringUtils.GetArrayStringToInt(SysGrowMax.attr);

            int num = 0;
            // An ilvl of 0 means the current level. GetZhanli relies on this.
            uint lvl = ilvl == 0 ? Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl : ilvl;
            List<PCustomDataType.PKeyValue[]> lvlAttr = Singleton<TrumpMode>.Instance.GetTrumpAttrList(lvl);
            // Only the first attribute array for the level is used.
            PCustomDataType.PKeyValue[] TrumpDataList = Singleton<TrumpMode>.Instance.GetTrumpAttrList(lvl)[0];

            Dictionary<PropertyConst, int> allAttr = new Dictionary<PropertyConst, int>
            {
                {PropertyConst.ratio_ice_frost, 3333},
                {PropertyConst.ratio_thunder, 3333},
                {PropertyConst.ratio_fire_wall, 3333},
            };

            #region 装备加成
            // Equipment bonuses are summed per property on top of the seeded entries.
            foreach (var item in Singleton<TrumpEquipMode>.Instance.PetEquipList)
            {
                Dictionary<PropertyConst, int> aProper = GoodsConst.GetAdvanceEquipProperty(item);
                foreach (var item2 in aProper)
                {
                    if (allAttr.ContainsKey(item2.Key))
                        allAttr[item2.Key] += item2.Value;
                    else
                        allAttr[item2.Key] = item2.Value;
                }
            }
            #endregion

            #region 基础属性加成
            foreach (var attrVaule in TrumpDataList)
            {
                float oldAttrNum = attrVaule.val;
                for (int i = 0; i < aptitudeVaule.Length; i++)
                {
                    if (aptitudeVaule[i][0] == attrVaule.key)
                    {
                        // Adds talent*coef + grow*(GrowCoefficient[0]/10000)*talent*coef. For
                        // example, talent 10, coef 5, grow 2 and a coefficient of 5000 give 50 +
                        // 2*0.5*10*5 = 100.
                        oldAttrNum += (Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.talent * aptitudeVaule[i][1] +
                             (float)Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.grow * (GrowCoefficient[0] / 10000f) *
                             Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.talent * aptitudeVaule[i][1]);
                    }
                }
                // Adds any equipment or seeded total for the same property.
                if (allAttr.ContainsKey((PropertyConst)(int)attrVaule.key))
                    oldAttrNum += allAttr[(PropertyConst)(int)attrVaule.key];

                // Labels are indexed by num, so each list passed in needs at least as many entries
                // as TrumpDataList. m_AttrNum is written for the current level and m_AttrAddnum,
                // in green, for any other level.
                if (m_AttrNames != null)
                {
                    m_AttrNames[num].text = PlayerConst.getPropertyNameById((PropertyConst)(int)attrVaule.key) + "：";
                    if (lvl == Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl)
                    {
                        m_AttrNum[num].text = VoUtils.GetAttrValue(attrVaule.key, 0, (uint)oldAttrNum);
                    }
                    else
                    {
                        m_AttrAddnum[num].text =
                            string.Format("[09C600]{0}[-]", VoUtils.GetAttrValue(attrVaule.key, 0, (uint)oldAttrNum));
                    }
                }

                // 悟道
                if (attrVaule.key == 20)
                {
                    // Added after the labels are written, so the shown text leaves out bless while
                    // the returned total includes it.
                    oldAttrNum += Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.bless;
                }

                // Overwrites the equipment entry for this key with the combined total, truncated
                // to an int.
                allAttr[(PropertyConst)(int)attrVaule.key] = (int)oldAttrNum;
                num++;
            }
            #endregion
            return allAttr;
        }

        public uint GetZhanli()
        {
            // Passes 0, so the fight point uses the current level.
            return GoodsConst.CalcFightPoint(AllAttr(0), true);
        }
    }
}
