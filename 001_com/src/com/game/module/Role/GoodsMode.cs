/*
 * Keeps the client copy of the bag, built from server goods lists: every instance goes into AllDic
 * by instance id and into one of four category stores (equipment, gems, fragments or other items),
 * chosen by equipment id or by the item config type. UpdateGoodsInfo and DeleteGoods change the
 * stores, rebuild CountDic and raise change codes through DataUpdate. New equipment triggers a
 * 5_33 request, and its answer comes back through UpdateEquipFight. Equipment, gems and fragments
 * also keep an arrival order list, which the sort methods reorder and GetPGoodsByCategory numbers
 * from 1. Every id in an order list must stay in AllDic, and Remove keeps this true by clearing
 * all stores together.
 */
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The bag: goods of repos 1 (items), 4 (fragments), 5 (gems) and 6 (bag equipment), filled by
    /// GoodsControl from 5_1 and emptied by 5_2. Views read it by goods id, instance id, type or
    /// bag category and follow it through dataUpdated.
    /// </summary>
    public class GoodsMode : BaseMode<GoodsMode>
    {
        /// <summary>The tabs of the bag view; the value is the tab index.</summary>
        public enum BagCategory
        {
            /// <summary>
            /// Item is never tested by name: GetPGoodsByCategory sends every category other than
            /// Equip, Gem and Debris, MaxFlag included, to the item store, which is keyed by slot.
            /// </summary>
            Item = 0,
            Debris = 1,
            Gem = 2,
            Equip = 3,
            MaxFlag = 5,
        }

        /// <summary>SysItemVo.type of the goods kinds the code asks for.</summary>
        public enum GoodsType
        {
            Consumable = 1,
            Medicine = 2,
            Gem = 3,
            Fabao = 5,
            Contract = 10,
            Other = 18,
            Debris = 20,
        }

        public const int CapacityStart = 50;
        public const int CapacityMax = 200;

        /// <summary>
        /// Change codes passed to DataUpdate, so that listeners of dataUpdated can tell what
        /// changed; UpdateGoodsInfo raises 1, 9 and 8 together.
        /// </summary>
        public readonly int UPDATE_GOODS = 1;
        public readonly int UPDATE_BAG_COUNT = 2;
        public readonly int UPDATE_EQUIP = 3;
        public readonly int UPDATE_EQUIP_FIGHT = 4;
        public readonly int UPDATE_GRID = 5;
        public readonly int UPDATE_FIX = 6;
        public readonly int UPDATE_ELEMENT_CHANGE = 7;
        public readonly int UPDATE_BossHunpo = 8;
        public readonly int UPDATE_PET_GOODS = 9;
        public readonly int UPDATE_CALCSEMELTFIGHT = 10;
        public readonly int UPDATA_COMBINE = 11;
        public readonly byte EQUIP_REPOS = GoodsConst.REPOS_EQUIP;
        public readonly byte EQUIP_BAG_REPOS = GoodsConst.REPOS_BAGEQUIP;
        /// <summary>Goods ids above this are items; equipment ids lie below it.</summary>
        public readonly uint GoodsId = 100000;

        public int capacity = CapacityStart;
        public uint mergeGoodsId;
        /// <summary>
        /// Both are recomputed by UpdateEquipReMind after each goods list and each fight answer.
        /// </summary>
        public int rubbishNum;
        public bool IsEquipReMind;
        /// <summary>
        /// Each instance that UpdateGoodsInfo adds goes into AllDic and into one of the four
        /// category stores below, so a removal must clear both.
        /// </summary>
        public Dictionary<uint, PGoods> AllDic = new Dictionary<uint, PGoods>();
        public Dictionary<uint, PGoods> GoodsDic = new Dictionary<uint, PGoods>();
        public Dictionary<uint, PGoods> EquipDic = new Dictionary<uint, PGoods>();
        public Dictionary<uint, PGoods> GemDic = new Dictionary<uint, PGoods>();
        private Dictionary<uint, PGoods> DebrisDic = new Dictionary<uint, PGoods>();
        /// <summary>Count in the bag by goods id.</summary>
        public Dictionary<uint, int> CountDic = new Dictionary<uint, int>();
        /// <summary>Fight point the player would have with the bag equipment of this id on (5_33).</summary>
        public Dictionary<uint, ulong> m_EquipFight = new Dictionary<uint, ulong>();
        public List<uint> equipIdList = new List<uint>();
        /// <summary>
        /// Arrival order of equipment, gem and fragment instance ids. An id is appended once, when
        /// first seen, so an updated stack keeps its place; the sort methods reorder these lists in
        /// place.
        /// </summary>
        private List<uint> equipOrder = new List<uint>();
        private List<uint> gemOrder = new List<uint>();
        private List<uint> debrisOrder = new List<uint>();

        public bool HavLove_Strength_Stone
        {
            get { return getGoodsCountInBag(GoodsConst.LOVE_STRENGTH_STONE) > 0; }
        }

        public bool HavLoveGoods100800
        {
            get { return getGoodsCountInBag(100800) > 0; }
        }

        /// <summary>A fragment in the bag can be combined.</summary>
        public override bool ShowTips
        {
            get
            {
                // Each fragment recounts its goods id over the whole bag, so two stacks of the
                // same fragment are summed before the formula check.
                foreach (PGoods goods in DebrisDic.Values)
                {
                    if (ShowCombinTips(goods.goodsId)) return true;
                }
                return false;
            }
        }

        #region 5_1 / 5_2

        /// <summary>Count 0 removes the goods; anything else replaces it by instance id and keeps its place.</summary>
        public void UpdateGoodsInfo(List<PGoods> list)
        {
            // Collects only equipment seen for the first time, so the fight request covers just
            // the new pieces.
            List<uint> newEquips = new List<uint>();
            foreach (PGoods goods in list)
            {
                // A zero count drops the instance from every store rather than keeping an empty
                // stack.
                if (goods.count == 0)
                {
                    Remove(goods.id);
                    continue;
                }
                // Checked before the assignment below; otherwise every update would look new and
                // append the id to its order list again.
                bool known = AllDic.ContainsKey(goods.id);
                AllDic[goods.id] = goods;
                if (GoodsConst.IsEquip(goods.goodsId))
                {
                    EquipDic[goods.id] = goods;
                    if (!known)
                    {
                        equipOrder.Add(goods.id);
                        newEquips.Add(goods.id);
                    }
                }
                else
                {
                    // Goods with no config entry get type 0 and land in GoodsDic.
                    SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                    int type = vo == null ? 0 : vo.type;
                    if (type == (int)GoodsType.Gem) { GemDic[goods.id] = goods; if (!known) gemOrder.Add(goods.id); }
                    else if (type == (int)GoodsType.Debris) { DebrisDic[goods.id] = goods; if (!known) debrisOrder.Add(goods.id); }
                    else GoodsDic[goods.id] = goods;
                }
            }
            // Recounted once after the whole list. Example: two stacks of one goods id with counts
            // 5 and 3 give CountDic 8.
            CountGoods();
            if (newEquips.Count > 0)
            {
                // Asks for the fight values of the new bag pieces; the answer fills m_EquipFight
                // through UpdateEquipFight, which reruns the reminder.
                AppNet.gameNet.send(Module_5.write_5_33(EQUIP_BAG_REPOS, newEquips));
            }
            // Run here as well, so the reminder and rubbish count follow added and removed
            // equipment before listeners are told.
            UpdateEquipReMind();
            DataUpdate(UPDATE_GOODS);
            DataUpdate(UPDATE_PET_GOODS);
            DataUpdate(UPDATE_BossHunpo);
        }

        public void DeleteGoods(List<uint> ids, byte repos)
        {
            foreach (uint id in ids)
            {
                Remove(id);
            }
            CountGoods();
            DataUpdate(UPDATE_GOODS);
            DataUpdate(UPDATE_PET_GOODS);
        }

        /// <summary>
        /// An instance's category is not stored, so the id is removed from every store and order
        /// list; Dictionary.Remove and List.Remove ignore keys that are absent.
        /// </summary>
        private void Remove(uint id)
        {
            AllDic.Remove(id);
            GoodsDic.Remove(id);
            EquipDic.Remove(id);
            GemDic.Remove(id);
            DebrisDic.Remove(id);
            equipOrder.Remove(id);
            gemOrder.Remove(id);
            debrisOrder.Remove(id);
            m_EquipFight.Remove(id);
        }

        /// <summary>
        /// Built from scratch each time, so removed goods vanish from CountDic instead of staying
        /// at zero.
        /// </summary>
        private void CountGoods()
        {
            CountDic.Clear();
            foreach (PGoods goods in AllDic.Values)
            {
                int count;
                // TryGetValue leaves count at 0 for the first stack of a goods id.
                CountDic.TryGetValue(goods.goodsId, out count);
                CountDic[goods.goodsId] = count + (int)goods.count;
            }
        }

        public void UpdataChangeElement(PGoods goods)
        {
            DataUpdateWithParam(UPDATE_ELEMENT_CHANGE, goods);
        }

        public void UpdateEquip()
        {
            DataUpdate(UPDATE_EQUIP);
        }

        #endregion

        #region 查询

        /// <summary>
        /// Scans AllDic rather than CountDic so that it can filter by binding. A bind below zero
        /// counts every stack; any other value counts only stacks with exactly that bind.
        /// </summary>
        public int getGoodsCountInBag(uint goodsId, int bind = -1)
        {
            int count = 0;
            foreach (PGoods goods in AllDic.Values)
            {
                if (goods.goodsId == goodsId && (bind < 0 || goods.bind == bind))
                {
                    count += (int)goods.count;
                }
            }
            return count;
        }

        public int getGoodsCountInBag(int goodsId, int bind = -1)
        {
            return getGoodsCountInBag((uint)goodsId, bind);
        }

        public PGoods GetPGoodsById(uint id)
        {
            PGoods goods;
            AllDic.TryGetValue(id, out goods);
            return goods;
        }

        /// <summary>
        /// Returns whichever matching instance the dictionary enumeration meets first, or null when
        /// none is in the bag.
        /// </summary>
        public PGoods GetPGoodsByGoodsId(uint goodsId)
        {
            foreach (PGoods goods in AllDic.Values)
            {
                if (goods.goodsId == goodsId) return goods;
            }
            return null;
        }

        public List<PGoods> GetSameGoodsIdListByGoodsId(uint goodsId)
        {
            return Find(AllDic, g => g.goodsId == goodsId);
        }

        public List<PGoods> GetPGoodsByType(GoodsType type)
        {
            // Searches GoodsDic only, so gems and fragments, which have their own stores, never
            // match here; GetPGoodsByTypeNew searches the whole bag.
            return Find(GoodsDic, g => ItemType(g) == (int)type);
        }

        public List<PGoods> GetPGoodsByTypeNew(GoodsType type, int subtype)
        {
            return Find(AllDic, g =>
            {
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(g.goodsId);
                return vo != null && vo.type == (int)type && vo.subtype == subtype;
            });
        }

        public List<PGoods> GetEquipListInBag()
        {
            return new List<PGoods>(EquipDic.Values);
        }

        /// <summary>Bag equipment of one kind for one slot; colour and grade narrow it when given.</summary>
        public List<PGoods> GetEquipListByTypePos(GoodsConst.EquipType type, int pos, int color = 0, int grade = 0)
        {
            // A colour or grade of 0 turns that filter off; pieces with no equipment config never
            // match.
            return Find(EquipDic, g =>
            {
                SysEquipVo vo = BaseDataMgr.instance.getEquipVo(g.goodsId);
                return vo != null && vo.type == (int)type && vo.pos == pos
                       && (color == 0 || vo.color == color) && (grade == 0 || vo.grade == grade);
            });
        }

        /// <summary>Items by their bag slot; equipment, gems and fragments by their place in the list.</summary>
        public Dictionary<int, PGoods> GetPGoodsByCategory(BagCategory category)
        {
            Dictionary<int, PGoods> result = new Dictionary<int, PGoods>();
            List<uint> order = category == BagCategory.Equip ? equipOrder
                : category == BagCategory.Gem ? gemOrder
                : category == BagCategory.Debris ? debrisOrder : null;
            if (order == null)
            {
                foreach (PGoods goods in GoodsDic.Values)
                {
                    // Keyed by the server slot pos; if two items share a pos, only the last one
                    // enumerated is kept.
                    result[goods.pos] = goods;
                }
                return result;
            }
            for (int i = 0; i < order.Count; i++)
            {
                // Keys start at 1. Example: equipOrder [7, 3] gives {1: instance 7, 2: instance
                // 3}. The indexer throws if an order id has left AllDic, which Remove prevents.
                result[i + 1] = AllDic[order[i]];
            }
            return result;
        }

        private static int ItemType(PGoods goods)
        {
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
            // -1 marks a missing config and matches no GoodsType.
            return vo == null ? -1 : vo.type;
        }

        private static List<PGoods> Find(Dictionary<uint, PGoods> dic, System.Predicate<PGoods> match)
        {
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods goods in dic.Values)
            {
                if (match(goods)) list.Add(goods);
            }
            return list;
        }

        /// <summary>A fragment whose combine formula (target, number needed, cost) is met by the bag.</summary>
        public bool ShowCombinTips(uint goodsId)
        {
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goodsId);
            // Only a fragment whose config cost is 1 and that has a formula can show the tip.
            if (vo == null || vo.type != (int)GoodsType.Debris || vo.cost != 1 || string.IsNullOrEmpty(vo.formula))
            {
                return false;
            }
            // The brackets are trimmed and the fields split on commas; the second field is the
            // count needed. Example: a formula [300,10] gives need 10, so the tip shows once the
            // bag holds 10 or more of this fragment across all bindings.
            string[] formula = vo.formula.Trim('[', ']').Split(',');
            int need;
            // A missing, unparsable or non-positive count gives false rather than an exception.
            return formula.Length > 1 && int.TryParse(formula[1], out need) && need > 0 && getGoodsCountInBag(goodsId) >= need;
        }

        #endregion

        #region 排序

        /// <summary>Better first: colour, then grade, then goods id, all descending.</summary>
        public int CompareEquip(PGoods a, PGoods b)
        {
            SysEquipVo va = BaseDataMgr.instance.getEquipVo(a.goodsId);
            SysEquipVo vb = BaseDataMgr.instance.getEquipVo(b.goodsId);
            // Colour and grade are compared only when both pieces have config; otherwise goodsId
            // alone decides. Example: colours 4 and 3 give 3.CompareTo(4) = -1, so the colour 4
            // piece sorts first.
            if (va != null && vb != null)
            {
                if (va.color != vb.color) return vb.color.CompareTo(va.color);
                if (va.grade != vb.grade) return vb.grade.CompareTo(va.grade);
            }
            return b.goodsId.CompareTo(a.goodsId);
        }

        public void SortEquip()
        {
            // Only the order list changes and the stores are untouched; GetPGoodsByCategory shows
            // the new order after the notice.
            equipOrder.Sort((a, b) => CompareEquip(AllDic[a], AllDic[b]));
            DataUpdate(UPDATE_GOODS);
        }

        public void SortGem()
        {
            // Gems sort by goods id alone, higher first, with no colour or grade step.
            gemOrder.Sort((a, b) => AllDic[b].goodsId.CompareTo(AllDic[a].goodsId));
            DataUpdate(UPDATE_GOODS);
        }

        #endregion

        #region 装备战力与提醒

        /// <summary>
        /// Bag equipment that beats the worn piece raises the reminder; the others are counted as
        /// rubbish for the resolve tip.
        /// </summary>
        public void UpdateEquipReMind()
        {
            bool remind = false;
            int rubbish = 0;
            foreach (PGoods goods in EquipDic.Values)
            {
                // Each bag piece counts either toward the reminder or as rubbish, never both; an
                // empty bag gives no reminder and 0 rubbish.
                if (GoodsConst.CompareOnBodyEquipt(goods)) remind = true;
                else rubbish++;
            }
            IsEquipReMind = remind;
            rubbishNum = rubbish;
        }

        public void UpdateEquipFight(GoodsCalcFightMsg_5_33 msg)
        {
            foreach (PKeyValue64 item in msg.list)
            {
                // Values are merged by instance id and overwrite older ones; ids missing from this
                // answer keep their value.
                m_EquipFight[item.key] = item.val;
            }
            UpdateEquipReMind();
            DataUpdate(UPDATE_EQUIP_FIGHT);
        }

        public ulong GetUpdateEquipFight(uint id)
        {
            ulong fight;
            // Returns 0 until a 5_33 answer has covered this id, and again after the instance is
            // removed.
            m_EquipFight.TryGetValue(id, out fight);
            return fight;
        }

        public void GetCalcSmeltFight(GoodsCalcSmeltFightMsg_5_36 msg)
        {
            DataUpdateWithParam(UPDATE_CALCSEMELTFIGHT, msg);
        }

        #endregion

        #region 耐久

        /// <summary>A worn piece is broken (durability 0).</summary>
        public bool IsDurable()
        {
            // Null slots are skipped, so empty equipment slots do not count as broken.
            foreach (PGoods goods in Singleton<RoleMode>.Instance.equipList)
            {
                if (goods != null && goods.durability == 0) return true;
            }
            return false;
        }

        /// <summary>Repairs all worn pieces (5_30 with id 0, type 1, as GoodsControl.FixAllEquip).</summary>
        public void CheckDurable()
        {
            AppNet.gameNet.send(Module_5.write_5_30(0, GoodsConst.REPOS_EQUIP, 1));
        }

        public void OnFix()
        {
            DataUpdate(UPDATE_FIX);
        }

        #endregion

        #region 购买与抽奖礼包

        public void UpdateQuickBuyInfo(GoodsBuyQuicklyMsg_5_12 msg)
        {
            DataUpdate(UPDATE_GRID);
        }

        public void UseDrawGift(GoodsUseDrawGiftMsg_5_31 msg)
        {
            // The card list is set before OpenView is called; GetDrawGift clears it afterwards.
            Singleton<DrawGiftVo>.Instance.cardList = msg.list;
            Singleton<DrawGiftView>.Instance.OpenView();
        }

        public void GetDrawGift()
        {
            Singleton<DrawGiftVo>.Instance.cardList.Clear();
        }

        #endregion
    }
}
