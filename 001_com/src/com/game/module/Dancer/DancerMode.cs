/*
 * Keeps the client-side state of the dancer advance system and decides when its hint markers show.
 * Server-driven Update methods store the latest advance, talent, growth, skill, name and equipment
 * data, then raise a DataUpdate event code so listeners refresh. The Check methods combine that
 * stored info with config rows from BaseDataMgr and bag counts from GoodsMode. ShowTips runs two
 * of them and caches the results until NeedReCheckTips is set true again. Most readers dereference
 * m_CurDancerAdvanceInfo, so UpdateDancerAdvanceInfo must have run first.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.consts;
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using com.game.Public.Message;
using System;

namespace Com.Game.Module.Dancer
{
    class DancerMode : BaseMode<DancerMode>
    {
        public Proto.DancerAdvanceInfoMsg_124_1 m_CurDancerAdvanceInfo;
        public Proto.DancerTalentUpMsg_124_4 m_CurDancerTalent;
        public Proto.DancerGrowUpMsg_124_5 m_CurDancerGrowUp;
        /// <summary>
        /// Event codes handed to DataUpdate so listeners can tell which part changed;
        /// UpdatePetEquip is raised by both UpdateEquipInfo and RemoveEquipInfo.
        /// </summary>
        public const int UpdatePetEquip = 11;
        public const int UPDATE_DANCER_ADVANCE_INFO = 20;
        public const int UPDATE_DANCER_ADVANCE = 21;
        public const int UPDATE_DANCER_ADVANCE_TALENT = 22;
        public const int UPDATE_DANCER_ADVANCE_GROWUP = 23;
        public const int UPDATE_DANCER_EVOLVE = 24;
        public const int UPDATE_DANCER_TRAIN = 25;
        public const int UPDATE_DANCER_ADVANCE_GET_REWARD = 26;
        public const int UPDATE_DANCER_ADVANCE_EQUIP = 27;
        public const int UPDATE_DANCER_ACTIVE = 28;
        public const int UPDATE_DANCER_OUT = 29;
        public const int UPDATE_DANCER_SKILL = 30;
        public const int UPDATE_ACTIVE_TIME = 31;
        public const int UPDATE_DANCER_STOPAUTO = 32;
        public const int UPDATE_DANCER_NAME = 33;
        /// <summary>
        /// Filled lazily by GetDancerAdvanceInfo with the whole advance table, keyed by level.
        /// </summary>
        public Dictionary<uint, object> m_SysDancerAdList;
        public bool isFree=false;
        public bool NeedReCheckActive { get; set; }
        private bool isShowActive = false;
        private bool _isShowTips = false;
        private bool _needReCheckTips = true;
        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { _needReCheckTips = value; }
        }
        private bool _isShowQiPao = false;
        /// <summary>
        /// After the first UpdateEquipInfo on an empty list, this field is the caller's own list
        /// object rather than a copy.
        /// </summary>
        public List<PGoods> DancerEquipList = new List<PGoods>();
        /// <summary>
        /// Recomputed on every read: true only while the advance level is still 0 and the player
        /// level has reached the lvl of guide limit row 333. Each read also clears
        /// NeedReCheckActive.
        /// </summary>
        public bool ActiveShenBing
        {
            get
            {
                isShowActive = false;
                if (m_CurDancerAdvanceInfo.lvl == 0)
                {
                    SysGuideLimitVo sys = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(333);
                    if (MeVo.instance.Level >= sys.lvl)
                    {
                        isShowActive = true;
                    }
                }
                NeedReCheckActive = false;
                return isShowActive;
            }
        }
        public override bool ShowTips
        {
            get
            {
                // Both cached flags are refreshed together only while NeedReCheckTips is true, and
                // then the flag is cleared. Later reads return the cached value until something
                // sets the flag again.
                if (NeedReCheckTips)
                {
                    _isShowQiPao = checkAdvancedQiPqoTips();
                    _isShowTips = CheckDancerAdvanceTips();
                    NeedReCheckTips = false;
                }

                return _isShowTips;
            }
        }

        /// <summary>
        /// Returns the value cached by ShowTips and never recomputes it, so it is current only
        /// after ShowTips has been read since NeedReCheckTips was last set.
        /// </summary>
        public bool ShowQiPao
        {
            get
            {
                return _isShowQiPao;
            }
        }

        /// <summary>
        /// At level 6 or above, only the aptitude, growth and equipment hints count, and the first
        /// two load their own rows. Below 6, the current level row must exist, and any aptitude,
        /// growth, equipment or skill hint returns true. Otherwise the result is true only when a
        /// next level row exists and the bag holds enough of the advance item. Example: goods
        /// {item, 5} with 5 in the bag gives true, and 4 gives false.
        /// </summary>
        public bool CheckDancerAdvanceTips()
        {
            Proto.DancerAdvanceInfoMsg_124_1 current = m_CurDancerAdvanceInfo;
            if (current == null)
            {
                return false;
            }
            if (current.lvl >= 6)
            {
                return CheckAptitudeTips() || CheckGrowupTips() || CheckEquipTips();
            }
            SysDancerAdvanceVo sysCurrent = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)current.lvl);
            if (sysCurrent == null)
            {
                return false;
            }

            if (CheckAptitudeTips(sysCurrent) || CheckGrowupTips(sysCurrent) || CheckEquipTips()|| CheckSkillTips())
            {
                return true;
            }
            SysDancerAdvanceVo sysNextStep = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>(current.lvl + 1);
            if (sysNextStep == null)
            {
                return false;
            }

            int[] goods = sysCurrent.goods;
            int totalCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goods[0]);
            return goods[1] <= totalCount;
        }

        /// <summary>
        /// True as soon as any normal skill's config row lists a cost in goods_need and the bag
        /// holds at least goods_need[1] of item goods_need[0]. Skills with no row or an empty cost
        /// are skipped.
        /// </summary>
        public bool CheckSkillTips()
        {
            for (int i = 0; i < m_CurDancerAdvanceInfo.normalSkills.Count; i++)
            {
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(m_CurDancerAdvanceInfo.normalSkills[i].val);
                if (skillVo!=null&& skillVo.goods_need.Length> 0)
                {
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)skillVo.goods_need[0]) >= skillVo.goods_need[1])
                    {
                        return true;
                    }
                }                
            }
            return false;
        }

        /// <summary>
        /// Loads the full advance table once and reuses it. lvl must be a key in it, because the
        /// Dictionary indexer throws KeyNotFoundException otherwise.
        /// </summary>
        public SysDancerAdvanceVo GetDancerAdvanceInfo(uint lvl)
        {
            if (m_SysDancerAdList == null)
            {
                m_SysDancerAdList = BaseDataMgr.instance.GetDicByType<SysDancerAdvanceVo>();
            }
            return m_SysDancerAdList[lvl] as SysDancerAdvanceVo;
        }

        public void UpdateDancerAdvanceInfo(Proto.DancerAdvanceInfoMsg_124_1 info) 
        {
            // The tips view is built from the previous info before that info is replaced below. It
            // opens only when a known level changes to one above 1: 2 to 3 opens it and raises
            // stop-auto, while the first message or a change to 1 does not.
            if (m_CurDancerAdvanceInfo != null && m_CurDancerAdvanceInfo.lvl != info.lvl && info.lvl>1)
            {
                Singleton<AdvancetipsView>.Instance.OpenView(new DancerAdvancetipsMode(m_CurDancerAdvanceInfo));
                DataUpdate(UPDATE_DANCER_STOPAUTO);
            }
            m_CurDancerAdvanceInfo = info;
            DataUpdate(UPDATE_DANCER_ADVANCE_INFO);
        }

        public  void UpdateDancerAdvance(bool isstop)
        {
            if (isstop)
            {
                DataUpdate(UPDATE_DANCER_STOPAUTO);
            }
            else {
                DataUpdate(UPDATE_DANCER_ADVANCE);
            }
        }

        public void UpdateDancerAdvanceTalent(Proto.DancerTalentUpMsg_124_4 info)
        {
            m_CurDancerTalent = info;
            DataUpdate(UPDATE_DANCER_ADVANCE_TALENT);
        }

        public void UpdateDancerOut()
        {
            // The display reset needs both the player entity and its controller; the event is
            // raised either way.
            if (AppMap.Instance.me!=null && AppMap.Instance.me.Controller!=null)
            {
                AppMap.Instance.me.ResetDancerDisplay();
            }
            DataUpdate(UPDATE_DANCER_OUT);
        }

        public void UpdateDancerAdvanceGrowUp(Proto.DancerGrowUpMsg_124_5 info)
        {
            m_CurDancerGrowUp = info;
            DataUpdate(UPDATE_DANCER_ADVANCE_GROWUP);
        }

        public void UpdateGetAdvanceReward()
        {
            DataUpdate(UPDATE_DANCER_ADVANCE_GET_REWARD);
        }

        public void UpdateDancerEquip()
        {
            DataUpdate(UPDATE_DANCER_ADVANCE_EQUIP);
        }
        /// <summary>
        /// Performs the same advance-item check as the end of CheckDancerAdvanceTips, without the
        /// other hints. It returns false at level 6 or above, when the current or next level row is
        /// missing, or when the bag holds fewer than goods[1] of item goods[0].
        /// </summary>
        public bool checkAdvancedQiPqoTips()
        {
            Proto.DancerAdvanceInfoMsg_124_1 current = m_CurDancerAdvanceInfo;
            if (current == null)
            {
                return false;
            }
            if (current.lvl >= 6)
            {
                return false;
            }
            SysDancerAdvanceVo sysCurrent = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)current.lvl);
            if (sysCurrent == null)
            {
                return false;
            }
            SysDancerAdvanceVo sysNextStep = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>(current.lvl+1);
            if (sysNextStep == null)
            {
                return false;
            }
            
            int[] goods = sysCurrent.goods;
            int totalCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goods[0]);
            return goods[1] <= totalCount;
        }

        /// <summary>
        /// With no row passed, the current level's row is loaded. A hint shows only while talent is
        /// below aptitude_max[1] and the bag holds at least one of item aptitude_max[0]. For
        /// example, talent 8 with a cap of 10 and one item gives true, and talent 10 gives false.
        /// </summary>
        public bool CheckAptitudeTips(SysDancerAdvanceVo sysGrow = null) 
        {
            if (sysGrow == null)
            {
                sysGrow = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)m_CurDancerAdvanceInfo.lvl);
            }
            if (sysGrow != null && m_CurDancerAdvanceInfo.talent < sysGrow.aptitude_max[1])
            {
                uint goodsid = (uint)sysGrow.aptitude_max[0];
                int _count =Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsid);
                if (_count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works like CheckAptitudeTips for growth, comparing grow with grow_max[1] and counting
        /// item grow_max[0].
        /// </summary>
        public bool CheckGrowupTips(SysDancerAdvanceVo sysGrow = null) 
        {
            if (sysGrow == null)
            {
                sysGrow = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)m_CurDancerAdvanceInfo.lvl);
            }
            if (sysGrow != null && m_CurDancerAdvanceInfo.grow < sysGrow.grow_max[1])
            {
                uint goodsid = (uint)sysGrow.grow_max[0];
                int _count =Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsid);
                if (_count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans slots 1 to 4, taking the bag equipment of the dancer type for each slot and the
        /// first worn entry in that slot. A filled slot hints when some bag item scores higher in
        /// getAtt and its level is within the advance level. An empty slot hints when any bag
        /// item's level is within it.
        /// </summary>
        public bool CheckEquipTips() 
        {
            for (int i = 0; i < 4; i++)
            {
                PGoods wear = null;
                List<PGoods> equips = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.DancerEquip, (byte)(i + 1));
                for (int j = 0; j < DancerEquipList.Count; j++)
                {
                    if (i + 1 == DancerEquipList[j].pos)
                    {
                        wear =DancerEquipList[j];
                        break;
                    }
                }
                
                if (equips.Count > 0)
                {
                    if (wear!=null)
                    {
                        for (int ec = 0; ec < equips.Count; ec++)
                        {
                            if (getAtt(equips[ec]) > getAtt(wear) && BaseDataMgr.instance.GetDataById<SysEquipVo>(equips[ec].goodsId).lvl<= Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        for (int ec = 0; ec < equips.Count; ec++)
                        {
                            if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equips[ec].goodsId).lvl <= m_CurDancerAdvanceInfo.lvl)
                            {
                                return true;
                            }
                        }                        
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scores an item by its first nonzero stat in the order hp, def_m, def_p, falling back to
        /// extra_attr[0][2], then adds 20 percent per star. For example, hp 100 at 2 stars gives
        /// 100 + 100 * 0.2 * 2 = 140. An item with no equip row scores 0.
        /// </summary>
        private double getAtt(PGoods goods) {
            double sumatt = 0;
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (vo != null)
            {
                if (vo.hp != 0)
                {
                    sumatt = vo.hp;
                }
                else if (vo.def_m != 0)
                {
                    sumatt = vo.def_m;
                }
                else if (vo.def_p != 0)
                {
                    sumatt = vo.def_p;
                }
                else {
                    sumatt = vo.extra_attr[0][2];
                }
            }
            if (goods.star>= 1) {
                sumatt = sumatt +sumatt*0.2*goods.star;
            }         
            return sumatt;
        }

        /// <summary>
        /// Turns each attribute group in the level row into an array of key/value pairs, using
        /// element 0 of each pair as the key and element 1 as the value. The list keeps group
        /// order, and lvl must exist in the table.
        /// </summary>
        public List<PKeyValue[]> GetDancerAttrList(uint lvl= 0)
        {
            SysDancerAdvanceVo sysVo = GetDancerAdvanceInfo(lvl);
            List<PKeyValue[]> sysAttr = new List<PKeyValue[]>();
            for (int i = 0; i < sysVo.att.Length; i++)
            {
                uint[][] att = sysVo.att[i];
                PKeyValue[] key = new PKeyValue[att.Length];
                for (int j = 0; j < att.Length; j++)
                {
                    PKeyValue data = new PKeyValue();
                    data.key = att[j][0];
                    data.val = att[j][1];
                    key[j] = data;
                }
                sysAttr.Add(key);
            }

            return sysAttr;
        }

        /// <summary>
        /// An empty list is replaced by the passed list itself. Otherwise only goodsInfo[0] is
        /// used: it overwrites every entry in the same slot, or is appended when none matches, so
        /// goodsInfo must hold at least one item.
        /// </summary>
        public void UpdateEquipInfo(List<PGoods> goodsInfo)
        {
            if (DancerEquipList.Count == 0)
            {
                DancerEquipList = goodsInfo;
            }
            else
            {
                bool isAdd = true;
                for (int i = 0; i < DancerEquipList.Count; i++)
                {
                    if (goodsInfo[0].pos == DancerEquipList[i].pos)
                    {
                        DancerEquipList[i] = goodsInfo[0];
                        isAdd = false;
                    }
                }
                if (isAdd)
                {
                    DancerEquipList.Add(goodsInfo[0]);
                }

            }
            DataUpdate(UpdatePetEquip);
        }

        public void RemoveEquipInfo(List<uint> goodsId)
        {
            // Matches on the instance id rather than goodsId and uses only the first id; the equip
            // event fires even when nothing was removed.
            PGoods pGoods = DancerEquipList.Find(o => o.id == goodsId[0]);
            if (pGoods != null)
            {
                DancerEquipList.Remove(pGoods);
            }
            DataUpdate(UpdatePetEquip);
        }

        /// <summary>
        /// 统计已穿戴的装备数量
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public int GetDancerEquipCount(uint goodsId)
        {
                // Adds up the count field of every worn entry with this goodsId, giving 0 when
                // none match.
                int count = 0;
                List<PGoods> petEquipList = DancerEquipList.FindAll(pe => pe.goodsId == goodsId);
                foreach (PGoods equip in petEquipList)
                {
                    count += (int)equip.count;
                }
                return count;
        }

        /// <summary>
        /// 获取可以合成的装备
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public SysItemVo GetDancerEquipComposite(uint goodsId, bool isInPag)
        {
                // Looks up the item that goodsId combines into, returning null when there is no
                // relation or no item row.
                Dictionary<uint, uint> relations = BaseDataMgr.instance.getCompositeRelations();
                SysItemVo itemVo = null;
                if (!relations.ContainsKey(goodsId))
                {
                    return null;
                }
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(relations[goodsId]);
                if (itemVo == null)
                {
                    return null;
                }

                // When isInPag is false, one extra copy is added to the worn count. For example, 2
                // worn plus 1 gives 3, which passes when the second integer parsed from formula is
                // 3 or less.
                int count = GetDancerEquipCount(goodsId);
                if (!isInPag)
                {
                    count++;
                }
                if (count < StringUtils.GetArrayStringToInt(itemVo.formula)[1])
                {
                    return null;
                }
                return itemVo;
        }

        public void UpdateNormalSkill(Proto.DancerSkillUpMsg_124_11 msg)
        {
            // Skill positions from the server are 1-based, so pos 1 writes index 0.
            m_CurDancerAdvanceInfo.normalSkills[msg.pos - 1].val = msg.newSkill;
            DataUpdate(UPDATE_DANCER_SKILL);
        }

        public uint Activetime;
        public void UpdateActiveTime(uint time)
        {
            System.DateTime nowtime = TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp);
            System.DateTime reqtime = TimeUtil.GetTime(time);
            Activetime = time;
            // isFree is true only when the request time falls on a different day of the year from
            // server now, within the same year. Day 40 against day 41 gives true, the same day
            // gives false, and a request from an earlier year gives false.
            isFree =nowtime.DayOfYear!= reqtime.DayOfYear && nowtime.Year == reqtime.Year;
            DataUpdate(UPDATE_ACTIVE_TIME);
        }

        public void UpdateName(Proto.DancerChangeNameMsg_124_13 msg)
        {
            // Upserts the name for msg.lvl: a missing key adds a new entry, and an existing one
            // has only its value replaced.
            PKeyString pkeyString = m_CurDancerAdvanceInfo.nameList.Find(i => i.key == msg.lvl);
            if (pkeyString == null)
            {
                pkeyString = new PKeyString();
                pkeyString.val = msg.name;
                pkeyString.key = msg.lvl;
                m_CurDancerAdvanceInfo.nameList.Add(pkeyString);
            }
            else
            {
                pkeyString.val = msg.name;
            }
            DataUpdate(UPDATE_DANCER_NAME);
        }
    }
}
