/*
 * Keeps the player's owned wardrobe entries grouped into five categories and applies server
 * messages to them: full or per-category refreshes, equip changes, expiry, strengthening,
 * enchanting and infusion. Each change raises one of the numbered update codes through DataUpdate
 * so listeners can redraw. Entries within an hour of expiring are queued and offered one at a time
 * as select-one alerts on map 10000, and a vp_Timer is rearmed for the next entry to reach that
 * window. The red-dot flag is recomputed lazily, and attribute totals, active suits and fight
 * points are derived from configuration tables. InitConfig must run before the item lookups, and
 * RegistHandler hooks the map change that releases the first prompt.
 */
namespace Com.Game.Module.Closet
{
    using com.game.module.map;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.utils;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Shared through Singleton&lt;ClosetMode&gt;; several methods read the singleton instead of
    /// this, so they assume this object is that instance.
    /// </summary>
    internal class ClosetMode : BaseMode<ClosetMode>
    {
        /// <summary>
        /// Replaced as a whole by UpdateInfuseCostInfo and stays null until the first call.
        /// </summary>
        public List<PWardrobePourCost> ListInfuseCostInfo { get; private set; }

        /// <summary>
        /// Recomputed lazily: checkRedTips runs only when NeedReCheckTips is set, and the cached
        /// result is returned until the flag is raised again.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                // The flag is cleared through the field, not the property, so reading ShowTips
                // does not raise UPDATE_RED_TIPS again.
                if (this.NeedReCheckTips)
                {
                    this._needReCheckTips = false;
                    this._isShowTips = this.checkRedTips();
                }

