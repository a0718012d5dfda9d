/*
 * Holds the team dungeon's task state and match flag, fed by TeamDungeonControl's message
 * handlers. It raises DataUpdate with UPDATE_TASK_INFO, COMPLETE_TASK or UPDATE_MATCH_STATE so
 * views can refresh. A full task message replaces taskInfo outright. A track update merges entries
 * by id, keeps each entry's position, and then checks whether the final cycle is complete.
 */
using com.game.module.fight.vo;
using com.game.module.test;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

namespace com.game.module.TeamDungeon
{
    [XLua.Hotfix]
    public class TeamDungeonModel : BaseMode<TeamDungeonModel>
    {
        // 任务信息更新
        public const int UPDATE_TASK_INFO = 1;
        // 任务完成
        public const int COMPLETE_TASK = 2;
        // 任务超时
        public const int OVER_CYCLE_TASK = 3;
        // 匹配状态更新
        public const int UPDATE_MATCH_STATE = 4;

        /// <summary>
        /// Starts as an empty message rather than null, and UpdateTaskInfo with a full task message
        /// replaces it wholesale.
        /// </summary>
        public TeamDungeonTaskInfoMsg_49_23 taskInfo;
        public bool isMatch;

        public TeamDungeonModel()
        {
            taskInfo = new TeamDungeonTaskInfoMsg_49_23();
        }

        public void UpdateTaskInfo(TeamDungeonTaskInfoMsg_49_23 taskInfo)
        {
            this.taskInfo = taskInfo;
            DataUpdate(UPDATE_TASK_INFO);
        }

        public void UpdateMatchState(byte state)
        {
            // Only a state byte of 1 counts as matching; every other value clears the flag.
            isMatch = (state == 1);
            DataUpdate(UPDATE_MATCH_STATE);
        }

        public void UpdateTaskInfo(TeamDungeonUpdateTaskTrackMsg_49_25 updateInfo)
        {
            if (taskInfo == null) return;
            List<PTeamTaskTrack> list = updateInfo.updateList;
            for (int i = 0; i < list.Count; i++)
            {
                PTeamTaskTrack info = list[i];
                // A known id is replaced at the same index, so track order is kept, and a new id
                // is appended. For example, tracks [A,B] with the update [B',C] become [A,B',C].
                int index = taskInfo.list.FindIndex(o => o.id == info.id);
                if (index != -1)
                {
                    taskInfo.list.RemoveAt(index);
                    taskInfo.list.Insert(index, info);
                }
                else
                {
                    taskInfo.list.Add(info);
                }
            }
            DataUpdate(UPDATE_TASK_INFO);
            // COMPLETE_TASK is raised after UPDATE_TASK_INFO, so listeners already have the merged
            // list when completion arrives.
            if (IsFinished())
            {
                DataUpdate(COMPLETE_TASK);
            }
        }

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsFinished()
        {
            // Finished only on the last cycle, with every track's n at least its sum. An empty
            // track list on the last cycle counts as finished.
            if (taskInfo.cycle == taskInfo.sumCycle)
            {
                foreach (PTeamTaskTrack info in taskInfo.list)
                {
                    if (info.n < info.sum) return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否超时
        /// </summary>
        public bool IsOverCycle()
        {
            // Same track check as IsFinished, but for a cycle below sumCycle. It returns true when
            // every track has n >= sum, or the list is empty, before the last cycle.
            if (taskInfo.cycle < taskInfo.sumCycle)
            {
                foreach (PTeamTaskTrack info in taskInfo.list)
                {
                    if (info.n < info.sum) return false;
                }
                return true;
            }
            return false;
        }
    }
}
