/*
 * Builds TaskVo objects from server task records, from bare task IDs, or for one fixed special
 * task. The (TaskId, state) overload does the core work: the PTaskDoing overload and the
 * unaccepted variant both call it and then add progress or override the status. Every path reads
 * the display order from TaskModel.taskOrderList.
 */
using com.game.data;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.Task
{
    public class TaskVoFactory
    {
        public static TaskVo CreateTaskVo(PCustomDataType.PTaskDoing data)
        {
            TaskVo taskVo = CreateTaskVo(data.taskId, data.state);

            // Progress, NPC trace, remaining time and star are copied only when track has entries,
            // and otherwise keep TaskVo defaults. Num and Sum come from the first track entry
            // alone.
            if (data.track.Count > 0)
            {
                taskVo.Num = data.track[0].n;
                taskVo.Sum = data.track[0].sum;
                taskVo.NpcTalkNum = Singleton<TaskModel>.Instance.GetCurrentPlanId(data.track);

                taskVo.npcTrace = Singleton<TaskModel>.Instance.GetNpcTrace(data.npcInfo);

                taskVo.RemainTime = data.remainTime;

                taskVo.star = data.star;
            }

            return taskVo;
        }
        /// <summary>
        /// 可提交的任务状态
        /// </summary>
        public static TaskVo CreateTaskVo(uint TaskId, byte state)
        {
            var _taskVo = new TaskVo();
            _taskVo.TaskId = TaskId;
            _taskVo.Statu = TaskStatu.StatuAccepted;
            _taskVo.CanCommit = state == 1;
            _taskVo.order = Singleton<TaskModel>.Instance.taskOrderList.Find(o => _taskVo.SysTaskVo != null && o.id == (uint)(int)_taskVo.type).order;
            // A committable task stays Accepted when SysTaskVo.type is 1 and becomes Finished for
            // any other type. For example, state 1 with type 2 gives Finished.
            if (_taskVo.SysTaskVo.type != 1 && _taskVo.CanCommit)
            {
                _taskVo.Statu = TaskStatu.StatuFinished;
            }
            return _taskVo;
        }

        /// <summary>
        /// 可接但还未接的任务状态
        /// </summary>
        public static TaskVo CreateTaskVoUnAccepted(uint TaskId)
        {
            // State 0 makes CanCommit false and the status Accepted, which is then overridden to
            // UnAccept.
            var _taskVo = CreateTaskVo(TaskId, 0);
            _taskVo.Statu = TaskStatu.StatuUnAccept;

            return _taskVo;
        }

        public static TaskVo CreateSpecialTask()
        {
            var _taskVo = new TaskVo();
            _taskVo.TaskId = 323;
            _taskVo.Statu = TaskStatu.StatuAccepted;
            _taskVo.CanCommit = false;
            _taskVo.order = Singleton<TaskModel>.Instance.taskOrderList.Find(i => i.id == _taskVo.TaskId).order;
            return _taskVo;
        }
    }
}
