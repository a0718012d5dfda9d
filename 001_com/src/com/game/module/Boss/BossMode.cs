/*
 * Keeps the world boss state that module 22 messages bring, along with VIP-boss logs and the
 * random demon castle info, and sends the module's requests. Each update method copies fields from
 * one message and then calls DataUpdate with its code so listeners can refresh. UpdateLog is the
 * exception: it stores logs without raising any code. GetInfo, GetTopRank and GuWu only send
 * requests and change no state here.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Boss
{
    /// <summary>
    /// The world boss (module 22): its state, the damage ranking, boosts and the reward; also the
    /// VIP-boss logs (8_66) and the random demon castle (114_1) that BossControl reads.
    /// </summary>
    public class BossMode : BaseMode<BossMode>
    {
        /// <summary>
        /// Update codes passed to DataUpdate; a listener tells which part changed by the number
        /// alone.
        /// </summary>
        public readonly int UPDATE_START = 1;
        public readonly int UPDATE_TIPS = 2;
        public readonly int UPDATE_HURT_RANK = 3;
        public readonly int UPDATE_GUWU_INFO = 4;
        /// <summary>RandEvelView waits for this code by its number.</summary>
        public readonly int UPDATE_RAND_EVIL = 14;

        /// <summary>Boss states of 22_1, as PRandomBoss has them: 0 not out yet, 1 dead, 2 alive.</summary>
        public const byte BOSS_NOT_OUT = 0;
        public const byte BOSS_DEAD = 1;

        /// <summary>
        /// Set only by BossStart; isDie and RestTimeLeft both read it, so a state of 2 (alive)
        /// gives isDie false and RestTimeLeft 0.
        /// </summary>
        private byte bossState;
        private readonly Dictionary<byte, List<PVipBossLog>> logs = new Dictionary<byte, List<PVipBossLog>>();

        public uint countdownTime;
        public ushort RestTimes;
        public ushort GuwuCount;
        public uint GuwuCost;
        public string ActivityTime = string.Empty;
        public bool IsOver;

        public ushort MyRank;
        public ulong MyTotalDamge;
        public uint MyReward;
        public List<PDamageRankRole> RankList = new List<PDamageRankRole>();
        public WorldBossTopRankMsg_22_3 hurtRank;
        public WorldBossRewardMsg_22_5 rewardMsg;

        /// <summary>The newest log time of each VIP-boss log type, sent back with the next request.</summary>
        public Dictionary<byte, uint> lastTime = new Dictionary<byte, uint>();

        public RandEvilInfoMsg_114_1 m_RandEvelInfo;

        public bool isDie
        {
            get { return bossState == BOSS_DEAD; }
        }

        /// <summary>Seconds until the boss comes out; 0 once it is out.</summary>
        public uint RestTimeLeft
        {
            // Example: state 0 with countdownTime 120 gives 120, while state 1 or 2 gives 0 even
            // though countdownTime still holds the last value sent.
            get { return bossState == BOSS_NOT_OUT ? countdownTime : 0u; }
        }

        public void BossStart(WorldBossActivityInfoMsg_22_1 msg)
        {
            countdownTime = msg.countdownTime;
            bossState = msg.bossState;
            GuwuCount = msg.guwuTimes;
            RestTimes = msg.restTimes;
            GuwuCost = msg.guwuCost;
            ActivityTime = msg.activityTime;
            DataUpdate(UPDATE_START);
        }

        public void BroadcastRank(WorldBossBroadcastRankMsg_22_2 msg)
        {
            MyRank = msg.myRank;
            MyTotalDamge = msg.myTotalDamge;
            MyReward = msg.myReward;
            // The message's list reference replaces the earlier one as it is, so changes to the
            // message's list show here too.
            RankList = msg.rankList;
            DataUpdate(UPDATE_TIPS);
        }

        public void HurtRank(WorldBossTopRankMsg_22_3 msg)
        {
            hurtRank = msg;
            // 22_3 also refreshes the player's own rank and damage, so these fields hold whichever
            // of 22_2 or 22_3 came last.
            MyRank = msg.myRank;
            MyTotalDamge = msg.myTotalDamge;
            DataUpdate(UPDATE_HURT_RANK);
        }

        public void GuWuInfo(WorldBossGuwuMsg_22_4 msg)
        {
            GuwuCount = msg.count;
            DataUpdate(UPDATE_GUWU_INFO);
        }

        public void UpdateLog(DungeonVipBossLogMsg_8_66 msg)
        {
            // A newer message of the same type replaces the whole list instead of adding to it.
            logs[msg.type] = msg.logList;
            lastTime[msg.type] = msg.latestTimestamp;
        }

        public List<PVipBossLog> GetBossLog(byte type)
        {
            List<PVipBossLog> list;
            // An unknown type gets a new empty list on each call; it is never stored, so adding to
            // it keeps nothing.
            return logs.TryGetValue(type, out list) ? list : new List<PVipBossLog>();
        }

        public void UpdateRandEvelInfo(RandEvilInfoMsg_114_1 msg)
        {
            m_RandEvelInfo = msg;
            DataUpdate(UPDATE_RAND_EVIL);
        }

        public void GetInfo()
        {
            AppNet.gameNet.send(Module_22.write_22_1());
        }

        public void GetTopRank()
        {
            AppNet.gameNet.send(Module_22.write_22_3());
        }

        public void GuWu()
        {
            AppNet.gameNet.send(Module_22.write_22_4());
        }
    }
}
