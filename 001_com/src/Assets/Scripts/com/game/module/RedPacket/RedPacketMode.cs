/*
 * Keeps the client-side red packet state and tells listeners when it changes. Server messages
 * arrive through the Update methods, which store or page in the data and then call DataUpdate with
 * one of the UPDATE_CODE values. RobOver changes the stored records after a grab: it clears the
 * tip, sets the receive state on the detail and list records, and counts the receiver on the
 * matching sent packet. Free and pay packets are kept apart: each has its own detail record and
 * tip list. Every member first checks its static DelegateBridge, and when one is set it hands the
 * whole call to that bridge and skips the built-in body.
 */
namespace Assets.Scripts.com.game.module.RedPacket
{
    using global::com.game.module.SystemData;
    using global::com.game.module.test;
    using global::com.game.vo;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using System.Diagnostics;
    using XLua;

    /// <summary>
    /// Singleton-style data model built on BaseMode; views read its public fields and react to the
    /// codes it passes to DataUpdate.
    /// </summary>
    internal class RedPacketMode : BaseMode<RedPacketMode>
    {
        /// <summary>
        /// Event codes given to DataUpdate: 0 money, 1 own info, 3 tip lists, 4 packet details, 5
        /// bless words, 6 luck listing, 7 sent list, 8 received list.
        /// </summary>
        public readonly int UPDATE_CODE_0 = 0;
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;
        /// <summary>
        /// Backing store for RedPacketMoney, hidden from the debugger view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint redPacketMoney;
        /// <summary>
        /// Created up front so lookups and paging work before the first server message replaces
        /// these.
        /// </summary>
        public RedPacketInfoMsg_54_1 MyRedPacketInfo = new RedPacketInfoMsg_54_1();
        public RedPacketSendInfoMsg_54_7 SendMsg = new RedPacketSendInfoMsg_54_7();
        public RedPacketRecvInfoMsg_54_8 RecvMsg = new RedPacketRecvInfoMsg_54_8();
        /// <summary>
        /// Bless words keyed by packet id; a later write for the same id replaces the earlier one.
        /// </summary>
        public Dictionary<uint, string> BlessWordsDic = new Dictionary<uint, string>();
        /// <summary>
        /// Last opened free-packet detail, which RobOver updates when its id matches the grabbed
        /// packet.
        /// </summary>
        public PRecvRedPacket recvRedPacket = new PRecvRedPacket();
        /// <summary>
        /// Last opened pay-packet detail, kept apart from recvRedPacket so the two kinds don't
        /// overwrite each other.
        /// </summary>
        public PRecvRedPacket recvPayRedPacket = new PRecvRedPacket();
        /// <summary>
        /// Pages of one packet's luck listing; a first page or a different packet replaces it, the
        /// next page of the same packet is merged in.
        /// </summary>
        public RedPacketShowRoleLuckMsg_54_6 EveryOneLuckyData;
        public List<uint> RedPacketTipsIdList = new List<uint>();
        /// <summary>
        /// Pay-packet tips: key is the packet id, val is checked against the server timestamp and
        /// expires the tip once it is earlier.
        /// </summary>
        public List<PKeyValue> PayRedPacketTipsIdList = new List<PKeyValue>();
        /// <summary>
        /// One bridge per method or accessor; the two UpdateRedPacketDetails overloads each have
        /// their own.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_ShowTips;
        private static DelegateBridge __Hotfix0_set_ShowTips;
        private static DelegateBridge __Hotfix0_get_ShowMainViewTips;
        private static DelegateBridge __Hotfix0_get_RedPacketMoney;
        private static DelegateBridge __Hotfix0_set_RedPacketMoney;
        private static DelegateBridge __Hotfix0_UpdateRedPacketMoney;
        private static DelegateBridge __Hotfix0_UpdateMyRedPacketInfo;
        private static DelegateBridge __Hotfix0_UpdateRedPakectTipsList;
        private static DelegateBridge __Hotfix0_UpdatePayRedPakectTipsList;
        private static DelegateBridge __Hotfix0_UpdateRedPacketDetails;
        private static DelegateBridge __Hotfix1_UpdateRedPacketDetails;
        private static DelegateBridge __Hotfix0_UpdateBlessWords;
        private static DelegateBridge __Hotfix0_UpdateEveryOneLucky;
        private static DelegateBridge __Hotfix0_updateBlessWordsDic;
        private static DelegateBridge __Hotfix0_UpdateSendRedPacketList;
        private static DelegateBridge __Hotfix0_UpdateRecvRedPacketList;
        private static DelegateBridge __Hotfix0_RemoveRedPacketTipsData;
        private static DelegateBridge __Hotfix0_RemovePayRedPacketTipsData;
        private static DelegateBridge __Hotfix0_RemoveAllRedPacketTips;
        private static DelegateBridge __Hotfix0_RobOver;
        private static DelegateBridge __Hotfix0_GetSendDataById;
        private static DelegateBridge __Hotfix0_GetRecvDataById;
        private static DelegateBridge __Hotfix0_GetTypeDesc;
        private static DelegateBridge __Hotfix0_AllGetRedPacket;

