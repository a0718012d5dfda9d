using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;

namespace com.game.module.Task
{
    /// <summary>
    /// One task as the client tracks it: the server's state and progress beside the task table row
    /// its id names (or the daily-task row, for the daily entries of the task list).
    /// </summary>
    public class TaskVo
    {
        public uint TaskId;
        public TaskStatu Statu;
        public bool CanCommit;
        public uint Num;
        public uint Sum;
        public uint NpcTalkNum;
        public uint RemainTime;
        public uint star;
        public uint order;
        public string npcTrace;
        public int ItemId;
        public int times;

        public SysTask SysTaskVo
        {
            get { return BaseDataMgr.instance.GetSysTaskVo(TaskId); }
        }

        public SysDailyTaskVo SysDailyTask
        {
            get { return BaseDataMgr.instance.GetDataById<SysDailyTaskVo>(TaskId); }
        }

        public SysDailyTaskVo sysDailyTaskVo
        {
            get { return SysDailyTask; }
        }

        public TaskType type
        {
            get { return SysTaskVo != null ? (TaskType)SysTaskVo.type : 0; }
        }

        public bool IsZhiXian
        {
            get { return CheckIsZhiXian(type); }
        }

        /// <summary>Level the task needs: the first number of the table's level list, 1 for "[]".</summary>
        public int Level
        {
            get
            {
                SysTask sys = SysTaskVo;
                if (sys == null || sys.level == "[]")
                {
                    return 1;
                }
                return int.Parse(sys.level.Trim('[', ']').Split(',')[0]);
            }
        }

        public bool CanTake
        {
            get { return MeVo.instance.Level >= Level; }
        }

        /// <summary>The NPC the task leads to: its start NPC until accepted, then its end NPC.</summary>
        public int TargetNpcId
        {
            get
            {
                SysTask sys = SysTaskVo;
                if (sys == null)
                {
                    return 0;
                }
                return (int)(Statu == TaskStatu.StatuUnAccept ? sys.npcStart : sys.npcEnd);
            }
        }

        /// <summary>The icon of the task's state: to accept, under way, or to hand in.</summary>
        public int TaskIcon
        {
            get
            {
                SysTask sys = SysTaskVo;
                if (sys == null)
                {
                    return 0;
                }
                if (Statu == TaskStatu.StatuUnAccept)
                {
                    return sys.accept_icon;
                }
                return (CanCommit || Statu == TaskStatu.StatuFinished) ? sys.com_icon : sys.uncom_icon;
            }
        }

        /// <summary>How many tasks of this kind were taken of the allowed total (the server's loop info).</summary>
        public PTaskCount taskCountInfo
        {
            get { return Singleton<TaskModel>.Instance.TaskLoopInfo.Find(i => i.type == (byte)type); }
        }

        public static bool CheckIsZhiXian(TaskType type)
        {
            return (type >= TaskType.ZhiXian && type <= TaskType.ZhiXian2) || (type >= TaskType.ZhiXian3 && type <= TaskType.ZhiXian15);
        }
    }
}
