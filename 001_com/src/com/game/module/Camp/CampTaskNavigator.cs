/*
 * Keeps a scrolling NGUI grid of camp-task rows in step with TaskModel. Init finds the scroll view
 * and grid, uses the grid's first child as the template for extra rows, and subscribes to data
 * events from CampMode, TaskModel, RoleMode and GoodsMode. Those events either rebuild every row
 * through SetAllTask or refresh one row through UpdateTaskTextByVo. Each row is named after a task
 * type number, and the click handler and single-row updates use that name to find the row's task
 * again. A row whose task has IsZhiXian set and subtype 17 can start a one-second vp_Timer
 * countdown that rewrites its label until the time runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
using com.game.utils;
using com.game.vo;
using com.net.debug;

namespace Com.Game.Module.Camp
{
    /// <summary>
    /// One shared instance is used by CampTaskView and by the event handlers. Until Init sets
    /// gameObject, OpenView, SetAllTask and UpdateTaskTextByVo return early.
    /// </summary>
    internal class CampTaskNavigator : Singleton<CampTaskNavigator>
    {
        public GameObject gameObject;
        private GameObject taskItemTemplate;
        private UIPanel scrollPanel;
        private UIScrollView scrollView;
        private UIGrid grid;
        private bool _canShowHHHDCanAccept;
        public GameObject taskGuide;
        public GameObject taskGuideEffectParent;
        private GameObject effectGo;
        private UISprite bg;
        /// <summary>
        /// Starts as an empty list so it is never null; SetAllTask replaces it with TaskModel's
        /// list on each rebuild.
        /// </summary>
        private List<TaskVo> taskVOList;
        /// <summary>
        /// Seconds left on the countdown that showZXTime lowers by one per tick; txtZhiXian is the
        /// label that countdown writes to.
        /// </summary>
        private int remainTime;
        private UILabel txtZhiXian;

        public CampTaskNavigator()
        {
			
			
            this.taskVOList = new List<TaskVo>();
        }

        public void SetActive(bool isActive)
        {
			
			
            this.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// The grid must already hold at least one child, or GetChild(0) throws; that child becomes
        /// the template that GetTaskItemObj clones once the existing rows run out.
        /// </summary>
        public void Init(GameObject obj)
        {
			
			
            this.gameObject = obj;
            this.scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "ScrollView");
            this.scrollPanel = this.scrollView.GetComponent<UIPanel>();
            this.grid = NGUITools.FindInChild<UIGrid>(this.gameObject, "ScrollView/Grid");
            this.taskItemTemplate = this.grid.transform.GetChild(0).gameObject;
            this.bg = NGUITools.FindInChild<UISprite>(this.gameObject, "bg");
            for (int i = 0; i < this.grid.transform.childCount; i++)
            {
                GameObject gameObject = this.grid.transform.GetChild(i).gameObject;
            }
            this.RegisterEvent();
        }

        public void OpenView()
        {
			
			
            if (!(this.gameObject != null))
            {
                return;
            }
            // Init already registered the handlers; each OpenView removes them before adding them
            // again, so only one copy of each stays and RemoveEvent in Clear takes it off.
            this.RemoveEvent();
            this.RegisterEvent();
            this.SetAllTask(false);
        }

        public override void Clear()
        {
			
			
            this.RemoveEvent();
            base.Clear();
        }

        /// <summary>
        /// Hides every row, then shows one row per matching task, reusing rows by index; rows past
        /// the match count stay hidden rather than destroyed. Example: 3 rows and 2 camp tasks show
        /// rows 0 and 1 and leave row 2 hidden; 4 camp tasks reuse rows 0 to 2 and clone one more.
        /// </summary>
        public void SetAllTask(bool resetScrollView = false)
        {
            if (this.gameObject == null)
            {
                return;
            }
            for (int i = 0; i < this.grid.transform.childCount; i++)
            {
                this.grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            this.taskVOList = TaskModel.Instance.GetTaskNavigatorList();
            int num = 0;
            for (int j = 0; j < this.taskVOList.Count<TaskVo>(); j++)
            {
                TaskVo taskVo = this.taskVOList[j];
                // Only camp tasks with static data get a row, and num counts only those tasks, so
                // shown rows fill from index 0 with no gaps.
                if (taskVo.SysTaskVo != null && taskVo.type == TaskType.CampTask)
                {
                    GameObject taskItemObj = this.GetTaskItemObj(num);
                    num++;
                    taskItemObj.SetActive(true);
                    Button btn = NGUITools.FindInChild<Button>(taskItemObj, "btn_renwu");
                    // The click handler parses this name back into a TaskType, so it must stay a
                    // plain number.
                    taskItemObj.name = taskVo.SysTaskVo.type.ToString();
                    btn.onClick = new UIWidgetContainer.VoidDelegate(this.OnClickTask);
                    this.UpdateTaskText(taskVo, taskItemObj);
                }
            }
            // Reposition lays out the rows after their active state changed; the scroll offset is
            // reset only on request, so routine refreshes keep the user's scroll place.
            this.grid.Reposition();
            if (resetScrollView)
            {
                this.scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Indices come in order from 0, so a new clone is appended exactly when itemindex equals
        /// childCount.
        /// </summary>
        private GameObject GetTaskItemObj(int itemindex)
        {
			
			
            if (itemindex < this.grid.transform.childCount)
            {
                return this.grid.transform.GetChild(itemindex).gameObject;
            }
            return NGUITools.AddChild(this.grid.gameObject, this.taskItemTemplate);
        }

        private void OnClickTask(GameObject go)
        {
			
			
            // The clicked object is the btn_renwu button, and its parent row carries the type
            // number set in SetAllTask; a non-numeric row name makes int.Parse throw.
            TaskType type = (TaskType)int.Parse(go.transform.parent.name);
            this.OnClickTask(type);
        }

        public void OnClickTask(TaskType type)
        {
			
			

            // Logs newbie step 10060, then hands the task of that type to TaskUtil.DoTask.
            StatisLog.SendNewbieStep(10060);
            TaskVo taskVoByType = TaskModel.Instance.GetTaskVoByType(type);
            TaskUtil.DoTask(taskVoByType);
        }

        /// <summary>
        /// Returns an empty string when taskId has no SysTeamTaskVo. Otherwise it appends one line
        /// per tracked entry with a name and n/sum progress in NGUI colour tags: on a type 2 task,
        /// entry id 0 uses the collection goods name; any other id is looked up as a monster and
        /// then as an item, and the name is left empty if neither matches. Example: n=3, sum=5 adds
        /// "(…3…/…5…)" after the name, with 3 in green and 5 in red.
        /// </summary>
        private string GetTaskDescribe(Proto.TeamDungeonTaskInfoMsg_49_23 task)
        {
			
			
            SysTeamTaskVo dataById = BaseDataMgr.instance.GetDataById<SysTeamTaskVo>(task.taskId);
            if (dataById == null)
            {
                return string.Empty;
            }
			
            string str = dataById.describe + "\n";
            SysKillerCollectionVo vo2 = null;
            if (dataById.type == 2)
            {
                vo2 = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(dataById.id);
            }
            foreach (PCustomDataType.PTeamTaskTrack track in task.list)
            {
                string name = string.Empty;
                if ((track.id == 0) && (vo2 != null))
                {
                    name = string.Format(LanguageManager.GetWord("TeamTaskNavigator_100"), vo2.goods_name);
                }
                else
                {
                    SysMonsterVo vo3 = BaseDataMgr.instance.GetDataById<SysMonsterVo>(track.id);
                    if (vo3 != null)
                    {
                        name = vo3.name;
                    }
                    else
                    {
                        SysItemVo vo4 = BaseDataMgr.instance.GetDataById<SysItemVo>(track.id);
                        if (vo4 != null)
                        {
                            name = vo4.name;
                        }
                    }
                }
                str = str + string.Format("\n{0}([9cff00]{1}[-]/[f51d00]{2}[-])", name, track.n, track.sum);
            }
            return str;
        }

        /// <summary>
        /// The inner tips/tips label gets the countdown or the task type text, and the outer tips
        /// label gets the description. If the task cannot be taken, the description is replaced by
        /// the TaskNavigator_200 word; for non-main tasks the task level is formatted into it.
        /// </summary>
        private void UpdateTaskText(TaskVo task, GameObject taskItemGo)
        {
            UILabel component = NGUITools.FindInChild<UILabel>(taskItemGo, "tips");
            UILabel label = NGUITools.FindInChild<UILabel>(taskItemGo, "tips/tips");
            if (task == null || taskItemGo == null)
            {
                return;
            }
            if (task.IsZhiXian && task.SysTaskVo.subType == 17)
            {
                this.showZhiXianTime(label, task, false);
            }
            else
            {
                label.text = TaskUtil.GetTaskTypeDesc(task, true, false);
            }
            component.text = TaskUtil.GetTaskDescribe(task, null, null);
            if (task.type == TaskType.Main)
            {
                if (!task.CanTake)
                {
                    component.text = LanguageManager.GetWord("TaskNavigator_200");
                }
            }
            else if (!task.CanTake)
            {
                component.text = string.Format(LanguageManager.GetWord("TaskNavigator_200"), task.Level);
            }
        }

        public void UpdateTaskTextByVo(TaskVo task)
        {
            // Skips a task that can be committed when its static data has auto_com set, unless it
            // is IsZhiXian or a SilkRoad task.
            if (this.gameObject == null || task == null || task.CanCommit &&
                (BaseDataMgr.instance.GetSysTaskVo(task.TaskId).auto_com &&
                !task.IsZhiXian && task.type != TaskType.SilkRoad))
            {
                return;
            }
            // The whole navigator is shown only outside map type 7, house and new hot-spring maps,
            // and only while CampDescView is closed.
            this.SetActive(MapParser.Instance.MapVo.type != 7
                && MapParser.Instance.MapVo.type != MapType.MAP_HOUSE
                && MapParser.Instance.MapVo.type != MapType.MAP_NEW_HOTSPRING
                && !Singleton<CampDescView>.Instance.IsOpened);
            // Finds the row by the task's type number; if no such row exists, nothing is redrawn.
            GameObject taskItemGo = NGUITools.FindChild(grid.gameObject, (int)task.type + string.Empty);
            if (taskItemGo == null)
            {
                return;
            }
            // Hides the row while the player's level is below the opening level for that task
            // type.
            if (task == null || MeVo.instance.Level < TaskModel.Instance.GetTaskTypeOpenLv(task.type))
            {
                taskItemGo.SetActive(false);
                return;
            }
            taskItemGo.SetActive(true);
            this.UpdateTaskText(task, taskItemGo);
        }

        private void RegisterEvent()
        {
			
			
            CampMode.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            TaskModel.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            TaskModel.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        /// <summary>
        /// C# delegates compare equal by target and method, so these new instances remove the
        /// handlers added in RegisterEvent.
        /// </summary>
        private void RemoveEvent()
        {
			
			
            CampMode.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            TaskModel.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            TaskModel.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Rebuilds all rows on TaskModel codes 10, 11 and 13, on RoleMode's upgrade code and on
        /// GoodsMode's goods update; every other code, and every CampMode event, is ignored.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
			
			
            if (sender == TaskModel.Instance)
            {
                if (code == 10)
                {
                    this.SetAllTask(false);
                }
                else if (code == 11 || code == 13)
                {
                    this.SetAllTask(false);
                }
            }
            else if (sender == Singleton<Com.Game.Module.Role.RoleMode>.Instance)
            {
                if (code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.PLAYER_UPGRADE_INFO)
                {
                    this.SetAllTask(false);
                }
            }
            else if (sender == Singleton<Com.Game.Module.Role.GoodsMode>.Instance && code == Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS)
            {
                this.SetAllTask(false);
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object args)
        {
			
			
            if (sender == TaskModel.Instance && code == 12)
            {
                // Args that are not a TaskVo become null, and UpdateTaskTextByVo then returns at
                // once.
                TaskVo task = args as TaskVo;
                this.UpdateTaskTextByVo(task);
            }
        }

        /// <summary>
        /// With isStop the countdown is zeroed and cancelled. Otherwise RemainTime is cut to whole
        /// seconds and the countdown starts only when more than 1 second is left. Example: 3.7
        /// becomes 3 and ticks; 1.5 becomes 1 and shows TaskNavigator_1400 instead.
        /// </summary>
        public void showZhiXianTime(UILabel txtTaskType, TaskVo vo, bool isStop = false)
        {
            if (isStop)
            {
                this.remainTime = 0;
                vp_Timer.CancelAll("showZXTime");
            }
            else
            {
                this.remainTime = (int)vo.RemainTime;
                this.txtZhiXian = txtTaskType;
                if (this.remainTime > 1)
                {
                    this.showZXTime();
                }
                else
                {
                    txtTaskType.text = LanguageManager.GetWord("TaskNavigator_1400");
                }
            }
        }

        private void showZXTime()
        {
			
			
            vp_Timer.CancelAll("showZXTime"); //为了停止运营冲刺倒计时用CancelAll代替以前的计数timer，这样写的话，一定保证只有一个计数timer在工作。
            // The count drops before drawing, so a stored 3 shows 2 and then 1; at 0 no new tick
            // is scheduled and the label keeps its last text.
            this.remainTime--;
            if (this.txtZhiXian != null && this.remainTime > 0)
            {
                string strZX = TimeUtil.GetTimeHhmmss(this.remainTime);
                this.txtZhiXian.text = LanguageManager.GetWord("TaskNavigator_1500") + "(" + strZX + ")";
                vp_Timer.In(1, new vp_Timer.Callback(this.showZXTime), null);
            }
        }
    }
}
