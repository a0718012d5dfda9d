/*
 * Holds client state for the daily experience and gold dungeons and answers questions about them
 * from static data tables and the currently loaded map. Server updates arrive through
 * UpdateDungeonProcess and UpdateDungeonInfo. These store the latest reward, wave and
 * remaining-count values in public fields, then broadcast a numbered update code through
 * DataUpdateWithParam. The query helpers come in overloads: parameterless ones inspect MapParser's
 * current map, uint overloads scan the map_id arrays of dungeon records, and int overloads compare
 * against DailyDungeonView.DailyDungeonType values. A Difficulty value is an index into a record's
 * map_id array.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonMode : BaseMode<DailyDungeonMode>
    {
        /// <summary>
        /// Update codes passed to listeners through DataUpdateWithParam. UPDATE_PROCESS carries a
        /// DailyDungeonProcessVo, UPDATE_INFO carries a DailyDungeonInfoVo, and the two REMAIN
        /// codes carry the new count as a uint.
        /// </summary>
        public const int UPDATE_PROCESS  = 1;
        public const int UPDATE_INFO    = 2;
        public const int UPDATE_REMAIN_EXP = 3;
        public const int UPDATE_REMAIN_GOLD = 4;
        /// <summary>
        /// Set by UpdateDungeonProcess; rewardGetAll and expvalue both receive the same
        /// rewardValue.
        /// </summary>
        public uint rewardGetAll;
        public uint remainExp;
        public uint remainGold;
        public  uint expvalue;
        public  uint wave;

        /// <summary>
        /// The numeric values double as indices into SysDailyActivityDungeonVo.map_id, so GetMapId
        /// and GetDifficulty convert between the two with a cast.
        /// </summary>
        public enum Difficulty : byte
        {
            Normal = 0,
            Elite  = 1,
            Hard   = 2,
        }

        public bool ShowRemainExpTips
        {
            get
            {
                // True only when the open-state check for 136 passes and either remaining exp runs
                // exist or at least one of goods 100063 is in the bag.
                return OpenLevelLimitManager.CheckOpenState(136, false) && (this.remainExp > 0 || Singleton<GoodsMode>.Instance.getGoodsCountInBag(100063) > 0);
            }
        }

        public bool ShowRemainGoldTips
        {
            get
            {
                return OpenLevelLimitManager.CheckOpenState(137, false) && this.remainGold != 0;
            }
        }
        /// <summary>
        /// 是否是经验副本
        /// </summary>
        /// <returns></returns>
        public bool IsExpDungeon()
        {
            return MapParser.Instance.MapVo.type == (int)SysMapVo.EType.Instance && MapParser.Instance.MapVo.subtype == (int) SysMapVo.ESubType.ExpCopy;
        }

        //是否是金币副本
        public bool IsGoldDungeon()
        {
            return MapParser.Instance.IsGoldCopy;
        }

        /// <summary>
        /// Throws if the record's map_id array is shorter than the difficulty index; for example,
        /// Hard needs at least three maps.
        /// </summary>
        public uint GetMapId(uint id, Difficulty type)
        {
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            return vo.map_id[(byte) type];
        }
        /// <summary>
        /// 是否是经验副本
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public bool IsExpDungeon(uint mapId)
        {
            bool dungeon = false;
            SysDailyActivityDungeonVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(136);
            for (int i = 0; i < data.map_id.Length; i++)
            {
                if (mapId == data.map_id[i])
                {
                    dungeon = true;
                    break;
                }
            }
            return dungeon;
        }

        /// <summary>
        /// Returns the index of the first map_id entry equal to mapId, cast to Difficulty. If
        /// nothing matches it falls back to Normal, so an unknown map looks the same as a Normal
        /// one. Example: map_id {a, b, c} and mapId b gives Elite.
        /// </summary>
        public Difficulty GetDifficulty(uint id, uint mapId)
        {
            Difficulty difficulty = Difficulty.Normal;
            SysDailyActivityDungeonVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            for (int i = 0; i < data.map_id.Length; i++)
            {
                if (mapId == data.map_id[i])
                {
                    difficulty = (Difficulty) ((byte) i);
                    break;
                }
            }
            return difficulty;
        }

        /// <summary>
        /// 是否是金币副本
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public bool IsGoldDungeon(uint mapId)
        {

            // Same scan as IsExpDungeon(uint), but over record 137.
            bool dungeon = false;
            SysDailyActivityDungeonVo data = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(137);
            for (int i = 0; i < data.map_id.Length; i++)
            {
                if (mapId == data.map_id[i])
                {
                    dungeon = true;
                    break;
                }
            }
            return dungeon;
        }

        public bool IsDailyDungeon(uint mapId)
        {
            return IsExpDungeon(mapId) || IsGoldDungeon(mapId);
        }

        public bool IsDailyDungeon(int id)
        {
            return id == (int)Com.Game.Module.DungeonEnter.DailyDungeonView.DailyDungeonType.Exp || id == (int)Com.Game.Module.DungeonEnter.DailyDungeonView.DailyDungeonType.Money;
        }

        /// <summary>
        /// Checks the loaded map, not an id: it must be an Instance whose subtype is either
        /// DailyDungeon or ExpCopy.
        /// </summary>
        public bool IsDailyDungeon()
        {
            return MapParser.Instance.MapVo.type == (int)SysMapVo.EType.Instance
                && (MapParser.Instance.MapVo.subtype == (int)SysMapVo.ESubType.DailyDungeon
                || MapParser.Instance.MapVo.subtype == (int)SysMapVo.ESubType.ExpCopy);
        }

        public bool IsExpDungeon(int id)
        {
            return id == (int)Com.Game.Module.DungeonEnter.DailyDungeonView.DailyDungeonType.Exp;
        }

        public bool IsGoldDungeon(int id)
        {
            return id == (int)Com.Game.Module.DungeonEnter.DailyDungeonView.DailyDungeonType.Money;
        }

        public int GetTimesTotal(uint id)
        {
            SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id);
            return vo.limit;
        }

        /// <summary>
        /// Packs the server's progress values into an event payload and also keeps the reward and
        /// wave in fields, so they can be read without the event.
        /// </summary>
        internal void UpdateDungeonProcess(byte type, ushort wave, ushort waveSum, uint rewardValue, uint rewardData, uint extraParam)
        {
            DailyDungeonProcessVo vo = new DailyDungeonProcessVo();
            vo.type = type;
            vo.wave = wave;
            vo.waveSum = waveSum;
            vo.rewardValue = rewardValue;
            vo.rewardData =rewardData;
            vo.extraParam = extraParam;

            rewardGetAll = rewardValue;
            expvalue= rewardValue;
            this.wave = wave;
            DataUpdateWithParam(UPDATE_PROCESS, vo);
        }

        internal void UpdateGoldProcess()
        {
        }

        /// <summary>
        /// Takes the subtype of the record's first map (index 0) as the subtype of the whole
        /// record.
        /// </summary>
        public int GetMapSubType(int id)
        {
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>((uint)id);
            uint mapId = vo.map_id[0];
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            return mapVo.subtype;
        }

        /// <summary>
        /// The subtype decides which remaining counter changes. It is compared first with the
        /// subtype of the exp record's first map, then with the gold record's. If neither matches,
        /// no counter changes but UPDATE_INFO is still raised. So one call can raise two events,
        /// with the REMAIN event first.
        /// </summary>
        public void UpdateDungeonInfo(ushort remain, List<PCustomDataType.PDungeonDailyInfo> list, uint mapSubType)
        {
            DailyDungeonInfoVo vo = new DailyDungeonInfoVo();
            vo.remain = remain;
            vo.list = list;

            if (mapSubType == this.GetMapSubType((int)Com.Game.Module.DungeonEnter.DailyDungeonView.DailyDungeonType.Exp))
            {
                this.remainExp = remain;
                this.DataUpdateWithParam(UPDATE_REMAIN_EXP, (uint)remain);
            }
            else if (mapSubType == this.GetMapSubType((int)Com.Game.Module.DungeonEnter.DailyDungeonView.DailyDungeonType.Money))
            {
                this.remainGold = remain;
                this.DataUpdateWithParam(UPDATE_REMAIN_GOLD, (uint)remain);
            }
            
            DataUpdateWithParam(UPDATE_INFO, vo);
        }

        /// <summary>
        /// Divides the reward by the first diam entry of the price record and rounds halves away
        /// from zero. For example, 250 / 100 = 2.5 gives 3, and 240 / 100 gives 2.
        /// </summary>
        public uint GetExpDoublePrice(uint priceID, uint rewardGetAll)
        {
            SysPriceVo data = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceID);
            return (uint)Math.Round((float)rewardGetAll / (float)data.diam[0], MidpointRounding.AwayFromZero);
        }
    }

    /// <summary>
    /// Payload for UPDATE_PROCESS, copied field by field from UpdateDungeonProcess's arguments.
    /// </summary>
    class DailyDungeonProcessVo
    {
        public byte type;
        public ushort wave;
        public ushort waveSum;
        public uint rewardValue;
        public uint rewardData;
        public uint extraParam;
    }

    /// <summary>
    /// Payload for UPDATE_INFO; list holds the caller's list object itself, not a copy.
    /// </summary>
    class DailyDungeonInfoVo
    {
        public ushort remain;
        public List<PCustomDataType.PDungeonDailyInfo> list;
    }
}
