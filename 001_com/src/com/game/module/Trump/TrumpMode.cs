/*
 * Holds the client-side state for owned trumps and the trump advance system, and turns server
 * messages into state changes plus numbered DataUpdate events that listeners react to. The
 * AllTrumps list is filled by SetTrumpList, updateTrumpList and AddOneTrump, re-sorted with
 * TrumpLogic.SortTrump after each change, and searched either by Id or by trumpId. The advance,
 * talent and growth messages are stored in fields, and the tip checks read those fields together
 * with bag counts from GoodsMode and rows from BaseDataMgr. ShowTips caches its red-dot results
 * until a list update raises NeedReCheckTips again. The tips table is also parsed on first use
 * into per-level speech lines and talk intervals for the pet.
 */
using System.Collections.Generic;
using com.game.vo;
using Com.Game.Module.Role;
using System;
using com.game.utils;
using Proto;
using PCustomDataType;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// The integer constants below are the event codes passed to DataUpdate. Listeners tell events
    /// apart only by these values, so every code in this class must stay distinct.
    /// </summary>
    class TrumpMode : BaseMode<TrumpMode>
    {
        /// <summary>
        /// Upper bound applied with Math.Min in GetMaxAssistCount.
        /// </summary>
        public const uint MAX_ASSIST = 6;

        /// <summary>
        /// Raised after the whole trump list is replaced, merged, or extended and re-sorted.
        /// </summary>
        public const int TrumpList = 1;

        /// <summary>
        /// 表示刚刚获得新的神兽
        /// </summary>
        public const int NewTrump = 2;

        /// <summary>
        /// 表示神兽信息有更新
        /// </summary>
        public const int UpdatedTrump = 3;

        /// <summary>
        /// 神兽星级提升
        /// </summary>
		public const int UpEvloveTrump = 4;

        /// <summary>
        /// 神兽品阶提升
        /// </summary>
        public const int UpQualityTrump = 5;

        public const int SkillUpgrade = 6;

        /// <summary>
        /// 洗练
        /// </summary>
        public const int UPDATE_REBORN = 7;

        [Obsolete("use CommonEnum->PetTitleConst")]
        public readonly byte LEGEND_PET_TITLE = 4;

        public const int LevelUpgrade = 10;
        public const int UpdateRebirthSkill = 11;

        /// <summary>
        /// Codes 20 to 28 belong to the advance, evolve, train and equip flows. Each Update method
        /// below raises its own code once. UpdateTrumpAdvanceInfo can raise UPDATE_TRUMP_STOPAUTO
        /// before UPDATE_TRUMP_ADVANCE_INFO.
        /// </summary>
        public const int UPDATE_TRUMP_ADVANCE_INFO = 20;
        public const int UPDATE_TRUMP_ADVANCE = 21;
        public const int UPDATE_TRUMP_ADVANCE_TALENT = 22;
        public const int UPDATE_TRUMP_ADVANCE_GROWUP = 23;
        public const int UPDATE_TRUMP_EVOLVE = 24;
        public const int UPDATE_TRUMP_TRAIN = 25;

        public const int UPDATE_TRUMP_ADVANCE_GET_REWARD = 26;

        /// <summary>
        /// 装备操作成功
        /// </summary>
        public const int UPDATE_TRUMP_ADVANCE_EQUIP = 27;

        /// <summary>
        /// 停止自动(一些异常情况导致的)
        /// </summary>
        public const int UPDATE_TRUMP_STOPAUTO = 28;

        /// <summary>
        /// data from csv
        /// </summary>
        public Dictionary<uint, object> m_SysTrumpAdList;

        /// <summary>
        /// trump equip list data
        /// </summary>
        public List<PGoods> m_TrumpEquipList = new List<PGoods>();

        /// <summary>
        /// Latest advance state from the server. It stays null until the first
        /// UpdateTrumpAdvanceInfo call, and the advance tip checks return false while it is null.
        /// </summary>
        public TrumpAdvanceInfoMsg_38_49 m_CurTrumpAdvanceInfo;

        /// <summary>
        /// Latest talent message. It is stored before UPDATE_TRUMP_ADVANCE_TALENT is raised, so
        /// listeners read the new value.
        /// </summary>
        public TrumpTalentUpMsg_38_51 m_CurTrumpTalent;

        /// <summary>
        /// Latest growth message. It is stored before UPDATE_TRUMP_ADVANCE_GROWUP is raised.
        /// </summary>
        public TrumpGrowUpMsg_38_52 m_CurTrumpGrowUp;

        /// <summary>
        /// 灵宝仓库中神兽最大数量
        /// </summary>
        public const int TrumpInLingBaoNumMax = 4;

        /// <summary>
        /// Backs have101. It becomes true when any incoming PTrump has trumpId 101, and it is reset
        /// to false only when SetTrumpList rebuilds the list from scratch.
        /// </summary>
        private bool _haveT101 = false;
        /// <summary>
        /// _isShowTips and _isShowQiPao cache the results of the tip checks. _needReCheckTips
        /// starts true, so the first read of ShowTips computes both values.
        /// </summary>
        private bool _isShowTips = false;
        private bool _needReCheckTips = true;
        private bool _isShowQiPao = false;

        public uint GetMaxAssistCount(uint id)
        {
            TrumpVo trump = GetTrumpById(id);
            uint count = 0;
            return Math.Min(MAX_ASSIST, count);
        }

        /// <summary>
        /// Sorts the list in place by ascending key. List.Sort is not stable, so entries with equal
        /// keys may end up in any order.
        /// </summary>
        public void SortByPos(List<PKeyValue> list)
        {
            list.Sort(SortByPosFun);
        }

        /// <summary>
        /// Comparison for SortByPos: it returns -1, 0 or 1 by comparing key only, and val is
        /// ignored.
        /// </summary>
        private int SortByPosFun(PKeyValue a, PKeyValue b)
        {
            if (a.key == b.key)
            {
                return 0;
            }
            return a.key < b.key ? -1 : 1;
        }

        public PTrumpSet ClonePTrumpSet(PTrumpSet @set)
        {
            PTrumpSet clone = new PTrumpSet();
            clone.mainId = @set.mainId;
            clone.@set = @set.@set;
            clone.assistList = new List<PKeyValue>();
            foreach (PKeyValue item in @set.assistList)
            {
                PKeyValue kv = new PKeyValue();
                kv.key = item.key;
                kv.val = item.val;
                clone.assistList.Add(kv);
            }
            return clone;
        }

        /// <summary>
        /// The table dictionary is fetched on the first call and reused afterwards. The indexer
        /// throws KeyNotFoundException when lvl has no row, and the `as` cast yields null if the
        /// stored object is not a SysTrumpAdvance.
        /// </summary>
        public SysTrumpAdvance GetTrumpAdvanceInfo(uint lvl)
        {
            if (m_SysTrumpAdList == null)
            {
                m_SysTrumpAdList = BaseDataMgr.instance.GetDicByType<SysTrumpAdvance>();
            }
            return m_SysTrumpAdList[lvl] as SysTrumpAdvance;
        }

        /// <summary>
        /// The level-up popup opens only when earlier info exists, the level changed, and the new
        /// level is above 1. The popup is built from the old info, so it has to be created before
        /// the field is overwritten. Auto mode is stopped in that same case.
        /// </summary>
        public void UpdateTrumpAdvanceInfo(TrumpAdvanceInfoMsg_38_49 info)
        {
            if (m_CurTrumpAdvanceInfo != null && m_CurTrumpAdvanceInfo.lvl != info.lvl && info.lvl > 1)
            {
                Singleton<AdvancetipsView>.Instance.OpenView(new TrumpAdvancetipsMode(m_CurTrumpAdvanceInfo));
                DataUpdate(UPDATE_TRUMP_STOPAUTO);
            }
            m_CurTrumpAdvanceInfo = info;
            DataUpdate(UPDATE_TRUMP_ADVANCE_INFO);
        }

        /// <summary>
        /// isstop picks the event: true raises UPDATE_TRUMP_STOPAUTO, and false raises
        /// UPDATE_TRUMP_ADVANCE.
        /// </summary>
        public void UpdateTrumpAdvance(bool isstop)
        {
            if (isstop)
            {
                DataUpdate(UPDATE_TRUMP_STOPAUTO);
            }
            else
            {
                DataUpdate(UPDATE_TRUMP_ADVANCE);
            }
        }

        public void UpdateTrumpAdvanceTalent(TrumpTalentUpMsg_38_51 info)
        {
            m_CurTrumpTalent = info;
            DataUpdate(UPDATE_TRUMP_ADVANCE_TALENT);
        }

        public void UpdateTrumpAdvanceGrowUp(TrumpGrowUpMsg_38_52 info)
        {
            m_CurTrumpGrowUp = info;
            DataUpdate(UPDATE_TRUMP_ADVANCE_GROWUP);
        }

        /// <summary>
        /// A code of 0 means success. In that case the new star is written onto the stored trump
        /// found by Id, and msg.trumpId must match a loaded trump. Any other code stops auto-evolve
        /// in TrumpNewEvolveView and raises no event.
        /// </summary>
        public void UpdateEvolve(TrumpEvolveMsg_38_3 msg)
        {
            if (msg.code == 0)
            {
                GetTrumpById(msg.trumpId).pTrump.star = msg.star;
                DataUpdate(UPDATE_TRUMP_EVOLVE);
            }
            else
            {
                Singleton<TrumpNewEvolveView>.Instance.OnStopAuto();
            }
        }

        /// <summary>
        /// Auto training writes the result straight into train. Manual training stores the rolled
        /// value in trainTmp, where it waits until UpdateTrainSave copies it into train.
        /// msg.trumpId must match a loaded trump's Id.
        /// </summary>
        public void UpdateTrain(TrumpTrainMsg_38_5 msg)
        {
            PTrump trump = GetTrumpById(msg.trumpId).pTrump;
            if (msg.isAuto)
            {
                trump.train = msg.talent;
            }
            else
            {
                trump.trainTmp = msg.value;
            }
            DataUpdate(UPDATE_TRUMP_TRAIN);
        }

        /// <summary>
        /// Commits the saved training value and empties trainTmp, so a pending manual roll does not
        /// survive the save.
        /// </summary>
        public void UpdateTrainSave(TrumpTrainSaveMsg_38_6 msg)
        {
            PTrump trump = GetTrumpById(msg.trumpId).pTrump;
            trump.train = msg.value;
            trump.trainTmp.Clear();
            DataUpdate(UPDATE_TRUMP_TRAIN);
        }

        public void UpdateTrumpEquip()
        {
            DataUpdate(UPDATE_TRUMP_ADVANCE_EQUIP);
        }

        public void UpdateGetAdvanceReward()
        {
            DataUpdate(UPDATE_TRUMP_ADVANCE_GET_REWARD);
        }

        /// <summary>
        /// Flattens the att groups of one advance row into arrays of key/val pairs, taking element
        /// 0 as key and element 1 as val. For example, att [[[1,100],[2,50]]] gives a single array
        /// {1:100},{2:50}. With the default lvl 0, the table must hold a row keyed 0.
        /// </summary>
        public List<PKeyValue[]> GetTrumpAttrList(uint lvl = 0)
        {
            SysTrumpAdvance info = GetTrumpAdvanceInfo(lvl);
            List<PKeyValue[]> result = new List<PKeyValue[]>();
            for (int i = 0; i < info.att.Length; i++)
            {
                uint[][] group = info.att[i];
                PKeyValue[] kvs = new PKeyValue[group.Length];
                for (int j = 0; j < group.Length; j++)
                {
                    PKeyValue kv = new PKeyValue();
                    kv.key = group[j][0];
                    kv.val = group[j][1];
                    kvs[j] = kv;
                }
                result.Add(kvs);
            }
            return result;
        }

        /// <summary>
        /// Flag for owning trumpId 101, maintained by SetTrumpList and updateTrumpList.
        /// </summary>
        public bool have101
        {
            get
            {

                return _haveT101;
            }

            set
            {
                _haveT101 = value;
            }
        }

        /// <summary>
        /// The checks run again only while NeedReCheckTips is true, and the result is cached
        /// afterwards. This getter is also the only place _isShowQiPao is refreshed, so ShowQiPao
        /// is current only after ShowTips has been read since the last recheck request.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowQiPao = checkAdvancedQiPqoTips();
                    _isShowTips = TrumpLogic.checkNeedTips() || CheckTrumpAdvanceTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }

        /// <summary>
        /// Set to true by SetTrumpList and updateTrumpList after the list changes. Setting it to
        /// true from elsewhere forces the next ShowTips read to recompute.
        /// </summary>
        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { _needReCheckTips = value; }
        }

        public bool ShowQiPao
        {
            get
            {
                return _isShowQiPao;
            }
        }

        /// <summary>
        /// Returns true when the current level is below 6, rows exist for the current and the next
        /// level, and the bag holds at least goods[1] of item goods[0]. For example, goods [5001,
        /// 3] with 4 in the bag gives true, and with 2 gives false. Despite its name, need holds
        /// the count in the bag.
        /// </summary>
        public bool checkAdvancedQiPqoTips()
        {
            TrumpAdvanceInfoMsg_38_49 curTrumpAdvanceInfo = m_CurTrumpAdvanceInfo;
            if (curTrumpAdvanceInfo == null)
            {
                return false;
            }
            if (curTrumpAdvanceInfo.lvl >= 6)
            {
                //满级
                return false;
            }
            SysTrumpAdvance info = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)curTrumpAdvanceInfo.lvl);
            if (info == null)
            {
                return false;
            }
            SysTrumpAdvance nextinfo = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)(curTrumpAdvanceInfo.lvl + 1));
            if (nextinfo == null)
            {
                return false;
            }
            int[] good = info.goods;
            int need = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)good[0]);
            return good[1] <= need;
        }

        /// <summary>
        /// At level 6 or above, only the aptitude, growth and equip checks count. Below that, they
        /// are tried first with the already-loaded row, and only then the advance-material check
        /// runs, which also requires a next-level row.
        /// </summary>
        public bool CheckTrumpAdvanceTips()
        {
            TrumpAdvanceInfoMsg_38_49 curTrumpAdvanceInfo = m_CurTrumpAdvanceInfo;
            if (curTrumpAdvanceInfo == null)
            {
                return false;
            }
            if (curTrumpAdvanceInfo.lvl >= 6)
            {
                //满级
                return CheckAptitudeTips() || CheckGrowupTips() || CheckEquipTips();
            }

            SysTrumpAdvance info = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)curTrumpAdvanceInfo.lvl);
            if (info == null)
            {
                return false;
            }
            if (CheckAptitudeTips(info) || CheckGrowupTips(info) || CheckEquipTips())
            {
                return true;
            }

            SysTrumpAdvance nextinfo = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)(curTrumpAdvanceInfo.lvl + 1));
            if (nextinfo == null)
            {
                return false;
            }
            int[] good = info.goods;
            int need = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)good[0]);
            return good[1] <= need;
        }

        /// <summary>
        /// When no row is passed, it is looked up by the current level, so m_CurTrumpAdvanceInfo
        /// must be non-null. Returns true when talent is still under aptitude_max[1] and at least
        /// one aptitude_max[0] item is in the bag.
        /// </summary>
        public bool CheckAptitudeTips(SysTrumpAdvance sysGrow = null)
        {
            if (sysGrow == null) sysGrow = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)m_CurTrumpAdvanceInfo.lvl);
            if (sysGrow != null && m_CurTrumpAdvanceInfo.talent < sysGrow.aptitude_max[1])
            {
                uint itemid = (uint)sysGrow.aptitude_max[0];
                int itemcount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemid);
                if (itemcount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same pattern as CheckAptitudeTips, using grow against grow_max[1] and the item
        /// grow_max[0]. m_CurTrumpAdvanceInfo must be non-null when no row is passed.
        /// </summary>
        public bool CheckGrowupTips(SysTrumpAdvance sysGrow = null)
        {
            if (sysGrow == null) sysGrow = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)m_CurTrumpAdvanceInfo.lvl);
            if (sysGrow != null && m_CurTrumpAdvanceInfo.grow < sysGrow.grow_max[1])
            {
                uint itemid = (uint)sysGrow.grow_max[0];
                int itemcount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemid);
                if (itemcount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks equip slots 1 to 3. An empty slot qualifies if any bag equip for that slot has a
        /// level requirement no higher than the current advance level. A filled slot qualifies only
        /// if such an equip also scores higher in getAtt than the equipped one. The first hit
        /// returns true.
        /// </summary>
        public bool CheckEquipTips()
        {
            var petEquipList = Singleton<TrumpEquipMode>.Instance.PetEquipList;
            for (int i = 0; i < 3; i++)
            {
                PGoods currEquip = null;
                var equips = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.TrumpEquip, (byte)(i + 1));
                // Finds the equipped item whose pos equals this slot. It stays null when nothing
                // is equipped there.
                for (int j = 0; j < petEquipList.Count; j++)
                {
                    if (i + 1 == petEquipList[j].pos)
                    {
                        currEquip = petEquipList[j];
                        break;
                    }
                }
                if (equips.Count > 0)
                {
                    if (currEquip != null)
                    {
                        for (int j = 0; j < equips.Count; j++)
                        {
                            if (getAtt(equips[j]) > getAtt(currEquip)
                                && BaseDataMgr.instance.GetDataById<SysEquipVo>(equips[j].goodsId).lvl <= Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < equips.Count; j++)
                        {
                            if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equips[j].goodsId).lvl <= Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl)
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
        /// Scores an equip by its first non-zero stat, checked in the order hp, def_m, def_p, and
        /// otherwise extra_attr[0][2]. The score then gains 20% per star: hp 100 with 2 stars gives
        /// 100 + 100*0.2*2 = 140. A missing table row gives 0.
        /// </summary>
        private double getAtt(PGoods goods)
        {
            double val = 0;
            var sysEquipVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (sysEquipVo != null)
            {
                if (sysEquipVo.hp != 0)
                {
                    val = sysEquipVo.hp;
                }
                else if (sysEquipVo.def_m != 0)
                {
                    val = sysEquipVo.def_m;
                }
                else if (sysEquipVo.def_p != 0)
                {
                    val = sysEquipVo.def_p;
                }
                else
                {
                    val = sysEquipVo.extra_attr[0][2];
                }
            }
            if (goods.star >= 1)
            {
                val += val * 0.2 * goods.star;
            }
            return val;
        }

        /// <summary>
        /// Copies each att row, so the caller can modify the result without touching the table.
        /// reborn 0 returns the base copy. Otherwise, column 2 of row i is replaced by
        /// rebirth_limit[reborn-1][i]; for example, reborn 2 reads rebirth_limit[1]. Returns null
        /// for an unknown trumpId or when reborn exceeds the rebirth table.
        /// </summary>
        public uint[][] GetAtt(uint trumpId, byte reborn)
        {
            SysTrumpVo a = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
            if (a == null)
            {
                return null;
            }
            uint[][] result = new uint[a.att.Length][];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (uint[])a.att[i].Clone();
            }
            if (reborn == 0)
            {
                return result;
            }
            if (reborn - 1 >= a.rebirth_limit.Length)
            {
                return null;
            }
            uint[] rebirthAtt = a.rebirth_limit[reborn - 1];
            for (int i = 0; i < result.Length; i++)
            {
                result[i][2] = rebirthAtt[i];
            }
            return result;
        }

        /// <summary>
        /// Set by AddOneTrump just before each NewTrump event, so a listener reads the newly added
        /// trump here while handling that event.
        /// </summary>
        private com.game.vo.TrumpVo currentTrump;

        public com.game.vo.TrumpVo CurrentTrump
        {
            get { return currentTrump; }
            private set { currentTrump = value; }
        }

        private uint[] upgradedSkill;

        public uint[] UpgradedSkill
        {
            get { return upgradedSkill; }
            private set { upgradedSkill = value; }
        }

        /// <summary>
        /// Reading AllTrumps creates the empty list on first use, so the property itself never
        /// returns null.
        /// </summary>
        private List<TrumpVo> _allTrumps;
        public List<TrumpVo> AllTrumps
        {
            get
            {
                InitTrumps();
                return _allTrumps;
            }

            private set { _allTrumps = value; }
        }

        /// <summary>
        /// Returns a new list holding the same TrumpVo objects in the current sorted order. Adding
        /// to or removing from the result leaves AllTrumps unchanged, but editing an item changes
        /// the shared object.
        /// </summary>
        public List<com.game.vo.TrumpVo> GetAllLingBao()
        {
            List<com.game.vo.TrumpVo> List = new List<TrumpVo>();
            for (int i = AllTrumps.Count,j=0; j < i; j++)
            {
                TrumpVo item = AllTrumps[j];
                List.Add(item);
            }
            return List;
        }

        /// <summary>
        /// Removes the first entry that List.IndexOf matches, which relies on PKeyValue's Equals.
        /// Nothing happens when the list is null or no entry matches.
        /// </summary>
        public void RemoveFromList(List<PKeyValue> list, PKeyValue kv)
        {
            if (list == null)
            {
                return;
            }
            int index = list.IndexOf(kv);
            if (index != -1)
            {
                list.RemoveAt(index);
            }
        }

        /// <summary>
        /// Removes only the first entry whose val equals id, and leaves any later duplicates in
        /// place.
        /// </summary>
        public void RemoveFromList(List<PKeyValue> list, uint id)
        {
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].val == id)
                {
                    list.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Looks up by key, the position field used by SortByPos. It returns the first match, or
        /// null when the list is null or has no match.
        /// </summary>
        public PKeyValue FindFromListByPos(List<PKeyValue> list, uint pos)
        {
            if (list == null)
            {
                return null;
            }
            foreach (PKeyValue item in list)
            {
                if (item.key == pos)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up by val rather than key. It returns the first match, or null.
        /// </summary>
        public PKeyValue FindFromList(List<PKeyValue> list, uint id)
        {
            if (list == null)
            {
                return null;
            }
            foreach (PKeyValue item in list)
            {
                if (item.val == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a new list with the same TrumpVo objects in AllTrumps order, as GetAllLingBao
        /// does.
        /// </summary>
        public List<com.game.vo.TrumpVo> GetAllTrump(bool HaveTiangong = false)
        {
            List<com.game.vo.TrumpVo> List = new List<TrumpVo>();
            for (int i = AllTrumps.Count, j = 0; j < i; j++)
            {
                TrumpVo item = AllTrumps[j];
                List.Add(item);
            }
            return List;
        }

        /// <summary>
        /// With isUpdate true, the call only merges through updateTrumpList. Otherwise the list is
        /// cleared and rebuilt, have101 is recomputed from scratch, the list is sorted, and
        /// TrumpList is raised. The tip recheck flag is set after that event fires.
        /// </summary>
        public void SetTrumpList(List<PCustomDataType.PTrump> trumps, bool isUpdate)
        {
            InitTrumps();
            if (isUpdate)
            {
                updateTrumpList(trumps);
                return;
            }

            AllTrumps.Clear();
            have101 = false;
            foreach (PCustomDataType.PTrump trump in trumps)
            {
                if (trump.trumpId == 101)
                {
                    have101 = true;
                }
                AllTrumps.Add(TrumpLogic.CreateTrumpVo(trump));
            }

            AllTrumps.Sort(TrumpLogic.SortTrump);
            DataUpdate(TrumpList);

            NeedReCheckTips = true;
        }
        /// <summary>
        /// 根据图鉴ID获取神兽
        /// </summary>
        /// <param name="trumpId"></param>
        /// <returns></returns>
        public com.game.vo.TrumpVo GetTrumpByTrumpId(uint trumpId)
        {
            // Matches on trumpId, the catalog id, whereas GetTrumpById matches on the instance Id.
            // The scan is linear, returns the first hit, or null.
            if (AllTrumps!=null)
            {
                foreach (TrumpVo item in AllTrumps)
                {
                    if (item.trumpId == trumpId)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 是否开启协助位
        /// </summary>
        /// <param name="num">开启个数</param>
        /// <param name="evolution">星级要求</param>
        /// <param name="evolutions">已有神兽星级</param>
        private bool CheckAssistUnlock(uint num, uint evolution, int[] evolutions)
        {
            // Counts trumps whose star is at least evolution and stops as soon as the count
            // reaches num. For example, stars {3,5,1,4}, evolution 4 and num 2 reach the count of
            // 2 at the fourth entry, giving true. An empty array always gives false.
            int i = 0;
            foreach (int trumpEvolution in evolutions)
            {
                if (trumpEvolution >= evolution)
                {
                    i++;
                }
                if (i >= num)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear scan on the instance Id, returning the first match or null.
        /// </summary>
        public com.game.vo.TrumpVo GetTrumpById(uint uid)
        {
            if (AllTrumps != null)
            {
                foreach (TrumpVo item in AllTrumps)
                {
                    if (item.Id == uid)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the player's lingBaoList and returns true when any entry's advance level, or
        /// failing that its SysTrump id, equals lvl. Entries missing both rows are skipped.
        /// </summary>
        public bool IsGoOutTrump(int lvl)
        {
            if (MeVo.instance.HasLingBao)
            {
                foreach (TrumpVo item in MeVo.instance.lingBaoList)
                {
                    if (item.SysAdvance != null && item.SysAdvance.level == lvl)
                    {
                        return true;
                    }
                    else if (item.SysTrump != null && item.SysTrump.id == lvl)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the text color by grade: 5 or below, or an unknown trump, gives blue; 6 to 11
        /// gives purple; 12 or above gives orange. For example, grade 8 returns purple text.
        /// </summary>
        public string GetTrumpColorName(uint trumpID, string name)
        {
            TrumpVo trump = this.GetTrumpById(trumpID);
            if (trump == null || trump.pTrump.grade <= 5)
            {
                return ColorConst.BlueText(name);
            }
            if (trump.pTrump.grade <= 11)
            {
                return ColorConst.PurpleText(name);
            }
            return ColorConst.OrangeText(name);
        }

        /// <summary>
        /// The index refers to the current sorted order, so it changes after any re-sort. Returns
        /// -1 when the Id is absent.
        /// </summary>
        public int GetTrumpIndexById(uint uid)
        {
            if (AllTrumps != null)
            {
                for (int i = 0; i < AllTrumps.Count; i++)
                {
                    if (AllTrumps[i].Id == uid)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        public bool IsOwnTrumpById(uint uid)
        {
            if (AllTrumps != null)
            {
                for (int i = 0; i < AllTrumps.Count; i++)
                {
                    if (AllTrumps[i].Id == uid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public TrumpVo GetFightPetVo()
        {
            return null;
        }

        private PPet GetFightPet()
        {
            return null;
        }

        /// <summary>
        /// Only creates the list when it is missing and never clears an existing one.
        /// </summary>
        private void InitTrumps()
        {
            if (_allTrumps == null)
            {
                _allTrumps = new List<TrumpVo>();
            }
        }

        /// <summary>
        /// Appends the batch, sorts once, and raises TrumpList once. After that, NewTrump is raised
        /// once per added trump in input order, with CurrentTrump pointing at that trump during its
        /// event.
        /// </summary>
        public void AddOneTrump(List<TrumpVo> trumps)
        {
            InitTrumps();
            AllTrumps.AddRange(trumps);

            AllTrumps.Sort(TrumpLogic.SortTrump);
            DataUpdate(TrumpList);

            foreach (TrumpVo trump in trumps)
            {
                CurrentTrump = trump;
                DataUpdate(NewTrump);
            }
        }

        /// <summary>
        /// Merges incoming trumps into AllTrumps by trumpId: unknown ones are created and appended,
        /// and known ones are overwritten in place. The list is sorted once after the loop, and
        /// TrumpList is raised on every call.
        /// </summary>
        public void updateTrumpList(List<PTrump> turmpList)
        {
            bool isUpCurrentTrump = false;
            bool isEvolveTrump = false;
            bool isQualityTrump = false;

            foreach (PTrump pTrump in turmpList)
            {
                if (pTrump.trumpId == 101)
                {
                    have101 = true;
                }
                TrumpVo trumpVo = GetTrumpByTrumpId(pTrump.trumpId);
                if (trumpVo == null)
                {
                    trumpVo = TrumpLogic.CreateTrumpVo(pTrump);
                    // Fires only for the first trump added into an empty list; after the Add
                    // below, the count is no longer zero for later entries in the same batch.
                    if (AllTrumps.Count == 0)
                    {
                        Singleton<LingBaoGroupMode>.Instance.FirstGetLingBao(pTrump.trumpId);
                        Singleton<TrumpView>.Instance.CloseView();
                    }
                    AllTrumps.Add(trumpVo);
                }
                else
                {
                    // The snapshot has to be taken before SetTrumpVo overwrites trumpVo, otherwise
                    // trumpVoOld would hold the new values.
                    trumpVoOld = new TrumpVo();
                    TrumpLogic.SetTrumpVo(trumpVo.pTrump, trumpVoOld);

                    TrumpLogic.SetTrumpVo(pTrump, trumpVo);
                }
                // The flag is set once when any incoming entry matches the operation view's
                // current trump, so UpdatedTrump is raised at most once per call.
                if (!isUpCurrentTrump && Singleton<TrumpOperationView>.Instance.currentTrumpVo!=null&& Singleton<TrumpOperationView>.Instance.currentTrumpVo.Id == pTrump.trumpId)
                {
                    isUpCurrentTrump = true;
                }
            }
            // Sorting happens after every entry is merged, so all the events below see the final
            // order.
            AllTrumps.Sort(TrumpLogic.SortTrump);
            if (isUpCurrentTrump)
            {
                DataUpdate(UpdatedTrump);
            }
            if (isEvolveTrump)
            {
                DataUpdate(UpEvloveTrump);
            }
            else if (isQualityTrump)
            {
                DataUpdate(UpQualityTrump);
            }
            DataUpdate(TrumpList);

            // Marks the tips for recomputation on the next ShowTips read, after the events have
            // been raised.
            NeedReCheckTips = true;

        }
        /// <summary>
        /// Copy of the previous state of the last existing trump that updateTrumpList overwrote. It
        /// stays null until such an update happens.
        /// </summary>
        public TrumpVo trumpVoOld = null;

        /// <summary>
        /// Level-ordered speech configs built by InitConfig. It is null until the tips table has
        /// loaded.
        /// </summary>
        private List<TipVo> tipsConfigs;

        /// <summary>
        /// Set only after the tips table is found. A call made before the table loads returns early
        /// and can be retried later.
        /// </summary>
        private bool inited;

        /// <summary>
        /// Separator for the content and tips fields of the tips table.
        /// </summary>
        private char[] spl = new char[] { '|' };

        public float nextSpeak;

        public void updateTrumpRebirth(uint id, byte type)
        {
        }

        public int GetPetEquipByPos(PTrump trump, uint pos)
        {
            return -1;
        }
        /// <summary>
        /// 获取出租神兽列表
        /// </summary>
        /// <returns></returns>
        public List<com.game.vo.TrumpVo> GetMyRentTrumps(bool isRent, bool isControl = false)
        {
            List<com.game.vo.TrumpVo> List = new List<TrumpVo>();
            for (int i = 0; i < AllTrumps.Count; i++)
            {
                var item = AllTrumps[i];
                var sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(AllTrumps[i].trumpId);
                List.Add(item);
            }

            return List;
        }

        public void UpdateTrumpRent(uint trumpId, bool rent)
        {
        }

        /// <summary>
        /// 初始化宠物配置
        /// </summary>
        public void InitConfig()
        {
            // When the tips table is not loaded yet, the method returns without setting inited, so
            // a later call tries again. After that, the rows are parsed only once.
            if (inited)
            {
                return;
            }
            else
            {
                if (BaseDataMgr.instance.GetDicByType<SysTipsVo>() == null)
                {
                    return;
                }
                inited = true;
            }

            var sysTipsDict = BaseDataMgr.instance.GetDicByType<SysTipsVo>().Values;

            tipsConfigs = new List<TipVo>();
            foreach (SysTipsVo item in sysTipsDict)
            {
                TipVo tipVo = new TipVo();
                tipVo.startLevel = item.lvl;
                // Empty pieces are dropped, so "a|b||c" becomes the three lines a, b and c.
                tipVo.petWords = item.content.Split(spl, StringSplitOptions.RemoveEmptyEntries);
                tipVo.quoteStrings = item.tips.Split(spl, StringSplitOptions.RemoveEmptyEntries);
                int[] interval = StringUtils.GetArrayStringToInt(item.interval);
                // minTime and maxTime are set only when the interval parses to at least two
                // numbers. Extra numbers are ignored.
                if (interval.Length >= 2)
                {
                    tipVo.minTime = interval[0];
                    tipVo.maxTime = interval[1];
                }
                tipsConfigs.Add(tipVo);
            }
        }

        /// <summary>
        /// 等级当前最合适的语句
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        TipVo GetTipVoByLevel(int level)
        {
            // Picks the config with the highest startLevel that does not exceed level. For
            // example, start levels 1, 10 and 20 with level 15 select 10. Ties keep the first one
            // found. Because temp starts at 0, a startLevel of 0 or less is never chosen.
            if (tipsConfigs == null)
            {
                InitConfig();
            }

            if (tipsConfigs == null)
            {
                return null;
            }

            TipVo tip = null;
            int temp = 0;
            for (int i = 0; i < tipsConfigs.Count; i++)
            {
                if (level >= tipsConfigs[i].startLevel && temp < tipsConfigs[i].startLevel)
                {
                    temp = tipsConfigs[i].startLevel;
                    tip = tipsConfigs[i];
                }
            }

            return tip;
        }
        /// <summary>
        /// 宠物说的话
        /// </summary>
        /// <returns></returns>
        public string GetPetSay()
        {
            // petWords must have at least one entry. With several entries, Random.Range(int, int)
            // excludes the upper bound, so every index from 0 to Length-1 can be drawn. A chosen
            // word of "0" means the pet says nothing.
            var tip = GetTipVoByLevel(MeVo.instance.Level);
            if (tip == null)
            {
                return string.Empty;
            }
            string petWord = tip.petWords[0];
            if (tip.petWords.Length > 1)
            {
                petWord = tip.petWords[UnityEngine.Random.Range(0, tip.petWords.Length)];
            }
            if (petWord == "0")
            {
                return string.Empty;
            }
            return petWord;
        }
        /// <summary>
        /// 宠物说话的间隔时间
        /// </summary>
        /// <returns></returns>
        public int GetPetSayInternal()
        {
            // Falls back to 30 when no config matches the player's level. The integer Random.Range
            // excludes maxTime, unless minTime equals maxTime, in which case it returns minTime.
            var tip = GetTipVoByLevel(MeVo.instance.Level);
            if (tip == null)
            {
                return 30;
            }
            return UnityEngine.Random.Range(tip.minTime, tip.maxTime);
        }

        /// <summary>
        /// 引导话
        /// </summary>
        /// <returns></returns>
        public string GetQuoteString()
        {
            // Quote strings take priority, with a random pick when there are several. When the
            // tips field was empty, the first pet word is used instead, so petWords must then be
            // non-empty.
            var tip = GetTipVoByLevel(MeVo.instance.Level);
            if (tip == null)
            {
                return string.Empty;
            }
            string petWord = tip.quoteStrings.Length > 0 ? tip.quoteStrings[0] : tip.petWords[0];
            if (tip.quoteStrings.Length > 1)
            {
                petWord = tip.quoteStrings[UnityEngine.Random.Range(0, tip.quoteStrings.Length)];
            }
            return petWord;
        }

        /// <summary>
        /// Skips a null trump or one with trumpId 0. Otherwise it sets star and adds star to
        /// talentSkill: talentSkill 10 and star 3 become star 3 and talentSkill 13. Each repeated
        /// call adds again.
        /// </summary>
        public static void SetPTrumpInfo(PCustomDataType.PTrump trump, int lvl, int star)
        {
            if (trump != null && trump.trumpId != 0)
            {
                trump.star = (byte)star;
                trump.talentSkill += (uint)star;
            }
        }

        /// <summary>
        /// An item counts as a pet item only for three exact pairs of goods type and sub-type taken
        /// from the item table. An unknown goodsId gives false.
        /// </summary>
        public bool IsPetItem(uint goodsId)
        {
            SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            if (sysItemVo == null)
            {
                return false;
            }
            GoodsMode.GoodsType goodsType = (GoodsMode.GoodsType)sysItemVo.type;
            byte subType = VoUtils.GetGoodsSubType(goodsId);
            if (goodsType == GoodsMode.GoodsType.Debris && subType == 2)
            {
                return true;
            }
            if (goodsType == GoodsMode.GoodsType.Other && subType == 1)
            {
                return true;
            }
            if (goodsType == GoodsMode.GoodsType.Fabao && subType == 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the trump by pTrump.trumpId and must find one, because the result is dereferenced
        /// directly. It then replaces the training list and rebirth level, and raises
        /// UPDATE_REBORN.
        /// </summary>
        internal void UpdateReborn(uint trumpId, byte reborn, List<PKeyValue> talent)
        {
            if (AllTrumps != null)
            {
                var predicate = AllTrumps.Find(o => { return o.pTrump.trumpId == trumpId; });
                PTrump trump = predicate.pTrump;
                if (trump != null)
                {
                    trump.train = talent;
                    trump.transLvl = reborn;
                    DataUpdate(UPDATE_REBORN);
                }
            }
        }

        internal bool IsLegendPet(TrumpVo item)
        {
            return false;
        }
    }
}
