using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy the player is in: its requests of module 8 (leave, pause, resume, rewards) and the
    /// lookups of copies by their table rows.
    /// </summary>
    public class CopyMode : BaseMode<CopyMode>
    {
        public readonly int UPDATE_ALLSTARS_REWARD = 1;
        public readonly int UPDATE_COPY_TYPE_TIPS = 2;

        /// <summary>Map type of the single-player copies in the map table.</summary>
        public const int COPY_MAP_TYPE = 2;

        public int CopyPointId;
        public uint RewardGroupid;

        /// <summary>Set while the player runs to a copy's entrance to open it.</summary>
        public bool IsRunOpenCopy;

        /// <summary>The panel to open once the player is back from the copy.</summary>
        public AfterExitCopyOpenPanel AfterExitPanel;

        public static bool isCopyMap(SysMapVo map)
        {
            return map != null && map.type == COPY_MAP_TYPE;
        }

        /// <summary>The goods a copy shows as its rewards (the reward table's "show" list), at most count.</summary>
        public static uint[] GetGoodsRewards(uint mapId, int count)
        {
            List<uint> ids = new List<uint>();
            SysDungeonRewardVo reward = FindReward(mapId);
            if (reward != null)
            {
                foreach (uint id in ParseIds(reward.show))
                {
                    if (ids.Count >= count)
                    {
                        break;
                    }
                    ids.Add(id);
                }
            }
            return ids.ToArray();
        }

        /// <summary>The copies whose rewards show the goods, at most max; subType, when not 0, keeps only copies of that map subtype.</summary>
        public static int[] GetGoodsCopySource(uint goodsId, int max, int subType)
        {
            List<int> copies = new List<int>();
            foreach (SysDungeonRewardVo reward in BaseDataMgr.instance.GetDataListByType<SysDungeonRewardVo>())
            {
                if (copies.Count >= max)
                {
                    break;
                }
                if (!ParseIds(reward.show).Contains(goodsId))
                {
                    continue;
                }
                SysMapVo map = BaseDataMgr.instance.GetMapVo((uint)reward.map_id);
                if (subType != 0 && (map == null || map.subtype != subType))
                {
                    continue;
                }
                copies.Add(reward.map_id);
            }
            return copies.ToArray();
        }

        private static SysDungeonRewardVo FindReward(uint mapId)
        {
            return BaseDataMgr.instance.GetDataListByType<SysDungeonRewardVo>().Find(r => r.map_id == mapId);
        }

        private static List<uint> ParseIds(string list)
        {
            List<uint> ids = new List<uint>();
            foreach (string part in (list ?? string.Empty).Split(new char[] { '[', ']', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                uint id;
                if (uint.TryParse(part.Trim(), out id))
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        /// <summary>Leaves the copy (8_4); fixedPos with copyID and a position asks to land there.</summary>
        public void ApplyQuitCopy(bool fixedPos = false, uint copyID = 0, ushort x = 0, ushort y = 0)
        {
            Send(Module_8.write_8_4(fixedPos, copyID, x, y));
        }

        public void PauseCopy()
        {
            Send(Module_8.write_8_6());
        }

        public void ResumeCopy()
        {
            Send(Module_8.write_8_7());
        }

        /// <summary>Asks for the copy's result (8_9); 0 names the copy the player is in.</summary>
        public void RequestResult(uint mapId)
        {
            Send(Module_8.write_8_9(mapId));
        }

        /// <summary>A story step lets the copy's monsters come out (8_44).</summary>
        public void StartCopyMonsterBorn()
        {
            Send(Module_8.write_8_44());
        }

        public void NotifyGetGoldItem(uint gold, uint goodsId)
        {
            Send(Module_8.write_8_32(gold, goodsId));
        }

        public void ApplyGetAllstarsReward(uint groupId, byte type)
        {
            RewardGroupid = groupId;
            Send(Module_8.write_8_26(groupId, type));
        }

        /// <summary>The star rewards of the group asked for last have changed (8_3).</summary>
        public void AllstarsRewardUpdated()
        {
            DataUpdate(UPDATE_ALLSTARS_REWARD);
        }

        public void UpdateCopyTypeTips()
        {
            DataUpdate(UPDATE_COPY_TYPE_TIPS);
        }

        public void SetAfterExitCopyOpenPanel(int panelId, object panelData)
        {
            AfterExitPanel.PanelId = panelId;
            AfterExitPanel.PanelData = panelData;
        }

        private static void Send(MemoryStream data)
        {
            AppNet.gameNet.send(data);
        }
    }
}
