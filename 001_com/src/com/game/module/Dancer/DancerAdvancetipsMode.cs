/*
 * Builds the advance-tips data for the dancer at one advance level from that level's
 * SysDancerAdvanceVo row: reward lists, a colored level title, a 3D preview model and a reward
 * claim request. The static AllAttr sums the dancer's attributes from the shared DancerMode state:
 * base values for a chosen level, talent and grow bonuses parsed from item attribute strings,
 * equipment bonuses and fixed elemental resistances, optionally writing them into UI labels.
 * GetZhanli feeds that total into the fight point calculation.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using com.game.vo;
using Com.Game.Utils;
using com.game.consts;
using com.u3d.bases.display;
using PCustomDataType;
using com.game;

namespace  Com.Game.Module.Dancer
{
    class DancerAdvancetipsMode : AdvancetipsMode
    {

        /// <summary>
        /// Cached count of SysDancerAdvanceVo rows; zero means not yet read, so the first AllAttr
        /// call fills it.
        /// </summary>
        private static uint ADVANCE_MAX_LVL = 0;

        /// <summary>
        /// Server message for the level these tips show; its lvl is the table id every instance
        /// method looks up.
        /// </summary>
        Proto.DancerAdvanceInfoMsg_124_1 m_CurDancerAdvanceInfo;

        public DancerAdvancetipsMode(Proto.DancerAdvanceInfoMsg_124_1 m_CurDancerAdvanceInfo)
        {
			
			this.m_CurDancerAdvanceInfo = m_CurDancerAdvanceInfo;
		}

        public SysDancerAdvanceVo GetDataVo()
        {
            return BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>(m_CurDancerAdvanceInfo.lvl);
		}
	

        public int[][] Rewards()
        {
			SysDancerAdvanceVo data = GetDataVo();
			return data.rewards;
		}

        public string AdvanceName()
        {
			SysDancerAdvanceVo data = GetDataVo();
			string format = GoodsConst.ConvertColorFormat(data.color);
			// The shown number is the row's level plus one, e.g. level 3 is titled 4, and the
			// result is then wrapped in the format for the row's color.
			string strlvl = string.Format(LanguageManager.GetWord("AdvancetipsView_500"), data.level + 1);


            return string.Format(format, strlvl);
        }

        public void LoadMode(Action<BaseDisplay> modelLoadCallBack)
        {
			SysDancerAdvanceVo data  = GetDataVo();
            DancerVo DancerModelVo = new DancerVo();
            // The preview model id is also level plus one, matching the title number.
            DancerModelVo.dancerId = (uint)(data.level + 1);

            Action<BaseDisplay> callback = null;
            callback = (display) =>
            {
                // The handler removes itself first, so one load runs the caller's callback once
                // and later loads of this DancerVo don't run it again.
                DancerModelVo.ModelLoadCallBack -= callback;

                modelLoadCallBack(display);

                // These transform changes run after the caller's callback, so they replace any
                // position, rotation or scale it set; they are skipped when the display has no
                // root object.
                if (display.GoBase)
                {
                    int posy = 0;
                    float angle = data.show_angle;
                    display.GoBase.transform.localPosition = new Vector3(0, posy, 0);
                    display.GoBase.transform.localRotation = Quaternion.Euler(display.GoBase.transform.localRotation.x, angle, display.GoBase.transform.localRotation.z);
                    float radio = data.model_radio;
                    display.GoBase.transform.localScale = new Vector3(radio, radio, radio);
                    display.GoBase.GetComponentInChildren<BoxCollider>().enabled = false;
                }
            };


            DancerModelVo.ModelLoadCallBack += callback;
            com.u3d.bases.display.DancerDisplay.CreateDancer(DancerModelVo);
        }

        public void GetReward()
        {
            SysDancerAdvanceVo data = GetDataVo();
            Singleton<DancerControl>.Instance.Send_124_7((byte)(data.level));
        }

        public static Dictionary<PropertyConst, int> AllAttr(uint ilvl, List<UILabel> m_AttrNames = null, List<UILabel> m_AttrNum = null, List<UILabel> m_AttrAddnum = null)
        {
	
            if (ADVANCE_MAX_LVL == 0){
				ADVANCE_MAX_LVL = (uint)BaseDataMgr.instance.GetDataListByType<SysDancerAdvanceVo>().Count;
            }
			Proto.DancerAdvanceInfoMsg_124_1 m_CurDancerAdvanceInfo = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo;

            // With no advance level yet, a fresh local message at level 1, star 1 is used so the
            // table lookups below find a row; the shared DancerMode info itself is not changed.
            if (m_CurDancerAdvanceInfo.lvl == 0){
				m_CurDancerAdvanceInfo = new Proto.DancerAdvanceInfoMsg_124_1();
				m_CurDancerAdvanceInfo.lvl = 1;
				m_CurDancerAdvanceInfo.star = 1;
            }

            SysDancerAdvanceVo vo = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>(m_CurDancerAdvanceInfo.lvl);

            // Only the first id of aptitude_max and of grow_max is read; each item's attr string
            // is parsed, talent into rows of key and factor, grow into a flat list.
            SysItemVo aptitude_maxItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.aptitude_max[0]);
            int[][] talentts = com.game.utils.StringUtils.GetArrayStringToInt2(aptitude_maxItemVo.attr);

            SysItemVo grow_maxItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.grow_max[0]);
            int[] growttsTemp = com.game.utils.StringUtils.GetArrayStringToInt(grow_maxItemVo.attr);

            int i = 0;
            // ilvl 0 means the current level; any other value previews that level, which also
            // decides which label list is written below.
            uint _seleLvl = ilvl == 0 ? m_CurDancerAdvanceInfo.lvl : ilvl;
            List<PKeyValue[]> tempList = Singleton<DancerMode>.Instance.GetDancerAttrList(_seleLvl);
            PKeyValue[] props = Singleton<DancerMode>.Instance.GetDancerAttrList(_seleLvl)[0];

            Dictionary<PropertyConst,int> dic = new Dictionary<PropertyConst, int>();
            //元素抗性
            dic[PropertyConst.ratio_ice_frost] = 2000;
            // The chained assignment sets thunder and fire wall to 2000 as well, so all three
            // resistances start at 2000 before equipment is added.
            dic[PropertyConst.ratio_thunder] = 
                dic[PropertyConst.ratio_fire_wall] = 2000;

            foreach (PGoods equipVo in Singleton<DancerMode>.Instance.DancerEquipList)
            {
                Dictionary<PropertyConst, int> equipDic = GoodsConst.GetAdvanceEquipProperty(equipVo);
                foreach ( KeyValuePair<PropertyConst,int> item in equipDic)
                {
                    if (dic.ContainsKey(item.Key))
                    {
                        dic[item.Key] += item.Value;
                    }
                    else
                    {
                        dic[item.Key] = item.Value;
                    }
                }

            }

            foreach (PKeyValue prop in props)
            {
                float value = prop.val;

                for (int index = 0; index < talentts.Length; index++)
                {

					if (talentts[index][0] == (int)prop.key)
					{
                        // Adds talent × factor × (1 + grow × g / 10000), where factor is the
                        // talent row's second value and g the first grow value; e.g. talent 5,
                        // factor 10, grow 2, g 5000 gives 50 + 2 × 0.5 × 50 = 100.
                        value += m_CurDancerAdvanceInfo.talent * talentts[index][1] +  (m_CurDancerAdvanceInfo.grow * (growttsTemp[0] / 10000.0f) * m_CurDancerAdvanceInfo.talent * talentts[index][1]);
                    }
				}

                if (dic.ContainsKey((PropertyConst)prop.key))
                {
                    value += dic[(PropertyConst)prop.key];
                }

                // Labels are indexed by the property position i, so every list that is written
                // must hold at least as many labels as props.
                if (m_AttrNames != null)
                {
					m_AttrNames[i].text = PlayerConst.getPropertyNameById((PropertyConst)prop.key) + "：";
                    if (_seleLvl == m_CurDancerAdvanceInfo.lvl)
                    {
                        m_AttrNum[i].text = VoUtils.GetAttrValue(prop.key, 0, (uint)value);
                    }
                    else
                    {
                        m_AttrAddnum[i].text = string.Format("[09C600]{0}[-]", VoUtils.GetAttrValue(prop.key, 0, (uint)value));
                    }
                }

                //大厅显示保存使用，需要加上灵兽祝福值
                if (prop.key == 20u)
                {
                    // Bless comes from the shared info, not the local copy, and is added after the
                    // labels are written, so the labels show the value without it.
                    value += Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.bless;
                }
                // Overwrites the equipment entry for this key with the full sum, which already
                // includes it.
                dic[(PropertyConst)prop.key] = (int)value;

                i++;
            }

            return dic;
		}


        /// <summary>
        /// 取得战力
        /// </summary>
        /// <returns></returns>
        public uint GetZhanli()
        {
            // ilvl 0 selects the current level, and null lists skip every label write.
            return GoodsConst.CalcFightPoint(AllAttr(0,null,null,null),true);
        }
    }
}
