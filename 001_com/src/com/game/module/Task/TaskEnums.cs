namespace com.game.module.Task
{
    /// <summary>
    /// Task subtypes met outside TaskSubType: android6 is the subtype of the timed side tasks whose
    /// remaining time the navigator shows (its number is the one its name ends in).
    /// </summary>
    public enum TaskOutType
    {
        android6 = 6
    }

    /// <summary>
    /// How a task is finished at once (6_8): one run, or all the runs left (the numbers TaskView sends).
    /// </summary>
    public enum QuickFinishType_TaskConst
    {
        StatuOnce = 1,
        StatuAll = 2
    }

    /// <summary>
    /// TaskModel's update codes as TaskView reads them: the whole list (UpdateAllTask), a task
    /// given up (UpdateGiveUp), a task's stars (UpdateTaskStarInfo), the free refreshes (updateTaskTimes).
    /// </summary>
    public enum TaskEvent
    {
        TaskDataUpdate = 10,
        TaskRefrush = 13,
        ShowTaskDetails = 14,
        DailyTaskInfo = 16
    }
}
