/*
 * Keeps the client-side copy of the player's guild state and sends every guild request to the
 * server. Outgoing calls build a Module_31 message and pass it to Send. Server replies come back
 * through the Update* methods, which store or merge the data and then call DataUpdate with one
 * UPDATE_* code so open views can refresh. Paged lists (members, member pages by type, log) work
 * the same way: page 1 replaces the stored copy, later pages are appended, and the next request
 * asks for the stored page plus one. UpdateGuildId drops all per-guild caches when the player's
 * guild changes. NeedReCheckTips tells ShowTips to recompute its marker.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The player's guild (module 31): the guilds and member lists the server sent, the own
    /// guild's applications, log, depot, skills, prayer, dice, welfare, hiring, the robber and the
    /// guild task. Requests go out through Module_31; GuildControl hands the replies to the
    /// Update* methods, which raise the UPDATE_* codes on dataUpdated.
    /// </summary>
    public class GuildMode : BaseMode<GuildMode>
    {
        /// <summary>
        /// These codes go to DataUpdate so listeners can tell which part changed. Some codes are
        /// shared: UpdateGuildMembers, UpdateMembersJoin and UpdateMembersLeave all raise
        /// UPDATE_GUILD_MEMBERS, and UpdateFund reuses UPDATE_HIRING.
        /// </summary>
        public readonly int UPDATE_GUILD_INFO = 1;
        public readonly int UPDATE_GUILD_MEMBERS = 2;
        public readonly int UPDATE_GUILD_MEMBERS2 = 3;
        public readonly int UPDATE_OTHERGUILD_LIST = 4;
        public readonly int UPDATE_FIND_GUILD = 5;
        public readonly int UPDATE_GUILD_ID_CHANGED = 6;
        public readonly int UPDATE_ONEKEY_APPLY = 7;
        public readonly int UPDATE_VERIFY_LIST = 8;
        public readonly int UPDATE_MEMBER_MANAGER = 9;
        public readonly int UPDATE_LOG_LIST = 10;
        public readonly int UPDATE_DEVOTION = 11;
        public readonly int UPDATE_CONTRIBUTION = 12;
        public readonly int UPDATE_GUILD_SKILL_INFO = 13;
        public readonly int UPDATE_GUILD_SKILL_LEARN = 14;
        public readonly int UPDATE_QIFU = 15;
        public readonly int UPDATE_GIFT_INFO = 16;
        public readonly int UPDATE_LUCK_DICE = 17;
        public readonly int UPDATE_DEPOT_ITEM = 18;
        public readonly int UPDATE_DEPOT_AUCTION = 19;
        public readonly int UPDATE_DELETE_DEPOT_ITEM = 20;
        public readonly int UPDATE_GUILD_LEVEL_UP = 21;
        public readonly int UPDATE_HIRING = 22;
        public readonly int UPDATE_GUILD_ROBBER_ISPOEN = 23;
        public readonly int UPDATE_MTASK_INFO = 24;
        public readonly int UPDATE_MTASK_SCORE = 25;
        public readonly int UPDATE_GUILD_DUNGE_GRAY = 26;

        /// <summary>
        /// Basic info keyed by guild id, for the own guild and any other guild that was looked up.
        /// UpdateGuildInfo fills it, and nothing here removes entries. UpdateLevelUp and UpdateFund
        /// patch the own guild's entry in place.
        /// </summary>
        private readonly Dictionary<uint, GuildBasicInfoMsg_31_6> guildItems = new Dictionary<uint, GuildBasicInfoMsg_31_6>();
        /// <summary>
        /// Member lists keyed by guild id, with pages merged by UpdateGuildMembers.
        /// CheckMemberInfos may store an empty placeholder here before the reply arrives.
        /// UpdateGuildId removes the old guild's entry when the player's guild changes.
        /// </summary>
        private readonly Dictionary<uint, GuildMemberListMsg_31_7> guildMembers = new Dictionary<uint, GuildMemberListMsg_31_7>();
        /// <summary>Member pages asked for by type (1 gift boxes, 2 team copy, 3 wedding invites).</summary>
        private readonly Dictionary<byte, GuildBoxRoleMsg_31_53> memberLists = new Dictionary<byte, GuildBoxRoleMsg_31_53>();
        /// <summary>
        /// Robber map data keyed by npc id and read by GetRobberStr. Each reply overwrites the
        /// entry for that npc, and entries are never removed.
        /// </summary>
        private readonly Dictionary<uint, GuildRobberMapInfoMsg_31_56> robberMapInfos = new Dictionary<uint, GuildRobberMapInfoMsg_31_56>();
        /// <summary>
        /// Backing cache for initGuildSkills. It stays null until the first read.
        /// </summary>
        private uint[] _initGuildSkills;
        /// <summary>
        /// Last computed ShowTips result. It is only valid while NeedReCheckTips is false.
        /// </summary>
        private bool _showTips;
        /// <summary>
        /// Set by UpdateNewApply. Cleared by NewApply and by a full list in UpdateVerifyList.
        /// </summary>
        private bool hasNewApply;
        /// <summary>
        /// Guild task state from UpdateMTaskState. 0 means closed, 1 means open and matching, and
        /// any other non-zero value means open but not matching.
        /// </summary>
        private byte mTaskState;

        public GuildOtherListMsg_31_8 GuildOtherList;
        public List<PGuildBase> FindGuildList;
        /// <summary>
        /// Guild ids returned by the one-key apply reply. The whole list is replaced on each reply.
        /// </summary>
        public List<uint> ApplyGuidIds;
        public List<PGuildApplyMember> VerifyList;
        public GuildLogMsg_31_15 LogData;
        public List<PGuildItem> DepotItems;
        /// <summary>
        /// Id of the last depot item deleted, kept so listeners of UPDATE_DELETE_DEPOT_ITEM know
        /// which cell went away.
        /// </summary>
        public uint DelDepotItemId;
        public List<uint> GuildSkills;
        /// <summary>
        /// The next-level skill id from the latest learn reply, not the id that was sent.
        /// </summary>
        public uint LearnSkillId;
        public GuildWelfareMsg_31_45 GiftInfo;
        public GuildShakeInfoMsg_31_47 LuckDiceInfo;
        /// <summary>
        /// Role ids that were given a gift box, without duplicates. UpdateGuildId clears it when
        /// the guild changes.
        /// </summary>
        public List<ulong> GrantRoles = new List<ulong>();
        /// <summary>
        /// Target and new position from the last management reply. They are stored even when no
        /// member list is cached.
        /// </summary>
        public ulong ManagerRoleId;
        public byte ManagerPos;
        /// <summary>
        /// Devotion is set by both UpdateDevotion overloads, but totalDevotion only by the
        /// two-argument one.
        /// </summary>
        public uint Devotion;
        public uint totalDevotion;
        public uint totalDevotionLimit;
        public uint contribution;
        public byte prayTimes;
        public byte maxPrayTimes;
        /// <summary>
        /// Position value copied from the pray info reply.
        /// </summary>
        public byte Pos;
        public byte hiringTimes;
        public uint hiringCost;
        public uint worshipedTime;
        public uint worshipReward;
        public bool RobberIsOpen;
        public uint MTaskScore;
        /// <summary>Server time (seconds) when the guild task ends.</summary>
        public int MTaskTime;
        public ushort AnimalPrayCount;
        public float LastApplyRefreshTime;
        public float LastApplyClearTime;
        /// <summary>
        /// Starts true so the first ShowTips read computes the marker. Every method that changes
        /// one of its inputs sets this flag again.
        /// </summary>
        public bool NeedReCheckTips = true;

        public bool IsMTaskOpened
        {
            // Any non-zero state counts as open, so IsMTaskMatch implies IsMTaskOpened.
            get { return mTaskState != 0; }
        }

        public bool IsMTaskMatch
        {
            get { return mTaskState == 1; }
        }

        /// <summary>The guild skills' first levels, in skill id order: the slots not learned yet.</summary>
        public uint[] initGuildSkills
        {
            get
            {
                // Built once on first read. Later changes to the skill table are not picked up.
                if (_initGuildSkills == null)
                {
                    // Keeps only rows of the guild skill type at level 1, which gives one entry
                    // per guild skill.
                    List<SysSkillBaseVo> list = BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>().FindAll(o => o.type == (int)com.game.consts.SkillType.GUILD_SKILL && o.skill_lvl == 1);
                    // Sorting by id fixes the slot order. For example, rows with ids 3001 and 2001
                    // give [2001, 3001].
                    list.Sort((a, b) => a.id.CompareTo(b.id));
                    _initGuildSkills = list.ConvertAll(o => (uint)o.id).ToArray();
                }
                return _initGuildSkills;
            }
        }

        /// <summary>The guild button's marker: a guild view never opened, or applications to handle.</summary>
        public override bool ShowTips
        {
            get
            {
                // The local variable and the permission check are read only after something
                // flagged a change, not on every read.
                if (NeedReCheckTips)
                {
                    // The marker shows until the guild view has been opened once, or while
                    // ShowApplyTips holds.
                    _showTips = !LocalVarManager.GetBool("Guild_View_Has_Open") || ShowApplyTips;
                    NeedReCheckTips = false;
                }
                return _showTips;
            }
        }

        public bool ShowApplyTips
        {
            // Permission is checked first. An ordinary member never sees the application marker,
            // even when hasNewApply is set.
            get { return CheckPermission() && (hasNewApply || (VerifyList != null && VerifyList.Count > 0)); }
        }

        private void Send(System.IO.MemoryStream ms)
        {
            gameNet.send(ms);
        }

        #region 查询

        public GuildBasicInfoMsg_31_6 GetGuildItem(uint guildId)
        {
            GuildBasicInfoMsg_31_6 item;
            // An unknown guild id leaves item null, so callers get null rather than an exception.
            // The two getters below behave the same way.
            guildItems.TryGetValue(guildId, out item);
            return item;
        }

        public GuildMemberListMsg_31_7 GetGuildMembersList(uint guildId)
        {
            GuildMemberListMsg_31_7 list;
            guildMembers.TryGetValue(guildId, out list);
            return list;
        }

        public GuildBoxRoleMsg_31_53 GetGuildMembers(byte type)
        {
            GuildBoxRoleMsg_31_53 list;
            memberLists.TryGetValue(type, out list);
            return list;
        }

        /// <summary>President and vice presidents manage the guild.</summary>
        public bool CheckPermission()
        {
            byte pos = MeVo.instance.guildPosition;
            // Needs a guild and a non-zero position. Any position numbered from 1 up to
            // VicePresident passes.
            return MeVo.instance.guildId != 0 && pos != 0 && pos <= (byte)GuildPosition.VicePresident;
        }

        public bool CheckPresident()
        {
            return MeVo.instance.guildId != 0 && MeVo.instance.guildPosition == (byte)GuildPosition.President;
        }

        public bool CheckIsMaxLevel(ushort lvl)
        {
            // The maximum is reached when no guild level row exists for the next level. If rows
            // exist up to 10, lvl 10 looks up 11, finds nothing, and returns true. lvl + 1 is
            // computed as int, so 65535 does not wrap.
            return BaseDataMgr.instance.GetDataById<SysGuildLevelVo>((uint)(lvl + 1)) == null;
        }

        public string GetPositionStr(GuildPosition position)
        {
            // The key is built from the numeric position followed by "00"; for example, position 2
            // reads "GuildMode_200".
            return LanguageManager.GetWord("GuildMode_" + (int)position + "00");
        }

        public string GetLogContent(PGuildLog log)
        {
            // The log type selects the format string. name1, name2, param1 and param2 fill
            // placeholders {0} to {3} in that order.
            return string.Format(LanguageManager.GetWord("GuildMode_Log" + log.type), log.name1, log.name2, log.param1, log.param2);
        }

        public List<SysGuildListVo> GetGuildListByType(int type)
        {
            // Scans every row on each call. Nothing is cached.
            return BaseDataMgr.instance.GetDataListByType<SysGuildListVo>().FindAll(o => o.type == type);
        }

        /// <summary>Depot cells: rows of five, at least the fifteen shown at once.</summary>
        public int MaxDepotItemNum()
        {
            int count = DepotItems == null ? 0 : DepotItems.Count;
            // (count + 4) / 5 * 5 rounds up to a whole row. 0 gives 0, raised to 15; 16 gives 20 /
            // 5 * 5 = 20; 20 gives 24 / 5 * 5 = 20.
            return Math.Max(15, (count + 4) / 5 * 5);
        }

        public uint GetGuildSkillFightPoint()
        {
            uint fight = 0;
            // No skill info yet gives 0.
            if (GuildSkills == null) return fight;
            foreach (uint id in GuildSkills)
            {
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id);
                // Adds the first extra_fight_point entry of each learned level. Unknown ids and
                // rows without entries add nothing.
                if (vo != null && vo.extra_fight_point != null && vo.extra_fight_point.Length > 0) fight += vo.extra_fight_point[0];
            }
            return fight;
        }

        public string GetRobberStr(uint npcId)
        {
            GuildRobberMapInfoMsg_31_56 info;
            // With no reply yet for this npc, a fixed word is shown. Otherwise the text is
            // formatted with the current and maximum count.
            if (!robberMapInfos.TryGetValue(npcId, out info))
                return LanguageManager.GetWord("GuildMode_600");
            return string.Format(LanguageManager.GetWord("GuildMode_700"), info.num, info.maxNum);
        }

        #endregion

        #region 请求

        public void CreateGuild(string name)
        {
            Send(Module_31.write_31_1(name, 0));
        }

        public void ManageGuild(byte operation, ulong roleId, byte pos)
        {
            Send(Module_31.write_31_3(operation, roleId, pos));
        }

        public void LeaveGuild()
        {
            Send(Module_31.write_31_4());
        }

        public void ModifyGuildNotice(string notice)
        {
            Send(Module_31.write_31_5(notice));
        }

        public void GetGuildBaseInfo(uint guildId)
        {
            Send(Module_31.write_31_6(guildId));
        }

        /// <summary>First page when reset, else the page after the last one received.</summary>
        public void GetGuildMembersInfo(uint guildId, bool reset)
        {
            GuildMemberListMsg_31_7 list = GetGuildMembersList(guildId);
            // Reset, or no list yet, asks for page 1. Otherwise it asks for the stored page plus
            // one; after page 2 is merged, the next call asks for 3.
            byte page = (byte)(reset || list == null ? 1 : list.page + 1);
            Send(Module_31.write_31_7(guildId, page));
        }

        /// <summary>Asks for the own guild's members once, so readers find a list to fill.</summary>
        public void CheckMemberInfos()
        {
            uint guildId = MeVo.instance.guildId;
            // Returns early without a guild, or when any entry already exists, whether a
            // placeholder or a real list.
            if (guildId == 0 || guildMembers.ContainsKey(guildId)) return;
            // The placeholder makes later calls return early, so only one request goes out before
            // the reply arrives.
            guildMembers[guildId] = new GuildMemberListMsg_31_7 { guildId = guildId };
            GetGuildMembersInfo(guildId, true);
        }

        public void GetOtherGuildInfo(ushort page, bool mask)
        {
            Send(Module_31.write_31_8(page, mask));
        }

        public void JoinGuild(uint guildId)
        {
            Send(Module_31.write_31_11(guildId));
        }

        public void VerifyGuildList()
        {
            Send(Module_31.write_31_12());
        }

        public void Verify(ulong roleId, bool result)
        {
            Send(Module_31.write_31_13(roleId, result));
        }

        /// <summary>First page when LogData was dropped, else the next one.</summary>
        public void GetLogList()
        {
            // UpdateGuildId sets LogData to null on a guild change, so the next request starts
            // again at page 1.
            Send(Module_31.write_31_15((byte)(LogData == null ? 1 : LogData.page + 1)));
        }

        public void ModifySetting(byte lvlLimit, byte autoAcceptStudent)
        {
            Send(Module_31.write_31_17(lvlLimit, autoAcceptStudent));
        }

        public void FindGuildByGuildId(uint guildId)
        {
            Send(Module_31.write_31_20(guildId));
        }

        public void Hiring()
        {
            Send(Module_31.write_31_21());
        }

        public void GetHiringInfo()
        {
            Send(Module_31.write_31_22());
        }

        public void GetMobaiReward()
        {
            Send(Module_31.write_31_22());
        }

        public void RequestGuildContribution()
        {
            Send(Module_31.write_31_30());
        }

        public void RequestSkillInfo()
        {
            Send(Module_31.write_31_36());
        }

        public void LearnSkill(uint skillId)
        {
            Send(Module_31.write_31_37(skillId));
        }

        public void GuildDevotionInfo()
        {
            Send(Module_31.write_31_38());
        }

        public void RequestPrayInfo()
        {
            Send(Module_31.write_31_39());
        }

        public void Pray(byte type)
        {
            Send(Module_31.write_31_40(type));
        }

        public void OnekeyApply(List<uint> guildIds)
        {
            Send(Module_31.write_31_44(guildIds));
        }

        public void GetGuildGiftInfo()
        {
            Send(Module_31.write_31_45());
        }

        public void GetGuildGift()
        {
            Send(Module_31.write_31_46());
        }

        public void GetLuckDiceInfo()
        {
            Send(Module_31.write_31_47());
        }

        public void GetLuckDice()
        {
            Send(Module_31.write_31_48());
        }

        public void GuildLevelUp()
        {
            Send(Module_31.write_31_49());
        }

        public void PresentGiftBox(ulong roleId)
        {
            Send(Module_31.write_31_50(roleId));
        }

        public void GetDepotInfo()
        {
            Send(Module_31.write_31_51());
        }

        public void DepotAuctionItem(uint id, uint price)
        {
            Send(Module_31.write_31_52(id, price));
        }

        /// <summary>The next page of the member list of that type.</summary>
        public void GetMemberList(byte type)
        {
            GuildBoxRoleMsg_31_53 list = GetGuildMembers(type);
            // After ClearMemberList removes the type, this asks for page 1 again.
            Send(Module_31.write_31_53(type, (byte)(list == null ? 1 : list.page + 1)));
        }

        public void ClearMemberList(byte type)
        {
            memberLists.Remove(type);
        }

        public void ClearVerifyList()
        {
            Send(Module_31.write_31_54());
        }

        public void GetRobberMapInfo(uint npcId)
        {
            Send(Module_31.write_31_56(npcId));
        }

        public void FightGuildRobberForTeam(uint npcId)
        {
            Send(Module_31.write_31_58(npcId));
        }

        public void DelGuildDepotItem(uint id)
        {
            Send(Module_31.write_31_59(id));
        }

        public void BuyFund()
        {
            Send(Module_31.write_31_60());
        }

        public void ChangeGuildName(string name)
        {
            Send(Module_31.write_31_66(name));
        }

        /// <summary>The guild button was pressed: the new-application marker goes.</summary>
        public void NewApply()
        {
            // Only the flag is cleared. The marker stays while VerifyList still holds entries and
            // the player has permission.
            hasNewApply = false;
            NeedReCheckTips = true;
        }

        #endregion

        #region 服务器返回

        /// <summary>The player's guild changed (created, joined, left, renamed).</summary>
        public void UpdateGuildId(uint guildId, string guildName, byte position)
        {
            // The old id is kept so caches are dropped only on a real change, not on a rename or
            // position update within the same guild.
            uint old = MeVo.instance.guildId;
            MeVo.instance.guildId = guildId;
            // Leaving (guild id 0) blanks both the name and the position, whatever the server
            // sent.
            MeVo.instance.guildName = guildId == 0 ? string.Empty : guildName;
            MeVo.instance.guildPosition = guildId == 0 ? (byte)0 : position;
            if (old != guildId)
            {
                // Only per-guild data is dropped. guildItems keeps entries, since it also holds
                // other guilds.
                guildMembers.Remove(old);
                memberLists.Clear();
                VerifyList = null;
                LogData = null;
                DepotItems = null;
                GrantRoles.Clear();
            }
            // Permission depends on guild id and position, so the marker must be recomputed.
            NeedReCheckTips = true;
            DataUpdate(UPDATE_GUILD_ID_CHANGED);
            // After joining or staying in a guild, base info is requested again. The reply arrives
            // through UpdateGuildInfo.
            if (guildId != 0) GetGuildBaseInfo(guildId);
        }

        public void UpdateGuildInfo(GuildBasicInfoMsg_31_6 msg)
        {
            guildItems[msg.info.id] = msg;
            // Keeps the player's guild name in step with the latest info, which also covers a
            // rename.
            if (msg.info.id == MeVo.instance.guildId) MeVo.instance.guildName = msg.info.name;
            DataUpdate(UPDATE_GUILD_INFO);
        }

        /// <summary>Page 1 replaces the list, a later page is added to it.</summary>
        public void UpdateGuildMembers(GuildMemberListMsg_31_7 msg)
        {
            GuildMemberListMsg_31_7 list = GetGuildMembersList(msg.guildId);
            // A page of 1 or less, or no stored list, replaces the entry with the whole message. A
            // later page updates page and sum and appends its rows.
            if (msg.page <= 1 || list == null)
            {
                guildMembers[msg.guildId] = msg;
            }
            else
            {
                list.page = msg.page;
                list.sum = msg.sum;
                list.list.AddRange(msg.list);
            }
            if (msg.guildId == MeVo.instance.guildId)
            {
                // Only rows in this page are searched. If the player is on another page, the
                // position stays as it was.
                PGuildMember me = msg.list.Find(o => o.id == MeVo.instance.Id);
                if (me != null) MeVo.instance.guildPosition = me.position;
            }
            DataUpdate(UPDATE_GUILD_MEMBERS);
        }

        public void UpdateMembersJoin(List<PGuildMember> members)
        {
            GuildMemberListMsg_31_7 list = GetGuildMembersList(MeVo.instance.guildId);
            // With nothing cached, joins are ignored until a full list is requested.
            if (list == null) return;
            foreach (PGuildMember member in members)
            {
                // Removing before adding avoids duplicates and refreshes the row. A member already
                // present moves to the end.
                list.list.RemoveAll(o => o.id == member.id);
                list.list.Add(member);
            }
            DataUpdate(UPDATE_GUILD_MEMBERS);
        }

        public void UpdateMembersLeave(List<ulong> roleIds)
        {
            GuildMemberListMsg_31_7 list = GetGuildMembersList(MeVo.instance.guildId);
            if (list == null) return;
            // Each stored member is checked against the whole roleIds list.
            list.list.RemoveAll(o => roleIds.Contains(o.id));
            DataUpdate(UPDATE_GUILD_MEMBERS);
        }

        public void UpdateMemberList(GuildBoxRoleMsg_31_53 msg)
        {
            GuildBoxRoleMsg_31_53 list = GetGuildMembers(msg.type);
            // Same paging rule as UpdateGuildMembers, keyed by list type instead of guild id.
            if (msg.page <= 1 || list == null)
            {
                memberLists[msg.type] = msg;
            }
            else
            {
                list.page = msg.page;
                list.sum = msg.sum;
                list.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_GUILD_MEMBERS2);
        }

        public void UpdateOtherGuildList(GuildOtherListMsg_31_8 msg)
        {
            GuildOtherList = msg;
            DataUpdate(UPDATE_OTHERGUILD_LIST);
        }

        public void UpdateFindGuild(List<PGuildBase> list)
        {
            FindGuildList = list;
            DataUpdate(UPDATE_FIND_GUILD);
        }

        public void UpdateOnekeyApply(List<uint> appliedIds)
        {
            ApplyGuidIds = appliedIds;
            DataUpdate(UPDATE_ONEKEY_APPLY);
        }

        public void UpdateVerifyList(List<PGuildApplyMember> list)
        {
            VerifyList = list;
            // A full list from the server replaces the new-application flag.
            hasNewApply = false;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        /// <summary>An application was accepted or refused: it leaves the list.</summary>
        public void UpdateVerify(ulong roleId)
        {
            // With no list loaded, only the marker is flagged and the event raised.
            if (VerifyList != null) VerifyList.RemoveAll(o => o.id == roleId);
            NeedReCheckTips = true;
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        public void UpdateNewApply()
        {
            hasNewApply = true;
            NeedReCheckTips = true;
        }

        /// <summary>Position 0 means the member was put out of the guild.</summary>
        public void UpdateMemberManager(ulong roleId, byte pos)
        {
            ManagerRoleId = roleId;
            ManagerPos = pos;
            GuildMemberListMsg_31_7 list = GetGuildMembersList(MeVo.instance.guildId);
            if (list != null)
            {
                // Removes the member's row instead of storing position 0.
                if (pos == 0)
                {
                    list.list.RemoveAll(o => o.id == roleId);
                }
                else
                {
                    PGuildMember member = list.list.Find(o => o.id == roleId);
                    if (member != null) member.position = pos;
                }
            }
            // The player's own position changes here only when it is not 0. A removal leaves MeVo
            // untouched in this method.
            if (roleId == MeVo.instance.Id && pos != 0) MeVo.instance.guildPosition = pos;
            DataUpdate(UPDATE_MEMBER_MANAGER);
        }

        public void UpdateLogList(GuildLogMsg_31_15 msg)
        {
            // Same paging rule as the member lists. A null LogData always takes the whole message.
            if (LogData == null || msg.page <= 1)
            {
                LogData = msg;
            }
            else
            {
                LogData.page = msg.page;
                LogData.sum = msg.sum;
                LogData.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_LOG_LIST);
        }

        public void UpdateDevotion(uint devotion, uint total)
        {
            Devotion = devotion;
            totalDevotion = total;
            DataUpdate(UPDATE_DEVOTION);
        }

        public void UpdateDevotion(uint devotion)
        {
            Devotion = devotion;
            DataUpdate(UPDATE_DEVOTION);
        }

        public void UpdateContribution(uint value)
        {
            contribution = value;
            DataUpdate(UPDATE_CONTRIBUTION);
        }

        public void UpdateSkillInfo(List<uint> skills)
        {
            GuildSkills = skills;
            DataUpdate(UPDATE_GUILD_SKILL_INFO);
        }

        /// <summary>The learnt level is replaced by the next one.</summary>
        public void UpdateLearnSkill(uint skillId, uint nextId)
        {
            // Created here in case the learn reply arrives before any skill info.
            if (GuildSkills == null) GuildSkills = new List<uint>();
            int index = GuildSkills.IndexOf(skillId);
            // Replacing in place keeps the slot order. An id not found is appended.
            if (index >= 0) GuildSkills[index] = nextId;
            else GuildSkills.Add(nextId);
            LearnSkillId = nextId;
            DataUpdate(UPDATE_GUILD_SKILL_LEARN);
        }

        public void UpdatePrayInfo(GuildPrayInfoMsg_31_39 msg)
        {
            prayTimes = msg.prayTimes;
            maxPrayTimes = msg.maxPrayTimes;
            Pos = msg.pos;
            DataUpdate(UPDATE_QIFU);
        }

        public void UpdateGiftInfo(GuildWelfareMsg_31_45 msg)
        {
            GiftInfo = msg;
            DataUpdate(UPDATE_GIFT_INFO);
        }

        public void UpdateGetGift(byte count)
        {
            // With no welfare info loaded, only the event is raised.
            if (GiftInfo != null)
            {
                GiftInfo.giftCount = count;
                // The gift is marked as taken whatever count the server returned.
                GiftInfo.canGetGift = false;
            }
            DataUpdate(UPDATE_GIFT_INFO);
        }

        public void UpdateLuckDiceInfo(GuildShakeInfoMsg_31_47 msg)
        {
            LuckDiceInfo = msg;
            DataUpdate(UPDATE_LUCK_DICE);
        }

        public void UpdateLuckDice(byte count)
        {
            if (LuckDiceInfo != null) LuckDiceInfo.count = count;
            DataUpdate(UPDATE_LUCK_DICE);
        }

        public void UpdatePresentBox(ulong roleId)
        {
            // Keeps GrantRoles free of duplicates when the same role is reported twice.
            if (!GrantRoles.Contains(roleId)) GrantRoles.Add(roleId);
            DataUpdate(UPDATE_GUILD_MEMBERS2);
        }

        public void UpdateDepotItems(List<PGuildItem> items)
        {
            DepotItems = items;
            DataUpdate(UPDATE_DEPOT_ITEM);
        }

        public void UpdateDepotAuction(uint id)
        {
            DataUpdate(UPDATE_DEPOT_AUCTION);
        }

        public void UpdateDeleteDepotItem(uint id)
        {
            DelDepotItemId = id;
            // Removes every depot entry with this id. DelDepotItemId is set even if nothing is
            // loaded.
            if (DepotItems != null) DepotItems.RemoveAll(o => o.id == id);
            DataUpdate(UPDATE_DELETE_DEPOT_ITEM);
        }

        public void UpdateLevelUp(byte newLvl)
        {
            GuildBasicInfoMsg_31_6 item = GetGuildItem(MeVo.instance.guildId);
            // Only the own guild's stored info is patched. If it was never loaded, only the event
            // fires.
            if (item != null) item.info.lvl = newLvl;
            DataUpdate(UPDATE_GUILD_LEVEL_UP);
        }

        public void UpdateHiringInfo(byte remainTime, uint fundCost)
        {
            hiringTimes = remainTime;
            hiringCost = fundCost;
            DataUpdate(UPDATE_HIRING);
        }

        public void UpdateFund(uint fund)
        {
            GuildBasicInfoMsg_31_6 item = GetGuildItem(MeVo.instance.guildId);
            // The fund is stored on the own guild's info. It raises UPDATE_HIRING, the same code
            // as the hiring info.
            if (item != null) item.other.fund = fund;
            DataUpdate(UPDATE_HIRING);
        }

        public void UpdateRobberMapInfo(GuildRobberMapInfoMsg_31_56 msg)
        {
            robberMapInfos[msg.npc] = msg;
        }

        public void UpdateRobberState(byte state)
        {
            // Any non-zero state counts as open.
            RobberIsOpen = state != 0;
            DataUpdate(UPDATE_GUILD_ROBBER_ISPOEN);
        }

        public void UpdateMTaskState(byte state, uint restTime)
        {
            mTaskState = state;
            // Turns the remaining seconds into an absolute end time. For example, Timestamp 1000
            // with restTime 300 gives 1300.
            MTaskTime = ServerTime.Instance.Timestamp + (int)restTime;
            DataUpdate(UPDATE_MTASK_INFO);
        }

        public void UpdateMTaskScore(uint score)
        {
            MTaskScore = score;
            DataUpdate(UPDATE_MTASK_SCORE);
        }

        public void UpdateAnimalPrayCount(ushort count)
        {
            AnimalPrayCount = count;
            DataUpdate(UPDATE_GUILD_DUNGE_GRAY);
        }

        #endregion
    }
}
