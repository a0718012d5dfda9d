/*
 * Keeps the client's copy of the player's tasks, holding at most one TaskVo per TaskType in
 * TaskList, and sends task requests to the server. Incoming task messages (the *_6_N types) reach
 * the handler methods, which rebuild or patch TaskList and the current convoy task and then raise
 * DataUpdate codes for listeners. Some handlers queue follow-up task ids in nextTaskIds, and
 * AccpetNext later sends accept requests for them. GetTaskNavigatorList merges running, takeable,
 * daily and special entries into a capped, sorted list. AutoFindTask picks one entry from that
 * list by player level and curTaskType and hands it to TaskUtil.DoTask. The request methods only
 * build and send a packet, so local state changes only when a reply reaches a handler.
 */
namespace com.game.module.Task
{
    using com.game.data;
    using com.game.Public.LocalVar;
    using com.game.manager;
    using com.game.module.Chapter;
    using com.game.module.Experience;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.LevelingPlace;
    using Com.Game.Module.SystemSetting;
    using com.game.utils;
    using com.u3d.bases.controller;
    using PCustomDataType;
    using Proto;
    using Assets.Scripts.com.game.module.SilkRoad;
    using Assets.Scripts.com.game.module.Task;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Handlers read state both through this and through Singleton&lt;TaskModel&gt;.Instance, so
    /// both paths see the same TaskList only while this object is the singleton instance.
    /// </summary>
    public class TaskModel : BaseMode<TaskModel>
    {
        public const uint AutoTaskId = 100042;
        public const uint SpecialTaskId = 323;
        public const uint SnacksId = 281;
        public const uint ShowSpecialTaskLv = 69;
        public const int showMainViewGuideTaskLv = 15;
        /// <summary>
        /// Codes passed to DataUpdate and DataUpdateWithParam so listeners can tell what changed.
        /// UpdateTaskProgress is sent with the changed TaskVo as its parameter, and UpdateTChapter
        /// with the chapter id list.
        /// </summary>
        public const int UpdateAllTask = 10;
        public const int UpdateAddTask = 11;
        public const int UpdateTaskProgress = 12;
        public const int UpdateGiveUp = 13;
        public const int UpdateTChapter = 99;
        public const int UpdateTaskStarInfo = 14;
        public const int updateTaskTimes = 16;
        /// <summary>
        /// Type of the last task touched by the accept handler (for a task already stored) or the
        /// commit handler. AutoFindTask tries tasks of this type when no main task is chosen.
        /// </summary>
        private TaskType curTaskType = TaskType.Main;
        public const int TASK_MAX_STAR = 5;
        public SysFunctionTrailerVo shenbingVo;
        public SysFunctionTrailerVo shengwuVo;
        public SysFunctionTrailerVo huanlingVo;
        /// <summary>
        /// The daily entry with this unikey is listed only while the leveling-place message reports
        /// a nonzero time.
        /// </summary>
        public const  uint ExperienceInSiteId = 0x13f;
        /// <summary>
        /// More event codes sent through DataUpdate. Their values differ from the Update* codes
        /// above, so one listener can handle both sets.
        /// </summary>
        public const int EventMainTaskAutoGuide = 7;
        public const int EventMainTaskIdUpdate = 1;
        public const int EventMainTaskStatuUpdate = 6;
        public const int EventSubTaskIdUpdate = 2;
        /// <summary>
        /// Daily entries with these unikeys are cached in expVo and goldVo each time
        /// GetTaskNavigatorList builds them.
        /// </summary>
        public const  uint ExpId = 0x88;
        public const  uint GoldId = 0x89;
        /// <summary>
        /// Level threshold 0x52 (82). Below it AutoFindTask prefers the main task and skips the
        /// curTaskType fallback when that type is Main.
        /// </summary>
        public const byte AutoTaskLevel = 0x52;

        /// <summary>
        /// Reward ids collected by UpdateAwardsId across calls.
        /// </summary>
        public List<byte> rewardsId = new List<byte>();
        private int goldTimes;
        private int expTimes;
        private TaskVo goldVo;
        private TaskVo expVo;
        public uint taskGuildCount;
        /// <summary>
        /// Keyed by task type, so accepting or revealing a task replaces any task of the same type.
        /// The Add calls below throw if the type already has an entry.
        /// </summary>
        public Dictionary<TaskType, TaskVo> TaskList = new Dictionary<TaskType, TaskVo>();
        /// <summary>
        /// Holds one PTaskCount per type. UpdateTaskLoopInfo replaces an old entry for the same
        /// type instead of adding a second one.
        /// </summary>
        public List<PTaskCount> TaskLoopInfo = new List<PTaskCount>();
        public ConvoyTaskVo m_CurrConvoyTaskVo;
        /// <summary>
        /// Task ids waiting for AccpetNext to send accept requests. Filled by the commit and
        /// quick-finish handlers.
        /// </summary>
        public List<uint> nextTaskIds = new List<uint>();
        public List<uint> taskChapters = new List<uint>();
        public bool isAutoTask = true;
        public bool HaveExeTask;
        /// <summary>
        /// Read only by IsCollection, which checks it in addition to the TaskList entries.
        /// </summary>
        public TaskVo MainTask;
        /// <summary>
        /// Scratch lists that GetTaskNavigatorList clears and refills on each call. Their contents
        /// are valid only until the next call.
        /// </summary>
        private List<TaskVo> getList = new List<TaskVo>();
        private List<TaskVo> firstList = new List<TaskVo>();
        public List<TaskVo> canTakeList = new List<TaskVo>();
        public List<TaskVo> takingList = new List<TaskVo>();
        /// <summary>
        /// Built once when the model is constructed, from daily-task config rows whose unikey is at
        /// least 100. Later config changes are not picked up.
        /// </summary>
        public List<SysDailyTaskVo> dailyTaskList = BaseDataMgr.instance.GetDataListByType<SysDailyTaskVo>().Where(i => i.unikey >= 100).ToList();
        public List<SysTaskOrderVo> taskOrderList = BaseDataMgr.instance.GetDataListByType<SysTaskOrderVo>();

