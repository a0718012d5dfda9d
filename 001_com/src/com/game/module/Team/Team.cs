/*
 * TeamMode keeps the client's copy of the player's team state: the team itself, the pending join
 * applications, received invitations and the experience bonus rate. Handlers are called with
 * server data. Each one updates that state and then calls DataUpdateWithParam with one of the
 * UPDATE_* codes and the changed data, so listening views can refresh. UpdateMyTeam sets
 * MyTeamInfo and OnQuit clears it. OnChangeMap, UpdateMemberSn and MeIsLeave read MyTeamInfo
 * without a null check, so they rely on UpdateMyTeam having stored a team first. GetTeampMapList
 * separately builds the list of maps a team can target from daily-activity and map config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.Experience;
using Com.Game.Module.Friend;
using com.game.module.Team;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.Team
{
    class TeamMode : BaseMode<TeamMode>
    {
        /// <summary>
        /// These codes are the first argument to DataUpdateWithParam; listeners use them to tell
        /// which part of the team state the accompanying data belongs to.
        /// </summary>
        public const byte UPDATE_TEAM_LIST = (byte)1;
        public const byte UPDATE_TEAM_APPLY_LIST = 3;
        public const byte UPDATE_MYTEAM = (byte)4;
        public const byte UPDATE_CAN_INVITE = 5;
        public const byte UPDATE_EXP_RATE = 6;
        public const byte UPDATE_BE_INVITE = 7;
        public const byte UPDATE_FOLLOW_STATE = (byte)8;
        /// <summary>
        /// One-shot flags: whichever is set makes the next UpdateMyTeam call open TeamView, and
        /// that call then clears the flag.
        /// </summary>
        public bool isJoin = false;
        public bool isExit = false;
        private List<PTeamApply> mApplyList;
        private PTeam mMyTeamInfo;
        private uint mExpAddRate;
        /// <summary>
        /// Set by OnNewApply when an application arrives and cleared once OnApplyList delivers the
        /// full list; it feeds IsShowApplyTips and, while in a team, ShowIvite.
        /// </summary>
        private bool _ShowIvite = false;
        /// <summary>
        /// The first entry is always the current map under a fixed language label. Each open daily
        /// activity with at least one map then adds one entry. A multi-map activity's entry is a
        /// parent without mapId or lvl, followed by one child per opened copy linked through
        /// superMap. For example, maps [a, b, c] where only b is opened give a parent plus a single
        /// child for b.
        /// </summary>
        public List<TeampMap> GetTeampMapList()
        {
            List<SysDailyActivityVo> list = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>();
            List<TeampMap> teamMaps = new List<TeampMap>();
            TeampMap teamCopy = new TeampMap();
            teamCopy.mapName = LanguageManager.GetWord("TeamMode_100");
            teamCopy.mapId = MapParser.Instance.MapId;
            teamMaps.Add(teamCopy);
            foreach (SysDailyActivityVo item in list)
            {
                if (item.map.Length > 0 && ExperienceMode.CheckIsOpen(item))
                {
                    TeampMap teampMap = new TeampMap();
                    // The entry is added before its fields are filled; the list holds the same
                    // object, so the later assignments still show in it.
                    teamMaps.Add(teampMap);
                    teampMap.mapName = item.name;
                    teampMap.is_inter = item.is_inter;
                    teampMap.is_match = item.is_match;
                    if (item.map.Length == 1)
                    {
                        teampMap.mapId = item.map[0];
                        SysMapVo mapData = BaseDataMgr.instance.GetDataById<SysMapVo>(teampMap.mapId);
                        teampMap.mapId = (uint)mapData.id;
                        teampMap.lvl = mapData.lvl;
                    }
                    else
                    {
                        for (int i = 0; i < item.map.Length; i++)
                        {
                            // Unopened copies are skipped, so a parent entry can end up with no
                            // children after it.
                            if (!Com.Game.Module.TeamCopy.TeamCopyMode.Instance.IsOpendCopy(item.map[i]))
                            {
                                continue;
                            }
                            SysMapVo mapData = BaseDataMgr.instance.GetDataById<SysMapVo>(item.map[i]);
                            TeampMap son = new TeampMap();
                            teamMaps.Add(son);
                            son.superMap = teampMap;
                            son.is_inter = item.is_inter;
                            son.is_match = item.is_match;
                            son.mapName = mapData.name;
                            son.mapId = (uint)mapData.id;
                            son.lvl = mapData.lvl;
                        }
                    }
                }
            }
            return teamMaps;
        }
        public void OnTeamList(TeamViewListMsg_50_15 msg)
        {
            DataUpdateWithParam(UPDATE_TEAM_LIST,msg);
        }
        public void OnViewTeamInfo(TeamViewInfoMsg_50_16 msg)
        {
            Singleton<TeamInfoView>.Instance.OpenView(msg.info, msg.expAddRate, false);
        }
        public List<PTeamApply> ApplyList
        {
            get
            {
                return mApplyList;
            }
            private set
            {
                mApplyList = value;
            }
        }
        public bool IsShowApplyTips
        {
            get
            {
                if(MyTeamInfo!=null)
                {
                    return MyTeamInfo.list.Find(m=>m.pos== (byte)TeamConfig.TEAM_POSITION.LEADER && m.id == MeVo.instance.Id)!=null&&(_ShowIvite || (ApplyList!=null&& ApplyList.Count > 0)) ;
                }
                return false;
            }
        }
        public void OnApplyList(List<PTeamApply> list)
        {
            this.ApplyList = list;
            DataUpdateWithParam(UPDATE_TEAM_APPLY_LIST, list);
            // The flag is cleared after the notification, so listeners run while it still reflects
            // the new-application state.
            _ShowIvite = false; 
        }
        public void OnAnswerApply(ulong id)
        {
            // Every application with this id is removed in one pass, including any duplicates.
            this.ApplyList.RemoveAll(a=>a.id==id);
            DataUpdateWithParam(UPDATE_TEAM_APPLY_LIST, this.ApplyList);
        }
        public PTeam MyTeamInfo
        {
            get
            {
               return mMyTeamInfo;
            }
            private set
            {
                mMyTeamInfo = value;
            }
        }
        public bool CheckTeamMember(ulong roleId)
        {
            return MyTeamInfo!=null && MyTeamInfo.list.Find(m=>m.id== roleId)!=null;
        }
        public bool IsLeader()
        {
            if(MyTeamInfo==null)
            {
                return false;
            }
            PTeamMember leader = MyTeamInfo.list.Find(m=>m.pos== (byte)TeamConfig.TEAM_POSITION.LEADER);
            return leader != null && leader.id == MeVo.instance.Id;
        }
        /// <summary>
        /// The getter reports whether my own member entry has sn equal to 1. Setting the property
        /// writes sn = 0 on that entry.
        /// </summary>
        public bool MeIsLeave
        {
            get
            {
                var res = MyTeamInfo.list.Where(i => i.id == MeVo.instance.Id).ToList();
                return res[0].sn == 1;
            }
            set
            {
                var res = MyTeamInfo.list.Where(i => i.id == MeVo.instance.Id).ToList();
                res[0].sn = 0;
            }
        }
        /// <summary>
        /// A null info means there is no team: the follow state is reset and broadcast. With a
        /// non-null info, a first team that has more than one member announces its leader. An
        /// existing team announces a member who was not in the old list. The old team is replaced
        /// and UPDATE_MYTEAM is broadcast in both cases.
        /// </summary>
        public void UpdateMyTeam(PTeam info)
        {
            if(info!=null)
            {
                if (MyTeamInfo == null)
                {
                    if (info.list.Count > 1)
                    {
                        PTeamMember leader = info.list.Find(m => m.pos == (byte)TeamConfig.TEAM_POSITION.LEADER);
                        if(leader!=null)
                        {
                            MessageManager.Show(string.Format(LanguageManager.GetWord("TeamMode_200"), leader.name), MessageManager.ShowType.NORMAL);
                        }                    
                    }
                }
                else
                {
                    foreach (PTeamMember tm in info.list)
                    {
                        PTeamMember oldTm = MyTeamInfo.list.Find(m => m.id == tm.id);
                        if (oldTm == null)
                        {
                            MessageManager.Show(string.Format(LanguageManager.GetWord("TeamMode_300"), tm.name), MessageManager.ShowType.NORMAL);
                            // Only the first newcomer found is announced, even if several members
                            // joined in one update.
                            break;
                        }
                    }
                }
                // Any pending invitations are discarded as soon as team info arrives.
                InviteList.Clear();
            }
            else
            {
                MeVo.instance.TeamFollowState=false;
                DataUpdateWithParam(UPDATE_FOLLOW_STATE, false);
            }
            // The stored team is replaced only after the comparison above, because that comparison
            // needs the previous member list.
            MyTeamInfo = info;
            DataUpdateWithParam(UPDATE_MYTEAM, info);

            if(isJoin)
            {
                Singleton<TeamView>.Instance.OpenView();
                isJoin = false;
            }
            if(isExit)
            {
                Singleton<TeamView>.Instance.OpenView();
                isExit = false;
            }
        }
        /// <summary>
        /// Reasons 1, 2 and 3 each pick a message and other values show none. The team is cleared
        /// and follow is turned off for every reason.
        /// </summary>
        public void OnQuit(byte reason)
        {
            if (reason == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_100"), MessageManager.ShowType.NORMAL);
            }
            else if (reason == 2)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_200"), MessageManager.ShowType.NORMAL);
            }
            else if (reason == 3)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1000"), MessageManager.ShowType.NORMAL);
            }
            MyTeamInfo = null;
            MeVo.instance.TeamFollowState = false;
            DataUpdateWithParam(UPDATE_MYTEAM, null);
            
        }
        /// <summary>
        /// Keeps only friends whose roleId is in idList and converts them to PTeamApply, so
        /// UPDATE_CAN_INVITE listeners get the same type as from UpdateCanInviteOther. Results
        /// follow friend-list order, and ids that are not friends are dropped.
        /// </summary>
        public void UpdateCanInviteFriend(List<ulong> idList)
        {
            List<PTeamApply> templist = new List<PTeamApply>();
            List<PRelationInfo> rList = FriendMode.Instance.friendsList;
            for (int i = 0; i < rList.Count; i++)
            {
                PRelationInfo r = rList[i];
                if (idList.Contains(r.roleId))
                {
                    PTeamApply ra = new PTeamApply();
                    ra.id = r.roleId;
                    ra.job = r.job;
                    ra.lvl = r.lvl;
                    ra.name = r.name;
                    ra.sex = r.sex;
                    templist.Add(ra);
                }
            }

            DataUpdateWithParam(UPDATE_CAN_INVITE, templist);
        }
        public void UpdateCanInviteOther(List<PTeamApply> list)
        {
                DataUpdateWithParam(UPDATE_CAN_INVITE, list);
        }
        public void OnChangeMap(TeamChangeMapMsg_50_11 msg)
        {
            this.MyTeamInfo.mapId = msg.mapId;
            this.MyTeamInfo.minLvl = msg.minLvl;
            this.MyTeamInfo.maxLvl = msg.maxLvl;
            DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
        }
        /// <summary>
        /// msg.value carries a map id for type 1, a level for type 2 and a name for type 3. The
        /// numeric values are parsed, so non-numeric text throws. The method returns quietly when
        /// there is no team or the member is unknown.
        /// </summary>
        public void UpdateMember(TeamMemberUpdateMsg_50_18 msg)
        {
            if(MyTeamInfo==null)
            {
                return;
            }
            PTeamMember tm = MyTeamInfo.list.Find(m => m.id == msg.roleId);
            if(tm == null)
            {
                return;
            }
            if (msg.type == 1)
            {
                tm.mapId = uint.Parse(msg.value);
                var map = BaseDataMgr.instance.GetDataById<SysMapVo>(tm.mapId);
                // sn becomes 1 when the new map's type is not 4, or when its subtype is not 1 and
                // it differs from the first listed member's map. For example, a type 4, subtype 1
                // map never sets it. A type 4, subtype 2 map equal to list[0]'s map leaves sn
                // unchanged.
                if (map.type != 4 || (map.subtype != 1 && tm.mapId != MyTeamInfo.list[0].mapId))
                {
                    tm.sn = 1;
                }
            }
            if (msg.type == 2)
            {
                tm.lvl = ushort.Parse(msg.value);
            }
            if (msg.type == 3)
            {
                tm.name = msg.value;
            }
            DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
        }
        public void UpdateMemberSn(TeamUpdateMemberSnMsg_50_31 msg)
        {
            PTeamMember tm = MyTeamInfo.list.Find(m => m.id == msg.roleId);
            tm.sn = msg.sn;
            DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
        }
        public uint ExpAddRate
        {
            get
            {
                return mExpAddRate;
            }
            private set
            {
                mExpAddRate = value;
            }
        }
        /// <summary>
        /// The incoming value is divided by 100 with integer division, so 1550 is stored as 15 and
        /// the remainder is lost.
        /// </summary>
        public void UpdateExpAddRate(uint value )
        {
            this.ExpAddRate = value / 100;
            DataUpdateWithParam(UPDATE_EXP_RATE, this.ExpAddRate);
        }
        /// <summary>
        /// Only announces the applicant and raises the flag; ApplyList itself changes when
        /// OnApplyList or OnAnswerApply runs.
        /// </summary>
        public void OnNewApply(PTeamApply pTeamApply)
        {
            MessageManager.Show(pTeamApply.name + LanguageManager.GetWord("TeamMode_400"), MessageManager.ShowType.NORMAL);
            _ShowIvite = true;
        }
        /// <summary>
        /// Received invitations, at most one per inviting roleId because OnInvite replaces older
        /// entries.
        /// </summary>
        public List<TeamInviteMsg_50_4> InviteList = new List<TeamInviteMsg_50_4>();
        /// <summary>
        /// In a team this reports the new-application flag; outside a team it reports whether any
        /// invitation is pending.
        /// </summary>
        public bool ShowIvite
        {
            get
            {
                if(MyTeamInfo!=null)
                {
                    return _ShowIvite;
                }
                else
                {
                    return InviteList.Count > 0;
                }
            }
        }
        /// <summary>
        /// My own invitations are ignored unless they come on channel 1. Channel 4 invitations are
        /// stored, broadcast with UPDATE_BE_INVITE and announced. Every invitation that passes the
        /// check is added to chat, with the text format chosen by channel.
        /// </summary>
        public void OnInvite(TeamInviteMsg_50_4 msg)
        {
            string content = string.Empty;
            // The map is looked up before the early return because map.name is needed by both text
            // formats below.
            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(msg.mapId);
            if (msg.roleId == MeVo.instance.Id && msg.channel !=1)
            {
                return;
            }
            if (msg.channel == 4)
            {
                if(InviteList.Find(i=>i.roleId== msg.roleId)==null)
                {
                    InviteList.Add(msg);
                }
                else
                {
                    // Removing the old invitation and adding the new one keeps a single entry per
                    // role and moves it to the end of the list.
                    InviteList.Remove(InviteList.Find(i => i.roleId == msg.roleId));
                    InviteList.Add(msg);
                }
                DataUpdateWithParam(UPDATE_BE_INVITE, InviteList);
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_300"), MessageManager.ShowType.NORMAL);
                content = string.Format(LanguageManager.GetWord("TeamCopyControl_400"), msg.teamId, msg.mapId, map.name, msg.fight);
            }
            else
            {
                content = string.Format(LanguageManager.GetWord("TeamCopyControl_500"), msg.teamId, msg.mapId, map.name, msg.fight);
            }
            Singleton<Com.Game.Module.Chat.ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, content, msg.channel, msg.customIcon, true, msg.chatBeautify, msg.photoFrame, msg.chatBubble);
        }

        /// <summary>
        /// Only the stored flag changes; nothing is broadcast, so views see it on the next team
        /// update.
        /// </summary>
        public void OnAutoJoin(bool autoJoin)
        {
            if (MyTeamInfo != null)
            {
                MyTeamInfo.autoJoin = autoJoin;
            }
        }

        /// <summary>
        /// A state change with no team is ignored.
        /// </summary>
        public void TeamUpdateState(byte state)
        {
            if (MyTeamInfo != null)
            {
                MyTeamInfo.state = state;
                DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
            }
        }
        /// <summary>
        /// The choice depends on the current map. On a SCENE map with subtype 1, only the leader
        /// calls OutTeam(0). On a type 5, subtype 8 map nothing happens. On any other map,
        /// OutTeam(1) is called whether or not the player leads.
        /// </summary>
        public void UpdateSn()
        {
            if (MapParser.Instance.MapVo.type == MapType.SCENE && MapParser.Instance.MapVo.subtype == 1)
            {
                if (IsLeader())
                {
                    TeamControl.Instance.OutTeam(0);
                }
            }
            else if ((MapParser.Instance.MapVo.subtype == 8 && MapParser.Instance.MapVo.type == 5))
            {
            }
            else
            {
                TeamControl.Instance.OutTeam(1);
            }
        }
        /// <summary>
        /// Repeating the current state does nothing, so no duplicate broadcast or message is shown.
        /// Otherwise the state is stored and broadcast. One of four messages is then picked by the
        /// new state and by whether actor is the leader position.
        /// </summary>
        public void UpdateTeamFollowState(bool state, byte actor)
        {
            if(MeVo.instance.TeamFollowState==state)
            {
                return;
            }
            MeVo.instance.TeamFollowState = state;
            DataUpdateWithParam(UPDATE_FOLLOW_STATE, state);
            if(state)
            {
                if(actor==(byte)TeamConfig.TEAM_POSITION.LEADER)
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamMode_500"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamMode_600"), MessageManager.ShowType.NORMAL);
                }
            }
            else
            {

                if (actor == (byte)TeamConfig.TEAM_POSITION.LEADER)
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamMode_700"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamMode_800"), MessageManager.ShowType.NORMAL);
                }
            }
        }
    }

    /// <summary>
    /// One row of the list built by GetTeampMapList; a child row points to its activity's parent
    /// row through superMap.
    /// </summary>
    class TeampMap
    {
        public uint mapId;
        public int lvl;
        public string mapName;
        /// <summary>
        /// 外层地图
        /// </summary>
        public TeampMap superMap;
        /// <summary>
        /// 3D对象
        /// </summary>
        public GameObject obj;
        /// <summary>
        /// 开启与否
        /// </summary>
        public bool isOpen;
        public bool is_match;
        public bool is_inter;
    }
}
