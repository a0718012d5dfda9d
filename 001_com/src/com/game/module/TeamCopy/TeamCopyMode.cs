/*
 * Keeps the client-side state for team dungeons: the dungeon list grouped by configured group,
 * remaining attempts, activity state, team info, invite candidates, damage rankings and robot
 * teammates. The Update* methods store the data they are handed and call DataUpdate with one of
 * the UPDATE_ codes so listeners can refresh. Request methods build Module_49 messages and send
 * them through AppNet.gameNet. Setting TeamInfo announces members who left, recomputes IsLeader,
 * and opens the match view at once or defers it through bShowTeamNext until EnterSceneOk runs on a
 * type 1 map. When teammates are robots, UpdateRobot, SetDamageVo, PlayerDeath and SendDamageList
 * together build the teammates, track their damage and deaths, and report a damage list or a
 * failure to the server.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.DamageInfo;
using com.game.module.fight.arpg;
using com.game.module.login.rolecreate;
using com.game.module.Team;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyMode : BaseMode<TeamCopyMode>
    {
        /// <summary>
        /// Each UPDATE_ code is passed to DataUpdate or DataUpdateWithParam so observers can tell
        /// which piece of data changed; the values are not contiguous.
        /// </summary>
        public const int UPDATE_TEAMCOPY_INFO = 1;
        public const int UPDATE_MATCH_SINGLE = 2;
        public const int UPDATE_MATCH_CANCEL = 3;
        public const int UPDATE_TEAM_INFO = 4;
        public const int UPDATE_MEMBER_DAMAGE = 5;
        public const int UPDATE_QUIT_TEAM = 6;
        public const int UPDATE_MATCH_MULTI = 7;
        public const int UPDATE_CAN_INVITE = 8;
        public const int UPDATE_STATE = 9;
        public const int UPDATE_ZAN = 10;
        public const int UPDATE_RECEIVEZAN = 11;
        public const byte UPDATE_TEAM_LIST = 12;
        public const int UPDATE_CHANGECOPY = 18;
        public const int UPDATE_TeamDungeonQuitFlag = 30;
        public const byte MATCH_TYPE_SINGLE = 1;
        public const byte MATCH_TYPE_MULTI = 2;
        /// <summary>
        /// TeamInvite only tests for CHANNEL_WORLD, so any other channel value gets the second
        /// message.
        /// </summary>
        public const byte CHANNEL_WORLD = 1;
        public const byte CHANNEL_FRIEND = 2;
        public const byte CHANNEL_GUILD = 2;

        /// <summary>
        /// Cooldown in seconds, measured against Time.time and kept separately for each invited
        /// role in inviteCds.
        /// </summary>
        private const float InviteCDTime = 15f;

        /// <summary>
        /// Sorted by ascending id in UpdateTeamCopyInfo. GetStarNum reads it without a null check,
        /// so UpdateTeamCopyInfo must run before GetStarNum, IsOpen, preMapFinished or IsOpendCopy.
        /// </summary>
        private List<PCustomDataType.PTeamDungeon> dungeonList;
        /// <summary>
        /// Keyed by SysTeamDungeonVo.group; each list keeps the ascending id order of dungeonList.
        /// </summary>
        public Dictionary<int, List<PCustomDataType.PTeamDungeon>> dungeonDic = new Dictionary<int, List<PCustomDataType.PTeamDungeon>>();
        public List<PlayerVo> ListTeammate = new List<PlayerVo>();
        /// <summary>
        /// Keyed by display name and written only by PlayerDeath; SendDeath reads it to decide
        /// whether all robots are down.
        /// </summary>
        private Dictionary<string, bool> dicRobotDeathState = new Dictionary<string, bool>();
        /// <summary>
        /// Robot id to display, filled by SetDamageVo; ListDamages is rebuilt from it.
        /// </summary>
        private Dictionary<ulong, BaseDisplay> dicRobotDisplay = new Dictionary<ulong, BaseDisplay>();
        public List<CacheDamageVo> ListDamages = new List<CacheDamageVo>();
        /// <summary>
        /// A value of 1 makes IsDoubleTime true and is one of the conditions for ShowTips.
        /// </summary>
        private byte _state;

        public byte maxTime = 6;
        /// <summary>
        /// Both are set by UpdateTeamCopyInfo, where remainTime = max - use.
        /// </summary>
        public byte remainTime = 6;

        public override bool ShowTips
        {
            // Needs state 1, feature 62 open and at least one attempt left; ShowTeamCopyTips below
            // checks the same things without the state.
            get { return _state == 1 && OpenLevelLimitManager.CheckOpenState(62, false) && remainTime > 0; }
        }

        public bool IsDoubleTime
        {
            get { return _state == 1; }
        }

        public bool ShowTeamCopyTips
        {
            get { return OpenLevelLimitManager.CheckOpenState(62, false) && remainTime > 0; }
        }

        public List<ulong> friendList = new List<ulong>();
        public List<ulong> guildMemberList = new List<ulong>();

        public List<PCustomDataType.PMemberDamage> damageList = new List<PCustomDataType.PMemberDamage>();
        public List<PCustomDataType.PMemberGrade> teamCopyRateList = new List<PCustomDataType.PMemberGrade>();
        public uint zanNum = 0;
        public int group = 1;
        /// <summary>
        /// Starts as an empty message, so the first TeamInfo assignment can compare against an
        /// existing value.
        /// </summary>
        private Proto.TeamDungeonTeamInfoMsg_49_5 _teamInfo = new Proto.TeamDungeonTeamInfoMsg_49_5();
        public Proto.TeamDungeonTeamInfoMsg_49_5 TeamInfo
        {
            get { return _teamInfo; }
            // ShowQuitTipMatching must run before _teamInfo is replaced, because it compares the
            // old member list with the new one. IsLeader is reset and becomes true only when the
            // local player's entry has pos 1.
            set
            {
                ShowQuitTipMatching(value);
                _teamInfo = value;
                IsLeader = false;
                for (int i = 0; i < this._teamInfo.list.Count; i++)
                {
                    if (this._teamInfo.list[i].id == MeVo.instance.Id && this._teamInfo.list[i].pos == 1)
                        IsLeader = true;
                }

                DataUpdate(UPDATE_TEAM_INFO);
                CheckShowTeamView();
            }
        }

        /// <summary>
        /// Runs only when the new info has the same teamId. Each old member whose id is missing
        /// from the new list gets a message with their name, so old [A, B, C] and new [A, C]
        /// produce one message for B. A different team id produces no message.
        /// </summary>
        private void ShowQuitTipMatching(Proto.TeamDungeonTeamInfoMsg_49_5 teamInfo)
        {
            if (this._teamInfo == null || this._teamInfo.teamId != teamInfo.teamId)
                return;
            for (int i = 0; i < this._teamInfo.list.Count; i++)
            {
                bool f = false;
                for (int j = 0; j < teamInfo.list.Count; j++)
                {
                    if (teamInfo.list[j].id == this._teamInfo.list[i].id)
                    {
                        f = true;
                        break;
                    }
                }
                if (!f)
                {
                    MessageManager.Show(this._teamInfo.list[i].name + LanguageManager.GetWord("TeamCopyMode_100"), MessageManager.ShowType.NORMAL);
                }
            }
        }

        public bool IsLeader;
        private Dictionary<ulong, float> inviteCds = new Dictionary<ulong, float>();
        
        public bool bShowTeamNext = false;
        void CheckShowTeamView()
        {
            // Outside a type 1 map the view is not opened; the flag makes EnterSceneOk open it
            // later.
            if (MapParser.Instance.MapVo.type != 1)
            {
                bShowTeamNext = true;
                return;
            }
            ShowTeamView();
        }

        /// <summary>
        /// Opens the deferred match view once the player is on a type 1 map. With no deferred
        /// request it does nothing.
        /// </summary>
        public void EnterSceneOk()
        {
            if (MapParser.Instance.MapVo.type == 1 && bShowTeamNext)
            {
                ShowTeamView();
            }
        }

        void ShowTeamView()
        {
            // The flag is cleared first, so a later EnterSceneOk will not reopen the view.
            bShowTeamNext = false;
            Singleton<TeamCopyMatchView>.Instance.OpenView();
            ViewManager.resetAllDepth();
        }

        /// <summary>
        /// The caller's list is sorted in place and kept by reference. Each dungeon is then filed
        /// under its configured group. With max 6 and use 2, remainTime becomes 4. If use were
        /// larger than max, the negative int would wrap in the byte cast, so 6 - 7 gives 255.
        /// </summary>
        public void UpdateTeamCopyInfo(List<PCustomDataType.PTeamDungeon> list, byte max, byte use)
        {
            this.dungeonList = list;
            this.dungeonList.Sort(SortTeamCopyInfo);
            this.dungeonDic.Clear();
            for (int i = 0; i < dungeonList.Count; i++)
            {
                PCustomDataType.PTeamDungeon pTeamDungeon = this.dungeonList[i];
                SysTeamDungeonVo vo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(pTeamDungeon.id);
                if (!this.dungeonDic.ContainsKey(vo.group))
                {
                    this.dungeonDic[vo.group] = new List<PCustomDataType.PTeamDungeon>();
                }
                this.dungeonDic[vo.group].Add(pTeamDungeon);
            }
            this.maxTime = max;
            this.remainTime = (byte)(max - use);
            DataUpdate(UPDATE_TEAMCOPY_INFO);
        }

        /// <summary>
        /// Besides notifying its own listeners, the method pushes an activity-button event for id
        /// 62 to ExperienceMode, carrying the ShowTips value that the new state produces.
        /// </summary>
        public void UpdateActivityState(byte state)
        {
            this._state = state;
            DataUpdate(UPDATE_STATE);

            Singleton<com.game.module.Experience.ExperienceMode>.Instance.DataUpdateWithParam(1, 
                new com.game.module.Experience.ExperienceActBtnUpdateEvent(62, this.ShowTips));
        }

        /// <summary>
        /// Orders dungeons by ascending id. List.Sort picks this overload because the element type
        /// is PTeamDungeon.
        /// </summary>
        public int SortTeamCopyInfo(PCustomDataType.PTeamDungeon x, PCustomDataType.PTeamDungeon y)
        {
            if (x.id < y.id)
                return -1;
            if (x.id > y.id)
                return 1;
            return 0;

        }

        /// <summary>
        /// Passing this check also starts the cooldown for that role, so calling it twice in a row
        /// refuses the second call.
        /// </summary>
        public bool CheckCanInvite(ulong roleId)
        {
            return CheckInviteCd(roleId);
        }

        /// <summary>
        /// A role with no record counts as last invited at time 0. A role invited at 100 and
        /// checked at 108 gives time 8, so the message shows (int)(15 - 8) = 7 and the method
        /// returns false. At 116 the gap is 16, so the time is recorded again and the method
        /// returns true.
        /// </summary>
        public bool CheckInviteCd(ulong roleId)
        {
            float lastInviteTime = 0f;
            if (inviteCds.ContainsKey(roleId))
                lastInviteTime = inviteCds[roleId];
            float time = Time.time - lastInviteTime;
            if (time > InviteCDTime)
            {
                if (inviteCds.ContainsKey(roleId))
                {
                    inviteCds[roleId] = Time.time;
                }
                else
                {
                    inviteCds.Add(roleId, Time.time);
                }
                return true;
            }
            MessageManager.ShowError((int)(InviteCDTime - time) + LanguageManager.GetWord("TeamCopyMode_300"));
            return false;
        }

        /// <summary>
        /// The lists are stored by reference and later used as id filters by GetCanInviteFriends
        /// and GetCanInviteGuildMembers.
        /// </summary>
        public void UpdateCanInviteList(List<ulong> list1, List<ulong> list2)
        {
            this.friendList = list1;
            this.guildMemberList = list2;
            DataUpdate(UPDATE_CAN_INVITE);
        }

        public void UpdateMatchOK(byte matchType)
        {
            // Any matchType other than MATCH_TYPE_SINGLE is reported as a multi match.
            if (matchType == MATCH_TYPE_SINGLE)
                DataUpdate(UPDATE_MATCH_SINGLE);
            else
                DataUpdate(UPDATE_MATCH_MULTI);
        }

        public void UpdateMatchCancel()
        {
            DataUpdate(UPDATE_MATCH_CANCEL);
        }
        /// <summary>
        /// Cache reused across SendDamageList calls. The parameter of UpdateMemberDamage shadows
        /// this field, so that method writes damageList, not this cache.
        /// </summary>
        List<PCustomDataType.PMemberDamage> list = new List<PCustomDataType.PMemberDamage>();
        
        /// <summary>
        /// The passed list is kept and sorted in place by descending damage through the
        /// PMemberDamage overload.
        /// </summary>
        public void UpdateMemberDamage(List<PCustomDataType.PMemberDamage> list)
        {
            this.damageList = list;
            this.damageList.Sort(SortTeamCopyInfo);
            DataUpdate(UPDATE_MEMBER_DAMAGE);
        }

        /// <summary>
        /// Orders members by descending damage, so the largest damage comes first.
        /// </summary>
        public int SortTeamCopyInfo(PCustomDataType.PMemberDamage x, PCustomDataType.PMemberDamage y)
        {
            if (x.damage > y.damage)
                return -1;
            if (x.damage < y.damage)
                return 1;
            return 0;

        }

        public bool IsOpen(uint mapId, out string tip)
        {
            tip = string.Empty;
            // Because && short-circuits, the prerequisite check and its tip run only after the
            // level check passes. The tip comes from whichever check failed.
            return lvEnough(mapId, out tip) && preMapFinished(mapId, out tip);
        }
        public bool lvEnough(uint mapId, out string tip)
        {
            // The level requirement comes from the map config. On failure the tip is a
            // colour-prefixed reborn and level text from RoleRebornMode.
            int lv = BaseDataMgr.instance.GetMapVo(mapId).lvl;
            if(MeVo.instance.Level >= lv)
            {
                tip = string.Empty;
                return true;
            }
            tip = "[9d7354]" + Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetRebornAndLv(lv) + LanguageManager.GetWord("TeamCopyMode_500");
            return false;
        }
        /// <summary>
        /// pre_mapid is a comma-separated id list, and empty entries are skipped, so "101,,102"
        /// checks 101 and 102. A prerequisite fails when GetStarNum is 0 or -1 (not in the list).
        /// The loop keeps going after a failure, so the tip names the last failing map. uint.Parse
        /// throws on a non-numeric entry.
        /// </summary>
        public bool preMapFinished(uint mapId, out string tip)
        {
            bool result = true;
            string premap = BaseDataMgr.instance.GetMapVo(mapId).pre_mapid;
            string[] str = StringUtils.GetValueListFromString(premap, ',');
            tip = string.Empty;
            if (str.Length > 0)
            {
                for (uint i = 0; i < str.Length; i++)
                {
                    if (string.IsNullOrEmpty(str[i]))
                        continue;
                    uint preid = uint.Parse(str[i]);
                    if (GetStarNum(preid) <= 0)
                    {
                        tip = "[9d7354]" + LanguageManager.GetWord("TeamCopyMode_800") + "[-][5b3818]" + BaseDataMgr.instance.GetMapVo(preid).name + "[9d7354]" + LanguageManager.GetWord("TeamCopyMode_900");
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Linear scan that returns the star count of the first dungeon with that id, or -1 when
        /// none matches.
        /// </summary>
        public int GetStarNum(uint mapId)
        {
            int starNum = -1;
            for (int i = 0; i < dungeonList.Count; i++)
            {
                if (mapId == dungeonList[i].id)
                {
                    return dungeonList[i].star;
                }
            }
            return starNum;
        }

        /// <summary>
        /// Returns the entries of FriendMode.friendsList whose roleId is in friendList, in the
        /// friend list's order. A null friend list gives an empty result.
        /// </summary>
        public List<PCustomDataType.PRelationInfo> GetCanInviteFriends()
        {
            List<PCustomDataType.PRelationInfo> list = Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList;
            List<PCustomDataType.PRelationInfo> listFriend = new List<PCustomDataType.PRelationInfo>();
            if (list == null)
                return listFriend;
            for (int i = 0; i < list.Count; i++)
            {
                if (friendList.Contains(list[i].roleId))
                {
                    listFriend.Add(list[i]);
                }
            }
            return listFriend;
        }

        public List<PCustomDataType.PGuildMember> GetCanInviteGuildMembers()
        {
            // Member info is checked before the guild member list for the player's guild is read,
            // then filtered by guildMemberList in the same way as friends.
            Singleton<Com.Game.Module.Guild.GuildMode>.Instance.CheckMemberInfos();
            List<PCustomDataType.PGuildMember> list = Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId).list;
            List<PCustomDataType.PGuildMember> listFriend = new List<PCustomDataType.PGuildMember>();
            if (list == null)
                return listFriend;
            for (int i = 0; i < list.Count; i++)
            {
                if (guildMemberList.Contains(list[i].id))
                {
                    listFriend.Add(list[i]);
                }
            }
            return listFriend;
        }

        public bool IsTeamCopyMap()
        {
            // The map types and subtypes tested here and in IsXiaoLingShi decide where the robot
            // damage and death reporting in SendDamageList and SendDeath applies.
            return MapParser.Instance.MapVo.type == 5 && MapParser.Instance.MapVo.subtype == 2;
        }

        public bool IsXiaoLingShi()
        {
            return MapParser.Instance.MapVo.type == 5 && MapParser.Instance.MapVo.subtype == 8;
        }

        public void GetTeamCopyInfo()
        {
            // Does nothing while feature 62 is closed; otherwise shows the waiting view before
            // sending the info request.
            if (!OpenLevelLimitManager.CheckOpenState(62, false))
                return;
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            System.IO.MemoryStream ms = Proto.Module_49.write_49_1();
            AppNet.gameNet.send(ms);
        }

        public void GetTeamCopyList()
        {
           
        }

        public void Match(byte type, uint mapId)
        {
            System.IO.MemoryStream ms = Proto.Module_49.write_49_2(type, mapId);
            AppNet.gameNet.send(ms);
        }

        public void CancelMatch()
        {
            System.IO.MemoryStream ms = Proto.Module_49.write_49_3();
            AppNet.gameNet.send(ms);
        }

        public void CreateTeam(uint mapId)
        {
           
        }

        public void SendDamageList()
        {
            // Reports only on the two dungeon map kinds and only when robot teammates exist.
            if (IsTeamCopyMap() || IsXiaoLingShi())
            {
                if (IsTeammateRobot())
                {
                    // The first call builds the cache from ListDamages. Later calls only refresh
                    // damage for ids already cached, so entries added to ListDamages afterwards
                    // are not sent. DamageReal is truncated to uint.
                    if (list.Count == 0)
                    {
                        foreach (CacheDamageVo o in ListDamages)
                        {
                            list.Add(new PCustomDataType.PMemberDamage() { id = o.Id, name = o.Name, damage = (uint)o.DamageReal });
                        }
                    }
                    else
                    {
                        foreach (PCustomDataType.PMemberDamage item in list)
                        {
                            var temp = ListDamages.Find((CacheDamageVo o) => { return o.Id == item.id; });
                            if (temp != null)
                            {
                                item.damage = (uint)temp.DamageReal; 
                            }
                        }
                    }

                    System.IO.MemoryStream ms = Proto.Module_49.write_49_21(list);
                    AppNet.gameNet.send(ms);
                }
            }
        }

        public void QuitTeam()
        {
           
        }

        /// <summary>
        /// Only shows a message whose text depends on the channel.
        /// </summary>
        public void TeamInvite(byte channel, ulong roleId)
        {
            if (channel == CHANNEL_WORLD)
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1000"), MessageManager.ShowType.NORMAL);
            else
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1100"), MessageManager.ShowType.NORMAL);
        }

        public void AgreeInvite(uint teamId, uint mapId)
        {
            
        }

        public void KickOther(ulong roleId)
        {
           
        }

        public void FirstKillerInfo(uint mapId)
        {
            System.IO.MemoryStream ms = Proto.Module_49.write_49_11(mapId);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Called from SendDeath when the robot run is judged failed.
        /// </summary>
        void robotCopyFail()
        {
            System.IO.MemoryStream ms = Proto.Module_49.write_49_20(0);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Next server timestamp at which RequestCanInvite is accepted again.
        /// </summary>
        private float inviteCd = 0;
        public void RequestCanInvite(uint mapId)
        {
            // Calls made within 60 timestamp units of the last accepted call return immediately;
            // an accepted call moves the limit forward.
            if (com.game.module.SystemData.ServerTime.Instance.Timestamp < inviteCd)
            {
                return;
            }
            inviteCd = com.game.module.SystemData.ServerTime.Instance.Timestamp + 60;
        }

        public void Request49_15(ulong playerId)
        {
            System.IO.MemoryStream ms = Proto.Module_49.write_49_15(playerId);
            AppNet.gameNet.send(ms);
        }

        public void Request49_16()
        {
            System.IO.MemoryStream ms = Proto.Module_49.write_49_16();
            AppNet.gameNet.send(ms);
        }

        public void Request49_18(uint mapId)
        {
        
        }

        public void Request49_29()
        {
            System.IO.MemoryStream ms = Proto.Module_49.write_49_29();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// oldTimeCode holds the hash code of the last seen MyTeamInfo, and lastNames holds names
        /// generated for it, so a repeat call for the same team can reuse them by index.
        /// </summary>
        private int oldTimeCode = -1;
        private List<string> lastNames = new List<string>();
        /// <summary>
        /// Clears all robot state, then rebuilds it from the list. Each robot's userid is
        /// overwritten with its index. An empty name is taken from lastNames[i] when the team is
        /// unchanged; otherwise random names are drawn until one is not in lastNames, with job 2
        /// choosing the second name style. Robots whose id is not yet in MyTeamInfo.list are
        /// appended, so MyTeamInfo must be non-null whenever the list is non-empty.
        /// </summary>
        internal void UpdateRobot(List<PCustomDataType.PRobot> list)
        {
            dicRobotDeathState.Clear();
            ListTeammate.Clear();
            dicRobotDisplay.Clear();
            ListDamages.Clear();
            bool haveteam = false;
            if (TeamMode.Instance.MyTeamInfo != null && TeamMode.Instance.MyTeamInfo.GetHashCode() == oldTimeCode)
            {
                haveteam = true;
            }
            else
            {
                if (TeamMode.Instance.MyTeamInfo != null)
                {
                    oldTimeCode = TeamMode.Instance.MyTeamInfo.GetHashCode();
                }
                lastNames.Clear();
            }

            for (int i = 0; i < list.Count; i++)
            {
                PCustomDataType.PRobot item = list[i];
                item.userid = (ulong)i;
                PlayerVo pVo = VoUtils.ToPlayerVo(item);

                string name = pVo.Name;
                if (string.IsNullOrEmpty(name))
                {
                    if (haveteam && i < lastNames.Count)
                    {
                        name = lastNames[i];
                    }
                    else
                    {
                        do
                        {
                            name = RoleRandomNameMode.Instance.getRandomName(pVo.job == 2 ? 2 : 1, 0);
                        }
                        while (lastNames.Contains(name));
                        lastNames.Add(name);
                    }
                }
                pVo.Name = name;

	            ListTeammate.Add(pVo);
                if (TeamMode.Instance.MyTeamInfo.list.Find((PCustomDataType.PTeamMember j) => { return j.id == pVo.Id;}) == null)
            {
                TeamMode.Instance.MyTeamInfo.list.Add(GetTeamMember(pVo));
            }
            }
            DataUpdateWithParam(UPDATE_TEAM_INFO, TeamMode.Instance.MyTeamInfo);
        }

        /// <summary>
        /// Builds a team entry from the robot's level, name and id, with a fixed map id.
        /// </summary>
        PCustomDataType.PTeamMember GetTeamMember(PlayerVo pr)
        {
            return new PCustomDataType.PTeamMember()
            {
                lvl = (ushort)pr.Level,
                name = pr.Name,
                mapId = 63000u,
                id = pr.Id,
            };
        }
        public bool IsTeammateRobot()
        {
            // Robot mode is detected only by UpdateRobot having produced teammates.
            return this.ListTeammate.Count > 0;
        }

        internal void PlayerDeath(BaseDisplay baseDisplay)
        {
            // Marks the display's name as dead, then checks at once whether the run has failed.
            this.dicRobotDeathState[baseDisplay.GetVo().Name] = true;
            SendDeath();
        }

        public void SendDeath()
        {
            if (IsTeamCopyMap() || IsXiaoLingShi())
            {
                if (IsTeammateRobot())
                {
                    // Entries are only ever set to true in this class, so the check passes
                    // whenever no robot is recorded alive, including when the dictionary is empty.
                    // Failure is then sent only while the local player's controller state is 11.
                    if (!this.dicRobotDeathState.ContainsValue(false) && AppMap.Instance.me.Controller.ACTControler.State == 11)
                    {
                        robotCopyFail();
                    }
                }
            }
        }

        /// <summary>
        /// Records the display under its id. From the second robot on, each call rebuilds
        /// ListDamages: one CacheDamageVo per robot, linked back to its PlayerVo, and then
        /// DamageInfoView.DamageVos[0] relabelled with the local player's name and id. With robots
        /// 1 and 2 registered, ListDamages holds three entries.
        /// </summary>
        internal void SetDamageVo(ulong id, BaseDisplay dispaly)
        {
            this.dicRobotDisplay[id] = dispaly;
            if (this.dicRobotDisplay.Count >= 2)
            {
                this.ListDamages.Clear();
                foreach (KeyValuePair<ulong, BaseDisplay> item in this.dicRobotDisplay)
                {
                    CacheDamageVo damageVo = new CacheDamageVo();
                    PlayerVo base1 = item.Value.GetMeVoByType<PlayerVo>();
                    damageVo.Name = base1.Name;
                    damageVo.Id = item.Key;
                    base1.CacheDamageVo = damageVo;
                    this.ListDamages.Add(damageVo);
                }
                this.ListDamages.Add(DamageInfoView.DamageVos[0]);
                DamageInfoView.DamageVos[0].Name = MeVo.instance.Name;
                DamageInfoView.DamageVos[0].Id = MeVo.instance.Id;
            }
        }

        public Proto.TeamDungeonTaskCountMsg_49_27 teamDungeonTaskCount;

        /// <summary>
        /// Stored only; nothing in this class reads it.
        /// </summary>
        public void UpdateTeamDungeonTaskCount(Proto.TeamDungeonTaskCountMsg_49_27 msg)
        {
            teamDungeonTaskCount = msg;
        }

        /// <summary>
        /// Map 60011 asks for confirmation and then changes scene. Type 4 subtype 4 maps return
        /// early if a countdown is already running; otherwise a 6-step countdown that changes scene
        /// starts alongside the confirm box. Every other map sends request 49_29 on confirmation
        /// instead of changing scene.
        /// </summary>
        public void ShowIntoCopyTips(uint id)
        {
            SysMapVo pmap = BaseDataMgr.instance.GetDataById<SysMapVo>(id);
            if (id == 60011)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("TeamCopyMode_1200"), pmap.name), null, (() =>
                {
                    Singleton<com.game.module.map.MapMode>.Instance.changeScene(id);      
                }));
            }
            else if (pmap.type == 4 && pmap.subtype == 4)
            {
                if (ConfirmMgr.Instance.isDowtTime)
                    return;
                ConfirmMgr.Instance.SetDownTime(6, delegate { Singleton<com.game.module.map.MapMode>.Instance.changeScene(id); });
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("TeamCopyMode_1200"), pmap.name), null, (() =>
                {
                    Singleton<com.game.module.map.MapMode>.Instance.changeScene(id);
                }));
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("TeamCopyMode_1200"), pmap.name), null, (() =>
                {
                    Request49_29();
                }));
            }
        }

        /// <summary>
        /// Shows the call message before sending request 49_28.
        /// </summary>
        public void CallIntoCopy()
        {
            MessageManager.Show(LanguageManager.GetWord("TeamControl_300"), MessageManager.ShowType.NORMAL);
            System.IO.MemoryStream ms = Proto.Module_49.write_49_28();
            AppNet.gameNet.send(ms);
        }

        public bool IsOpendCopy(uint mapId)
        {
            // A dungeon with stars counts as open. Otherwise the pre-task, level and prerequisite
            // checks must all pass, and they are evaluated in that order with short-circuiting.
            if (GetStarNum(mapId) > 0)
                return true;
            return Singleton<Com.Game.Module.Copy.CopyPointMode>.Instance.takePreTask(mapId) && 
                Singleton<Com.Game.Module.Copy.CopyPointMode>.Instance.lvEnough(mapId) && 
                preMapFinished(mapId);
        }

        /// <summary>
        /// Same prerequisite rule as the tip-producing overload, but without building any text.
        /// </summary>
        public bool preMapFinished(uint mapId)
        {
            bool result = true;
            string premap = BaseDataMgr.instance.GetMapVo(mapId).pre_mapid;
            string[] str = StringUtils.GetValueListFromString(premap, ',');
            if (str.Length > 0)
            {
                for (uint i = 0; i < str.Length; i++)
                {
                    if (string.IsNullOrEmpty(str[i]))
                        continue;
                    uint preid = uint.Parse(str[i]);
                    if (GetStarNum(preid) <= 0)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        public void RequestTeamDungeonQuitFlag()
        {
            System.IO.MemoryStream stream = Proto.Module_49.write_49_30();
            AppNet.gameNet.send(stream);
        }

        public void UpdateTeamDungeonQuitFlag(byte b)
        {
            // Any nonzero byte sets the flag before listeners are notified.
            TeamDungeonQuitFlag = b == 0 ? false : true;
            DataUpdate(UPDATE_TeamDungeonQuitFlag);
        }

        public bool TeamDungeonQuitFlag;
    }
}
