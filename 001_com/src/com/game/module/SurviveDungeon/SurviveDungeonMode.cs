/*
 * Holds the survival dungeon state taken from server replies and raises dataUpdated with
 * UPDATE_INFO or UPDATE_RANK for listening views. The free entry limit is read from the map config
 * for map 97102, which is also the map IsInDungeon checks against.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonMode : BaseMode<SurviveDungeonMode>
    {
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_RANK = 1;
        public ushort BestTime { get; private set; }
        public uint EnterTimes { get; private set; }
        public uint TimesFree { get; private set; }
        public List<PDungeonLiveRank> ListRank { get; private set; }

        internal void UpdateInfo(ushort bestTime, uint enterCount)
        {
            BestTime = bestTime;
            EnterTimes = enterCount;
            com.game.data.SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(97102u);
            // The free limit is read again from config on every info update, so TimesFree is 0
            // until the first info reply.
            TimesFree = (uint)mapVo.enter_count;
            DataUpdate(UPDATE_INFO);
        }

        internal void UpdateRank(List<PDungeonLiveRank> list)
        {
            ListRank = list;
            DataUpdate(UPDATE_RANK);
        }

        internal bool IsInDungeon()
        {
            return MapParser.Instance.MapId == 97102u;
        }

        internal bool HasFreeCount()
        {
            // Before any info reply both counts are 0, so this returns false.
            return EnterTimes < TimesFree;
        }
    }
}
