/*
 * Holds the climbing tower's state and sends its requests. UpdateTowerStatus copies a tower
 * message into the fields, looks up the next floor in the tower and map tables, and sets
 * ResetTimes last. The ResetTimes and CurSpiritSoul setters raise DataUpdate with their own codes
 * so views can refresh. Each request method sends a module 8 message without arguments on the game
 * connection.
 */
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.ClimbTower
{
    /// <summary>
    /// The tower's state from the server (8_20 and the replies ClimbTowerControl reads) and the
    /// tower requests of module 8.
    /// </summary>
    public class ClimbTowerMode : BaseMode<ClimbTowerMode>
    {
        /// <summary>
        /// Codes the setters below pass to DataUpdate, so a listener can tell which value changed.
        /// </summary>
        public readonly int UPDATE_RESET_TIMES = 1;
        public readonly int UPDATE_SPIRIT_SOUL = 2;

        private byte resetTimes;
        private uint curSpiritSoul;

        /// <summary>The floor to fight next (0 before the first 8_20).</summary>
        public uint MapId;
        public uint LastMapId;
        public uint MaxId;
        public ushort CurStage;
        public int Layer;
        public ushort Price;
        public ulong Hp;
        public bool IsBoxOpen;
        public bool isUpdate;
        public uint SpiritPoint;
        public uint SpiritSoul;
        public uint SpiritPointCanUse;
        public uint SpiritSoulCanUse;
        public int SpiritPoint_Add;
        public int SpiritSoul_Add;

        /// <summary>Whether the main view may suggest the next floor.</summary>
        public bool isCheck;
        public string nextName = string.Empty;
        public int nextLevel;
        public uint nextNeedFight;

        public byte ResetTimes
        {
            get { return resetTimes; }
            // Raises the event on every set, even when the value is unchanged.
            set
            {
                resetTimes = value;
                DataUpdate(UPDATE_RESET_TIMES);
            }
        }

        public uint CurSpiritSoul
        {
            get { return curSpiritSoul; }
            set
            {
                curSpiritSoul = value;
                DataUpdate(UPDATE_SPIRIT_SOUL);
            }
        }

        public void UpdateTowerStatus(DungeonTowerInfoMsg_8_20 msg)
        {
            // Read before MapId is overwritten, so it is true only when the floor changed. For
            // example, the first message after MapId was 0 sets it when mapid is non-zero.
            isUpdate = MapId != msg.mapid;
            MapId = msg.mapid;
            MaxId = msg.maxid;
            CurStage = msg.floor;
            SpiritPointCanUse = msg.refinePoint;
            Price = msg.price;
            Hp = msg.hp;
            IsBoxOpen = msg.isBoxOpen == 1;
            SysThroughVo next = BaseDataMgr.instance.GetTower(MapId);
            // When the table has no entry, nextName, nextNeedFight and nextLevel keep their
            // earlier values, and only isCheck turns false.
            isCheck = next != null;
            if (next != null)
            {
                nextName = GetFullName(next);
                nextNeedFight = (uint)next.rec_ability;
                SysMapVo map = BaseDataMgr.instance.GetMapVo((uint)next.map_id);
                // 0 when the floor's map is not in the map table.
                nextLevel = map != null ? map.lvl : 0;
            }
            // Set last, so listeners of UPDATE_RESET_TIMES find every other field already updated.
            ResetTimes = msg.resetTime;
        }

        public string GetFullName(SysThroughVo tv)
        {
            // A null floor gives an empty name.
            return tv == null ? string.Empty : tv.name;
        }

        public bool IsTowerMapId(uint mapId)
        {
            return BaseDataMgr.instance.GetTower(mapId) != null;
        }

        public void GetTowerInfo()
        {
            Send(Module_8.write_8_20());
        }

        public void GetTowerReward()
        {
            Send(Module_8.write_8_21());
        }

        public void ResetTower()
        {
            Send(Module_8.write_8_22());
        }

        public void RequestSpiritSoul()
        {
            Send(Module_8.write_8_23());
        }

        public void Mopup()
        {
            Send(Module_8.write_8_27());
        }

        private static void Send(MemoryStream data)
        {
            AppNet.gameNet.send(data);
        }
    }
}
