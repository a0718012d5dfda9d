/*
 * Keeps the client's spellbook state and turns server messages into DataUpdate events that tell
 * listeners which part changed, using the constant ids declared below. It stores the latest
 * advance, talent and grow-up messages, plus the list of equipped spellbook items, which
 * UpdateEquipInfo and RemoveEquipInfo maintain. The red-dot checks compare this state with config
 * rows from BaseDataMgr and with bag counts from GoodsMode. ShowTips caches its result and
 * recomputes only while NeedReCheckTips is true. Most checks expect UpdateSpellbookAdvanceInfo to
 * have stored an advance snapshot first.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PCustomDataType;
using com.game.module.test;
using com.game.Public.Message;
using System.Net.Mime;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.utils;

namespace com.game.module.Spellbook
{
    class SpellbookMode : BaseMode<SpellbookMode>
    {
        /// <summary>
        /// Latest advance snapshot from the server. UpdateSpellbookAdvanceInfo replaces it, and
        /// UpdateSkillUpMsg edits its normalSkills in place.
        /// </summary>
        public SpellbookAdvanceInfoMsg_125_1 m_CurSpellbookAdvanceInfo;
        public SpellbookTalentUpMsg_125_4 m_CurSpellbookTalent;
        public SpellbookGrowUpMsg_125_5 m_CurSpellbookGrowUp;
        /// <summary>
        /// Event ids passed to DataUpdate so that listeners can tell which part of the spellbook
        /// state changed.
        /// </summary>
        public const int UPDATE_SPELLBOOK_ADVANCE_INFO = 20;
        public const int UPDATE_SPELLBOOK_ADVANCE = 21;
        public const int UPDATE_SPELLBOOK_ADVANCE_TALENT = 22;
        public const int UPDATE_SPELLBOOK_ADVANCE_GROWUP = 23;
        public const int UPDATE_SPELLBOOK_EVOLVE = 24;
        public const int UPDATE_SPELLBOOK_TRAIN = 25;
        public const int UPDATE_SPELLBOOK_ADVANCE_GET_REWARD = 26;
        public const int UPDATE_SPELLBOOK_ADVANCE_EQUIP = 27;
        public const int UPDATE_SPELLBOOK_ACTIVE = 28;
        public const int UPDATE_SPELLBOOK_OUT = 29;
        /// <summary>
        /// Both UpdateEquipInfo and RemoveEquipInfo broadcast this id after changing
        /// SpellbookEquipList.
        /// </summary>
        public const int UpdatePetEquip = 11;
        /// <summary>
        /// The SysSpellbook table keyed by level, fetched once by the first GetSpellbookAdvanceInfo
        /// call and reused after that.
        /// </summary>
        public Dictionary<uint, object> m_SysSpellbookAdList;
        public bool isFree = true;
        /// <summary>
        /// Only the ActiveShenBing getter clears this flag; other code sets it through
        /// NeedReCheckActive.
        /// </summary>
        bool _needReCheckActive;
        bool isShowActive;
        bool _isShowTips;
        /// <summary>
        /// Starts true so that the first ShowTips read computes both flags instead of returning the
        /// default false.
        /// </summary>
        bool _needReCheckTips = true;
        bool _isShowQiPao;
        public const int UPDATE_SPELLBOOK_SKILLUP = 30;
        public const int UPDATE_SPELLBOOK_STOPAUTO = 31;
        /// <summary>
        /// Equipped spellbook items, which CheckEquipTips matches to slots 1 to 4 by pos.
        /// </summary>
        public List<PGoods> SpellbookEquipList = new List<PGoods>();

        public bool NeedReCheckActive
        {
            get { return _needReCheckActive; }
            set { _needReCheckActive = value; }
        }
        public bool ActiveShenBing
        {
            // True only when the advance level is 0 and the player's level has reached the lvl of
            // guide-limit row 336; for example, advance level 0, player level 30 and row lvl 25
            // give true. Each read also clears NeedReCheckActive.
            get
            {
                isShowActive = false;
                if (m_CurSpellbookAdvanceInfo.lvl == 0)
                {
                    var sysGuideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(336);
                    if (MeVo.instance.Level >= sysGuideLimitVo.lvl)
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
                // Both flags are refreshed together, so ShowQiPao is current only after a ShowTips
                // read that found NeedReCheckTips true; ShowQiPao never recomputes on its own.
                if (NeedReCheckTips)
                {
                    _isShowQiPao = checkAdvancedQiPqoTips();
                    _isShowTips = CheckTrumpAdvanceTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }

        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set
            {
                _needReCheckTips = value;
            }
        }

        public bool ShowQiPao
        {
            get { return _isShowQiPao; }
        }

        //判断精炼器灵晋升小红点
        public bool CheckTrumpAdvanceTips()
        {
            // Returns true if any of the item-use checks passes; below level 6 it also tests
            // whether the bag holds enough of the current level's advancement material.
            var curSpellbookAdvanceInfo = m_CurSpellbookAdvanceInfo;
            if (curSpellbookAdvanceInfo == null)
            {
                return false;
            }
            if (curSpellbookAdvanceInfo.lvl >= 6)//满级啦
            {
                // At level 6 and above there is no next level, so only the aptitude, grow-up and
                // equipment checks count, and those load the current row themselves.
                return CheckAptitudeTips() || CheckGrowupTips() || CheckEquipTips();
            }
            else
            {
                var sysGrow = BaseDataMgr.instance.GetDataById<SysSpellbook>(curSpellbookAdvanceInfo.lvl);
                if (sysGrow == null)
                {//配置表替换问题导致的读的时候为空
                    return false;
                }
                // The current row is passed in so that the aptitude and grow-up checks skip their
                // own lookup.
                if (CheckAptitudeTips(sysGrow) || CheckGrowupTips(sysGrow) || CheckEquipTips() || CheckSkillTips())
                {
                    return true;
                }
                // The next level's row only gates the result; the material cost is read from the
                // current row's goods.
                var sysGrowNext = BaseDataMgr.instance.GetDataById<SysSpellbook>(curSpellbookAdvanceInfo.lvl + 1);
                if (sysGrowNext == null)
                {
                    return false;
                }
                var sysItemVos = sysGrow.goods;
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysItemVos[0], -1);
                // goods holds [itemId, amount]; for example, with amount 5 the result is true if
                // the bag holds 5 and false if it holds 4.
                return sysItemVos[1] <= count;
            }
        }

        public bool CheckSkillTips()
        {
            // Each skill's val is used as a SysSkillBaseVo id, and the method returns true at the
            // first skill whose goods_need[0] item the bag holds at least goods_need[1] of. Skills
            // with no row or an empty goods_need are skipped.
            for (int i = 0; i < m_CurSpellbookAdvanceInfo.normalSkills.Count; i++)
            {
                PKeyValue normalSkill = m_CurSpellbookAdvanceInfo.normalSkills[i];
                SysSkillBaseVo sysSkillBase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(normalSkill.val);
                if (sysSkillBase == null || sysSkillBase.goods_need.Length <= 0)
                    continue;
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysSkillBase.goods_need[0], -1);
                if (count >= sysSkillBase.goods_need[1])
                    return true;
            }
            return false;
        }

        public SysSpellbook GetSpellbookAdvanceInfo(uint lvl)
        {
            if (m_SysSpellbookAdList == null)
            {
                m_SysSpellbookAdList = BaseDataMgr.instance.GetDicByType<SysSpellbook>();
            }
            // Level 0 returns null before the table is indexed; any other level absent from the
            // table throws KeyNotFoundException instead of returning null.
            if (lvl == 0)
                return null;
            return m_SysSpellbookAdList[lvl] as SysSpellbook;
        }

        public void UpdateSpellbookAdvanceInfo(SpellbookAdvanceInfoMsg_125_1 info)
        {
            // The tip view opens only when a snapshot already exists, the level has changed and
            // the new level is above 1. It receives the previous snapshot, because the field is
            // overwritten just after. For example, stored level 2 and incoming level 3 open the
            // view with the level-2 data, then fire STOPAUTO and then ADVANCE_INFO. The first
            // message is just stored.
            if (m_CurSpellbookAdvanceInfo != null && m_CurSpellbookAdvanceInfo.lvl != info.lvl && info.lvl > 1)
            {
                Singleton<AdvancetipsView>.Instance.OpenView(new SpellbookAdvancetipsMode(m_CurSpellbookAdvanceInfo));
                DataUpdate(UPDATE_SPELLBOOK_STOPAUTO);
            }
            m_CurSpellbookAdvanceInfo = info;
            DataUpdate(UPDATE_SPELLBOOK_ADVANCE_INFO);
        }

        public void UpdateSpellbookAdvance(bool isstop)
        {
            // No state changes here; isstop only chooses which event listeners receive.
            if (isstop)
            {
                DataUpdate(UPDATE_SPELLBOOK_STOPAUTO);
            }
            else
            {
                DataUpdate(UPDATE_SPELLBOOK_ADVANCE);
            }
        }

        public void UpdateSpellbookAdvanceTalent(SpellbookTalentUpMsg_125_4 info)
        {
            m_CurSpellbookTalent = info;
            DataUpdate(UPDATE_SPELLBOOK_ADVANCE_TALENT);
        }

        public void UpdateSpellbookOut(uint lvl)
        {
            var me = MeVo.instance;
            // Level 0 clears the player's spellbookVo. Any other level gets a new SpellbookVo that
            // carries only m_Lvl. MeVo's listeners are notified before this mode fires
            // UPDATE_SPELLBOOK_OUT.
            if (lvl == 0)
            {
                me.spellbookVo = null;
            }
            else
            {
                me.spellbookVo = new SpellbookVo();
                me.spellbookVo.m_Lvl = lvl;
            }
            me.DataUpdate(500005);
            DataUpdate(UPDATE_SPELLBOOK_OUT);
        }

        public void UpdateSpellbookAdvanceGrowUp(SpellbookGrowUpMsg_125_5 info)
        {
            m_CurSpellbookGrowUp = info;
            DataUpdate(UPDATE_SPELLBOOK_ADVANCE_GROWUP);
        }

        /// <summary>
        /// Only broadcasts; no state is kept for the reward.
        /// </summary>
        public void UpdateGetAdvanceReward()
        {
            DataUpdate(UPDATE_SPELLBOOK_ADVANCE_GET_REWARD);
        }

        /// <summary>
        /// Only broadcasts; equipment state changes go through UpdateEquipInfo and RemoveEquipInfo.
        /// </summary>
        public void UpdateSpellbookEquip()
        {
            DataUpdate(UPDATE_SPELLBOOK_ADVANCE_EQUIP);
        }

        public bool checkAdvancedQiPqoTips()
        {

            // Same material test as the end of CheckTrumpAdvanceTips, but with no item-use checks
            // and false at level 6 or above, so this flag reflects only whether advancement
            // material is available.
            var curSpellbookAdvanceInfo = m_CurSpellbookAdvanceInfo;
            if (curSpellbookAdvanceInfo == null)
            {
                return false;
            }
            if (curSpellbookAdvanceInfo.lvl >= 6)//满级啦
            {
                return false;
            }
            else
            {
                var sysGrow = BaseDataMgr.instance.GetDataById<SysSpellbook>(curSpellbookAdvanceInfo.lvl);
                if (sysGrow == null)
                {//配置表替换问题导致的读的时候为空
                    return false;
                }
                var sysGrowNext = BaseDataMgr.instance.GetDataById<SysSpellbook>(curSpellbookAdvanceInfo.lvl + 1);
                if (sysGrowNext == null)
                {
                    return false;
                }
                var sysItemVos = sysGrow.goods;
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysItemVos[0], -1);
                return sysItemVos[1] <= count;
            }
        }

        //判断法宝晋升小红点
        public bool CheckSpellbookAdvanceTips()
        {
            // Like CheckTrumpAdvanceTips below level 6, but without the skill check, and it
            // returns false at level 6 or above.
            var curSpellbookAdvanceInfo = m_CurSpellbookAdvanceInfo;
            if (curSpellbookAdvanceInfo == null)
            {
                return false;
            }
            if (curSpellbookAdvanceInfo.lvl >= 6)//满级啦
            {
                return false;
            }
            else
            {
                var sysGrow = BaseDataMgr.instance.GetDataById<SysSpellbook>(curSpellbookAdvanceInfo.lvl);
                if (sysGrow == null)
                {//配置表替换问题导致的读的时候为空
                    return false;
                }
                if (CheckAptitudeTips(sysGrow) || CheckGrowupTips(sysGrow) || CheckEquipTips())
                {
                    return true;
                }
                var sysGrowNext = BaseDataMgr.instance.GetDataById<SysSpellbook>(curSpellbookAdvanceInfo.lvl + 1);
                if (sysGrowNext == null)
                {
                    return false;
                }
                var sysItemVos =  sysGrow.goods;
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysItemVos[0], -1);
                return sysItemVos[1] <= count;
            }
        }

        public bool CheckAptitudeTips(SysSpellbook sysGrow = null)
        {
            // With no row passed in, the current level's row is loaded.
            if (sysGrow==null)
            {
                sysGrow = BaseDataMgr.instance.GetDataById<SysSpellbook>(m_CurSpellbookAdvanceInfo.lvl);
            }
            // aptitude_max holds [itemId, cap]. For example, with cap 10 and talent 10 the result
            // is false whatever the bag holds; with talent 9 any one item in the bag makes it
            // true.
            if (sysGrow != null && m_CurSpellbookAdvanceInfo.talent < sysGrow.aptitude_max[1])
            {
                var talentid = (uint)sysGrow.aptitude_max[0];
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(talentid);
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        //成长丹小红点
        public bool CheckGrowupTips(SysSpellbook sysGrow = null)
        {
            if (sysGrow == null)
            {
                sysGrow = BaseDataMgr.instance.GetDataById<SysSpellbook>(m_CurSpellbookAdvanceInfo.lvl);
            }
            // Same rule as CheckAptitudeTips, using grow against grow_max[1] and the item id in
            // grow_max[0].
            if (sysGrow != null && m_CurSpellbookAdvanceInfo.grow < sysGrow.grow_max[1])
            {
                var talentid = (uint)sysGrow.grow_max[0];
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(talentid);
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        //精炼器灵装备小红点
        public bool CheckEquipTips()
        {
            // Slots are numbered 1 to 4. For each slot, the bag candidates for that position are
            // compared with the item currently worn in that slot.
            for (int i = 0; i < 4; i++)
            {
                PGoods itemInfo = null;
                List<PGoods> list = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.SpellbookEquip, (byte)(i + 1));
                for (int j = 0; j < SpellbookEquipList.Count; j++)
                {
                    if (i + 1 == SpellbookEquipList[j].pos)
                    {
                        itemInfo = SpellbookEquipList[j];
                        break;
                    }
                }
                if (list.Count > 0)
                {
                    if (itemInfo != null)
                    {
                        for (int j = 0; j < list.Count; j++)
                        {
                            // With something worn, a candidate counts only if it scores higher by
                            // getAtt and its equip level does not exceed the advance level.
                            if (getAtt(list[j]) > getAtt(itemInfo) && BaseDataMgr.instance.GetDataById<SysEquipVo>(list[j].goodsId).lvl <= m_CurSpellbookAdvanceInfo.lvl)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < list.Count; j++)
                        {
                            // With the slot empty, any candidate whose equip level is within the
                            // advance level is enough.
                            if (BaseDataMgr.instance.GetDataById<SysEquipVo>(list[j].goodsId).lvl <= m_CurSpellbookAdvanceInfo.lvl)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        private double getAtt(PGoods goods)
        {
            // The score is the first nonzero value of hp, def_m and def_p; if all three are zero
            // it falls back to extra_attr[0][2]. Without a config row the score stays 0.
            double att = 0;
            SysEquipVo eVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (eVo != null)
            {
                if (eVo.hp != 0)
                {
                    att = eVo.hp;
                }
                else if (eVo.def_m != 0)
                {
                    att = eVo.def_m;
                }
                else if (eVo.def_p != 0)
                {
                    att = eVo.def_p;
                }
                else
                {
                    att = eVo.extra_attr[0][2];
                }
            }


            if (goods.star >= 1)
            {
                // Each star adds 20% of the base value; for example, hp 100 with star 2 gives 100
                // + 100 * 0.2 * 2 = 140.
                att += att * 0.2 * goods.star;
            }

            return att;
        }

        /// <summary>
        /// Each att entry becomes one array of key/value pairs taken from the first two numbers of
        /// each row. Level 0 yields a null config, so the list is returned empty.
        /// </summary>
        public List<PKeyValue[]> GetSpellbookAttrList(uint lvl = 0)
        {
            var sysSpellbook = GetSpellbookAdvanceInfo(lvl);
            var sysInfoList = new List<PKeyValue[]>();
            if (sysSpellbook == null)
                return sysInfoList;
            for (int i = 0; i < sysSpellbook.att.Length; i++)
            {
                var sysInfoArr = sysSpellbook.att[i];
                PKeyValue[] sysVoArray = new PKeyValue[sysInfoArr.Length];
                for (int j = 0; j < sysInfoArr.Length; j++)
                {
                    var sysVo = new PKeyValue();
                    sysVo.key = sysInfoArr[j][0];
                    sysVo.val = sysInfoArr[j][1];
                    sysVoArray[j] = sysVo;
                }
                sysInfoList.Add(sysVoArray);
            }
            return sysInfoList;
        }
        public void UpdateEquipInfo(List<PGoods> goodsInfo)
        {
            // When the list is empty, the passed list itself becomes SpellbookEquipList. Later
            // calls use only goodsInfo[0], which replaces any item with the same pos or is
            // appended. For example, with slots 1 and 2 held, an item for pos 2 replaces the
            // current one and an item for pos 3 is added.
            if (SpellbookEquipList.Count == 0)
            {
                SpellbookEquipList = goodsInfo;
            }
            else
            {
                bool isNew = true;
                for (int i = 0; i < SpellbookEquipList.Count; i++)
                {
                    if (goodsInfo[0].pos == SpellbookEquipList[i].pos)
                    {
                        SpellbookEquipList[i] = goodsInfo[0];
                        isNew = false;
                    }
                }
                if (isNew)
                {
                    SpellbookEquipList.Add(goodsInfo[0]);
                }
            }
            DataUpdate(UpdatePetEquip);
        }

        public void RemoveEquipInfo(List<uint> goodsId)
        {
            // Matches on the instance id, not goodsId, and removes only the first match; the event
            // fires even if nothing matched.
            PGoods itemInfo = SpellbookEquipList.Find(o => { return o.id == goodsId[0]; });
            if (itemInfo != null)
                SpellbookEquipList.Remove(itemInfo);
            DataUpdate(UpdatePetEquip);
        }

        public int GetSpellbookEquipCount(uint goodsId)
        {
            int count = 0;

            // Adds up count over every equipped item with this template goodsId, so several stacks
            // of the same item are summed.
            List<PGoods> list = SpellbookEquipList.FindAll(delegate(PGoods pe)
            {
                return pe.goodsId == goodsId;
            });
            foreach (PGoods pg in list)
            {
                count += (int)pg.count;
            }
            return count;
        }

        public SysItemVo GetSpellbookEquipComposite(uint goodsId, bool isInPag)
        {
            // The composite relation maps an item id to the item it combines into, whose formula
            // gives the required amount as its second number.
            Dictionary<uint, uint> dic = BaseDataMgr.instance.getCompositeRelations();
            SysItemVo itemVo = null;
            if (!dic.ContainsKey(goodsId))
            {
                return null;
            }
            itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(dic[goodsId]);
            if (itemVo == null)
            {
                return null;
            }
            int petEquipCount = GetSpellbookEquipCount(goodsId);
            if (!isInPag)
            {
                // When the item is not in the bag, one more is counted. For example, a formula
                // needing 3 with 2 equipped and isInPag false gives 3, so the target item is
                // returned.
                petEquipCount += 1;
            }
            if (petEquipCount < StringUtils.GetArrayStringToInt(itemVo.formula)[1])
                return null;
            return itemVo;
        }

        public void UpdateSkillUpMsg(SpellbookSkillUpMsg_125_11 msg)
        {
            // Replaces the skill id of the normal skill whose key equals msg.pos in the stored
            // snapshot, so later CheckSkillTips calls see the new skill.
            m_CurSpellbookAdvanceInfo.normalSkills.Find(v => v.key == msg.pos).val = msg.newSkill;
            DataUpdate(UPDATE_SPELLBOOK_SKILLUP);
        }

        public void UpdateActiveTime(uint time)
        {

        }
    }
}
