/*
 * A singleton that holds the client's copy of the guild siege state and sends its requests. Each
 * Update method takes a decoded server message from SiegeControl, copies its fields into public
 * members and passes a matching UPDATE_ code to DataUpdate. Views such as SiegeConfirmView switch
 * on those codes to reread what they need. The Commit, Repair and Refresh methods build requests
 * through Module_116 and send them. Their answers come back later through SiegeControl rather than
 * as return values, so callers see the result only through those notifications.
 */
using UnityEngine;
using System;
using PCustomDataType;
using com.game.module.test;
using Proto;
using com.net;
using System.IO;
using System.Collections.Generic;
using com.game.vo;
using com.game.utils;
using com.game.module.Experience;
using com.game.module.SystemData;

namespace com.game.module.siege
{
    /// <summary>
    /// 行会多人
    /// </summary>
    public class SiegeMode : BaseMode<SiegeMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate to tell listeners which group of fields changed;
        /// SiegeConfirmView reacts only to UPDATE_SIEGE_GUILD and UPDATE_BADGE_INFO.
        /// </summary>
        public const int UPDATE_ACTIVITY_TIME = 1;
        public const int UPDATE_COMMIT_RANK = 2;
        public const int UPDATE_SIEGE_GUILD = 3;
        public const int UPDATE_BADGE_INFO = 4;
        public const int UPDATE_SIEGE_INFO = 5;
        public const int UPDATE_INER_NUM = 6;

        public const int UPDATEGUILDSIEGEKILLDEAD = 10;

        public float refTime;

        public byte state;
        public ushort time;
        public List<PGuildSiegeCommitRank> rankList;
        public ushort pos;
        public uint num;
        public string guildName;
        public uint flagHp;
        public uint flagHpFull;
        public uint winNum;
        public uint badgeNum;
        public uint siegeFlagHp;
        public uint siegeFlageHpFull;
        /// <summary>
        /// Siege participants keyed by camp number; entries are replaced per camp and never cleared
        /// here.
        /// </summary>
        public Dictionary<byte, PGuildSiegeSiegeInfo> siegeList;
        public uint flagMap;
        public byte flagX;
        public byte flagY;
        public byte campDef;
        public byte campAtt;
        public uint siegeGuildID;
        DateTime ActOverDate;
        public byte gongorshou;
        public SiegeMode()
        {
            guildName = string.Empty;
            siegeList = new Dictionary<byte, PGuildSiegeSiegeInfo>();
            ActOverDate = DateTime.Now;
        }
        public void UpdateActivityTime(GuildSiegeStateMsg_116_1 msg)
        {
            state = msg.state;
            time = msg.time;
            DataUpdate(UPDATE_ACTIVITY_TIME);
            if (msg.state == 2)//新手指导 
            {
                // Listeners are notified of the new state before the hint view opens.
                ExperienceMode.Instance.OpenActivityOpenHintView(304);
            }
        }

        public void UpdatePGduildSiegeCommitRank(GuildSiegeCommitRankMsg_116_2 msg)
        {
            pos = msg.pos;
            num = msg.num;
            rankList = msg.list;
            DataUpdate(UPDATE_COMMIT_RANK);
        }

        public void UpdateFlagInfo(GuildSiegeSiegeGuildMsg_116_4 msg)
        {
            guildName = msg.guildName;
            flagHp = msg.flagHp;
            flagHpFull = msg.flagHpFull;
            winNum = msg.winNum;
            DataUpdate(UPDATE_SIEGE_GUILD);
        }

        public void UpdateBadgeInfo(GuildSiegeBadgeMsg_116_5 msg)
        {
            badgeNum = msg.num;
            DataUpdate(UPDATE_BADGE_INFO);
        }

        public uint status
        {
            get
            {
                // Camps 1 and 2 must already be in siegeList; otherwise the dictionary indexer
                // throws. It returns 1 or 2 when the player's guild name matches that camp's
                // guild, and 3 otherwise.
                if (MeVo.instance.guildName == siegeList[1].guildName)
                {
                    return 1u;
                }
                if (MeVo.instance.guildName == siegeList[2].guildName)
                {
                    return 2u;
                }
                return 3u;
            }
        }
        
