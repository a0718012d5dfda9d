/*
 * Supplies data for the fight-spirit advance tips from a snapshot of the spirit info passed to the
 * constructor. Rewards and GetReward read the config row for the snapshot's level, while
 * AdvanceName and LoadMode read the row for the next level. LoadMode builds that next level's
 * model and then places and scales it once the caller's callback has run. The static AllAttr adds
 * the configured attribute values for a level to a fixed base, can fill three label lists on the
 * way, and GetZhanli turns the totals for the current level into a fight-point value.
 */
using System;
using com.game.data;
using com.game.manager;
using Proto;
using Com.Game.Module.Mount;
using com.game.consts;
using System.Collections.Generic;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using com.game.utils;
using com.u3d.bases.display.character;
using com.u3d.bases.display;

namespace com.game.module.FightAwake
{
    class FightAwakeAdvancetipsMode : AdvancetipsMode
    {
         FightSpiritInfoMsg_108_1 m_CurFightSpiritInfo;
        public FightAwakeAdvancetipsMode(FightSpiritInfoMsg_108_1 m_CurFightSpiritInfo)
        {
           this.m_CurFightSpiritInfo = m_CurFightSpiritInfo;
        }

        public SysFightAwakeVo GetDataVo()
        {
           return BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(m_CurFightSpiritInfo.lvl);
        }

        public int[][] Rewards()
        {
            var vo = GetDataVo();
            return vo.rewards;
        }

        public String AdvanceName()
        {
            // The next level's row is used here. The result of ConvertColorFormat is used as a
            // format string, with the row's name filled in.
            SysFightAwakeVo vo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(m_CurFightSpiritInfo.lvl + 1);
            string itemName = GoodsConst.ConvertColorFormat(vo.color, true);
            return string.Format(itemName, vo.name);
        }

        public void LoadMode(Action<BaseDisplay> modelLoadCallBack)
        {
            SysFightAwakeVo vo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(m_CurFightSpiritInfo.lvl + 1);
            // This wrapper runs the caller's callback first and only then resets position, Y
            // rotation and uniform scale on the display root. It also disables the first
            // BoxCollider found under that root.
            Action<BaseDisplay> act = (display) =>
            {
                modelLoadCallBack(display);
                if (display.GoBase != null)
                {
                    int h = 0;
                    var rotaY = vo.show_angle;
                    display.GoBase.transform.localPosition = new UnityEngine.Vector3(0, h, 0);
                    display.GoBase.transform.localRotation = UnityEngine.Quaternion.Euler(display.GoBase.transform.localRotation.x, rotaY, display.GoBase.transform.localRotation.z);
                    var scale = vo.model_radio;
                    display.GoBase.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
                    UnityEngine.BoxCollider col = display.GoBase.GetComponentInChildren<UnityEngine.BoxCollider>();
                    col.enabled = false;
                }
                    
            };
            DisplayCreater.CreateFightSpiritObj(vo, act);

        }

        public void GetReward()
        {
            SysFightAwakeVo vo = GetDataVo();
           // The row id is cast to byte before it is passed on, so ids above 255 wrap.
           FightAwakeControl.Instance.GetAdvanceReward((byte)vo.id);
        }

        /// <summary>
        /// ilvl 0 means "use the current level". If the shared info is still at level 0, a fresh
        /// local info at level 1, star 1 is used instead, and the shared object is left unchanged.
        /// </summary>
        public static Dictionary<PropertyConst,int> AllAttr(uint ilvl,List<UILabel> m_AttrNames=null, List<UILabel> m_AttrNum= null,List<UILabel> m_AttrAddnum =null)
        {
            FightSpiritInfoMsg_108_1 m_CurFightSpiritInfo = FightAwakeMode.Instance.m_CurFightSpiritInfo;
            if(m_CurFightSpiritInfo.lvl == 0)
            {
                m_CurFightSpiritInfo = new FightSpiritInfoMsg_108_1();
                m_CurFightSpiritInfo.lvl = 1;
                m_CurFightSpiritInfo.star = 1;
            }
            uint lvl = ilvl==0? m_CurFightSpiritInfo.lvl:ilvl;            
            // Only the first attribute group of the level's config is read.
            var atts = FightAwakeMode.Instance.GetSpellbookAttrList(lvl)[0];

            // Three ratios start at 2000. A matching attribute adds to that base: a ratio_thunder
            // value of 500 gives 2500. Base keys that are absent from the config stay at 2000 in
            // the result.
            Dictionary<PropertyConst, int> all = new Dictionary<PropertyConst, int>()
            {
                {PropertyConst.ratio_ice_frost,2000 },
                {PropertyConst.ratio_thunder,2000 },
                {PropertyConst.ratio_fire_wall,2000 },
            };
     
            int index = 0;
            foreach (var item in atts)
            {
                float valg = item.val;
                if (all.ContainsKey((PropertyConst)item.key))
                    valg += all[(PropertyConst)item.key];
                // The labels are filled by position, so each list must hold at least as many
                // labels as there are attributes. The current level's values go to m_AttrNum. Any
                // other level goes to m_AttrAddnum, wrapped in NGUI colour markup.
                if (m_AttrNames != null)
                {
                    m_AttrNames[index].text = PlayerConst.getPropertyNameById((PropertyConst)item.key)+"：";
                    if (lvl == m_CurFightSpiritInfo.lvl)
                        m_AttrNum[index].text = VoUtils.GetAttrValue(item.key, 0, (uint)valg);
                    else
                        m_AttrAddnum[index].text = string.Format("[09C600]{0}[-]",VoUtils.GetAttrValue(item.key, 0, (uint)valg));
                }
                   
                // Bless is added after the labels are written, so the labels show the value
                // without bless, while the returned total includes it.
                if((PropertyConst)item.key==PropertyConst.bless)
                    valg += m_CurFightSpiritInfo.bless;
                // The float total is truncated to int.
                all[(PropertyConst)item.key] = (int)valg;
                index++;
            }
            return all;
        }
        public uint GetZhanli()
        {
            return GoodsConst.CalcFightPoint(AllAttr(0));
        }
    }
}
