/*
 * Keeps the player's stage state from module 8 replies and answers the questions the stage views
 * ask. Each Update method overwrites or merges one local collection, then raises DataUpdate with
 * one of four codes so listeners know what changed. A copy counts as open if it already has stars,
 * or if it is in the opened list, its named task is past and the player's level is high enough.
 * Chapter, group and copy lookups walk the dungeon tree table: id 0 lists chapters, a chapter
 * lists groups indexed by difficulty, and a group lists copies. Requests go out through Send.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copies (stages) the player has: which are open (8_1), each one's entries and resets
    /// today (8_2, 8_3), the stars won (the grade of each 8_5 reward), the day's remaining
    /// attempts by difficulty (8_13), the star boxes taken (8_28), and the stage requests of module 8.
    /// </summary>
    public class CopyPointMode : BaseMode<CopyPointMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate: 1 for the opened list, a whole group or the star boxes; 2
        /// for a single copy; 3 for sweep rewards; 4 for attempt counts.
        /// </summary>
        public readonly int UPDATE_COPYS_INFO = 1;
        public readonly int UPDATE_COPY_INFO = 2;
        public readonly int UPDATE_FAST_FIGHT_AWARDS = 3;
        public readonly int UPDATE_SUPER_HARD_COUNT = 4;

        /// <summary>Star boxes a copy group has: one a threshold of its "allstars" list.</summary>
        public const int STAR_BOX_COUNT = 3;

        /// <summary>
        /// Replaced whole by UpdateOpenedCopies and grown one id at a time by UpdatePointInfo. It
        /// is a List, so Contains scans every id.
        /// </summary>
        private readonly List<uint> openedCopies = new List<uint>();
        /// <summary>
        /// Per-copy info keyed by mapid. Each reply replaces the stored object; CopyCountReset
        /// edits the stored object in place.
        /// </summary>
        private readonly Dictionary<uint, PDungeonMapInfo> pointInfos = new Dictionary<uint, PDungeonMapInfo>();
        /// <summary>
        /// Holds the best grade per copy and is only ever raised. A missing key reads as -1 through
        /// GetStarNum.
        /// </summary>
        private readonly Dictionary<uint, int> stars = new Dictionary<uint, int>();
        /// <summary>
        /// Box numbers taken per group. getStarAwardStatusList reads them as 1-based, so phase 0 is
        /// box 1.
        /// </summary>
        private readonly Dictionary<uint, List<byte>> takenStarBoxes = new Dictionary<uint, List<byte>>();

        /// <summary>
        /// The copy ResetCopyCount falls back to when it is called with mapId 0.
        /// </summary>
        public uint selectedCopyPoint;
        public int fightNum;
        public bool bCopyInfoComplete;
        public bool ShowMaterialHHHd;
        /// <summary>
        /// Counts the local resets since start; only CopyCountReset changes it.
        /// </summary>
        public int ResetNum;
        public uint NormalRemainTimes;
        public uint HardRemainTimes;
        public uint SuperRemainTimes;
        public uint NormalAddTimes;
        public uint HardAddTimes;
        public uint SuperAddTimes;

        /// <summary>The rewards of the last sweep (8_15).</summary>
        public List<PDungeonReward> FastFightAwards = new List<PDungeonReward>();

        public void UpdateOpenedCopies(List<uint> ids)
        {
            // Clearing first makes each 8_1 list a full replacement. The complete flag is raised
            // once the first list has arrived.
            openedCopies.Clear();
            openedCopies.AddRange(ids);
            bCopyInfoComplete = true;
            DataUpdate(UPDATE_COPYS_INFO);
        }

        public void UpdatePointInfo(PDungeonMapInfo info)
        {
            pointInfos[info.mapid] = info;
            // Info for a copy missing from the last 8_1 list still marks it opened, so IsOpendCopy
            // can pass for it.
            if (!openedCopies.Contains(info.mapid))
            {
                openedCopies.Add(info.mapid);
            }
            DataUpdate(UPDATE_COPY_INFO);
        }

        public void UpdateGroupInfo(List<PDungeonMapInfo> group)
        {
            // Unlike UpdatePointInfo, this leaves openedCopies as it is.
            foreach (PDungeonMapInfo info in group)
            {
                pointInfos[info.mapid] = info;
            }
            DataUpdate(UPDATE_COPYS_INFO);
        }

        /// <summary>A copy's stars are the best grade its rewards have given.</summary>
        public void UpdateStar(uint mapId, int grade)
        {
            // An absent copy reads -1, so a first grade of 0 is stored. Trace: grades 0, 2, 1 in
            // that order leave 0, then 2, then 2, because 1 < 2 is never written.
            if (GetStarNum(mapId) < grade)
            {
                stars[mapId] = grade;
            }
        }

        /// <summary>The day's remaining and bought attempts by difficulty (8_13).</summary>
        public void UpdateDungeonCount(DungeonDungeonCountMsg_8_13 msg)
        {
            NormalRemainTimes = msg.normalRemain;
            NormalAddTimes = msg.normalBuy;
            SuperRemainTimes = msg.superRemain;
            SuperAddTimes = msg.superBuy;
            HardRemainTimes = msg.hardRemain;
            HardAddTimes = msg.hardBuy;
            DataUpdate(UPDATE_SUPER_HARD_COUNT);
        }

        /// <summary>An attempt bought (8_63): type 1 common, 2 elite, 3 hard.</summary>
        public void UpdateBoughtCount(byte type, uint remain, uint buy)
        {
            // Any other type leaves every count unchanged but still raises code 4.
            if (type == 1)
            {
                NormalRemainTimes = remain;
                NormalAddTimes = buy;
            }
            else if (type == 2)
            {
                SuperRemainTimes = remain;
                SuperAddTimes = buy;
            }
            else if (type == 3)
            {
                HardRemainTimes = remain;
                HardAddTimes = buy;
            }
            DataUpdate(UPDATE_SUPER_HARD_COUNT);
        }

        /// <summary>The star boxes each group has given (8_28).</summary>
        public void UpdateAllstarsInfo(List<PAllstarInfo> infos)
        {
            foreach (PAllstarInfo info in infos)
            {
                // The list is copied, so later StarBoxTaken additions do not touch the message's
                // list. Groups absent from the message keep their old entries.
                takenStarBoxes[info.groupid] = new List<byte>(info.info);
            }
            DataUpdate(UPDATE_COPYS_INFO);
        }

        public void UpdateFastFightAwards(List<PDungeonReward> rewards)
        {
            // Stores the caller's list itself, so the caller and this field share one object.
            FastFightAwards = rewards;
            DataUpdate(UPDATE_FAST_FIGHT_AWARDS);
        }

        public void CopyCountReset(uint mapId)
        {
            // ResetNum goes up even when no info is stored for the copy.
            ResetNum++;
            PDungeonMapInfo info = GetPointInfo(mapId);
            if (info != null)
            {
                // Mirrors the reset locally: today's entries go back to 0 and the reset count
                // rises by one.
                info.enterCount = 0;
                info.resetCount++;
            }
            DataUpdate(UPDATE_COPY_INFO);
        }

        public PDungeonMapInfo GetPointInfo(uint mapId)
        {
            PDungeonMapInfo info;
            return pointInfos.TryGetValue(mapId, out info) ? info : null;
        }

        /// <summary>Stars won in the copy; -1 for a copy never finished.</summary>
        public int GetStarNum(uint mapId)
        {
            int star;
            return stars.TryGetValue(mapId, out star) ? star : -1;
        }

        /// <summary>Entries made today.</summary>
        public int GetTimes(uint mapId)
        {
            PDungeonMapInfo info = GetPointInfo(mapId);
            return info != null ? info.enterCount : 0;
        }

        public bool lvEnough(uint mapId)
        {
            SysMapVo map = BaseDataMgr.instance.GetMapVo(mapId);
            // An unknown map counts as not enough level.
            return map != null && MeVo.instance.Level >= map.lvl;
        }

        /// <summary>The copy's task is done: none is named, or the main task chain is past it.</summary>
        public bool takePreTask(uint mapId)
        {
            SysMapVo map = BaseDataMgr.instance.GetMapVo(mapId);
            // With no map row, or a pre_taskid of 0 or less, there is no task to wait for.
            if (map == null || map.pre_taskid <= 0)
            {
                return true;
            }
            TaskVo main = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            // The comparison is strict, so while the named task is still the current main task the
            // copy stays shut. With no current main task the result is false.
            return main != null && main.TaskId > (uint)map.pre_taskid;
        }

        public bool IsOpendCopy(uint mapId)
        {
            // Any star above 0 opens the copy whatever the other checks say. A copy stored with
            // grade 0 still needs all three. Example: grade 0, in the list, task passed, level 30
            // against a required 25 gives true.
            return GetStarNum(mapId) > 0 || (openedCopies.Contains(mapId) && takePreTask(mapId) && lvEnough(mapId));
        }

        /// <summary>The last chapter whose group of this difficulty holds an open copy (the first chapter if none).</summary>
        public uint getSectionIdByProgress(CopyType copyType)
        {
            // The root row (id 0) lists the chapters. Each chapter's groups are indexed by the
            // CopyType byte.
            uint[] sections = TreeIds(0);
            // An empty root gives 0. Otherwise the first chapter is the fallback when no copy is
            // open.
            uint result = sections.Length > 0 ? sections[0] : 0;
            foreach (uint section in sections)
            {
                uint[] groups = TreeIds(section);
                // Chapters with fewer groups than the difficulty index are skipped rather than
                // read out of range.
                if ((byte)copyType >= groups.Length)
                {
                    continue;
                }
                foreach (uint mapId in TreeIds(groups[(byte)copyType]))
                {
                    if (IsOpendCopy(mapId))
                    {
                        // break only ends the inner loop. Later chapters can still overwrite the
                        // result, so the last chapter with an open copy wins. Example: chapters
                        // 10, 20 and 30 with open copies in 10 and 20 give 20.
                        result = section;
                        break;
                    }
                }
            }
            return result;
        }

        public int getSectionTotalStars(uint groupId)
        {
            int total = 0;
            foreach (uint mapId in TreeIds(groupId))
            {
                // The clamp turns the -1 of an unfinished copy into 0. Example: stars 3, -1 and 0
                // give a total of 3.
                total += System.Math.Max(0, GetStarNum(mapId));
            }
            return total;
        }

        /// <summary>Each star box of the group: taken, reachable with the stars won, or not yet.</summary>
        public List<CopyBoxAwardStatus> getStarAwardStatusList(uint groupId)
        {
            List<CopyBoxAwardStatus> list = new List<CopyBoxAwardStatus>();
            SysDungeonTreeVo tree = BaseDataMgr.instance.GetSysDungeonTree(groupId);
            // With no tree row the box list is empty, so every box not taken shows NotEnough.
            string[] boxes = tree != null ? StringUtils.GetValueListFromString(tree.allstars) : new string[0];
            int total = getSectionTotalStars(groupId);
            List<byte> taken;
            // taken stays null for a group with no 8_28 entry and no local take.
            takenStarBoxes.TryGetValue(groupId, out taken);
            for (int i = 0; i < STAR_BOX_COUNT; i++)
            {
                if (taken != null && taken.Contains((byte)(i + 1)))
                {
                    list.Add(CopyBoxAwardStatus.Get);
                }
                else if (i < boxes.Length && total >= int.Parse(getStarRewradInfo(groupId, i).key))
                {
                    list.Add(CopyBoxAwardStatus.Enough);
                }
                else
                {
                    list.Add(CopyBoxAwardStatus.NotEnough);
                }
            }
            return list;
        }

        /// <summary>Star box phase of the group: its "allstars" item "[stars,[[goodsId,count],...]]".</summary>
        public StringUtils.SingleKeyAndKeyPairArrayData getStarRewradInfo(uint groupId, int phase)
        {
            StringUtils.SingleKeyAndKeyPairArrayData data = new StringUtils.SingleKeyAndKeyPairArrayData();
            // allstars is parsed again on every call. The phase indexes the outer list directly,
            // so it must be below the item count.
            string[] items = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(groupId).allstars);
            // item[0] holds the star threshold and item[1] holds the nested list of reward pairs.
            string[] item = StringUtils.GetValueListFromString(items[phase]);
            data.key = item[0];
            foreach (string pair in StringUtils.GetValueListFromString(item[1]))
            {
                // Each pair yields its first two fields as goods id and count, kept as strings.
                string[] kv = StringUtils.GetValueListFromString(pair);
                data.kvList.Add(new KeyValuePair<string, string>(kv[0], kv[1]));
            }
            return data;
        }

        public void StarBoxTaken(uint groupId, byte type)
        {
            if (!takenStarBoxes.ContainsKey(groupId))
            {
                // The list is created on the first take for a group. The same type can be added
                // more than once, and no update code is raised here.
                takenStarBoxes[groupId] = new List<byte>();
            }
            takenStarBoxes[groupId].Add(type);
        }

        /// <summary>Sweeps the copy (8_15): times runs, autoDestroy sells what the sweep gives.</summary>
        public void ApplyFastFight(uint mapId, byte times = 1, bool autoDestroy = true)
        {
            Send(Module_8.write_8_15(mapId, times, autoDestroy));
        }

        public void GetAllstarsInfo()
        {
            Send(Module_8.write_8_28());
        }

        /// <summary>Resets the day's entries of the copy (8_25), 0 for the selected one.</summary>
        public void ResetCopyCount(uint mapId = 0)
        {
            // Called with the default 0, it resets selectedCopyPoint, so that field must be set
            // beforehand.
            Send(Module_8.write_8_25(mapId != 0 ? mapId : selectedCopyPoint));
        }

        /// <summary>Buys one more attempt of a difficulty (8_63): 1 common, 2 elite, 3 hard.</summary>
        public void AddCopyTimes(byte type)
        {
            Send(Module_8.write_8_63(type));
        }

        /// <summary>
        /// Id 0 reads the root row. A missing row gives an empty array, so callers' loops run zero
        /// times.
        /// </summary>
        private static uint[] TreeIds(uint id)
        {
            SysDungeonTreeVo tree = BaseDataMgr.instance.GetSysDungeonTree(id);
            return tree != null ? ParseIds(tree.list) : new uint[0];
        }

        private static uint[] ParseIds(string list)
        {
            List<uint> ids = new List<uint>();
            // Splitting on brackets and commas flattens any nesting, so "[1,[2,3]]" gives 1, 2, 3.
            // A null list yields nothing.
            foreach (string part in (list ?? string.Empty).Split(new char[] { '[', ']', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                uint id;
                // Parts that are not unsigned numbers are dropped silently.
                if (uint.TryParse(part.Trim(), out id))
                {
                    ids.Add(id);
                }
            }
            return ids.ToArray();
        }

        private static void Send(MemoryStream data)
        {
            AppNet.gameNet.send(data);
        }
    }
}
