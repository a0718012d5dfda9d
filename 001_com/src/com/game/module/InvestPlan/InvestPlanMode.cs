namespace com.game.module.InvestPlan
{
    using Com.Game.Module.CommonNewItemsAlert;
    using com.game.data;
    using com.game.manager;
    using com.game.module.DailyGoal;
    using com.game.module.HolidayCelebrations;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.utils;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using UnityEngine;

    internal class InvestPlanMode : BaseMode<InvestPlanMode>
    {
        /// <summary>
        /// Daily goal ids scanned by CheckMouthCardTips; any of them in state 1 raises the
        /// month-card tip.
        /// </summary>
        public List<uint> DailyGoalIdList = new List<uint> { 0x11, 0x12 };
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PPayActivityInfo> _activitiesData;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PPayRankActivity> _listPayRank;
        /// <summary>
        /// Event codes passed to base.DataUpdate; each update method raises exactly one of them.
        /// Codes 2 and 4 are not used here.
        /// </summary>
        public readonly int UPDATE_INVEST_INFO = 1;
        public readonly int UPDATE_ACTIVITIES_REWARD = 3;
        public readonly int UPDATE_HAOLI_BUY = 5;
        public readonly int UPDATE_HAOLI_REWARD = 6;
        /// <summary>
        /// Values compared against a super gift's type. BUY_TYPE_PAY is never assigned here, so it
        /// keeps the default of 0.
        /// </summary>
        public static byte BUY_TYPE_DIAMAND = 1;
        public static byte BUY_TYPE_PAY;
        public readonly int UPDATE_PAYTOPLIST = 7;
        public readonly int UPDATE_ACTIVITY = 8;
        /// <summary>
        /// Super-gift entry states. STATE_CAN_BUY keeps its default of 0, and STATE_CAN_REWARD (1)
        /// is the state that raises Haoli tips.
        /// </summary>
        public static byte STATE_CAN_BUY;
        public static byte STATE_CAN_REWARD = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PSuperGift> _haoliInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _rewardId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _rewardIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _rewardHaoliType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _rewardHaoliId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte _rewardHaoliIndex;
        /// <summary>
        /// Set to true by UpdateHaoliReward and to false by UpdateHaoliInfo, so it tells which of
        /// the two last changed a gift.
        /// </summary>
        public bool IsRewardMode;
        private bool _Tips;
        /// <summary>
        /// Until this is set to true, ShowTips stays on whenever the feature is open.
        /// </summary>
        public bool isOpend;
        public bool isFirstOpen = true;
        private bool _InvestPlanTips;
        private bool _MouthCardTips;
        private bool _HaoliTips;
        public List<PInvestment> investItems = new List<PInvestment>();
        private bool isInvestOpen;
        /// <summary>
        /// Built once when the instance is constructed: every investment config row whose price has
        /// at least one character. InvestAllGet requires a server item for each of these rows.
        /// </summary>
        private List<SysInvestmentVo> InvestList = BaseDataMgr.instance.GetDataListByType<SysInvestmentVo>().FindAll((SysInvestmentVo o) => o.price.Length > 0);
        /// <summary>
        /// End time of the running holiday activity found by UpdateActivityState, or 0 when there
        /// is none.
        /// </summary>
        private uint _timestamp;
        private bool showHHHdHolidayCelebrations;
        public bool isOpenHolidayCelebrations;
        public bool isOpenHolidayCelebrationsPayRank;

        public List<PPayActivityInfo> ActivitiesData
        {
            get
            {
                return _activitiesData;
            }
            private set
            {
                _activitiesData = value;
            }
        }


        public List<PPayRankActivity> ListPayRank
        {
            get
            {
                return _listPayRank;
            }
            private set
            {
                _listPayRank = value;
            }
        }

        public List<PSuperGift> HaoliInfo
        {
            get
            {
                return _haoliInfo;
            }
            private set
            {
                _haoliInfo = value;
            }
        }

        public uint RewardId
        {
            get
            {
                return _rewardId;
            }
            private set
            {
                _rewardId = value;
            }
        }

        public byte RewardIndex
        {
            get
            {
                return _rewardIndex;
            }
            private set
            {
                _rewardIndex = value;
            }
        }

        public uint RewardHaoliType
        {
            get
            {
                return _rewardHaoliType;
            }
            private set
            {
                _rewardHaoliType = value;
            }
        }

        public uint RewardHaoliId
        {
            get
            {
                return _rewardHaoliId;
            }
            private set
            {
                _rewardHaoliId = value;
            }
        }

        public byte RewardHaoliIndex
        {
            get
            {
                return _rewardHaoliIndex;
            }
            private set
            {
                _rewardHaoliIndex = value;
            }
        }

        public override bool ShowTips
        {
            get
            {
                // True only while the feature is open and at least one of these holds: an activity
                // reward is pending, a gift reward is pending, or isOpend is still false.
                return (((this._Tips || this._HaoliTips) || !this.isOpend) && this.IsOpen);
            }
        }

        public bool MouthCardTips
        {
            get
            {
                return this._MouthCardTips;
            }
        }

        /// <summary>
        /// Re-evaluates the level/function gate on every read rather than caching it.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return OpenLevelLimitManager.CheckOpenState(303, false);
            }
        }

        /// <summary>
        /// Null until UpdateHaoliList runs, so the gift feature counts as off before the first list
        /// arrives.
        /// </summary>
        public bool HaoLiOpen()
        {
            return ((this.HaoliInfo != null) && (this.HaoliInfo.Count > 0));
        }

        public bool IsInvestOpen
        {
            get
            {
                return this.isInvestOpen;
            }
        }

        /// <summary>
        /// Worked order: if the gate fails, the property returns true; with no items it returns
        /// false; a configured plan that has no server item gives false; then every item must be in
        /// state 2. UpdateInvestInfo and UpdateInvestInfoByBuy cache the result in isInvestOpen.
        /// </summary>
        public bool InvestAllGet
        {
            get
            {
                // When this function is not open, the plans count as fully done, which also sets
                // isInvestOpen true.
                if (!OpenLevelLimitManager.CheckOpenState(0x165, false))
                {
                    return true;
                }
                if (this.investItems.Count <= 0)
                {
                    return false;
                }
                // Matches by id against InvestList. Items the server sends that have no matching
                // config row are not checked here, but they still must pass the state-2 loop
                // below.
                for (int i = 0; i < this.InvestList.Count; i++)
                {
                    SysInvestmentVo vo = this.InvestList[i];
                    if (this.investItems.Find(o => o.id == vo.id) == null)
                    {
                        return false;
                    }
                }
                using (List<PInvestment>.Enumerator enumerator = this.investItems.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current.state != 2)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// True when nothing other than the holiday entries is left. ActivitiesData passes when it
        /// is null, empty, or holds exactly one entry, that entry being the SysHoliday 2 type.
        /// ListPayRank passes when it is null, empty, or every entry has the SysHoliday 4 type id.
        /// Example: a rank list with two entries that both have that id passes through the FindAll
        /// count check.
        /// </summary>
        public bool AllGet
        {
            get
            {
                // Throws if config row 2 is missing, even when both lists are empty.
                uint typeid = BaseDataMgr.instance.GetDataById<SysHoliday>(2).type_id;
                if ((this.ActivitiesData != null) && (this.ActivitiesData.Count > 0))
                {
                    if ((this.ActivitiesData.Count != 1) || (this.ActivitiesData.Find(o => o.id == typeid) == null))
                    {
                        return false;
                    }
                }
                if ((this.ListPayRank != null) && (this.ListPayRank.Count > 0))
                {
                    typeid = BaseDataMgr.instance.GetDataById<SysHoliday>(4).type_id;
                    if ((this.ListPayRank.Count != 1) || (this.ListPayRank.Find(o => o.id == typeid) == null))
                    {
                        // Reached when the list has several entries or lacks the id. It passes
                        // only if every entry carries the id, so any other rank activity makes the
                        // result false.
                        if (this.ListPayRank.Count != this.ListPayRank.FindAll(o => o.id == typeid).Count)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        public bool InvestPlanTips
        {
            get
            {
                return this._InvestPlanTips;
            }
        }

        /// <summary>
        /// Merges server items into investItems; an item already in the list is not added again.
        /// Contains uses the element type's equality, so an updated copy of an existing plan may be
        /// added as a second entry. After the merge it refreshes the reward tip and the cached
        /// InvestAllGet result before notifying listeners.
        /// </summary>
        public void UpdateInvestInfo(bool isUpdate, List<PInvestment> items)
        {
            foreach (PInvestment investment in items)
            {
                if (!this.investItems.Contains(investment))
                {
                    this.investItems.Add(investment);
                }
            }
            // Both values are computed after the merge, so the new items are counted.
            this._InvestPlanTips = this.HasInvestPlanReward();
            this.isInvestOpen = this.InvestAllGet;
            base.DataUpdate(this.UPDATE_INVEST_INFO);
        }

        /// <summary>
        /// Marks every cached item with this id as state 2 after a purchase, then shows the plan's
        /// configured goods in the new-items popup.
        /// </summary>
        public void UpdateInvestInfoByBuy(ushort id)
        {
            for (int i = 0; i < this.investItems.Count; i++)
            {
                if (this.investItems[i].id == id)
                {
                    this.investItems[i].state = 2;
                }
            }
            this._InvestPlanTips = this.HasInvestPlanReward();
            this.isInvestOpen = this.InvestAllGet;
            // The goods string is converted to integers, and the first two values go to
            // addOneGoods. The string must therefore give at least two numbers, or the indexing
            // throws.
            string goods = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(id).goods;
            int[] intArray = StringUtils.GetStringToInt(goods);
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods((uint)intArray[0], (uint)intArray[1], 0, 0);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            base.DataUpdate(this.UPDATE_INVEST_INFO);
        }

        /// <summary>
        /// Turns false by itself once server time reaches the stored end time, even without a new
        /// update.
        /// </summary>
        public bool ShowHHHdHolidayCelebrations
        {
            get
            {
                return (this.showHHHdHolidayCelebrations && (this._timestamp > ServerTime.Instance.Timestamp));
            }
        }

        /// <summary>
        /// Replaces the whole activity list; CheckTips must run before listeners are notified so
        /// the tip flag matches the new data.
        /// </summary>
        public void SetPayActivityInfo(List<PPayActivityInfo> activitiesData)
        {
            this.ActivitiesData = activitiesData;
            this.CheckTips();
            this.UpdateActivityState();
            base.DataUpdate(this.UPDATE_ACTIVITY);
        }

        /// <summary>
        /// Finds the activity with the SysHoliday 2 type id whose window strictly contains the
        /// current server time. When found, it records the open flag, whether its first data entry
        /// is in state 1, and its end time. It also raises HolidayCelebrationsMode.endTime if this
        /// end is later. Without a match all three values are reset.
        /// </summary>
        private void UpdateActivityState()
        {
            uint type = BaseDataMgr.instance.GetDataById<SysHoliday>(2).type_id;
            // Reads the singleton's list, not this instance's; when ActivitiesData is null this
            // throws. The bounds are strict, so an activity is closed at exactly startTime and at
            // exactly endTime.
            PPayActivityInfo prhhInfo = Singleton<InvestPlanMode>.Instance.ActivitiesData.Find(o => ((o.id == type) && (o.startTime < ServerTime.Instance.Timestamp)) && (o.endTime > ServerTime.Instance.Timestamp));
            if (prhhInfo != null)
            {
                this.isOpenHolidayCelebrations = true;
                // Only the first entry's state matters, so the matched activity must have at least
                // one data entry.
                this.showHHHdHolidayCelebrations = prhhInfo.data[0].state == 1;
                this._timestamp = prhhInfo.endTime;
                // Only ever moves the shared end time later, so a shorter activity cannot cut
                // short a longer one already recorded.
                if (prhhInfo.endTime > Singleton<HolidayCelebrationsMode>.Instance.endTime)
                {
                    Singleton<HolidayCelebrationsMode>.Instance.endTime = prhhInfo.endTime;
                }
            }
            else
            {
                this.isOpenHolidayCelebrations = false;
                this.showHHHdHolidayCelebrations = false;
                this._timestamp = 0;
            }
        }

        /// <summary>
        /// Stores the gift list and sorts each gift's entries by ascending index. It raises no
        /// DataUpdate; only the tip flag is refreshed. The list must be non-null because Count is
        /// read straight away.
        /// </summary>
        public void UpdateHaoliList(List<PSuperGift> info)
        {
            this.HaoliInfo = info;
            for (int i = 0; i < this.HaoliInfo.Count; i++)
            {
                this.HaoliInfo[i].data.Sort(new Comparison<PSuperGiftData>(this.SortGift));
            }
            this.CheckHaoliTips();
        }

        /// <summary>
        /// Replaces the ranking list, recomputes the rank-activity open flag, then notifies with
        /// UPDATE_PAYTOPLIST.
        /// </summary>
        public void UpdatePayTopList(List<PPayRankActivity> list)
        {
            this.ListPayRank = list;
            this.UpdataActivity();
            base.DataUpdate(this.UPDATE_PAYTOPLIST);
        }

        /// <summary>
        /// Works like UpdateActivityState for the SysHoliday 4 type. It only sets the open flag and
        /// extends HolidayCelebrationsMode.endTime, and leaves _timestamp alone.
        /// </summary>
        private void UpdataActivity()
        {
            uint type = BaseDataMgr.instance.GetDataById<SysHoliday>(4).type_id;
            PPayRankActivity hdInfo = Singleton<InvestPlanMode>.Instance.ListPayRank.Find(o => ((o.id == type) && (o.startTime < ServerTime.Instance.Timestamp)) && (o.endTime > ServerTime.Instance.Timestamp));
            if (hdInfo != null)
            {
                this.isOpenHolidayCelebrationsPayRank = true;
                if (hdInfo.endTime > Singleton<HolidayCelebrationsMode>.Instance.endTime)
                {
                    Singleton<HolidayCelebrationsMode>.Instance.endTime = hdInfo.endTime;
                }
            }
            else
            {
                this.isOpenHolidayCelebrationsPayRank = false;
            }
        }

        /// <summary>
        /// Applies server count and state to one entry, matching the gift by id and then the entry
        /// by index. Only the first match at each level is changed because of the breaks.
        /// RewardHaoliType/Id are set even when no entry matches the index, while RewardHaoliIndex
        /// then keeps its old value.
        /// </summary>
        public void UpdateHaoliInfo(uint id, byte index, byte count, byte state)
        {
            for (int i = 0; i < this.HaoliInfo.Count; i++)
            {
                if (this.HaoliInfo[i].id == id)
                {
                    this.RewardHaoliType = this.HaoliInfo[i].type;
                    this.RewardHaoliId = this.HaoliInfo[i].id;
                    for (int j = 0; j < this.HaoliInfo[i].data.Count; j++)
                    {
                        if (this.HaoliInfo[i].data[j].index == index)
                        {
                            this.RewardHaoliIndex = index;
                            this.HaoliInfo[i].data[j].count = count;
                            this.HaoliInfo[i].data[j].state = state;
                            break;
                        }
                    }
                    break;
                }
            }
            // Marks this as a purchase/info update rather than a reward claim before listeners
            // read the reward fields.
            this.IsRewardMode = false;
            this.CheckHaoliTips();
            base.DataUpdate(this.UPDATE_HAOLI_REWARD);
        }

        /// <summary>
        /// Copies limit and vip onto matching entries. It does not recompute tips or raise a
        /// DataUpdate, so listeners see the new limits only on their next refresh.
        /// </summary>
        public void UpdateHaoliLimit(List<PSuperGiftLimit> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                this.UpdateHaoliLimitOne(list[i]);
            }
        }

        /// <summary>
        /// Same two-level lookup as UpdateHaoliInfo, by gift id then by entry index, stopping at
        /// the first match. Requires HaoliInfo to be non-null.
        /// </summary>
        private void UpdateHaoliLimitOne(PSuperGiftLimit limit)
        {
            for (int i = 0; i < this.HaoliInfo.Count; i++)
            {
                if (this.HaoliInfo[i].id == limit.id)
                {
                    for (int j = 0; j < this.HaoliInfo[i].data.Count; j++)
                    {
                        if (this.HaoliInfo[i].data[j].index == limit.index)
                        {
                            this.HaoliInfo[i].data[j].limit = limit.limit;
                            this.HaoliInfo[i].data[j].vip = limit.vip;
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Records which entry was claimed and resets its state to STATE_CAN_BUY (0), so it no
        /// longer raises the gift tip.
        /// </summary>
        public void UpdateHaoliReward(uint id, byte index)
        {
            for (int i = 0; i < this.HaoliInfo.Count; i++)
            {
                if (this.HaoliInfo[i].id == id)
                {
                    this.RewardHaoliType = this.HaoliInfo[i].type;
                    this.RewardHaoliId = this.HaoliInfo[i].id;
                    for (int j = 0; j < this.HaoliInfo[i].data.Count; j++)
                    {
                        if (this.HaoliInfo[i].data[j].index == index)
                        {
                            this.RewardHaoliIndex = index;
                            this.HaoliInfo[i].data[j].state = STATE_CAN_BUY;
                            if (this.RewardHaoliType == BUY_TYPE_DIAMAND)
                            {
                                // Diamond-type gifts raise the count by one, capped at the limit.
                                // Example: limit 3, count 2 gives 3; count 3 stays 3. The sum is
                                // computed as int and cast back to byte.
                                this.HaoliInfo[i].data[j].count = (byte)Math.Min((int)this.HaoliInfo[i].data[j].limit, this.HaoliInfo[i].data[j].count + 1);
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            // Lets listeners tell a reward claim apart from UpdateHaoliInfo, which clears this
            // flag.
            this.IsRewardMode = true;
            this.CheckHaoliTips();
            base.DataUpdate(this.UPDATE_HAOLI_REWARD);
        }

        /// <summary>
        /// Orders gift entries by ascending index; entries with equal index compare as 0, and
        /// List.Sort does not keep their order.
        /// </summary>
        public int SortGift(PSuperGiftData x, PSuperGiftData y)
        {
            if (x.index < y.index)
            {
                return -1;
            }
            if (x.index > y.index)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Patches the cached activities from a delta list: a matching activity gets the new value,
        /// and each listed index gets the new state. The two repeatable single-recharge types also
        /// get the new times. Updates for unknown ids or indexes are skipped. Tips and holiday
        /// state are recomputed, but no DataUpdate is raised here.
        /// </summary>
        public void UpdatePayActivityInfo(List<PPayActivityUpdate> info)
        {
            // Before SetPayActivityInfo has run there is nothing to patch, so the deltas are
            // dropped.
            if (this.ActivitiesData == null)
            {
                return;
            }
            using (List<PPayActivityUpdate>.Enumerator enumerator2 = info.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    PPayActivityUpdate update = enumerator2.Current;
                    using (List<PPayActivityInfo>.Enumerator enumerator = this.ActivitiesData.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            PPayActivityInfo prhdActivity = enumerator.Current;
                            if (prhdActivity.id == update.id)
                            {
                                prhdActivity.value = update.value;
                                using (List<PPayIndexState>.Enumerator enumerator3 = update.state.GetEnumerator())
                                {
                                    while (enumerator3.MoveNext())
                                    {
                                        PPayIndexState info2 = enumerator3.Current;
                                        using (List<PPayData>.Enumerator enumerator4 = prhdActivity.data.GetEnumerator())
                                        {
                                            while (enumerator4.MoveNext())
                                            {
                                                PPayData d = enumerator4.Current;
                                                if (d.index == info2.index)
                                                {
                                                    // Only these two types carry a times count worth
                                                    // copying; for all other types only the state
                                                    // changes.
                                                    ActivitiesView.ActivitiesType type = (ActivitiesView.ActivitiesType)prhdActivity.type;
                                                    if ((type == ActivitiesView.ActivitiesType.DanBiChongZhiChongFu) || (type == ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu))
                                                    {
                                                        d.times = info2.times;
                                                        d.state = info2.state;
                                                        break;
                                                    }
                                                    d.state = info2.state;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
            this.CheckTips();
            this.UpdateActivityState();
        }

        /// <summary>
        /// Records the claimed activity and index, then sets that entry to state 2 locally without
        /// waiting for a full refresh. ActivitiesData must be non-null here, as it is enumerated
        /// without a check.
        /// </summary>
        public void GetPayActivityReward(uint id, byte index)
        {
            this.RewardId = id;
            this.RewardIndex = index;
            using (List<PPayActivityInfo>.Enumerator enumerator = this.ActivitiesData.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PPayActivityInfo prhdActivity = enumerator.Current;
                    if (prhdActivity.id == this.RewardId)
                    {
                        using (List<PPayData>.Enumerator enumerator2 = prhdActivity.data.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                PPayData d = enumerator2.Current;
                                if (d.index == this.RewardIndex)
                                {
                                    // State 2 is not 1, so the recomputed tip below no longer
                                    // counts this entry.
                                    d.state = 2;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }
            this.CheckTips();
            this.UpdateActivityState();
            base.DataUpdate(this.UPDATE_ACTIVITIES_REWARD);
        }

        /// <summary>
        /// Sets _Tips when any activity other than the SysHoliday 2 one has a data entry in state
        /// 1, and returns at the first such entry. The holiday activity is left out here; its state
        /// 1 is tracked by showHHHdHolidayCelebrations instead.
        /// </summary>
        private void CheckTips()
        {
            this._Tips = false;
            if (this.ActivitiesData != null)
            {
                uint tpye = BaseDataMgr.instance.GetDataById<SysHoliday>(2).type_id;
                using (List<PPayActivityInfo>.Enumerator enumerator = this.ActivitiesData.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PPayActivityInfo act = enumerator.Current;
                        if (act.id != tpye)
                        {
                            using (List<PPayData>.Enumerator enumerator2 = act.data.GetEnumerator())
                            {
                                while (enumerator2.MoveNext())
                                {
                                    PPayData d = enumerator2.Current;
                                    if (d.state == 1)
                                    {
                                        this._Tips = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when any item in the same config group as this plan is in state 1. Unknown groups
        /// give an empty list and false.
        /// </summary>
        public bool HasInvestPlanReward(uint id)
        {
            List<PInvestment> listPlan = this.getListPlanById(id);
            if ((listPlan != null) && (listPlan.Count > 0))
            {
                for (int i = 0; i < listPlan.Count; i++)
                {
                    if (listPlan[i].state == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same test as the overload above, over every cached item regardless of group; the result
        /// is cached in _InvestPlanTips.
        /// </summary>
        public bool HasInvestPlanReward()
        {
            if ((this.investItems != null) && (this.investItems.Count > 0))
            {
                for (int i = 0; i < this.investItems.Count; i++)
                {
                    if (this.investItems[i].state == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Per-activity version of CheckTips. It does not skip the holiday activity, so it can
        /// return true for an id that CheckTips ignores.
        /// </summary>
        public bool CheckActivityTips(uint id)
        {
            if (this.ActivitiesData != null)
            {
                using (List<PPayActivityInfo>.Enumerator enumerator = this.ActivitiesData.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PPayActivityInfo prhdActivity = enumerator.Current;
                        if (prhdActivity.id == id)
                        {
                            using (List<PPayData>.Enumerator enumerator2 = prhdActivity.data.GetEnumerator())
                            {
                                while (enumerator2.MoveNext())
                                {
                                    PPayData d = enumerator2.Current;
                                    if (d.state == 1)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Per-gift version of the Haoli tip: true when the gift with this id has any entry in
        /// STATE_CAN_REWARD.
        /// </summary>
        public bool CheckHaoliTips(uint id)
        {
            if (this.HaoliInfo != null)
            {
                using (List<PSuperGift>.Enumerator enumerator = this.HaoliInfo.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PSuperGift gift = enumerator.Current;
                        if (gift.id == id)
                        {
                            using (List<PSuperGiftData>.Enumerator enumerator2 = gift.data.GetEnumerator())
                            {
                                while (enumerator2.MoveNext())
                                {
                                    PSuperGiftData d = enumerator2.Current;
                                    if (d.state == STATE_CAN_REWARD)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets _HaoliTips when any entry of any gift is in STATE_CAN_REWARD, stopping at the first
        /// one found; a null list leaves it false.
        /// </summary>
        private void CheckHaoliTips()
        {
            this._HaoliTips = false;
            if (this.HaoliInfo != null)
            {
                using (List<PSuperGift>.Enumerator enumerator = this.HaoliInfo.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PSuperGift gift = enumerator.Current;
                        using (List<PSuperGiftData>.Enumerator enumerator2 = gift.data.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                PSuperGiftData d = enumerator2.Current;
                                if (d.state == STATE_CAN_REWARD)
                                {
                                    this._HaoliTips = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the month-card tip from the daily goals in DailyGoalIdList. Any goal in state 1
        /// sets it, and missing goals are ignored.
        /// </summary>
        public void CheckMouthCardTips()
        {
            this._MouthCardTips = false;
            using (List<uint>.Enumerator enumerator = this.DailyGoalIdList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    uint dailyGoalId = enumerator.Current;
                    // In TW_CHECK mode, goal 0x12 is not checked, so only the other listed ids can
                    // raise the tip.
                    if ((GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK) && (dailyGoalId == 0x12))
                    {
                        continue;
                    }
                    PDailyGoal dailyGoal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal((byte)dailyGoalId);
                    // The loop does not stop early, but the flag is only ever set to true after
                    // being cleared, so the result is the same.
                    if ((dailyGoal != null) && (dailyGoal.state == 1))
                    {
                        this._MouthCardTips = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list of cached items whose config row shares this plan's group, including
        /// the plan itself if it is cached. Config rows must exist for planId and for each item's
        /// id, since their group fields are read directly.
        /// </summary>
        public List<PInvestment> getListPlanById(uint planId)
        {
            SysInvestmentVo vo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(planId);
            List<PInvestment> list = new List<PInvestment>();
            if (this.investItems.Count > 0)
            {
                for (int i = 0; i < this.investItems.Count; i++)
                {
                    SysInvestmentVo vo2 = BaseDataMgr.instance.GetDataById<SysInvestmentVo>((uint)this.investItems[i].id);
                    // Grouping is by config group, not by id. Example: if plans 1, 2 and 3 are all
                    // in group 3, asking for plan 2 returns the cached items for all three.
                    if (vo.group == vo2.group)
                    {
                        list.Add(this.investItems[i]);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// True only when the group has at least one item and every item is in state 2. An empty
        /// group returns false, not true.
        /// </summary>
        public bool HastPlanRewardGetAll(uint id)
        {
            bool flag = false;
            List<PInvestment> listPlan = this.getListPlanById(id);
            if ((listPlan != null) && (listPlan.Count > 0))
            {
                for (int i = 0; i < listPlan.Count; i++)
                {
                    if (listPlan[i].state == 2)
                    {
                        flag = true;
                        continue;
                    }
                    return false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Only plans in group 3 whose need parses to 3 can be overdue; for any other plan the
        /// result is false. need must be an integer string, or int.Parse throws.
        /// </summary>
        public bool HastPlanRewardIsOverdue(uint id)
        {
            bool flag = false;
            SysInvestmentVo dataById = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(id);
            if ((dataById.group == 3) && (int.Parse(dataById.need) == 3))
            {
                List<PInvestment> listPlan = this.getListPlanById(id);
                if ((listPlan != null) && (listPlan.Count > 0))
                {
                    for (int i = 0; i < listPlan.Count; i++)
                    {
                        // An item passes when its n equals the plan's type and its state is not 1,
                        // or when its n is already past the type. Example with type 5: items n=5
                        // state 2 and n=6 state 0 give true; any item with n=4 gives false.
                        if (((listPlan[i].n == dataById.type) && (listPlan[i].state != 1)) || (listPlan[i].n > dataById.type))
                        {
                            flag = true;
                            continue;
                        }
                        return false;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Rank list kinds; this member is not read anywhere in this class.
        /// </summary>
        public enum TopPayType
        {
            Recharge = 1,
            Cost = 2
        }
    }
}