        /// <summary>
        /// Field initializers run before this body, so the default lists and messages exist whether
        /// or not a bridge is set.
        /// </summary>
        public RedPacketMode()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        /// <summary>
        /// The list argument reaches only the bridge; the built-in body clears both tip lists and
        /// raises no update event.
        /// </summary>
        public void AllGetRedPacket(List<PKeyValue> list)
        {
            DelegateBridge bridge = __Hotfix0_AllGetRedPacket;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, list);
                return;
            }
            this.RedPacketTipsIdList.Clear();
            this.PayRedPacketTipsIdList.Clear();
        }

        /// <summary>
        /// Linear search of the sent pages loaded so far; returns the first packet with this id, or
        /// null if it isn't loaded.
        /// </summary>
        public PSendRedPacket GetSendDataById(uint id)
        {
            DelegateBridge bridge = __Hotfix0_GetSendDataById;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1057(this, id);
            }
            foreach (PSendRedPacket packet in this.SendMsg.list)
            {
                if (packet.packetId == id)
                {
                    return packet;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search over the received pages loaded so far; null means the id isn't in
        /// RecvMsg.list.
        /// </summary>
        public PRecvRedPacket GetRecvDataById(uint id)
        {
            DelegateBridge bridge = __Hotfix0_GetRecvDataById;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1058(this, id);
            }
            foreach (PRecvRedPacket packet in this.RecvMsg.list)
            {
                if (packet.packetId == id)
                {
                    return packet;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps each of the four packet types to its text by language key; any other type value
        /// returns null.
        /// </summary>
        public string GetTypeDesc(RedPacketType type)
        {
            DelegateBridge bridge = __Hotfix0_GetTypeDesc;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp1059(this, type);
            }
            string word = null;
            switch (type)
            {
                case RedPacketType.World:
                    word = LanguageManager.GetWord("RedPacketMode_100", new string[0]);
                    break;

                case RedPacketType.Guild:
                    word = LanguageManager.GetWord("RedPacketMode_200", new string[0]);
                    break;

                case RedPacketType.WorldChongzhi:
                    word = LanguageManager.GetWord("RedPacketMode_300", new string[0]);
                    break;

                case RedPacketType.GuildChongzhi:
                    word = LanguageManager.GetWord("RedPacketMode_400", new string[0]);
                    break;
            }
            return word;
        }

        /// <summary>
        /// Clears only the free-packet tips; pay tips stay and still count in ShowMainViewTips.
        /// </summary>
        public void RemoveAllRedPacketTips()
        {
            DelegateBridge bridge = __Hotfix0_RemoveAllRedPacketTips;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                this.RedPacketTipsIdList.Clear();
                base.DataUpdate(this.UPDATE_CODE_3);
            }
        }

        /// <summary>
        /// Looks for the first pay tip whose key matches id, removes it and raises code 3; if none
        /// matches, nothing changes and no event is raised.
        /// </summary>
        public void RemovePayRedPacketTipsData(uint id)
        {
            DelegateBridge bridge = __Hotfix0_RemovePayRedPacketTipsData;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp99(this, id);
                return;
            }
            int num = 0;
            while (true)
            {
                if (num >= this.PayRedPacketTipsIdList.Count)
                {
                    break;
                }
                if (this.PayRedPacketTipsIdList[num].key == id)
                {
                    this.PayRedPacketTipsIdList.Remove(this.PayRedPacketTipsIdList[num]);
                    base.DataUpdate(this.UPDATE_CODE_3);
                    // Stops after the first match, so a second tip with the same key is left in
                    // place.
                    break;
                }
                num++;
            }
        }

        /// <summary>
        /// Removes the first occurrence of id from the free tip list and raises code 3 only when
        /// something was removed.
        /// </summary>
        public void RemoveRedPacketTipsData(uint id)
        {
            DelegateBridge bridge = __Hotfix0_RemoveRedPacketTipsData;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp99(this, id);
                return;
            }
            int num = 0;
            while (true)
            {
                if (num >= this.RedPacketTipsIdList.Count)
                {
                    break;
                }
                if (this.RedPacketTipsIdList[num] == id)
                {
                    this.RedPacketTipsIdList.Remove(this.RedPacketTipsIdList[num]);
                    base.DataUpdate(this.UPDATE_CODE_3);
                    break;
                }
                num++;
            }
        }

        /// <summary>
        /// Applies a finished grab: clears the tip, then marks every local copy of the packet with
        /// the result. A zero money marks state 3; a positive amount marks state 2 and stores the
        /// amount in diam.
        /// </summary>
        public void RobOver(uint id, uint money, bool isPayRedPacket = false)
        {
            DelegateBridge bridge = __Hotfix0_RobOver;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp552(this, id, money, isPayRedPacket);
                return;
            }
            // The flag picks which tip list is cleaned, so a pay packet id is never searched in
            // the free list.
            if (isPayRedPacket)
            {
                this.RemovePayRedPacketTipsData(id);
            }
            else
            {
                this.RemoveRedPacketTipsData(id);
            }
            if (!isPayRedPacket)
            {
                if ((this.recvRedPacket != null) && (this.recvRedPacket.packetId == id))
                {
                    if (money <= 0)
                    {
                        this.recvRedPacket.recvState = 3;
                    }
                    else
                    {
                        this.recvRedPacket.recvState = 2;
                        this.recvRedPacket.diam = money;
                    }
                }
            }
            else if ((this.recvPayRedPacket != null) && (this.recvPayRedPacket.packetId == id))
            {
                if (money <= 0)
                {
                    this.recvPayRedPacket.recvState = 3;
                }
                else
                {
                    this.recvPayRedPacket.recvState = 2;
                    this.recvPayRedPacket.diam = money;
                }
                Singleton<RedPacketRobView>.Instance.OpenView(this.recvPayRedPacket);
            }
            // Mirrors the result into the loaded received list and raises code 8 only if the
            // packet is among the pages already loaded.
            PRecvRedPacket recvDataById = this.GetRecvDataById(id);
            if (recvDataById != null)
            {
                if (money <= 0)
                {
                    recvDataById.recvState = 3;
                }
                else
                {
                    recvDataById.recvState = 2;
                    recvDataById.diam = money;
                }
                base.DataUpdate(this.UPDATE_CODE_8);
            }
            // Counts one more receiver on the player's own sent packet, if it is loaded.
            PSendRedPacket sendDataById = this.GetSendDataById(id);
            if (sendDataById != null)
            {
                sendDataById.recvNum += 1;
                // Caps the count at the packet total; for example packetNum 5 with recvNum already
                // 5 becomes 6 and is set back to 5.
                if (sendDataById.packetNum < sendDataById.recvNum)
                {
                    sendDataById.recvNum = sendDataById.packetNum;
                }
                base.DataUpdate(this.UPDATE_CODE_7);
            }
            // When the open free detail belongs to this player and is the grabbed packet, a new
            // record built from it and the player's data is appended to the received list. This
            // check reads recvRedPacket whatever isPayRedPacket is.
            if ((this.recvRedPacket.roleId == MeVo.instance.Id) && (this.recvRedPacket.packetId == id))
            {
                PRecvRedPacket item = new PRecvRedPacket {
                    packetId = id,
                    type = this.recvRedPacket.type,
                    time = this.recvRedPacket.time,
                    packetNum = this.recvRedPacket.packetNum,
                    roleId = MeVo.instance.Id,
                    job = MeVo.instance.job,
                    name = MeVo.instance.Name,
                    diam = money
                };
                if (money <= 0)
                {
                    item.recvState = 3;
                }
                else
                {
                    item.recvState = 2;
                    item.diam = money;
                }
                this.RecvMsg.list.Add(item);
                base.DataUpdate(this.UPDATE_CODE_8);
            }
        }

        /// <summary>
        /// Stores the bless words for the packet, then raises code 5.
        /// </summary>
        public void UpdateBlessWords(RedPacketBlessWordsMsg_54_5 data)
        {
            DelegateBridge bridge = __Hotfix0_UpdateBlessWords;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
            else
            {
                this.updateBlessWordsDic(data.packetId, data.blessWords);
                base.DataUpdate(this.UPDATE_CODE_5);
            }
        }

        /// <summary>
        /// Takes one page of the luck listing and stores it by replacing or merging with the paging
        /// rule below.
        /// </summary>
        public void UpdateEveryOneLucky(RedPacketShowRoleLuckMsg_54_6 msg)
        {
            DelegateBridge bridge = __Hotfix0_UpdateEveryOneLucky;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msg);
            }
            else
            {
                // Accepted when the message is page 1, is for another packet, or is the next page
                // of the stored packet. For example, stored packet 7 page 2: packet 7 page 3 is
                // merged, packet 7 page 2 again is dropped, packet 9 page 4 replaces it. A dropped
                // page raises no event.
                if (((msg.page == 1) || (msg.packetId != this.EveryOneLuckyData.packetId)) || ((this.EveryOneLuckyData.page + 1) == msg.page))
                {
                    // Merge case: same packet and not page 1, so the header fields are refreshed
                    // and the rows appended after the rows already held.
                    if ((msg.page != 1) && (msg.packetId == this.EveryOneLuckyData.packetId))
                    {
                        this.EveryOneLuckyData.page = msg.page;
                        this.EveryOneLuckyData.totalPage = msg.totalPage;
                        this.EveryOneLuckyData.bestId = msg.bestId;
                        this.EveryOneLuckyData.recvNum = msg.recvNum;
                        this.EveryOneLuckyData.totalNum = msg.totalNum;
                        this.EveryOneLuckyData.list.AddRange(msg.list);
                    }
                    else
                    {
                        // Replace case: the incoming message object itself becomes the stored
                        // listing, and later pages append into its list.
                        this.EveryOneLuckyData = msg;
                    }
                    base.DataUpdate(this.UPDATE_CODE_6);
                }
            }
        }

        /// <summary>
        /// Replaces the player's own packet info as a whole and raises code 1.
        /// </summary>
        public void UpdateMyRedPacketInfo(RedPacketInfoMsg_54_1 data)
        {
            DelegateBridge bridge = __Hotfix0_UpdateMyRedPacketInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
            else
            {
                this.MyRedPacketInfo = data;
                base.DataUpdate(this.UPDATE_CODE_1);
            }
        }

        /// <summary>
        /// Appends every entry to the pay tips with no duplicate check, then raises code 3 once
        /// even for an empty list.
        /// </summary>
        public void UpdatePayRedPakectTipsList(List<PKeyValue> list)
        {
            DelegateBridge bridge = __Hotfix0_UpdatePayRedPakectTipsList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, list);
            }
            else
            {
                using (List<PKeyValue>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PKeyValue current = enumerator.Current;
                        this.PayRedPacketTipsIdList.Add(current);
                    }
                }
                base.DataUpdate(this.UPDATE_CODE_3);
            }
        }

        /// <summary>
        /// Received list paging: page 1 replaces the whole message, the next page is appended, and
        /// any other page is ignored without an event. For example, with page 2 loaded, page 3
        /// appends, while page 5 or page 2 again is dropped.
        /// </summary>
        public void UpdateRecvRedPacketList(RedPacketRecvInfoMsg_54_8 msg)
        {
            DelegateBridge bridge = __Hotfix0_UpdateRecvRedPacketList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msg);
                return;
            }
            if (msg.page == 1)
            {
                this.RecvMsg = msg;
            }
            else if (this.RecvMsg.page + 1 != msg.page)
            {
                return;
            }
            else
            {
                this.RecvMsg.page = msg.page;
                this.RecvMsg.totalPage = msg.totalPage;
                this.RecvMsg.list.AddRange(msg.list);
            }
            base.DataUpdate(this.UPDATE_CODE_8);
        }

        /// <summary>
        /// Stores a free packet's detail as the current one. Any state other than 1 removes its
        /// tip; then the bless words are saved and code 4 is raised.
        /// </summary>
        public void UpdateRedPacketDetails(Proto.RedPacketPacketInfoMsg_54_4 data)
        {
            DelegateBridge bridge = __Hotfix0_UpdateRedPacketDetails;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
            else
            {
                this.recvRedPacket = data.packet;
                if (data.packet.recvState != 1)
                {
                    this.RemoveRedPacketTipsData(data.packet.packetId);
                }
                this.updateBlessWordsDic(data.packet.packetId, data.packet.blessWords);
                base.DataUpdate(this.UPDATE_CODE_4);
            }
        }

        /// <summary>
        /// Pay packet counterpart: same steps on the pay detail and pay tip list, and it also opens
        /// the rob view with the packet.
        /// </summary>
        public void UpdateRedPacketDetails(PayRedPacketPacketDetailMsg_113_5 data)
        {
            DelegateBridge bridge = __Hotfix1_UpdateRedPacketDetails;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, data);
            }
            else
            {
                this.recvPayRedPacket = data.packet;
                if (data.packet.recvState != 1)
                {
                    this.RemovePayRedPacketTipsData(data.packet.packetId);
                }
                this.updateBlessWordsDic(data.packet.packetId, data.packet.blessWords);
                base.DataUpdate(this.UPDATE_CODE_4);
                Singleton<RedPacketRobView>.Instance.OpenView(data.packet);
            }
        }

        /// <summary>
        /// Sets the money through the private setter so its bridge applies, then raises code 0.
        /// </summary>
        public void UpdateRedPacketMoney(uint num)
        {
            DelegateBridge bridge = __Hotfix0_UpdateRedPacketMoney;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp99(this, num);
            }
            else
            {
                this.RedPacketMoney = num;
                base.DataUpdate(this.UPDATE_CODE_0);
            }
        }

        /// <summary>
        /// Replaces the tip list with the caller's list object rather than copying it, so later
        /// removals here change that list.
        /// </summary>
        public void UpdateRedPakectTipsList(List<uint> list)
        {
            DelegateBridge bridge = __Hotfix0_UpdateRedPakectTipsList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, list);
            }
            else
            {
                this.RedPacketTipsIdList = list;
                base.DataUpdate(this.UPDATE_CODE_3);
            }
        }

        /// <summary>
        /// Sent list paging works like UpdateRecvRedPacketList: page 1 replaces, the next page
        /// appends, and other pages are dropped without raising code 7.
        /// </summary>
        public void UpdateSendRedPacketList(RedPacketSendInfoMsg_54_7 msg)
        {
            DelegateBridge bridge = __Hotfix0_UpdateSendRedPacketList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(this, msg);
            }
            else
            {
                if (msg.page == 1)
                {
                    this.SendMsg = msg;
                }
                else if (this.SendMsg.page + 1 != msg.page)
                {
                    return;
                }
                else
                {
                    this.SendMsg.page = msg.page;
                    this.SendMsg.totalPage = msg.totalPage;
                    this.SendMsg.list.AddRange(msg.list);
                }
                base.DataUpdate(this.UPDATE_CODE_7);
            }
        }

        /// <summary>
        /// The indexer set adds a new key or overwrites an existing one, so repeated ids never
        /// throw.
        /// </summary>
        private void updateBlessWordsDic(uint key, string value)
        {
            DelegateBridge bridge = __Hotfix0_updateBlessWordsDic;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp147(this, key, value);
            }
            else
            {
                this.BlessWordsDic[key] = value;
            }
        }

        /// <summary>
        /// Reading this also prunes expired pay tips, then reports whether any free or pay tip
        /// remains.
        /// </summary>
        public bool ShowMainViewTips
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_ShowMainViewTips;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp34(this);
                }
                for (int i = 0; i < this.PayRedPacketTipsIdList.Count; i++)
                {
                    // Expiry is val earlier than the server timestamp; an entry equal to it is
                    // kept.
                    if (this.PayRedPacketTipsIdList[i].val < ServerTime.Instance.Timestamp)
                    {
                        this.PayRedPacketTipsIdList.Remove(this.PayRedPacketTipsIdList[i]);
                        // Stepping back after a removal makes the next entry, now shifted into
                        // this index, get checked. For example, with tips [val 90, val 200] and
                        // timestamp 100, the first is removed, i returns to 0, and the second is
                        // then kept.
                        i--;
                    }
                }
                return ((this.RedPacketTipsIdList.Count > 0) || (this.PayRedPacketTipsIdList.Count > 0));
            }
        }

        /// <summary>
        /// Without a bridge, both get and set pass through to BaseMode's ShowTips unchanged.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_ShowTips;
                return ((bridge == null) ? base.ShowTips : bridge.__Gen_Delegate_Imp34(this));
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_ShowTips;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp42(this, value);
                }
                else
                {
                    base.ShowTips = value;
                }
            }
        }

        /// <summary>
        /// The setter is private, so in this class the amount changes only through
        /// UpdateRedPacketMoney, which also raises code 0.
        /// </summary>
        public uint RedPacketMoney
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_RedPacketMoney;
                return ((bridge == null) ? this.redPacketMoney : bridge.__Gen_Delegate_Imp56(this));
            }
            private set
            {
                DelegateBridge bridge = __Hotfix0_set_RedPacketMoney;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp99(this, value);
                }
                else
                {
                    this.redPacketMoney = value;
                }
            }
        }
    }
}