        public void UpdateSiegeInfo(GuildSiegeSiegeInfoMsg_116_7 msg)
        {
            siegeFlagHp = msg.flagHp;
            siegeFlageHpFull = msg.flagHpFull;
            flagMap = msg.flagMap;
            flagX = msg.flagX;
            flagY = msg.flagY;
            // Each entry replaces any stored entry for the same camp, and camps missing from the
            // message keep their old data.
            for (int i = 0; i < msg.list.Count; i++)
            {
                if (siegeList.ContainsKey(msg.list[i].camp))
                {
                    siegeList.Remove(msg.list[i].camp);
                }
                siegeList.Add(msg.list[i].camp, msg.list[i]);
            }
            // Truncated tenths of missing flag health add half a second each to a five-second
            // base: at 45% health 10 - 4.5 = 5.5 truncates to 5, giving 7.5; full health gives 5
            // and zero health gives 10.
            refTime = (float)(5 + (int)(10 - (float)siegeFlagHp / siegeFlageHpFull * 10) * 0.5);
            DataUpdate(UPDATE_SIEGE_INFO);
        }

        public void UpdateInerNum(GuildSiegeInnerNumMsg_116_8 msg)
        {
            campDef = msg.campDef;
            campAtt = msg.campAtt;
            siegeGuildID = msg.siegeGuild;
            DataUpdate(UPDATE_INER_NUM);
        }

        /// <summary>
        /// Only sends the request. Stored badge counts change when the server answers and
        /// RefreshBadgeNum's reply arrives.
        /// </summary>
        public void Commit(uint num)
        {
            MemoryStream stream = Module_116.write_116_3(num);
            AppNet.gameNet.send(stream);
        }

        public void Repair(uint num)
        {
            MemoryStream stream = Module_116.write_116_6(num);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Each Refresh method only sends a query; the matching Update method above stores the
        /// answer when SiegeControl receives it.
        /// </summary>
        public void RefreshActState()
        {
            MemoryStream stream = Module_116.write_116_1();
            AppNet.gameNet.send(stream);
        }

        public void RefreshRank()
        {
            MemoryStream stream = Module_116.write_116_2();
            AppNet.gameNet.send(stream);
        }

        public void RefreshSiegeInfo()
        {
            MemoryStream stream = Module_116.write_116_7();
            AppNet.gameNet.send(stream);
        }

        public void RefreshSiegeGuild()
        {
            MemoryStream stream = Module_116.write_116_4();
            AppNet.gameNet.send(stream);
        }

        public void RefreshBadgeNum()
        {
            MemoryStream stream = Module_116.write_116_5();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 当前时间距离活动结束时间
        /// </summary>
        public string GetActTimeRemaining()
        {
            // Counts down to the end of hour 19 in server time, with minutes as 60 minus the
            // current minute, zero-padded below ten: at 19:52 it gives "08" plus one unit word,
            // and at 17:45 it gives hours 2 and minutes 15, each followed by its own word.
            DateTime nowtime = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            if (nowtime.Hour == 19)
            {
                return (60 - nowtime.Minute < 10 ? "0" + (60 - nowtime.Minute) : (60 - nowtime.Minute).ToString()) + LanguageManager.GetWord("SiegeMode_500");
            }
            return (19 - nowtime.Hour) + LanguageManager.GetWord("SiegeMode_600") + (60 - nowtime.Minute < 10 ? "0" + (60 - nowtime.Minute) : (60 - nowtime.Minute).ToString()) + LanguageManager.GetWord("SiegeMode_700");
        }

        private bool tips = false;

        public bool Tips { get { return tips; } set { tips = value; } }

        /// <summary>
        /// The tip type is always stored, but the flag is only ever raised here; any type above
        /// zero sets Tips and nothing in this method clears it.
        /// </summary>
        public void UpdateTips(GuildSiegeTipsMsg_116_9 msg)
        {
            this.gongorshou = msg.type;
            if (msg.type > 0)
            {
                Tips = true;
            }
        }
        int killnum = 0;
        int deadnum = 0;
        public int killNum { get { return killnum; } }
        public int DeadNum { get { return deadnum; } }
        public void UpdateGuildSiegeKillDeadMsg(GuildSiegeKillDeadMsg_116_10 msg)
        {
            this.killnum = msg.killNum;
            this.deadnum = msg.deadNum;
            DataUpdate(UPDATEGUILDSIEGEKILLDEAD);
        }
    }
}
