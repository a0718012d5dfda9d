/*
 * Holds the client's guild boss state, filled by GuildBossControl's handlers: boss info per seq
 * id, the latest rank list, the current loop and an open flag. After each update it calls
 * DataUpdate with one of the UPDATE_* codes, so listeners can tell which part changed. It also
 * maps guild boss map ids to trump choice types and scales monster attributes by the current loop.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Trump;
using com.game.module.test;
using Proto;
using com.game.vo;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossMode : BaseMode<GuildBossMode>
    {
        public readonly byte UPDATE_BOSS_INFO = 1;
        public readonly byte UPDATE_BOSS_RANK = 2;
        public readonly byte UPDATE_BOSS_REST_TIME = 3;
        public byte bossSeq = 1;

        public uint MapId = 92001;

        public bool IsOpen;

        public Dictionary<byte, GuildBossInfoMsg_31_27> bossInfos = new Dictionary<byte, GuildBossInfoMsg_31_27>();

        public uint CenterMapId = 92002;

        public uint CurLoop = 1;

        public GuildBossRankInfoMsg_31_28 bossRank;

        public void InitGuildBossVoData()
        {
        }

        public void UpdateBossInfo(GuildBossInfoMsg_31_27 message)
        {
            // Keeps one message per seqId and replaces any earlier one. The seqId of the latest
            // message becomes bossSeq, which RequestGuildBossRank compares against.
            if (bossInfos.ContainsKey(message.seqId))
                bossInfos[message.seqId] = message;
            else
                bossInfos.Add(message.seqId, message);
            bossSeq = message.seqId;
            InitGuildBossVoData();
            // Only the value 1 counts as open.
            IsOpen = message.isOpen == 1;
            DataUpdate(UPDATE_BOSS_INFO);
        }

        public void UpdateBossRank(GuildBossRankInfoMsg_31_28 rank)
        {
            bossRank = rank;
            DataUpdate(UPDATE_BOSS_RANK);
        }

        public void UpdateRestTime(uint time, uint loop)
        {
            CurLoop = loop;
            DataUpdate(UPDATE_BOSS_REST_TIME);
        }

        public bool IsGuildBossMap(uint mapId)
        {
            return mapId == 92001 || mapId == 92002 || mapId == 92003 || mapId == 92004 || mapId == 92005;
        }

        /// <summary>
        /// Any id other than 92001 to 92004 falls through to OnGuildBoss5, including ids that
        /// IsGuildBossMap rejects.
        /// </summary>
        public TrumpChoiceType GetTrumpChoiceType(uint mapId)
        {
            if (mapId == 92001)
                return TrumpChoiceType.OnGuildBoss1;
            if (mapId == 92002)
                return TrumpChoiceType.OnGuildBoss2;
            if (mapId == 92003)
                return TrumpChoiceType.OnGuildBoss3;
            if (mapId == 92004)
                return TrumpChoiceType.OnGuildBoss4;
            return TrumpChoiceType.OnGuildBoss5;
        }

        public List<int> GuildBossLevels;

        public MonsterVo MonsterAttrAdapt(MonsterVo enemyVo)
        {
            // Loop 1 leaves the monster unchanged. Each further loop adds 500 to a base of 10000,
            // capped at 30000, and setAttrWithDiv receives 10000 divided by that total. For
            // example, CurLoop 3 gives 11000, so the value is 10000/11000 ≈ 0.909; from loop 41 on
            // it stays at 1/3.
            if (CurLoop > 1)
            {
                var div = 10000f;
                var attrLevel = (uint) 10000 + (CurLoop - 1) * 500;
                attrLevel = Math.Min(attrLevel, 30000);
                enemyVo.setAttrWithDiv(div / attrLevel);
            }
            return enemyVo;
        }
    }
}
