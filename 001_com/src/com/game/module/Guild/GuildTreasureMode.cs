/*
 * Holds the client-side state of the guild vault and answers questions about it. The control's
 * handlers call OnInfo, OnSign and OnRank, which overwrite fields from each message and then
 * notify listeners with UPDATE_INFO, UPDATE_SIGN or UPDATE_RANK. The checkpoint methods sort one
 * side's boss list by number, map 1-based positions to whether that boss is dead, and recount the
 * dead bosses. The unlock checks look up a vault config's prerequisite positions in that map.
 * Views read m_count and isOpenTreasure to gate entry.
 */
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.game.module;
using SystemData = com.game.module.SystemData;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;

namespace Com.Game.Module.Guild
{
    public class GuildTreasureMode : BaseMode<GuildTreasureMode>
    {
        /// <summary>
        /// 界面更新
        /// </summary>
        public const byte UPDATE_INFO = 1;
        /// <summary>
        /// 挑战  更新
        /// </summary>
        public const byte UPDATE_SIGN = 2;
        /// <summary>
        /// 排行榜界面更新
        /// </summary>
        public const byte UPDATE_RANK = 3;

        /// <summary>
        /// 战盟宝库状态
        /// </summary>
        public byte m_state = 0;
        /// <summary>
        ///战盟宝库剩余时间
        /// </summary>
        public uint m_time = 0;
        /// <summary>
        /// 可挑战次数
        /// </summary>
        public byte m_count = 0;
        /// <summary>
        /// 自己的小库
        /// </summary>
        public PGuildVault myBox = new PGuildVault();
        /// <summary>
        /// 仇敌小库
        /// </summary>
        public PGuildVault youBox = new PGuildVault();
        /// <summary>
        /// 自己战盟排名
        /// </summary>
        public byte m_pos = 0;
        /// <summary>
        /// 自己伤害
        /// </summary>
        public uint m_hurt = 0;
        /// <summary>
        /// 排行列表
        /// </summary>
        public List<PGuildVaultRank> list = new List<PGuildVaultRank>();
        /// <summary>
        /// 怪物信息
        /// </summary>
        public List<PGuildVaultBoss> myBossList = new List<PGuildVaultBoss>();
        public List<PGuildVaultBoss> youBossList = new List<PGuildVaultBoss>();
        /// <summary>
        /// Dead-boss counts. They are refreshed only when MyCheckpoint or YouCheckpoint runs.
        /// </summary>
        private int myCount = 0;
        private int youCount = 0;
        /// <summary>
        /// Returns the count capped at 9 and stores the capped value back. For example, 11 dead
        /// bosses reads as 9.
        /// </summary>
        public int Mycount
        {
            get 
            {
                if (myCount > 9)
                {
                    myCount = 9;
                }
                return myCount;
            }
        }
        public int YouCount
        {
            get
            {
                if (youCount > 9)
                {
                    youCount = 9;
                }
                return youCount;
            }
        }

        /// <summary>
        /// Sorts myBossList ascending by no (first minus second), then numbers the bosses from 1 in
        /// that order. For example, bosses with hp 0, 50, 0 give {1:true, 2:false, 3:true} and
        /// myCount 2.
        /// </summary>
        public Dictionary<uint, bool> MyCheckpoint()
        {
            myBossList.Sort((PGuildVaultBoss o2, PGuildVaultBoss o1) => { return o2.no - o1.no; });
            Dictionary<uint, bool> Checkpoint = new Dictionary<uint, bool>();
            uint num = 1;
            myCount = 0;
            foreach (PGuildVaultBoss  item in myBossList)
            {
                if (item.hp <= 0)
                {
                    myCount++;
                    Checkpoint.Add(num++, true);
                }
                else
                {
                    Checkpoint.Add(num++, false);
                }
            }
            return Checkpoint;
        }
        /// <summary>
        /// Same as MyCheckpoint, but for the opposing side's list and youCount.
        /// </summary>
        public Dictionary<uint, bool> YouCheckpoint()
        {
            youBossList.Sort((PGuildVaultBoss o2, PGuildVaultBoss o1) => { return o2.no - o1.no; });
            Dictionary<uint, bool> Checkpoint = new Dictionary<uint, bool>();
            uint num = 1;
            youCount = 0;
            foreach (PGuildVaultBoss item in youBossList)
            {
                if (item.hp <= 0)
                {
                    youCount++;
                    Checkpoint.Add(num++, true);
                }
                else
                {
                    Checkpoint.Add(num++, false);
                }
            }
            return Checkpoint;
        }

        /// <summary>
        /// An empty unlock array means there is no prerequisite. Otherwise both positions unlock[0]
        /// and unlock[1] must be dead bosses in MyCheckpoint's numbering. A position missing from
        /// the map throws KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public bool m_IsUnlock(uint num)
        {
            byte[] unlock = BaseDataMgr.instance.GetDataById<SysGuildVaultVo>(num).unlock;
            if (unlock.Length == 0)
            {
                return true;
            }
            return MyCheckpoint()[unlock[0]] && MyCheckpoint()[unlock[1]];
        }
        /// <summary>
        /// Same rule as m_IsUnlock, checked against the opponent's boss list.
        /// </summary>
        public bool y_IsUnlock(uint num)
        {
            byte[] unlock = BaseDataMgr.instance.GetDataById<SysGuildVaultVo>(num).unlock;
            if (unlock.Length == 0)
            {
                return true;
            }
            return YouCheckpoint()[unlock[0]] && YouCheckpoint()[unlock[1]];
        }
        public void OnInfo(GuildVaultInfoMsg_126_1 msg)
        {
            m_state = msg.state;
            // Stores an absolute end time: the remaining time plus the current server timestamp.
            // For example, 600 remaining at timestamp 1000000 gives 1000600.
            m_time = msg.time + (uint)SystemData.ServerTime.Instance.Timestamp;
            m_count = msg.count;
            myBox = msg.myBox;
            youBox = msg.youBox;
            // The lists are references taken from the boxes, so the checkpoint sorts later reorder
            // the lists held in myBox and youBox as well.
            myBossList = msg.myBox.list;
            youBossList = msg.youBox.list;
            DataUpdateWithParam(UPDATE_INFO, msg);
        }

        public void OnSign(GuildVaultSignMsg_126_2 msg) 
        { 
            // The success message is shown before listeners receive UPDATE_SIGN.
            MessageManager.Show(LanguageManager.GetWord("GuildTreasureMode_100"), MessageManager.ShowType.NORMAL);
            DataUpdateWithParam(UPDATE_SIGN, msg);
        }


        public void OnRank(GuildVaultRankMsg_126_3 msg)
        {
            m_pos = msg.pos;
            m_hurt = msg.hurt;
            list = msg.list;
            DataUpdateWithParam(UPDATE_RANK, msg);
        }

        /// <summary>
        /// 是否在战盟宝库副本
        /// </summary>
        public bool isGuildTreasureCopy(uint mapId)
        {
            SysMapVo sys = BaseDataMgr.instance.GetMapVo(mapId);
            return sys.type == 5 && sys.subtype == 13;
        }

        /// <summary>
        /// 共会宝库是否开启
        /// </summary>
        public bool isOpenTreasure()
        {
            // The vault counts as open only when open-level check 342 passes, m_state equals 0x02
            // and attempts remain.
            if (OpenLevelLimitManager.CheckOpenState(342, false) &&
                m_state == 0x02 && m_count>0) return true;
            return false;
        }
    }
}