        public int ExpTimes
        {
            get
            {
                return this.expTimes;
            }
            set
            {
                this.expTimes = value;
            }
        }

        /// <summary>
        /// Null until GetTaskNavigatorList has built the daily entry whose id is ExpId. After that
        /// it holds the entry from the most recent build.
        /// </summary>
        public TaskVo ExpVo
        {
            get
            {
                return this.expVo;
            }
        }

        public int GoldTimes
        {
            get
            {
                return this.goldTimes;
            }
            set
            {
                this.goldTimes = value;
            }
        }

        /// <summary>
        /// Works like ExpVo, but for the GoldId daily entry.
        /// </summary>
        public TaskVo GoldVo
        {
            get
            {
                return this.goldVo;
            }
        }

        /// <summary>
        /// Set from the full task-info message. The value 0 is replaced by 110000 so there is
        /// always a main task id to fall back on.
        /// </summary>
        public uint NextMainTaskId { get; private set; }

        public TaskVo CurrentMainTaskVo
        {
            get
            {
                return this.GetTaskVoByType(TaskType.Main);
            }
        }

        /// <summary>
        /// Builds a new list from dailyTaskList on every read. FindTaskByTypeAndLevel reads it once
        /// per candidate task.
        /// </summary>
        public List<uint> dailyTaskIdList
        {
            get
            {
                return (from i in this.dailyTaskList select i.unikey).ToList<uint>();
            }
        }