                return this._isShowTips;
            }
        }

        public bool NeedReCheckTips
        {
            get
            {
                return this._needReCheckTips;
            }

            set
            {
                // Setting the flag, true or false, raises UPDATE_RED_TIPS, so listeners can read
                // ShowTips and trigger the recheck.
                this._needReCheckTips = value;
                this.DataUpdate(this.UPDATE_RED_TIPS);
            }
        }

        /// <summary>
        /// Numeric codes passed to DataUpdate, which let listeners tell which part of the data
        /// changed; they are assigned in the constructor.
        /// </summary>
        public readonly int UPDATE_1;

        public readonly int UPDATE_2;

        public readonly int UPDATE_6;

        public byte UPDATE_INFUSE_COST_INFO;

        public byte UPDATE_INFUSE;

        public readonly int UPDATE_RED_TIPS;

        private bool _isShowTips;

        private bool _needReCheckTips;

        /// <summary>
        /// Holds one list per category, created in the constructor. A wardrobe type with no key
        /// here makes the indexer throw KeyNotFoundException in UpdateInfo.
        /// </summary>
        public Dictionary<ClosetDataType, List<PWardrobe>> closetInfo;

        /// <summary>
        /// Filled by InitConfig with every item that GoodsConst.isClosetItem accepts;
        /// GetActiveNeedGoodsId searches it.
        /// </summary>
        public List<com.game.data.SysItemVo> SysClosetItemList;

        public List<com.game.data.SysItemVo> SysFumoDebrisList;

        /// <summary>
        /// True while an expiry alert is open, so notice shows at most one alert at a time.
        /// </summary>
        private bool isShow;

        /// <summary>
        /// Ids already offered in an alert; nothing shown here clears it, so an id is offered at
        /// most once per instance.
        /// </summary>
        private readonly List<uint> listIdNoticed;

        private bool isFirst;

        /// <summary>
        /// FIFO queue of ids whose entry is within an hour of expiring and has not yet been shown.
        /// </summary>
        private readonly List<uint> listNoticeIds;

        /// <summary>
        /// Ids whose expiry is still being watched by the timer; expired, permanent or already
        /// queued entries are removed from it.
        /// </summary>
        private readonly Dictionary<uint, uint> timePass;

        /// <summary>
        /// Between updates this holds the delay of the last scheduled closetDelayHandler timer, in
        /// the same units as expire and the server timestamp; uint.MaxValue means nothing is
        /// pending.
        /// </summary>
        private uint expireMin;

        public static byte Fashion_Max_Star = 10;

        public ClosetMode()
        {
            this.UPDATE_1 = 1;
            this.UPDATE_2 = 2;
            this.UPDATE_6 = 6;
            this.UPDATE_INFUSE_COST_INFO = 7;
            this.UPDATE_INFUSE = 8;
            this.UPDATE_RED_TIPS = 10;
            // Starts true so the first ShowTips read computes the flag.
            this._needReCheckTips = true;
            this.closetInfo = new Dictionary<ClosetDataType, List<PWardrobe>>
                                 {
                                     {
                                         ClosetDataType.god,
                                         new List<PWardrobe>()
                                     },
                                     {
                                         ClosetDataType.fashion,
                                         new List<PWardrobe>()
                                     },
                                     {
                                         ClosetDataType.wing,
                                         new List<PWardrobe>()
                                     },
                                     {
                                         ClosetDataType.photoframe,
                                         new List<PWardrobe>()
                                     },
                                     {
                                         ClosetDataType.bubbles,
                                         new List<PWardrobe>()
                                     }
                                 };
            this.listIdNoticed = new List<uint>();
            // Makes the first notice call a no-op, unless a map change has cleared the flag first.
            this.isFirst = true;
            this.listNoticeIds = new List<uint>();
            this.timePass = new Dictionary<uint, uint>();
            this.expireMin = uint.MaxValue;
        }

        /// <summary>
        /// Must run after the configuration tables are loaded and before CanActive or
        /// GetActiveNeedGoodsId, which enumerate SysClosetItemList and fail while it is null.
        /// </summary>
        public void InitConfig()
        {
            this.SysFumoDebrisList = new List<com.game.data.SysItemVo>();
            this.SysClosetItemList = new List<com.game.data.SysItemVo>();
            foreach (com.game.data.SysItemVo i in com.game.manager.BaseDataMgr.instance.GetDicByType<com.game.data.SysItemVo>().Values)
            {
                // An item lands in the debris list when it is type 20 and subtype 3, or when its
                // id is 100086; the same item can also go into the closet list.
                if (@i.type == 20 && @i.subtype == 3 || @i.id == 100086L)
                {
                    this.SysFumoDebrisList.Add(i);
                }

                if (com.game.consts.GoodsConst.isClosetItem((uint)@i.id))
                {
                    this.SysClosetItemList.Add(i);
                }
            }
        }

        /// <summary>
        /// Type 0 replaces every category with the message's list. Any other type merges the listed
        /// entries into that one category. In both cases the lists are re-sorted, the expiry watch
        /// is rebuilt and listeners are notified.
        /// </summary>
        internal void UpdateInfo(WardrobeInfoMsg_72_1 message)
        {
            if (message.type == 0)
            {
                // All five lists are cleared first, so entries missing from a full refresh are
                // dropped.
                foreach (var i in this.closetInfo.Values)
                {
                    i.Clear();
                }

                foreach (var wardrobe in message.list)
                {
                    var type = (ClosetDataType)wardrobe.type;
                    this.closetInfo[type].Add(wardrobe);
                    // While the player's current WingId is in WingAdvancedIdList, every wing
                    // already added is marked unequipped after each wing is inserted, so no wing
                    // entry stays equipped.
                    if (type == ClosetDataType.wing
                        && Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingNewMode>.Instance.WingAdvancedIdList
                               .IndexOf(com.game.vo.MeVo.instance.WingId) != -1)
                    {
                        for (var k = 0; k < this.closetInfo[type].Count; k++)
                        {
                            this.closetInfo[type][k].isEquip = false;
                        }
                    }

                    // Zero restarts the watch for this id; updateNotice then drops it again if it
                    // is permanent or expired.
                    this.timePass[wardrobe.id] = 0u;
                }

                foreach (var list in this.closetInfo.Values)
                {
                    list.Sort(this.sort);
                }
            }
            else
            {
                var closetDataType = (ClosetDataType)message.type;
                foreach (var wardrobe in message.list)
                {
                    // The lookup searches every category, but the removal below touches only the
                    // message's category. An id found elsewhere is therefore added here without
                    // leaving its old list.
                    var myWardrobe = this.getMyWardrobe(wardrobe.id);
                    if (myWardrobe == null)
                    {
                        this.closetInfo[closetDataType].Add(wardrobe);
                    }
                    else
                    {
                        this.closetInfo[closetDataType].Remove(myWardrobe);
                        this.closetInfo[closetDataType].Add(wardrobe);
                    }

                    this.timePass[wardrobe.id] = 0u;
                }

                this.closetInfo[closetDataType].Sort(this.sort);
            }

            // Rebuilds the expiry queue and timer before listeners see UPDATE_1, so any prompt is
            // based on the new data.
            this.updateNotice();
            this.DataUpdate(this.UPDATE_1);
            this.NeedReCheckTips = true;
        }

        /// <summary>
        /// Each call adds another subscription, so it is meant to be called once.
        /// </summary>
        internal void RegistHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += this.changeMap;
        }

        /// <summary>
        /// Reacts only to code 40010 sent by MapMode. Clearing isFirst before calling notice means
        /// this call can show a prompt, and later notice calls are no longer skipped.
        /// </summary>
        private void changeMap(object sender, int code)
        {
            if (sender == Singleton<MapMode>.Instance && code == 40010)
            {
                this.isFirst = false;
                this.notice();
            }
        }

        /// <summary>
        /// Shows at most one expiry alert. Either button clears isShow and calls notice again, so
        /// queued ids are offered one after another. Nothing is shown off map 10000 or while an
        /// alert is open; the queue is kept for a later call.
        /// </summary>
        private void notice()
        {
            // The first call after construction only consumes the flag, which holds prompts back
            // until the initial data has arrived.
            if (this.isFirst)
            {
                this.isFirst = false;
                return;
            }

            if (this.listNoticeIds.Count > 0 && 10000u == com.game.MapParser.Instance.MapId && !this.isShow)
            {
                var id = this.listNoticeIds[0];
                this.listNoticeIds.RemoveAt(0);
                // An id offered before is discarded and the next one is tried at once. The
                // recursion ends when the queue is empty.
                if (this.listIdNoticed.Contains(id))
                {
                    this.notice();
                    return;
                }

                this.listIdNoticed.Add(id);
                // Set before the alert opens, so a notice call made while it is up returns without
                // showing a second one.
                this.isShow = true;
                var wardrobeVo =
                    com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysWardrobeVo>(id);
                var content = string.Format(LanguageManager.GetWord("ClosetMode_100"), wardrobeVo.name, wardrobeVo.renew);
                ConfirmMgr.Instance.ShowSelectOneAlert(
                    content, "SELECT_ONE",
                    delegate
                        {
                            // The first button sends request4 for this id before the queue moves
                            // on.
                            Singleton<ClosetControl>.Instance.request4(id);
                            this.isShow = false;
                            this.notice();
                        }, LanguageManager.GetWord("ClosetMode_200"),
                    delegate
                        {
                            this.isShow = false;
                            this.notice();
                        }, LanguageManager.GetWord("ClosetMode_300"));
            }
        }

        /// <summary>
        /// Sorts every entry into one of three groups. Expired and permanent entries stop being
        /// watched. Entries with one hour or less left are queued for notice. The rest feed
        /// expireMin, which ends as the earliest expire among them.
        /// </summary>
        private void updateNotice()
        {
            this.expireMin = uint.MaxValue;
            foreach (var i in this.closetInfo.Values)
            {
                foreach (var j in i)
                {
                    if (this.IsOutDate(@j) || this.isForeverCloset(@j.id))
                    {
                        this.timePass.Remove(@j.id);
                    }
                    else if ((long)@j.expire - ServerTime.Instance.Timestamp <= 3600L)
                    {
                        if (this.listNoticeIds.Contains(@j.id) == false)
                        {
                            this.listNoticeIds.Add(@j.id);
                        }
                    }
                    else
                    {
                        var expire = @j.expire;
                        if (expire < this.expireMin)
                        {
                            this.expireMin = expire;
                        }
                    }
                }
            }

            this.notice();
            // Any pending closetDelayHandler timer is cancelled, so only one is scheduled even
            // after repeated updates.
            vp_Timer.CancelAll("closetDelayHandler");
            if (this.expireMin != uint.MaxValue)
            {
                // Turns the earliest absolute expire into the wait until one hour before it. For
                // example, expire 10000 at time 5000 gives 10000 - 5000 - 3600 = 1400.
                this.expireMin = this.expireMin - (uint)ServerTime.Instance.Timestamp - 3600u;
                vp_Timer.In(this.expireMin, this.closetDelayHandler);
            }
        }

        /// <summary>
        /// Timer callback. It adds the elapsed delay to every watched id, then re-checks only the
        /// watched entries. Entries now inside the one-hour window are queued and leave timePass;
        /// for the rest it finds the next delay and reschedules itself.
        /// </summary>
        private void closetDelayHandler()
        {
            // The keys are copied first because the dictionary is written inside the loop, and
            // changing a Dictionary during enumeration throws.
            var list = new List<uint>(this.timePass.Keys);
            foreach (var id in list)
            {
                this.timePass[id] += this.expireMin;
            }

            // Reset so the loop finds the smallest remaining delay; if none is left, no timer is
            // rescheduled.
            this.expireMin = uint.MaxValue;
            foreach (var i in this.closetInfo.Values)
            {
                foreach (var j in i)
                {
                    if (this.timePass.ContainsKey(@j.id))
                    {
                        // Here the remaining time is measured against the current server
                        // time. Once an item is queued for notice, it leaves timePass, so
                        // later timer ticks never reconsider it.
                        if ((long)@j.expire - ServerTime.Instance.Timestamp <= 3600L)
                        {
                            if (this.listNoticeIds.Contains(@j.id) == false)
                            {
                                this.listNoticeIds.Add(@j.id);
                            }

                            this.timePass.Remove(@j.id);
                        }
                        else
                        {
                            // This subtracts the current time from the stored expire in unsigned
                            // arithmetic. It relies on the branch above having already taken every
                            // item whose remaining time is one hour or less.
                            var delay = @j.expire - (uint)ServerTime.Instance.Timestamp
                                        - 3600u;
                            if (delay < this.expireMin)
                            {
                                this.expireMin = delay;
                            }
                        }
                    }
                }
            }

            this.notice();
            if (this.expireMin != uint.MaxValue)
            {
                vp_Timer.In(this.expireMin, this.closetDelayHandler);
            }
        }

        /// <summary>
        /// Comparison for List.Sort. An equipped entry comes first, and otherwise entries are
        /// ordered by ascending expire. Example: two unequipped entries with expire 100 and 250
        /// give (int)(100 - 250) = -150, so the first one sorts ahead.
        /// </summary>
        private int sort(PWardrobe a, PWardrobe b)
        {
            if (a.isEquip != b.isEquip)
            {
                // Returns 1 when only b is equipped, putting b first, and -1 when only a is
                // equipped.
                return b.isEquip ? 1 : -(a.isEquip ? 1 : 0);
            }

            return (int)(a.expire - b.expire);
        }

        /// <summary>
        /// Equipping an entry unequips every other entry in its category, so at most one stays
        /// equipped there. Unequipping changes only the given entry. An unknown id is ignored
        /// without a notification.
        /// </summary>
        internal void UpdateEquiped(uint id, bool isEquiped)
        {
            var myWardrobe = this.getMyWardrobe(id);
            if (myWardrobe != null)
            {
                var type = (ClosetDataType)myWardrobe.type;
                if (isEquiped)
                {
                    foreach (var j in this.closetInfo[type])
                    {
                        j.isEquip = false;
                    }
                }

                myWardrobe.isEquip = isEquiped;
                // Re-sorted so the equipped entry moves to the front of its list.
                this.closetInfo[type].Sort(this.sort);
                this.DataUpdate(this.UPDATE_2);
            }
        }

        /// <summary>
        /// Updates only the stored time and notifies; the list order and the expiry timer are left
        /// unchanged.
        /// </summary>
        internal void UpdateExpire(uint id, uint expire)
        {
            var myWardrobe = this.getMyWardrobe(id);
            if (myWardrobe != null)
            {
                myWardrobe.expire = expire;
                this.DataUpdate(this.UPDATE_1);
                this.NeedReCheckTips = true;
            }
        }

        /// <summary>
        /// Copies the new expire, experience and level from the message. Crossing into level 7 also
        /// shows a message and re-sorts the category.
        /// </summary>
        internal void UpdateStren(WardrobeStrenMsg_72_5 message)
        {
            var myWardrobe = this.getMyWardrobe(message.id);
            if (myWardrobe != null)
            {
                var reachedLevel7 = false;
                // Compared before strenLvl is overwritten. Going from 6 to 7 sets the flag; a
                // repeat message at 7 does not.
                if (@message.strenLvl == 7 && myWardrobe.strenLvl < 7)
                {
                    reachedLevel7 = true;
                }

                myWardrobe.expire = @message.expire;
                myWardrobe.strenExp = @message.strenExp;
                myWardrobe.strenLvl = @message.strenLvl;
                if (reachedLevel7)
                {
                    var wardrobeVo =
                        com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysWardrobeVo>(myWardrobe.id);
                    MessageManager.Show(
                        wardrobeVo.name + LanguageManager.GetWord("ClosetMode_400"), MessageManager.ShowType.NORMAL);
                    this.closetInfo[(ClosetDataType)myWardrobe.type].Sort(this.sort);
                }

                this.DataUpdate(this.UPDATE_1);
                this.NeedReCheckTips = true;
            }
        }

        /// <summary>
        /// Replaces the enchant list with the given list and raises UPDATE_6; unknown ids are
        /// ignored.
        /// </summary>
        internal void UpdateFumo(uint id, List<PWardrobeEnchant> enchantAttr)
        {
            var myWardrobe = this.getMyWardrobe(id);
            if (myWardrobe != null)
            {
                myWardrobe.enchantAttr = enchantAttr;
                this.DataUpdate(this.UPDATE_6);
            }
        }

        /// <summary>
        /// True only when the entry is not owned yet and at least one of its activating items is in
        /// the bag.
        /// </summary>
        public bool CanActive(uint id)
        {
            if (this.IsOwn(id) == false)
            {
                var goodsId = this.GetActiveNeedGoodsId(id);
                if (goodsId > 0u)
                {
                    return Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(goodsId, -1) > 0;
                }
            }

            return false;
        }

        /// <summary>
        /// Linear scan of SysClosetItemList. It returns the first item whose other field names this
        /// wardrobe id, and 0 when none does.
        /// </summary>
        public uint GetActiveNeedGoodsId(uint id)
        {
            foreach (var item in this.SysClosetItemList)
            {
                var closetId = this.getClosetIdFromItemOhter(item);
                if (closetId == id)
                {
                    return (uint)item.id;
                }
            }

            return 0u;
        }

        /// <summary>
        /// Strips leading '[' characters, keeps the text before the first comma and parses it. For
        /// example, "[1004,1]" becomes "1004,1", then "1004", then 1004. Text that is not a number
        /// makes uint.Parse throw.
        /// </summary>
        public uint getClosetIdFromItemOhter(com.game.data.SysItemVo i)
        {
            return uint.Parse(i.other.TrimStart(new[] { '[' }).Split(new[] { ',' })[0]);
        }

        /// <summary>
        /// Returns false for goods that are not closet items. Otherwise it parses the wardrobe id
        /// from the item's other field, as getClosetIdFromItemOhter does, and checks ownership of
        /// that id.
        /// </summary>
        public bool IsOwnById(uint goodsId)
        {
            if (com.game.consts.GoodsConst.isClosetItem(goodsId) == false)
            {
                return false;
            }

            var itemVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(goodsId);
            var parts = itemVo.other.TrimStart(new[] { '[' }).Split(new[] { ',' });
            if (parts != null)
            {
                if (parts.Length > 0)
                {
                    var id = uint.Parse(parts[0]);
                    return this.IsOwn(id);
                }
            }

            return false;
        }

        public bool IsOwn(uint id)
        {
            return this.getMyWardrobe(id) != null;
        }

        /// <summary>
        /// Searches all categories in dictionary order and returns the first entry with the id, or
        /// null.
        /// </summary>
        public PWardrobe getMyWardrobe(uint id)
        {
            foreach (var i in this.closetInfo.Values)
            {
                foreach (var j in i)
                {
                    if (j.id == id)
                    {
                        return j;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// An expire of 0 marks a permanent entry; ids that are not owned return false.
        /// </summary>
        public bool isForeverCloset(uint id)
        {
            var myWardrobe = this.getMyWardrobe(id);
            return myWardrobe != null && myWardrobe.expire == 0u;
        }

        private bool checkRedTips()
        {
            return this.checkFashionNeedRedTips() || this.checkWingNeedRedTips();
        }

        public bool checkFashionNeedRedTips()
        {
            return this.UpdateHHHd(ClosetDataType.fashion);
        }

        /// <summary>
        /// Always false here; checkRedTips does not consult it.
        /// </summary>
        public bool checkLightWeaponNeedRedTips()
        {
            return false;
        }

        public bool checkWingNeedRedTips()
        {
            return this.UpdateHHHd(ClosetDataType.wing);
        }

        /// <summary>
        /// Returns true as soon as one entry in the category can be strengthened: the player has
        /// enough gold and enough of the required goods, and the entry has not expired. The first
        /// entry whose requirement array is empty ends the scan with false.
        /// </summary>
        private bool UpdateHHHd(ClosetDataType type)
        {
            var list = Singleton<ClosetMode>.Instance.closetInfo.ContainsKey(type)
                           ? Singleton<ClosetMode>.Instance.closetInfo[type]
                           : new List<PWardrobe>();
            foreach (var i in list)
            {
                if (i != null)
                {
                    // The strengthening row is looked up by the entry's current level.
                    var strenVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysWardrobeStr>(
                        (uint)i.strenLvl);
                    // Type 1 reads goods_re1, type 2 reads goods_re2, and any other type reads
                    // goods_re3. Index 0 is the goods id and index 1 the count needed.
                    var needGoods = @i.type == 1 ? strenVo.goods_re1 :
                                    @i.type == 2 ? strenVo.goods_re2 : strenVo.goods_re3;
                    if (needGoods.Length == 0)
                    {
                        return false;
                    }

                    var count = (uint)Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(
                        needGoods[0], -1);
                    if (com.game.vo.MeVo.instance.gold >= strenVo.gold_re && needGoods[1] <= count
                                                                          && !Singleton<ClosetMode>.Instance.IsOutDate(i))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns one of four texts: the permanent text for expire 0, the expired text, the
        /// remaining time formatted by TimeUtil, or a fallback for ids that are not owned.
        /// </summary>
        public string GetClosetTimeDesc(uint id)
        {
            var myWardrobe = this.getMyWardrobe(id);
            if (myWardrobe != null)
            {
                if (myWardrobe.expire == 0u)
                {
                    return LanguageManager.GetWord("ClosetMode_500");
                }

                return this.IsOutDate(myWardrobe)
                           ? LanguageManager.GetWord("ClosetMode_600")
                           : TimeUtil.GetTimeDdHhmmss2(
                               (int)((long)myWardrobe.expire - ServerTime.Instance.Timestamp));
            }

            return LanguageManager.GetWord("ClosetMode_700");
        }

        /// <summary>
        /// Permanent entries (expire 0) and null never count as expired. Otherwise the entry is
        /// expired once the server time is strictly past expire.
        /// </summary>
        public bool IsOutDate(PWardrobe data)
        {
            return data != null && data.expire > 0u
                                && (long)data.expire - ServerTime.Instance.Timestamp < 0L;
        }

        /// <summary>
        /// Wraps the name in an NGUI-style color tag that ends with [-].
        /// </summary>
        public string GetClosetName(string name)
        {
            return string.Format("[5b3818]{0}[-]", name);
        }

        /// <summary>
        /// Adds the first strenLv strengthening bonuses to the base value at att[1]. For example,
        /// level 3 gives att[1] + str[0] + str[1] + str[2]. The level must not exceed the length of
        /// str.
        /// </summary>
        public uint GetClosetBaseAttr(uint id, byte strenLv)
        {
            var dataById = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysWardrobeVo>(id);
            var num = dataById.att[1];
            for (var i = 0; i < (int)strenLv; i++)
            {
                num += dataById.str[i];
            }

            return num;
        }

        /// <summary>
        /// Uses the owned entry's strengthening level, or 0 when the id is not owned.
        /// </summary>
        public uint GetClosetBaseAttr(uint id)
        {
            var myWardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            return this.GetClosetBaseAttr(id, myWardrobe == null ? (byte)0 : myWardrobe.strenLvl);
        }

        public string GetFumoAttrDesc(PWardrobeEnchant i)
        {
            // Percentage values are stored in hundredths and divided as integers, so 1250 shows as
            // "12%".
            var valueText = i.isPerc ? i.val / 100u + "%" : i.val.ToString();
            return string.Format(
                ColorUtils.GetEquipColor(i.color, VoUtils.RoleAttrFormat1((int)i.type, valueText)));
        }

        /// <summary>
        /// effect[0] is the attribute type, effect[1] == 1 marks a percentage, and effect[2] is the
        /// value.
        /// </summary>
        public string GetSuitEffectDesc(com.game.data.SysWardrobeSuit i)
        {
            var value = i.effect[1] == 1 ? i.effect[2] / 100u + "%" : i.effect[2].ToString();
            return VoUtils.RoleAttrFormat1((int)i.effect[0], value);
        }

        /// <summary>
        /// A suit counts for the player's job when every id in its form is owned and not expired. A
        /// suit whose form list is empty therefore always counts.
        /// </summary>
        public List<com.game.data.SysWardrobeSuit> GetActiveSuit()
        {
            var list = new List<com.game.data.SysWardrobeSuit>();
            foreach (com.game.data.SysWardrobeSuit sysWardrobeSuit in com.game.manager.BaseDataMgr.instance
                                           .GetDicByType<com.game.data.SysWardrobeSuit>().Values)
            {
                if (sysWardrobeSuit.job == com.game.vo.MeVo.instance.job)
                {
                    var complete = true;
                    var form = sysWardrobeSuit.form;
                    foreach (var i in form)
                    {
                        var myWardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(@i);
                        if (myWardrobe == null
                            || Singleton<ClosetMode>.Instance.IsOutDate(myWardrobe))
                        {
                            complete = false;
                            break;
                        }
                    }

                    if (complete)
                    {
                        list.Add(sysWardrobeSuit);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Adds up the attributes of every non-expired entry, then adds each active suit's raw
        /// effect[2] value under its attribute type, without the percentage conversion used for
        /// display.
        /// </summary>
        public Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> GetTotalAttrDic()
        {
            var dictionary = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
            foreach (var list in this.closetInfo.Values)
            {
                foreach (var j in list)
                {
                    if (this.IsOutDate(@j) == false)
                    {
                        this.GetAttrDic(dictionary, @j);
                    }
                }
            }

            foreach (var sysWardrobeSuit in this.GetActiveSuit())
            {
                DicAddValue(
                    dictionary, (Assets.Scripts.com.game.consts.PropertyConst)sysWardrobeSuit.effect[0],
                    (int)sysWardrobeSuit.effect[2]);
            }

            return dictionary;
        }

        /// <summary>
        /// Adds value to the existing total for the key, or inserts it when the key is absent.
        /// </summary>
        private static void DicAddValue(
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dic,
            Assets.Scripts.com.game.consts.PropertyConst key, int value)
        {
            if (dic.ContainsKey(key))
            {
                dic[key] += value;
                return;
            }

            dic.Add(key, value);
        }

        /// <summary>
        /// Adds one entry's attributes into dic, creating a dictionary when dic is null. It returns
        /// the dictionary, or null when the entry is null.
        /// </summary>
        private Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> GetAttrDic(
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dic, PWardrobe j)
        {
            if (dic == null)
            {
                dic = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
            }

            if (j != null)
            {
                var wardrobeVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysWardrobeVo>(j.id);
                // Types other than 1, 2 and 3 take only the fixed [attribute, value] pairs from
                // att_2, with no strengthening or enchant bonus.
                if (@j.type != 1 && @j.type != 2 && @j.type != 3)
                {
                    for (var k = 0; k < wardrobeVo.att_2.Length; k++)
                        DicAddValue(
                            dic, (Assets.Scripts.com.game.consts.PropertyConst)wardrobeVo.att_2[k][0],
                            (int)wardrobeVo.att_2[k][1]);
                    return dic;
                }

                // Types 1 to 3 add the base-plus-strengthening value under the attribute type at
                // att[0]. The level comes from the owned entry with this id.
                DicAddValue(
                    dic, (Assets.Scripts.com.game.consts.PropertyConst)wardrobeVo.att[0],
                    (int)this.GetClosetBaseAttr(@j.id));
                for (var l = 0; l < j.enchantAttr.Count; l++)
                {
                    var pwardrobeEnchant = j.enchantAttr[l];
                    // Each enchant value is boosted by the matching infusion amount, where 10000
                    // stands for 100%, and rounded up. For example, val 200 with pour 2500 gives a
                    // rate of 0.25 and 200 + ceil(50) = 250. Enchants with no matching infusion
                    // get no bonus.
                    var pourRate = l < j.pourList.Count ? j.pourList[l] / 10000f : 0f;
                    DicAddValue(
                        dic, (Assets.Scripts.com.game.consts.PropertyConst)pwardrobeEnchant.type,
                        (int)(pwardrobeEnchant.val + Math.Ceiling((double)((float)pwardrobeEnchant.val * pourRate))));
                }

                return dic;
            }

            return null;
        }

        /// <summary>
        /// Scores one entry from a fresh attribute dictionary, so suit bonuses and other entries
        /// are not included; null gives 0.
        /// </summary>
        public uint GetFightPoint(PWardrobe j)
        {
            if (j != null)
            {
                return com.game.consts.GoodsConst.CalcFightPoint(this.GetAttrDic(null, j), true);
            }

            return 0u;
        }

        /// <summary>
        /// Maps jobs 1, 2 and 3 to fixed fashion ids, and returns 0 for any other job.
        /// </summary>
        public uint GetMarryFashionID(int job)
        {
            if (job == 1)
            {
                return 1004u;
            }

            if (job == 2)
            {
                return 1005u;
            }

            if (job == 3)
            {
                return 1006u;
            }

            return 0u;
        }

        /// <summary>
        /// The id must be owned, because the entry found for it is used directly.
        /// </summary>
        public void UpdateInfuse(uint id, List<ushort> list)
        {
            var myWardrobe = this.getMyWardrobe(id);
            // Adds the deltas element by element and appends slots the entry does not have yet.
            // For example, deltas [5, 3] on pourList [10] give [15, 3].
            for (var i = 0; i < list.Count; i++)
            {
                if (i >= myWardrobe.pourList.Count)
                {
                    myWardrobe.pourList.Add(list[i]);
                }
                else
                {
                    myWardrobe.pourList[i] += list[i];
                }
            }

            // Listeners get the id and the deltas, not the new totals.
            this.DataUpdateWithParam(
                this.UPDATE_INFUSE,
                new com.game.Public.core.Tuple<uint, List<ushort>> { item1 = id, item2 = list });
        }

        /// <summary>
        /// Stores the list reference as given, then raises UPDATE_INFUSE_COST_INFO.
        /// </summary>
        internal void UpdateInfuseCostInfo(List<PWardrobePourCost> list)
        {
            this.ListInfuseCostInfo = list;
            this.DataUpdate(this.UPDATE_INFUSE_COST_INFO);
        }
    }
}