        /// <summary>
        /// Map id of the main task's instance. The first ins_req entry wins when the config has
        /// one. Otherwise the trace string is split on '.', so "fb.a.123" gives 123 and "fbt.45" or
        /// "fbjq.45" gives 45. "n", any other prefix, or no main task gives 0. uint.Parse throws if
        /// the chosen part is not a number.
        /// </summary>
        public uint TaskCopyMapId
        {
            get
            {
                if (this.CurrentMainTaskVo != null)
                {
                    string[] strArray;
                    SysTask sysTaskVo = this.CurrentMainTaskVo.SysTaskVo;
                    if ((sysTaskVo != null) && (sysTaskVo.ins_req.Length > 0))
                    {
                        return sysTaskVo.ins_req[0];
                    }
                    string traceInfo = TaskUtil.GetTraceInfo(this.CurrentMainTaskVo);
                    switch ((strArray = traceInfo.Split(new char[] { '.' }))[0])
                    {
                        case "n":
                            return 0;

                        case "fb":
                            return uint.Parse(strArray[2]);

                        case "fbt":
                        case "fbjq":
                            return uint.Parse(strArray[1]);
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// On the first call the field takes the caller's list object itself, so later calls append
        /// into that same list. Once the field holds entries, ids are appended and duplicates are
        /// kept.
        /// </summary>
        public void UpdateAwardsId(List<byte> id)
        {
            if (this.rewardsId.Count == 0)
            {
                this.rewardsId = id;
            }
            else
            {
                for (int i = 0; i < id.Count; i++)
                {
                    this.rewardsId.Add(id[i]);
                }
            }
        }

        /// <summary>
        /// Sets the new star on the task if it is stored. The star-info event is raised even when
        /// the id is unknown.
        /// </summary>
        public void UpdateTaskStar(TaskRefreshStarMsg_6_24 msg)
        {
            TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (taskVo != null)
            {
                taskVo.star = msg.star;
            }
            this.DataUpdate(UpdateTaskStarInfo);
        }

        /// <summary>
        /// For each stored task, the first times entry whose key equals the task's numeric type
        /// sets its times. For example, {key=6, val=3} sets times to 3 on the task whose type casts
        /// to 6. The second pass copies the Exp and Reward tasks' counts into expTimes and
        /// goldTimes. Those fields keep their old values when no such task is stored.
        /// </summary>
        public void UpdateTaskTimes(TaskFreeRefreshTimesMsg_6_25 msg)
        {
            foreach (TaskVo taskVo in this.TaskList.Values)
            {
                for (int i = 0; i < msg.times.Count; i++)
                {
                    if ((uint)taskVo.type == msg.times[i].key)
                    {
                        taskVo.times = (int)msg.times[i].val;
                        break;
                    }
                }
            }
            foreach (TaskVo taskVo in Singleton<TaskModel>.Instance.TaskList.Values)
            {
                if (taskVo.type == TaskType.Exp)
                {
                    this.expTimes = taskVo.times;
                }
                else if (taskVo.type == TaskType.Reward)
                {
                    this.goldTimes = taskVo.times;
                }
            }
            this.DataUpdate(updateTaskTimes);
        }

        /// <summary>
        /// The taskId argument is ignored. The trailer config with id 11 is loaded once and kept
        /// for later calls.
        /// </summary>
        public void UpdateSkillOpen(uint taskId)
        {
            if (this.huanlingVo == null)
            {
                this.huanlingVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(11);
            }
        }

        /// <summary>
        /// Full resync from the server. TaskList and the convoy task are rebuilt from scratch, then
        /// placeholder entries are added as needed: the next main task if none is running, the
        /// visible tasks, and the silk-road task. Listeners receive UpdateAllTask and then
        /// EventMainTaskStatuUpdate.
        /// </summary>
        public void UpdateTaskInfo(TaskInfoMsg_6_1 msg)
        {
            this.NextMainTaskId = msg.nextId;
            if (this.NextMainTaskId == 0)
            {
                this.NextMainTaskId = 110000;
            }
            this.TaskList.Clear();
            this.m_CurrConvoyTaskVo = null;
            foreach (PTaskDoing doing in msg.taskDoing)
            {
                TaskVo taskVo = TaskVoFactory.CreateTaskVo(doing);
                // Indexer assignment, so a later running task of the same type replaces an earlier
                // one instead of throwing.
                this.TaskList[taskVo.type] = taskVo;
                SysTask sysTask = BaseDataMgr.instance.GetSysTaskVo(doing.taskId);
                // A task becomes the convoy task when its config subType is 21 and either its
                // state is 3 or its config type is not 2. When several running tasks match, the
                // last one wins.
                if ((sysTask != null) && (sysTask.subType == 21) && ((doing.state == 3) || (sysTask.type != 2)))
                {
                    this.m_CurrConvoyTaskVo = new ConvoyTaskVo();
                    this.m_CurrConvoyTaskVo.TaskID = (uint)sysTask.taskId;
                    this.m_CurrConvoyTaskVo.Type = 703;
                    this.m_CurrConvoyTaskVo.Name = this.m_CurrConvoyTaskVo.SysTaskConveyVo.name;
                }
            }
            // Called even when no convoy task was found. The null argument then reaches the
            // player's CreateConvoyMode.
            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.CreateConvoyMode(this.m_CurrConvoyTaskVo, null);
            }
            // No running main task: an unaccepted entry for NextMainTaskId is added, but only if
            // its config exists and has type 1.
            if (this.CurrentMainTaskVo == null)
            {
                SysTask nextTask = BaseDataMgr.instance.GetSysTaskVo(this.NextMainTaskId);
                if (nextTask == null)
                {
                    return;
                }
                if (nextTask.type == 1)
                {
                    TaskVo mainVo = TaskVoFactory.CreateTaskVoUnAccepted(this.NextMainTaskId);
                    this.TaskList.Add(mainVo.type, mainVo);
                }
            }
            if (msg.visible.Count > 0)
            {
                foreach (uint visibleId in msg.visible)
                {
                    TaskVo visibleVo = TaskVoFactory.CreateTaskVoUnAccepted(visibleId);
                    Debug.Log(visibleVo.TaskId + "  " + visibleVo.type);
                    this.TaskList.Add(visibleVo.type, visibleVo);
                }
            }
            // The silk-road entry is built every time but added only when no task of its type is
            // stored and SilkRoadMode is not in cooldown.
            TaskVo silkRoadVo = TaskVoFactory.CreateTaskVoUnAccepted(800000);
            if (!this.TaskList.ContainsKey(silkRoadVo.type) && !Singleton<SilkRoadMode>.Instance.IsCD)
            {
                this.TaskList.Add(silkRoadVo.type, silkRoadVo);
            }
            this.DataUpdate(UpdateAllTask);
            this.DataUpdate(EventMainTaskStatuUpdate);
        }

        /// <summary>
        /// Applies the same convoy rule as the accept handler to an already built TaskVo. When the
        /// task does not qualify, any existing convoy task is left unchanged.
        /// </summary>
        public void CreatConvoy(TaskVo vo)
        {
            if (vo == null)
            {
                return;
            }
            SysTask sysTask = BaseDataMgr.instance.GetSysTaskVo(vo.TaskId);
            if ((sysTask != null) && (sysTask.subType == 21) && ((vo.Statu == TaskStatu.StatuFinished) || (vo.type != TaskType.Week)))
            {
                this.m_CurrConvoyTaskVo = new ConvoyTaskVo();
                this.m_CurrConvoyTaskVo.TaskID = (uint)sysTask.taskId;
                this.m_CurrConvoyTaskVo.Type = 703;
                this.m_CurrConvoyTaskVo.Name = this.m_CurrConvoyTaskVo.SysTaskConveyVo.name;
                if (AppMap.Instance.me != null)
                {
                    AppMap.Instance.me.CreateConvoyMode(this.m_CurrConvoyTaskVo, null);
                }
            }
        }

        /// <summary>
        /// Accept reply. A stored task is switched to accepted and becomes curTaskType. An unknown
        /// id gets a new TaskVo that replaces any task of its type. Either way the star, NPC trace
        /// and remaining time come from the message.
        /// </summary>
        public void UpdateTaskInfo(TaskAcceptMsg_6_2 msg)
        {
            TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (taskVo != null)
            {
                this.curTaskType = taskVo.type;
                taskVo.Statu = TaskStatu.StatuAccepted;
                taskVo.CanCommit = msg.state == 1;
            }
            else
            {
                taskVo = TaskVoFactory.CreateTaskVo(msg.taskId, msg.state);
                this.TaskList[taskVo.type] = taskVo;
            }
            taskVo.star = msg.star;
            taskVo.npcTrace = Singleton<TaskModel>.Instance.GetNpcTrace(msg.npcInfo);
            taskVo.RemainTime = msg.remainTime;
            SysTask sysTask = BaseDataMgr.instance.GetSysTaskVo(taskVo.TaskId);
            // For a task that was already stored, Statu was just set to accepted, so here the
            // convoy check reduces to subType 21 and a type other than Week.
            if ((sysTask != null) && (sysTask.subType == 21) && ((taskVo.Statu == TaskStatu.StatuFinished) || (taskVo.type != TaskType.Week)))
            {
                this.m_CurrConvoyTaskVo = new ConvoyTaskVo();
                this.m_CurrConvoyTaskVo.TaskID = (uint)sysTask.taskId;
                this.m_CurrConvoyTaskVo.Type = 703;
                this.m_CurrConvoyTaskVo.Name = this.m_CurrConvoyTaskVo.SysTaskConveyVo.name;
                if (AppMap.Instance.me != null)
                {
                    AppMap.Instance.me.CreateConvoyMode(this.m_CurrConvoyTaskVo, null);
                }
            }
            this.DataUpdate(UpdateAddTask);
            if (taskVo.type == TaskType.Main)
            {
                this.DataUpdate(EventMainTaskStatuUpdate);
            }
        }

        /// <summary>
        /// Give-up reply. After removing the task, if TaskList still has an entry under the type
        /// from the task's config, an accept request is sent again for that entry with its target
        /// NPC.
        /// </summary>
        public void UpdataTaskInfo(TaskGiveUpMsg_6_3 msg)
        {
            this.RemoveTask(msg.taskId);
            SysTask sysTask = BaseDataMgr.instance.GetDataById<SysTask>(msg.taskId);
            TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoByType((TaskType)sysTask.type);
            if (taskVo != null)
            {
                this.AccetpTask(taskVo.TaskId, (uint)taskVo.TargetNpcId);
            }
            this.DataUpdate(UpdateGiveUp);
        }

        /// <summary>
        /// Commit reply. An unknown id is ignored. A committed convoy task clears the convoy and
        /// passes null to the player's CreateConvoyMode. A committed main task is replaced at once
        /// by an unaccepted entry for nextId, where 0 becomes 110000.
        /// </summary>
        public void UpdateTaskInfo(TaskCommitMsg_6_4 msg)
        {
            TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (taskVo == null)
            {
                return;
            }
            this.curTaskType = taskVo.type;
            this.RemoveTask(msg.taskId);
            if ((this.m_CurrConvoyTaskVo != null) && (msg.taskId == this.m_CurrConvoyTaskVo.TaskID))
            {
                this.m_CurrConvoyTaskVo = null;
                if (AppMap.Instance.me != null)
                {
                    AppMap.Instance.me.CreateConvoyMode(this.m_CurrConvoyTaskVo, null);
                }
            }
            if (taskVo.type == TaskType.Main)
            {
                if (msg.nextId == 0)
                {
                    msg.nextId = 110000;
                }
                TaskVo nextVo = TaskVoFactory.CreateTaskVoUnAccepted(msg.nextId);
                nextVo.Statu = TaskStatu.StatuUnAccept;
                this.TaskList[TaskType.Main] = nextVo;
            }
            else
            {
                taskVo.RemainTime = 0;
                SysTask sysTask = BaseDataMgr.instance.GetDataById<SysTask>(msg.taskId);
                // For other task types, only the first visible id whose config type matches the
                // committed task's type is queued for AccpetNext. The rest of the visible list is
                // ignored.
                if (msg.visible.Count > 0)
                {
                    foreach (uint visibleId in msg.visible)
                    {
                        SysTask visibleTask = BaseDataMgr.instance.GetDataById<SysTask>(visibleId);
                        if (visibleTask.type == sysTask.type)
                        {
                            this.nextTaskIds.Add(visibleId);
                            break;
                        }
                    }
                }
            }
            this.DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Sends one accept request per queued id, with NPC id 0, and then clears the queue.
        /// TaskList changes only when the accept replies arrive.
        /// </summary>
        public void AccpetNext()
        {
            for (int i = 0; i < this.nextTaskIds.Count; i++)
            {
                Singleton<TaskModel>.Instance.AccetpTask(this.nextTaskIds[i], 0);
            }
            this.nextTaskIds.Clear();
        }

        /// <summary>
        /// Progress update. Num and Sum come from the first track entry, and NpcTalkNum counts the
        /// leading completed entries. A committable main task stays accepted and triggers the
        /// auto-guide. Other task types switch to finished when committable. Any committable or
        /// finished task has its talk count and timer reset.
        /// </summary>
        internal void UpdateTaskTrack(TaskTrackInfoMsg_6_5 msg)
        {
            TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoById(msg.taskId);
            if (taskVo == null)
            {
                return;
            }
            taskVo.CanCommit = msg.state == 1;
            if (msg.track.Count > 0)
            {
                taskVo.Num = msg.track[0].n;
                taskVo.Sum = msg.track[0].sum;
                taskVo.NpcTalkNum = this.GetCurrentPlanId(msg.track);
            }
            if (taskVo.CanCommit && (taskVo.type != TaskType.Main))
            {
                taskVo.Statu = TaskStatu.StatuFinished;
            }
            else
            {
                taskVo.Statu = TaskStatu.StatuAccepted;
            }
            if (taskVo.CanCommit || (taskVo.Statu == TaskStatu.StatuFinished))
            {
                taskVo.NpcTalkNum = 0;
                taskVo.RemainTime = 0;
            }
            this.DataUpdateWithParam(UpdateTaskProgress, taskVo);
            if ((taskVo.type == TaskType.Main) && taskVo.CanCommit)
            {
                this.AutoGuideMainTask(true);
            }
            if (taskVo.type == TaskType.Main)
            {
                Singleton<ChapterMode>.Instance.UpdateTips();
            }
        }

        /// <summary>
        /// A visible id that is not stored creates an unaccepted entry, replacing whatever task
        /// holds its type. A stored id is set back to unaccepted and keeps its progress fields.
        /// </summary>
        internal void UpdateCanTakeList(TaskVisibleMsg_6_6 msg)
        {
            foreach (uint visibleId in msg.visible)
            {
                TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoById(visibleId);
                if (taskVo == null)
                {
                    taskVo = TaskVoFactory.CreateTaskVoUnAccepted(visibleId);
                    if (this.TaskList.ContainsKey(taskVo.type))
                    {
                        this.TaskList[taskVo.type] = taskVo;
                    }
                    else
                    {
                        this.TaskList.Add(taskVo.type, taskVo);
                    }
                }
                else
                {
                    taskVo.Statu = TaskStatu.StatuUnAccept;
                }
            }
            this.DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Replaces the chapter list with the caller's list object and refreshes the chapter tips.
        /// </summary>
        public void UpdateTaskChapter(List<uint> list)
        {
            this.taskChapters = list;
            this.DataUpdateWithParam(UpdateTChapter, list);
            Singleton<ChapterMode>.Instance.UpdateTips();
        }

        /// <summary>
        /// Adding an id that is already present does nothing: no event is raised and the tips are
        /// not refreshed.
        /// </summary>
        internal void UpdateTaskChapter(uint id)
        {
            if (!this.taskChapters.Contains(id))
            {
                this.taskChapters.Add(id);
                this.DataUpdateWithParam(UpdateTChapter, this.taskChapters);
                Singleton<ChapterMode>.Instance.UpdateTips();
            }
        }

        /// <summary>
        /// If the task of that type has not been accepted, its id is queued for AccpetNext.
        /// Otherwise the task is removed. UpdateAllTask is raised even when no task of that type is
        /// stored.
        /// </summary>
        public void OnQuicklyFinishTask(TaskFinishMsg_6_8 msg)
        {
            TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoByType((TaskType)msg.taskType);
            if (taskVo != null)
            {
                if (taskVo.Statu == TaskStatu.StatuUnAccept)
                {
                    this.nextTaskIds.Add(taskVo.TaskId);
                }
                else
                {
                    this.RemoveTaskByType((TaskType)msg.taskType);
                }
            }
            this.DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Each incoming entry replaces the stored one for its type. An entry with type 6 and
        /// accept 3 sets the FIRST_EXP_TASK local flag once.
        /// </summary>
        public void UpdateTaskLoopInfo(List<PTaskCount> _list)
        {
            foreach (PTaskCount info in _list)
            {
                PTaskCount old = this.TaskLoopInfo.Find(j => j.type == info.type);
                if (old != null)
                {
                    this.TaskLoopInfo.Remove(old);
                }
                this.TaskLoopInfo.Add(info);
                if ((info.type == 6) && (info.accept == 3) && !LocalVarManager.GetBool("FIRST_EXP_TASK"))
                {
                    LocalVarManager.SetBool("FIRST_EXP_TASK", true);
                }
            }
            this.DataUpdate(UpdateAllTask);
        }

        /// <summary>
        /// Removes by the task's type, since TaskList is keyed by type and not by id.
        /// </summary>
        public void RemoveTask(uint taskId)
        {
            TaskVo taskVo = this.GetTaskVoById(taskId);
            if (taskVo != null)
            {
                this.TaskList.Remove(taskVo.type);
            }
        }

        public void RemoveTaskByType(TaskType type)
        {
            if (this.TaskList.ContainsKey(type))
            {
                this.TaskList.Remove(type);
            }
        }

        public TaskVo GetTaskVoByType(TaskType type)
        {
            if (this.TaskList.ContainsKey(type))
            {
                return this.TaskList[type];
            }
            return null;
        }

        /// <summary>
        /// Linear scan of the stored tasks that returns the first one with a matching id, or null.
        /// </summary>
        public TaskVo GetTaskVoById(uint id)
        {
            foreach (TaskVo taskVo in this.TaskList.Values)
            {
                if (taskVo.TaskId == id)
                {
                    return taskVo;
                }
            }
            return null;
        }

        /// <summary>
        /// Sort key for the list getters below. Main gives 0, SilkRoad reads open-level key 141,
        /// and every other type reads 10000 plus its numeric value (a type valued 5 reads key
        /// 10005).
        /// </summary>
        public int GetTaskTypeOpenLv(TaskType type)
        {
            if (type == TaskType.Main)
            {
                return 0;
            }
            if (type == TaskType.SilkRoad)
            {
                return OpenLevelLimitManager.GetOpenLevel(141);
            }
            return OpenLevelLimitManager.GetOpenLevel(10000 + (int)type);
        }

        /// <summary>
        /// Runs only when the auto-task setting is on, no scene change is in progress, isAutoTask
        /// is true, and the current map is a wild, city or camp-war map. It then picks one task by
        /// level and curTaskType and runs it.
        /// </summary>
        public void AutoFindTask(bool fromAi = false)
        {
            if (!Singleton<SystemSettingMode>.Instance.sysAutoTaskAI)
            {
                return;
            }
            if (Singleton<MapMode>.Instance.IsChangingScene || !this.isAutoTask)
            {
                return;
            }
            if (!MapParser.Instance.IsWildMap && !MapParser.Instance.IsCityMap && !MapParser.Instance.IsCampWarMap)
            {
                return;
            }
            List<TaskVo> list = this.GetTaskNavigatorList();
            list.Sort(TaskUtil.TaskListSort);
            if (list.Count > 0)
            {
                int level = MeVo.instance.Level;
                TaskVo taskVo = null;
                // Below level 82 the main task is tried first. When none qualifies, the
                // curTaskType task is tried next. That result is dropped if curTaskType is Main.
                if (level < AutoTaskLevel)
                {
                    taskVo = this.FindTaskByTypeAndLevel(TaskType.Main, level, list);
                }
                if (taskVo == null)
                {
                    taskVo = this.FindTaskByTypeAndLevel(this.curTaskType, level, list);
                    if ((this.curTaskType == TaskType.Main) && (level < AutoTaskLevel))
                    {
                        taskVo = null;
                    }
                    // Between levels 75 and 81, when no task is found, the navigator guide is
                    // shown instead of running a task.
                    if ((level < AutoTaskLevel) && (level >= 75))
                    {
                        if ((taskVo == null) || ((taskVo.SysTaskVo != null) && (this.curTaskType != taskVo.type)))
                        {
                            Singleton<TaskNavigator>.Instance.ShowGuide(true);
                            return;
                        }
                    }
                }
                // At level 82 or above, the search stops when nothing matches curTaskType and that
                // type is not Main. It also stops when a main-type pick has not been accepted yet.
                if ((taskVo == null) && (this.curTaskType != TaskType.Main) && (level >= AutoTaskLevel))
                {
                    return;
                }
                if ((taskVo != null) && (this.curTaskType == TaskType.Main) && (taskVo.Statu == TaskStatu.StatuUnAccept))
                {
                    return;
                }
                // When nothing is found, a call from the AI falls back to any non-main task whose
                // level fits. Any other caller resets the AI's auto-task timer to 0 and stops.
                if (taskVo == null)
                {
                    if (fromAi)
                    {
                        taskVo = this.FindTaskByLevelButType(TaskType.Main, level, list);
                    }
                    else
                    {
                        (AppMap.Instance.me.Controller.AiController as MeAiController).ResetAutoTaskTime(0f);
                        return;
                    }
                }
                // Runs the chosen task unless it is the guide task and has already been accepted.
                if ((taskVo != null) && ((taskVo.TaskId != TaskUtil.guideTaskId) || (taskVo.Statu != TaskStatu.StatuAccepted)))
                {
                    TaskUtil.DoTask(taskVo);
                }
            }
        }

        /// <summary>
        /// Returns the first task of the given type whose required level fits and that CanTake
        /// allows. Daily ids, SpecialTaskId and the ZhiXian types are skipped. The required level
        /// is the first number in the config's level string, or 1 when that string is "[]".
        /// </summary>
        private TaskVo FindTaskByTypeAndLevel(TaskType type, int roleLv, List<TaskVo> list)
        {
            foreach (TaskVo taskVo in list)
            {
                if ((taskVo.TaskId == SpecialTaskId) || this.dailyTaskIdList.Contains(taskVo.TaskId) || (taskVo.type == TaskType.ZhiXian) || (taskVo.type == TaskType.ZhiXian1) || (taskVo.type == TaskType.ZhiXian4))
                {
                    continue;
                }
                if ((type == taskVo.type) && (taskVo.SysTaskVo != null))
                {
                    int needLv = (taskVo.SysTaskVo.level != "[]") ? StringUtils.GetStringToInt(taskVo.SysTaskVo.level)[0] : 1;
                    if ((needLv <= roleLv) && taskVo.CanTake)
                    {
                        return taskVo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first task outside the given type whose level fits, without checking
        /// CanTake. An entry with no task config, such as a daily or special entry, is returned
        /// immediately.
        /// </summary>
        private TaskVo FindTaskByLevelButType(TaskType type, int roleLv, List<TaskVo> list)
        {
            foreach (TaskVo taskVo in list)
            {
                if ((taskVo.TaskId == SpecialTaskId) || (taskVo.type == TaskType.ZhiXian) || (taskVo.type == TaskType.ZhiXian1) || (taskVo.type == TaskType.ZhiXian4))
                {
                    continue;
                }
                if (taskVo.SysTaskVo == null)
                {
                    return taskVo;
                }
                if (type == taskVo.type)
                {
                    continue;
                }
                int needLv = (taskVo.SysTaskVo.level != "[]") ? StringUtils.GetStringToInt(taskVo.SysTaskVo.level)[0] : 1;
                if (needLv <= roleLv)
                {
                    return taskVo;
                }
            }
            return null;
        }

        /// <summary>
        /// With checkLv set, the auto-guide event is raised only at player level 15 or below.
        /// </summary>
        public void AutoGuideMainTask(bool checkLv = true)
        {
            if (checkLv && (MeVo.instance.Level > showMainViewGuideTaskLv))
            {
                return;
            }
            this.DataUpdate(EventMainTaskAutoGuide);
        }

        /// <summary>
        /// True when any stored task, or MainTask, is an active collection task for this item id.
        /// MainTask is checked only inside the loop, so with an empty TaskList the result is false.
        /// </summary>
        public bool IsCollection(int id)
        {
            foreach (TaskVo taskVo in this.TaskList.Values)
            {
                if (this.IsCollection(taskVo, id) || this.IsCollection(this.MainTask, id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collection means config subType 11, accepted, not yet committable, and an ItemId that
        /// matches.
        /// </summary>
        private bool IsCollection(TaskVo taskVo, int id)
        {
            return (taskVo != null) && (taskVo.SysTaskVo != null) && (taskVo.SysTaskVo.subType == 11) && (taskVo.Statu == TaskStatu.StatuAccepted) && !taskVo.CanCommit && (id == taskVo.ItemId);
        }

        public bool IsCollectionMonster(int id)
        {
            foreach (TaskVo taskVo in this.TaskList.Values)
            {
                if (this.IsCollectionMonster(taskVo, id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test as the collection check, but for config subType 22.
        /// </summary>
        private bool IsCollectionMonster(TaskVo taskVo, int id)
        {
            return (taskVo != null) && (taskVo.SysTaskVo != null) && (taskVo.SysTaskVo.subType == 22) && (taskVo.Statu == TaskStatu.StatuAccepted) && !taskVo.CanCommit && (id == taskVo.ItemId);
        }

        /// <summary>
        /// Builds the navigator list: running tasks plus the main task, then tasks that can really
        /// be taken, both filtered for the map. On a camp-war map that list is returned as is.
        /// Elsewhere daily and special entries are added and the list is sorted. It is then cut to
        /// at most 15 entries (showMainViewGuideTaskLv).
        /// </summary>
        public List<TaskVo> GetTaskNavigatorList()
        {
            List<TaskVo> list = this.FilterTask(this.GetDoingTaskListAndMain());
            List<TaskVo> canTake = this.FilterTask(this.GetCanTakeReallyTaskList());
            this.getList.Clear();
            this.firstList.Clear();
            this.canTakeList.Clear();
            this.takingList.Clear();
            int maxCount = showMainViewGuideTaskLv;
            foreach (TaskVo taskVo in canTake)
            {
                list.Add(taskVo);
            }
            if (MapParser.Instance.IsCampWarMap)
            {
                return list;
            }
            foreach (SysDailyTaskVo daily in this.dailyTaskList)
            {
                // A daily entry is listed when its experience is not over and the player meets its
                // guide-limit level. Its order comes from the task-order config.
                if (!ExperienceMode.CheckIsOver(daily.unikey) && (MeVo.instance.Level >= BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(daily.unikey).lvl))
                {
                    if ((daily.unikey != ExperienceInSiteId) || ((Singleton<LevelingPlaceMode>.Instance.Levelmsg != null) && (Singleton<LevelingPlaceMode>.Instance.Levelmsg.time != 0)))
                    {
                        TaskVo vo = new TaskVo();
                        vo.TaskId = daily.unikey;
                        vo.order = Singleton<TaskModel>.Instance.taskOrderList.Find(i => i.id == vo.TaskId).order;
                        list.Add(vo);
                        if (vo.TaskId == ExpId)
                        {
                            this.expVo = vo;
                        }
                        else if (vo.TaskId == GoldId)
                        {
                            this.goldVo = vo;
                        }
                    }
                }
            }
            if (MeVo.instance.Level >= ShowSpecialTaskLv)
            {
                TaskVo specialVo = TaskVoFactory.CreateSpecialTask();
                list.Add(specialVo);
            }
            list.Sort(TaskUtil.TaskListSort);
            // Unaccepted daily entries whose daily type is 1. Only the first one can enter the
            // final list, and only when no taking entry already has daily type 1.
            this.firstList = list.Where(i => (i.SysDailyTask != null) && (i.SysDailyTask.type == 1) && (i.Statu == TaskStatu.StatuUnAccept)).ToList();
            if (list.Count > 0)
            {
                this.getList.Add(list[0]);
            }
            bool hasDaily = false;
            foreach (TaskVo taking in this.takingList)
            {
                this.getList.Add(taking);
                if ((taking.SysDailyTask != null) && (taking.SysDailyTask.type == 1))
                {
                    hasDaily = true;
                }
            }
            if ((this.firstList.Count >= 1) && !hasDaily)
            {
                this.getList.Add(this.firstList[0]);
            }
            // Fills the remaining slots up to 15. A skipped index, whether a duplicate or a type-1
            // daily, widens the window by one. Example: 20 entries and 2 picks give maxCount 13.
            // If list[0] is skipped, maxCount becomes 14, so indexes 0 to 13 are scanned and at
            // most 15 entries result.
            maxCount -= this.getList.Count;
            for (int index = this.takingList.Count; (index < maxCount + this.takingList.Count) && (index < list.Count); index++)
            {
                if (!this.getList.Contains(list[index]) && ((list[index].SysDailyTask == null) || (list[index].SysDailyTask.type != 1)))
                {
                    this.getList.Add(list[index]);
                }
                else
                {
                    maxCount++;
                }
            }
            return this.FilterTask(this.getList);
        }

        /// <summary>
        /// On a camp-war map only configured CampTask tasks are kept. Elsewhere CampTask tasks are
        /// dropped and entries without a task config are kept.
        /// </summary>
        public List<TaskVo> FilterTask(List<TaskVo> list)
        {
            List<TaskVo> result = new List<TaskVo>();
            foreach (TaskVo taskVo in list)
            {
                if (MapParser.Instance.IsCampWarMap)
                {
                    if ((taskVo.SysTaskVo != null) && (taskVo.type == TaskType.CampTask))
                    {
                        result.Add(taskVo);
                    }
                }
                else if ((taskVo.SysTaskVo == null) || (taskVo.type != TaskType.CampTask))
                {
                    result.Add(taskVo);
                }
            }
            return result;
        }

        /// <summary>
        /// Every task that has left the unaccepted state, ordered by the open level of its type.
        /// </summary>
        public List<TaskVo> GetDoingTaskList()
        {
            return this.TaskList.Values.Where(i => i.Statu != TaskStatu.StatuUnAccept).OrderBy(i => this.GetTaskTypeOpenLv(i.type)).ToList();
        }

        /// <summary>
        /// Same as GetDoingTaskList, but the main task is kept even while unaccepted.
        /// </summary>
        public List<TaskVo> GetDoingTaskListAndMain()
        {
            return this.TaskList.Values.Where(i => (i.type == TaskType.Main) || (i.Statu != TaskStatu.StatuUnAccept)).OrderBy(i => this.GetTaskTypeOpenLv(i.type)).ToList();
        }

        /// <summary>
        /// Accepted tasks whose config subType is 13.
        /// </summary>
        public List<TaskVo> GetDoingTaskTZNPC()
        {
            return this.TaskList.Values.Where(i => (i.SysTaskVo.subType == 13) && (i.Statu == TaskStatu.StatuAccepted)).OrderBy(i => this.GetTaskTypeOpenLv(i.type)).ToList();
        }

        public List<TaskVo> GetCanTakeTaskList()
        {
            return this.TaskList.Values.Where(i => (i.type != TaskType.Main) && (i.Statu == TaskStatu.StatuUnAccept)).OrderBy(i => this.GetTaskTypeOpenLv(i.type)).ToList();
        }

        /// <summary>
        /// Same as GetCanTakeTaskList, but keeps only tasks whose CanTake is true. The navigator
        /// list and HasCanTakeTask depend on this.
        /// </summary>
        public List<TaskVo> GetCanTakeReallyTaskList()
        {
            return this.TaskList.Values.Where(i => (i.type != TaskType.Main) && (i.Statu == TaskStatu.StatuUnAccept) && i.CanTake).OrderBy(i => this.GetTaskTypeOpenLv(i.type)).ToList();
        }

        public List<TaskVo> GetTaskSilkRoad()
        {
            return this.TaskList.Values.Where(i => i.type == TaskType.SilkRoad).OrderBy(i => this.GetTaskTypeOpenLv(i.type)).ToList();
        }

        public bool HasCanTakeTask()
        {
            return this.GetCanTakeReallyTaskList().Count > 0;
        }

        /// <summary>
        /// Counts the leading track entries whose n equals sum and stops at the first unfinished
        /// one. For example, (2/2), (1/3), (3/3) gives 1. An empty list gives 0.
        /// </summary>
        public uint GetCurrentPlanId(List<PTaskTrack> track)
        {
            uint planId = 0;
            foreach (PTaskTrack item in track)
            {
                if (item.n != item.sum)
                {
                    break;
                }
                planId++;
            }
            return planId;
        }

        /// <summary>
        /// Builds a trace such as "tznpc.10.5.3.4" from mapId 10, id 5, x 3 and y 4 of the first
        /// NPC. It returns null when no NPC is given.
        /// </summary>
        public string GetNpcTrace(List<PTaskNpc> npcInfo)
        {
            string trace = null;
            if (npcInfo.Count > 0)
            {
                PTaskNpc npc = npcInfo[0];
                trace = "tznpc." + npc.mapId + "." + npc.id + "." + npc.x + "." + npc.y;
            }
            return trace;
        }

        /// <summary>
        /// This and the following request methods only build a module-6 packet and send it. Task
        /// state changes only when a reply reaches the handlers above.
        /// </summary>
        public void GetTaskInfo()
        {
            MemoryStream msdata = Module_6.write_6_1();
            AppNet.gameNet.send(msdata);
        }

        public void AccetpTask(uint taskId, uint npcId)
        {
            MemoryStream msdata = Module_6.write_6_2(taskId, npcId);
            AppNet.gameNet.send(msdata);
        }

        public void GiveUpTask(uint taskId)
        {
            MemoryStream msdata = Module_6.write_6_3(taskId);
            AppNet.gameNet.send(msdata);
        }

        public void CommitTask(uint taskId, uint npcId = 0)
        {
            MemoryStream msdata = Module_6.write_6_4(taskId, npcId);
            AppNet.gameNet.send(msdata);
        }

        public void SendUpdateStar(uint taskId)
        {
            MemoryStream msdata = Module_6.write_6_24(taskId);
            AppNet.gameNet.send(msdata);
        }

        public void RequsetFinishTaskQuickly(byte taskType, byte type)
        {
            MemoryStream msdata = Module_6.write_6_8(taskType, type);
            AppNet.gameNet.send(msdata);
        }

        public void RequestNPCtalk(uint taskId, uint npcId)
        {
            MemoryStream msdata = Module_6.write_6_10(taskId, npcId);
            AppNet.gameNet.send(msdata);
        }

        public void RequestGetDrawAward(byte type, byte n)
        {
            MemoryStream msdata = Module_6.write_6_21(type, n);
            AppNet.gameNet.send(msdata);
        }

        /// <summary>
        /// The second packet field is always 0 here.
        /// </summary>
        public void PlayAction(uint taskId)
        {
            MemoryStream msdata = Module_6.write_6_26(taskId, 0);
            AppNet.gameNet.send(msdata);
        }

        public void GetTaskChapter(uint id)
        {
            MemoryStream msdata = Module_6.write_6_29(id);
            AppNet.gameNet.send(msdata);
        }

        public void GetAwardList()
        {
            MemoryStream msdata = Module_6.write_6_30();
            AppNet.gameNet.send(msdata);
        }

        public void GetAward(byte id)
        {
            MemoryStream msdata = Module_6.write_6_31(id);
            AppNet.gameNet.send(msdata);
        }
    }
}
