/*
 * Drives a task window with two tabs, current tasks and takeable tasks. It fills a left-hand list
 * of task rows, plus one row per unfinished daily experience entry. It shows the chosen row's
 * details, rewards and action buttons on the right. Opening the view, switching tabs and receiving
 * TaskModel data events all rebuild the list through showAll, which then selects a row and fills
 * the details. Clicking a row sets selectTask, or for daily rows dailyId. The go, quick-finish,
 * one-click and give-up handlers then act on that selection.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using System.Linq;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;

namespace com.game.module.Task
{
    /// <summary>
    /// Grid rows are reused by child index and renamed on every rebuild. Task rows are named with
    /// the task type and daily rows with the daily entry's unikey. The click handlers later parse
    /// the row name to tell the two apart.
    /// </summary>
    public class TaskView : BaseView<TaskView>
    {
        /// <summary>
        /// 进入该界面是 全局变量
        /// </summary>
        private static bool _canShowHHHDCanAccept = false;
        /// <summary>
        /// Chooses the active tab. OpenView sets it before opening, the toggles change it, and
        /// HandleBeforeCloseView resets it to taken.
        /// </summary>
        public enum TaskTogView
        {
            taken,//当前
            canTake,//可接
        }

        #region 指针

        public override string url { get { return "UI/Task/TaskView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }
        /// <summary>
        /// Depends on togType, so it reports a different panel id for each tab.
        /// </summary>
        public override int panelID { get { return togType == TaskTogView.canTake ? 168 : 167; } }

        private bool isTakenTog { get { return togType == TaskTogView.taken; } }

        public UIToggle togTaken;//已接取Toggle
        public UIToggle togCanTake;//可接取Toggle
        
        /// <summary>
        /// Both the clone source for extra rows and the grid's first row, because SetGrid reuses
        /// child 0. Clones are therefore made from whatever state that row is in at the time.
        /// </summary>
        private GameObject baseGridItemGo;//gridItem
        private GameObject noneGo;//gridItem为空时显示的提示
        private UIScrollView scrollView;//scrollView
        private UIGrid grid;//gridItem的容器
        private GameObject rightGo;//右促
        private GameObject line;
        private GameObject reward;//奖励根节点
        private GameObject rewardGridItemTemplate;//奖励内容容器
        private UIGrid rewardGrid;//奖励内容容器
        private UILabel txtTaskName;//任务名
        public Button btnGo;//去完成
        public Button btnGiveup;//放弃后继续
        public Button btn_one;
        public Button btn_QuickFinish;//立即完成


        private UILabel txt1, txt2, txt3, title1, title2, title3, snacksNum;
        private UISprite hhhdCanAccept;
        //当前可得零食

        private TaskTogView togType;//可接取or已接取
        /// <summary>
        /// Filled by HandleAfterOpenView and by clicks on task rows. The details, quick-finish,
        /// one-click, give-up and go handlers all read it without a null check, so they rely on a
        /// row having been selected.
        /// </summary>
        public TaskVo selectTask;//当前选中的选项
        private SysPriceVo m_StarPriceVo;

        UILabel lab_free_times;
        //剩余次数
        private int goldTimes;
        private int expTimes;
        private GameObject snacksGo;
        public int ExpTimes
        {
            get { return expTimes; }
            set { expTimes = value; }
        }
        public int GoldTimes
        {
            get { return goldTimes; }
            set { goldTimes = value; }
        }
        /// <summary>
        /// Maps each shown daily entry's unikey to its row. It is cleared and rebuilt in
        /// SetDailyInfo, and ShowTaskDetails uses it to show or hide daily rows per tab.
        /// </summary>
        private Dictionary<uint, GameObject> dailyDic = new Dictionary<uint, GameObject>();

        /// <summary>
        /// The row whose highlight is on. onGridItemClick turns the old highlight off before
        /// switching, and OnBtnGoClick reads its name.
        /// </summary>
        Button curSelectBtn;

        /// <summary>
        /// The label of the selected row. Its color is reset to Color1 when another row is clicked.
        /// </summary>
        UILabel goLabel;

        #endregion

        /// <summary>
        /// Looks up every widget once by its hierarchy path. A renamed node in the prefab makes the
        /// matching lookup come back empty, and the later dereference throws. The right-side reward
        /// panel, the line, the none hint, the can-take tip, lab_free_times and snacksNum start
        /// hidden.
        /// </summary>
        protected override void  Init()
        {
            //btn_close
            NGUITools.FindInChild<Button>(gameObject, "window/btn_close").onClick = (e) =>
            {
                			base.CloseView();
			
		};
            //toggle 任务状态的当前or可接
            this.togTaken = NGUITools.FindInChild<UIToggle>(this.gameObject, "window/function/cur");
            this.togCanTake = NGUITools.FindInChild<UIToggle>(this.gameObject, "window/function/cantake");
            // Both toggles share one handler, which tells them apart through UIToggle.current.
            this.togTaken.onStateChange = this.togCanTake.onStateChange = OnTogChange;
            
            hhhdCanAccept = NGUITools.FindInChild<UISprite>(gameObject, "window/function/cantake/tips");
            hhhdCanAccept.gameObject.SetActive(false);


            //左侧任务类型触发项
            noneGo = NGUITools.FindChild(gameObject, "window/left/none");
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "window/left/body/ScrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "window/left/body/ScrollView/Grid");
            // The grid's first child serves as the row template, so the prefab must ship with at
            // least one row.
            baseGridItemGo = grid.transform.GetChild(0).gameObject;
            noneGo.SetActive(false);

            btnGo = NGUITools.FindInChild<Button>(gameObject, "window/right/btn_go");
            btn_one = NGUITools.FindInChild<Button>(gameObject, "window/right/btn_one");
            btn_one.onClick = OnClickBtnOne;
            btn_QuickFinish = NGUITools.FindInChild<Button>(gameObject, "window/right/btn_QuickFinish");
            btn_QuickFinish.onClick = OnQuickFinishClick;
            btnGiveup = NGUITools.FindInChild<Button>(gameObject, "window/right/btn_giveup");
            rightGo = NGUITools.FindChild(gameObject, "window/right");

            line = NGUITools.FindChild(gameObject, "window/right/line");
            line.SetActive(false);

            reward = FindChild("window/right/reward");
            reward.SetActive(false);
            rewardGrid = NGUITools.FindInChild<UIGrid>(gameObject, "window/right/reward/items");
            // The first reward cell is the template for extra reward cells, so the reward grid
            // must also contain one child.
            rewardGridItemTemplate = rewardGrid.transform.GetChild(0).gameObject;

            txtTaskName = NGUITools.FindInChild<UILabel>(gameObject, "window/right/taskName");
            txt1 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt1");
            NGUITools.FindInChild<Button>(gameObject, "window/right/txt1").onClick = OnClickTask;

            txt2 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt2");
            txt2.color = Color.white;
            txt3 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt3");
            title1 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt1/title");
            title2 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt2/title");
            title3 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt3/title");
            InitTxtColorChange();
            lab_free_times = this.FindInChild<UILabel>("window/right/lab_free_times");
            lab_free_times.gameObject.SetActive(false);

            btnGiveup.onClick = OnBtnGiveupClick;

            m_StarPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4800);

            snacksNum = this.FindInChild<UILabel>("window/right/snackNum");
            NGUITools.SetActive(snacksNum, false);


        }

        private void InitTxtColorChange()
        {
            title1.color = title2.color = title3.color = ColorConst.Color4_color;
            txt1.color = ColorConst.WHITE_COLOR;
            txt2.color = txt3.color = ColorConst.Color1_color;
            
        }

        /// <summary>
        /// The tab is stored before base.OpenView, so HandleAfterOpenView can pick the matching
        /// toggle. Omitting the argument opens the current-tasks tab.
        /// </summary>
        public void OpenView(TaskTogView type = TaskTogView.taken)
        {
            togType = type;
            base.OpenView();
        }

        /// <summary>
        /// Also runs again on every TaskDataUpdate or TaskRefrush event. A refresh therefore
        /// re-reads the counts and re-selects the tab's toggle. It also reselects
        /// TaskUtil.m_CurrTask when set, or else the main task.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            switch (togType)
            {
                case TaskTogView.taken:
                    togTaken.startsActive = true;
                    togTaken.value = true;
                    break;
                case TaskTogView.canTake:
                    togCanTake.startsActive = true;
                    togCanTake.value = true;
                    break;
            }

            expTimes = Singleton<TaskModel>.Instance.ExpTimes;
            goldTimes = Singleton<TaskModel>.Instance.GoldTimes;
            // TaskUtil.m_CurrTask is consumed here and cleared. A task stored by the one-click
            // confirm survives exactly one refresh and is then dropped.
            selectTask = TaskUtil.m_CurrTask ?? Singleton<TaskModel>.Instance.GetTaskVoByType(TaskType.Main);
            TaskUtil.m_CurrTask = null;
            showAll();
            
        }

        /// <summary>
        /// Clearing the selection and resetting the tab means a reopen without an argument always
        /// starts on current tasks with nothing highlighted.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            selectTask = null;
            curSelectBtn = null;
            togType = TaskTogView.taken;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= ModeUpdate;
        }

        /// <summary>
        /// Events from senders other than the TaskModel singleton are ignored. ShowTaskDetails only
        /// redraws the right side for the existing selection, without rebuilding the list.
        /// </summary>
        private void ModeUpdate(object sender, int code)
        {
            if (sender == Singleton<TaskModel>.Instance)
            {
                if (code == (int)TaskEvent.TaskDataUpdate || code == (int)TaskEvent.TaskRefrush)
                {
                    HandleAfterOpenView();
                }
                else if (code == (int)TaskEvent.ShowTaskDetails)
                {
                    ShowTaskDetails(selectTask);
                }
                else if (code == (int)TaskEvent.DailyTaskInfo) { }

            }
        }

        #region 界面显示

        /// <summary>
        /// Rebuilds the list, then clicks a row in code so the right side is filled. If no row is
        /// active, the right side is hidden instead.
        /// </summary>
        private void showAll()
        {
            // While the guide is shown with guide type 122, nothing is rebuilt. Any pending
            // updateCallback also stays unfired until a later refresh.
            if (Singleton<Guide.GuideModel>.Instance.IsShowGuide && Guide.GuideScriptManager.Instance.curGuideType == 122)
            {
                return;
            }

            SetGrid();

            // The first child may be a hidden task row left over from a longer list, so the first
            // active row is searched for instead; daily rows count as candidates because they live
            // in the same grid.
            // The row of the selected task is preferred when it is shown.
            Button selectedBtn = selectTask != null ? GetLeftGridItemByType(selectTask.type) : null;
            GameObject gridItemFirstChild = selectedBtn != null ? selectedBtn.gameObject : grid.transform.GetChild(0).gameObject;
            if (!gridItemFirstChild.activeSelf)
            {
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    gridItemFirstChild = grid.transform.GetChild(i).gameObject;
                    if (gridItemFirstChild.activeSelf)break;
                }
            }

            if (gridItemFirstChild.activeSelf)
            {
                onGridItemClick(gridItemFirstChild);
            }else
            {
                rightGo.SetActive(false);
            }


            // updateCallback fires once, after the list and details are built, and is then
            // cleared. A caller set up before a refresh runs only once.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }

        }

        /// <summary>
        /// Hides every row, including daily rows. It then fills rows by index from the tab's task
        /// list, creating clones when the grid runs short. Camp tasks are filtered out on both
        /// tabs. Current tasks are sorted by type, for example types 3, 1, 2 show as 1, 2, 3.
        /// Takeable tasks keep the model's order.
        /// </summary>
        private void SetGrid()
        {
            // Rows beyond the new list stay hidden, so a shorter list leaves inactive rows behind.
            // showAll skips those when choosing a row.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            var vos = new List<TaskVo>();
            if (isTakenTog)
            {
                vos = Singleton<TaskModel>.Instance.GetDoingTaskList();

                vos.Sort((l,r) =>
                {
                    return l.type.CompareTo(r.type);
                });

                
            }
            else
            {
                vos = Singleton<TaskModel>.Instance.GetCanTakeTaskList();
            }
            // FindAll returns a new list, so the list returned by the model is not filtered in
            // place. The earlier Sort does reorder the model's returned list.
            vos = vos.FindAll(o => o.type != TaskType.CampTask);
            // The empty hint appears only on the takeable tab. An empty current tab shows no hint,
            // and showAll hides the right side instead.
            noneGo.SetActive(!isTakenTog && !(vos.Count() > 0));
            
            // The tip shows only while the static flag is set and the model reports a takeable
            // task. Because the flag is static, the tab switch that clears it also affects later
            // instances of the view.
            hhhdCanAccept.gameObject.SetActive(_canShowHHHDCanAccept && Singleton<TaskModel>.Instance.HasCanTakeTask());
            


            for (int i = 0; i < vos.Count(); i++)
            {
                var data = vos[i];
                GameObject go = null;
                // Reuse is by position, so a row that held a daily entry last time can be renamed
                // to a task type here. SetDailyInfo then finds no row with that unikey and clones
                // a new one.
                if (i < grid.transform.childCount)
                {
                    go = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(grid.gameObject, baseGridItemGo);
                }
                go.SetActive(true);
                // The row name is what onGridItemClick parses back into a TaskType and what
                // GetLeftGridItemByType matches. It must therefore be the numeric form of the
                // type.
                go.name = data.SysTaskVo.type.ToString();

				UILabel lable1 = NGUITools.FindInChild<UILabel>(go, "bg1/txt");
				UILabel lable2 = NGUITools.FindInChild<UILabel>(go, "bg2/txt");

                lable1.color = ColorConst.Color1_color;

                // Unaccepted tasks are described by type alone. Accepted ones use the overload
                // that takes the whole task.
                if (data.Statu != TaskStatu.StatuUnAccept)
                {
                    lable1.text = TaskUtil.GetTaskTypeDesc(data,true,true);
                    lable2.text = TaskUtil.GetTaskTypeDesc(data, true, true);
                }
                else
                {
                    lable1.text = TaskUtil.GetTaskTypeDesc(data.type,true,true);
                    lable2.text = TaskUtil.GetTaskTypeDesc(data.type, true, true);
                }


                Button btn = go.GetComponent<Button>();
                btn.onClick = onGridItemClick;

                // Highlights the row whose TaskId matches the current selection. onGridItemClick
                // later moves the highlight to the clicked row.
                NGUITools.SetActive(btn.highLight, selectTask != null && data.TaskId == selectTask.TaskId);
            }
            // Daily rows are added after task rows, so they sit after the task rows when the grid
            // repositions.
            SetDailyInfo();
            grid.Reposition();
            scrollView.ResetPosition();
        }
        
        /// <summary>
        /// Adds a row for each daily entry not yet finished. An entry counts as finished when
        /// ExperienceMode has a record whose count has reached item.number, for example count 3
        /// with number 3. Rows are found by the unikey name or cloned from the template. A
        /// duplicate unikey in dailyTaskList would make dailyDic.Add throw.
        /// </summary>
        private void SetDailyInfo()
        {
            dailyDic.Clear();
            //DailyTask
            foreach (SysDailyTaskVo item in Singleton<TaskModel>.Instance.dailyTaskList)
            {
                // Entries with no ExperienceMode record are never skipped. They show the bare name
                // and a count of 0.
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(item.unikey) &&
                    Singleton<ExperienceMode>.Instance.Infos[item.unikey].count >= item.number)
                {
                    continue;
                }
                // snacksGo is a shared field, so after the loop it points at the last daily row
                // handled.
                snacksGo = NGUITools.FindChild(grid.gameObject, item.unikey.ToString());
                if (snacksGo == null)
                {
                    snacksGo = NGUITools.AddChild(grid.gameObject, baseGridItemGo);
                    snacksGo.name = item.unikey.ToString();
                }
                // Since the map is cleared first, each rebuild holds only the entries that passed
                // the finished check.
                dailyDic.Add(item.unikey, snacksGo);

                snacksGo.SetActive(true);

				UILabel lable1 = NGUITools.FindInChild<UILabel>(snacksGo, "bg1/txt");
				UILabel lable2 = NGUITools.FindInChild<UILabel>(snacksGo, "bg2/txt");

                lable1.color = ColorConst.Color1_color;

                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(item.unikey))
                {
                    lable1.text = string.Format("{0}({1}/{2})", item.name, Singleton<ExperienceMode>.Instance.Infos[item.unikey].count, item.number);
                    lable2.text = string.Format("{0}({1}/{2})", item.name, Singleton<ExperienceMode>.Instance.Infos[item.unikey].count, item.number);
                    // snacksNum is overwritten on each pass, so after the loop it shows the last
                    // entry's count. onGridItemClick resets it for the clicked daily row.
                    snacksNum.text = Singleton<ExperienceMode>.Instance.Infos[item.unikey].count.ToString();
                }
                else
                {
                    lable1.text = item.name;
                    lable2.text = item.name;
                    snacksNum.text = "0";
                }
                Button btn = snacksGo.GetComponent<Button>();
                btn.onClick = onGridItemClick;
                NGUITools.SetActive(btn.highLight, false);
            }
            // UIToggle.current only points at togCanTake while that toggle's change is being
            // reported. That happens through OnTogChange into showAll. On that tab, daily rows
            // that already have a record are hidden and the rest are shown.
            if (UIToggle.current == togCanTake)
            {
                foreach (var item in dailyDic)
                {
                    if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(item.Key))
                    {
                        dailyDic[item.Key].SetActive(false);
                    }
                    else
                    {
                        dailyDic[item.Key].SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// dailyId and daily receive the TryParse results in the click handlers. Snacklvl holds the
        /// level that onGridItemClick reads from SysGuideLimitVo for the clicked daily id.
        /// </summary>
        private uint dailyId;
        private uint daily = 0;
        private int Snacklvl;
        /// <summary>
        /// Handles task rows and daily rows alike. A name that parses as a uint found in
        /// dailyTaskIdList is treated as daily. Any other name must parse as a task type, or
        /// uint.Parse throws. A daily id equal to a task type number would be taken as daily.
        /// </summary>
        private void onGridItemClick(GameObject go)
        {

            // Only one highlight stays on. The previous row's highlight is cleared before the
            // clicked row's is set.
            if(curSelectBtn != null)
                NGUITools.SetActive(curSelectBtn.highLight, false);
            curSelectBtn = go.GetComponent<Button>();
            NGUITools.SetActive(curSelectBtn.highLight, true);


            // Restores the previous row's label color before the new label is remembered.
            if (goLabel != null)
                goLabel.color = ColorConst.Color1_color;
            goLabel = NGUITools.FindChild(go, "bg1/txt").GetComponent<UILabel>();


            // The daily id is used to look up three tables, SysDailyActivityVo, SysGuideLimitVo
            // and SysDailyTaskVo. All three must hold that id, or the field access on the missing
            // record throws.
            if (uint.TryParse(go.name, out dailyId) && Singleton<TaskModel>.Instance.dailyTaskIdList.Contains(dailyId))
            {
                var vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(dailyId);
                // The required level comes from SysGuideLimitVo under the same id. On the takeable
                // tab it is compared with the player's level.
                Snacklvl = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(dailyId).lvl;
                var Vo = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>(dailyId);
                txt1.text = Vo.desc;
                txt1.color = ColorConst.Color1_color;
                txtTaskName.color = ColorConst.Color1_color;
                txtTaskName.text = vo.name;
                title1.text = LanguageManager.GetWord("TaskView_200");
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(dailyId))
                {
                    snacksNum.text = Singleton<ExperienceMode>.Instance.Infos[dailyId].count.ToString();
                }
                else
                {
                    snacksNum.text = "0";
                }
                // On the takeable tab the daily row shows description and level text and returns
                // early. The action buttons keep the state left by the previous selection.
                if (!isTakenTog)
                {
                    txt3.text = vo.des;
                    txt3.color = ColorConst.Color1_color;
                    if (MeVo.instance.Level <Snacklvl)
                    {
                        txt2.text = LanguageManager.GetWord("TaskView_1900")+Snacklvl;
                    }
                    else
                    {
                        txt2.text = LanguageManager.GetWord("TaskView_2000")+Snacklvl;
                        txt2.color = ColorConst.Color1_color;
                    }
                    NGUITools.SetActive(snacksNum, true);
                    // This return skips the reward panel, so the takeable tab shows no rewards for
                    // daily rows.
                    return;
                }
                // On the current tab a daily row hides the give-up, one-click and quick-finish
                // buttons. btnGo stays as it was, and OnBtnGoClick then routes it to
                // ExperienceMode.
                btnGiveup.SetActive(false);
                btn_one.SetActive(false);
                btn_QuickFinish.SetActive(false);

                NGUITools.SetActive(txt2, false);
                NGUITools.SetActive(txt3, false);
                reward.SetActive(true);
                //清空rewardGrid所有子节点
                for (int i = 0; i < rewardGrid.transform.childCount; i++)
                {
                    rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
                }
                // Uses the same two goods ids under which ShowTaskDetails stores the exp and gold
                // amounts. Here both are shown with a count of 0.
                var rewardDic = new uint[] { 900000,900003};
                for (int i = 0; i < 2; i++)
                {
                    GameObject item = null;
                    if (i < rewardGrid.transform.childCount)
                    {
                        item = rewardGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        item = NGUITools.AddChild(rewardGrid.gameObject, rewardGridItemTemplate);
                        item.transform.localScale = rewardGridItemTemplate.transform.localScale;
                    }
                    item.SetActive(true);
                    ItemContainer itemCon = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                    itemCon.FindChild("effect_background").GetComponent<UISprite>().SetDimensions(80, 80);
                    itemCon.setGoods(rewardDic[i]);
                    // A count of 0 is passed, so only the goods icons are shown.
                    itemCon.setItemCount(0, true);
                    itemCon.updateGoodsSprite(true);
                }
                // Two cells use the same offset ShowTaskDetails uses for two rewards.
                rewardGrid.transform.localPosition = new Vector3(-30, -73, 0);
                rewardGrid.Reposition();
                NGUITools.SetActive(snacksNum, true);
            }
            else
            {
                //左侧列表区域TaskType对应的Group的体验次数，由于不在当先页面设置显示属性
                NGUITools.SetActive(snacksNum, false);
                // A task row's name is the numeric task type. The task shown is whatever the model
                // returns for that type, not necessarily the row's earlier data.
                var type = (TaskType)uint.Parse(go.name);
                selectTask = Singleton<TaskModel>.Instance.GetTaskVoByType(type);
                ShowTaskDetails(selectTask);
            }
        }


        /// <summary>
        /// The task text label acts as a shortcut. Clicking it runs the selected task and closes
        /// the view, like btnGo does for non-daily rows.
        /// </summary>
        private void OnClickTask(GameObject o)
        {
            TaskUtil.DoTask(selectTask);
            CloseView();
        }

        /// <summary>
        /// Maps a star level to a reward multiplier. Stars 1 to 5 give 1, 1.2, 1.5, 2 and 3, and
        /// any other value, including 0, gives 1. For example, 1050 at 3 stars shows
        /// (uint)(1050*1.5) = 1575.
        /// </summary>
        public float GetStarMultip(uint i)
        {
            switch (i)
            {
                case 1:
                    return 1;
                case 2:
                    return 1.2f;
                case 3:
                    return 1.5f;
                case 4:
                    return 2;
                case 5:
                    return 3;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// 显示选中的任务说明
        /// </summary>
        /// <param name="taskVo"></param>
        private void ShowTaskDetails(TaskVo taskVo)
        {
            // On the current tab it builds the reward panel and buttons. On the takeable tab it
            // shows the NPC, open condition and description. Either way the right side is made
            // visible first.
            rightGo.SetActive(true);
            //点了已接取之后显示 吧 自动的 按钮 给屏蔽掉
            btnGiveup.SetActive(isTakenTog && taskVo.type != TaskType.Main && !taskVo.IsZhiXian);
            // These three use the same rule as the give-up button. On the current tab the
            // one-click and quick-finish buttons are set again below from the daily-task finish
            // flag.
            btn_one.SetActive(isTakenTog && taskVo.type != TaskType.Main && !taskVo.IsZhiXian);
            btn_QuickFinish.SetActive(isTakenTog && taskVo.type != TaskType.Main && !taskVo.IsZhiXian);
            NGUITools.SetActive(txt2, !isTakenTog);
            NGUITools.SetActive(txt3, !isTakenTog);
            reward.SetActive(false);


            // The go button is relabelled and rebound on every call. A daily row clicked on the
            // current tab therefore keeps this binding.
            btnGo.label.text = LanguageManager.GetWord("TaskView_100");
            btnGo.onClick = OnBtnGoClick;

            if (isTakenTog)
            {
                
                // On the current tab, daily rows with an ExperienceMode record are shown and the
                // rest hidden. The takeable branch below does the reverse.
                foreach (var itor in dailyDic)
                {
                    if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(itor.Key))
                    {
                        dailyDic[itor.Key].SetActive(true);
                    }
                    else
                    {
                        dailyDic[itor.Key].SetActive(false);
                    }
                }
                lab_free_times.gameObject.SetActive(false);
                #region 已接取
                title1.text = LanguageManager.GetWord("TaskView_200");


                txtTaskName.text = TaskUtil.GetTaskTypeDesc(taskVo,  true, false);
                txt1.text = TaskUtil.GetTaskDescribe(taskVo, null, null);
                txt1.color = ColorConst.Color1_color;
                // Non-main, non-branch tasks scale exp and gold with level. At level 50, m = 1 +
                // 50/1000 = 1.05, so 1000 exp shows as 1050. Main and branch tasks keep m = 1.
                var m = (taskVo.type != TaskType.Main && !taskVo.IsZhiXian)? 1f + MeVo.instance.Level/1000f : 1f;
                //奖励
                var rewardDic = new Dictionary<uint, uint>();
                // This checks the string length, so a reward string of two characters or fewer is
                // treated as having no item rewards.
                if (taskVo.SysTaskVo.item_reward.Length > 2)
                {
                    // Per-job rewards: the string is split into groups. With 3 or more groups, the
                    // one at index job-1 is used, so job 2 reads group 1. With fewer groups, group
                    // 0 is used for every job.
                    if (taskVo.SysTaskVo.ir_pro_limit)
                    {
                        var strArr = StringUtils.GetValueListFromString3(taskVo.SysTaskVo.item_reward);
                        int[][] items;
                        // The job index is not bounds-checked against the group count, so a job
                        // value larger than the number of groups would throw.
                        if (strArr.Length >= 3)
                        {
                            items = StringUtils.GetArrayStringToInt2(strArr[MeVo.instance.job - 1]);
                        }
                        else
                        {
                            items = StringUtils.GetArrayStringToInt2(strArr[0]);
                        }

                        foreach (int[] itemInfo in items)
                        {
                            DicAddValue(rewardDic, (uint)itemInfo[0], (uint)itemInfo[1]);
                        }
                    }
                    else
                    {
                        // Without per-job rewards the integers are read as id/count pairs, so the
                        // array must have an even length.
                        var items = StringUtils.GetArrayStringToInt(taskVo.SysTaskVo.item_reward);
                        for (int i = 0; i < items.Length; i += 2)
                        {
                            DicAddValue(rewardDic, (uint)items[i], (uint)items[i + 1]);
                        }
                    }

                }

                // Guild contribution, exp and gold are merged into the same map through
                // DicAddValue. An item reward with the same id adds to these amounts instead of
                // making a second cell.
                if (taskVo.SysTaskVo.guild_con > 0)
                {
                    DicAddValue(rewardDic, 900013, (uint)taskVo.SysTaskVo.guild_con);
                }

                if (taskVo.SysTaskVo.exp > 0)
                {
                    DicAddValue(rewardDic, 900000, (uint)(taskVo.SysTaskVo.exp*m));
                }

                if (taskVo.SysTaskVo.gold > 0)
                {
                    DicAddValue(rewardDic, 900003, (uint)(taskVo.SysTaskVo.gold * m));
                }

                

                // The panel is hidden when no reward was found, but the cells below are still
                // hidden and the position logic still runs.
                reward.SetActive(rewardDic.Count > 0);

                //清空rewardGrid所有子节点
                for (int i = 0; i < rewardGrid.transform.childCount; i++)
                {
                    rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
                }

                // Cells are reused by index and cloned when short. Their order follows the
                // dictionary's enumeration.
                for (int i = 0; i < rewardDic.Count; i++)
                {
                    GameObject item = null;
                    if (i < rewardGrid.transform.childCount)
                    {
                        item = rewardGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        item = NGUITools.AddChild(rewardGrid.gameObject, rewardGridItemTemplate);
                        item.transform.localScale = rewardGridItemTemplate.transform.localScale;
                    }
                    item.SetActive(true);
                    var itemCon = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                    itemCon.FindChild("effect_background").GetComponent<UISprite>().SetDimensions(80, 80);
                    itemCon.setGoods(rewardDic.ElementAt(i).Key);
                    // Only Exp and Reward tasks apply the star multiplier, and it applies to every
                    // entry, items included.
                    if (taskVo.type == TaskType.Exp || taskVo.type == TaskType.Reward)
                    {
                        itemCon.setItemCount((uint) (rewardDic.ElementAt(i).Value * GetStarMultip(taskVo.star)), true);
                    }
                    else
                    {
                        itemCon.setItemCount(rewardDic.ElementAt(i).Value, true);
                    }
                    
                    itemCon.updateGoodsSprite(true);
                }


                // Each extra cell shifts the grid 30 left, from 0 for one cell to -90 for four.
                // With 0 or more than 4 cells the previous position is kept.
                if (rewardDic.Count == 1)
                {
                    rewardGrid.transform.localPosition = new Vector3(0, -73, 0);
                }
                if (rewardDic.Count == 2)
                {
                    rewardGrid.transform.localPosition = new Vector3(-30f, -73, 0);
                }
                if (rewardDic.Count == 3)
                {
                    rewardGrid.transform.localPosition = new Vector3(-60f, -73, 0);
                }
                if (rewardDic.Count == 4)
                {
                    rewardGrid.transform.localPosition = new Vector3(-90f, -73, 0);
                }
                rewardGrid.Reposition();
                #endregion
                // The one-click and quick-finish buttons stay only for tasks whose SysDailyTask is
                // present and finished. btnGo is shown in both cases.
                if (taskVo.SysDailyTask != null && taskVo.SysDailyTask.finish)
                {
                    btnGo.gameObject.SetActive(true);
                    btn_QuickFinish.gameObject.SetActive(true);
                    btn_one.gameObject.SetActive(true);
                }
                else
                {
                    btnGo.gameObject.SetActive(true);
                    btn_QuickFinish.gameObject.SetActive(false);
                    btn_one.gameObject.SetActive(false);
                    
                }
            }
            else
            {
                // The takeable tab shows daily rows without a record and hides those that have
                // one.
                foreach (var itor in dailyDic)
                {
                    if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(itor.Key))
                    {
                        dailyDic[itor.Key].SetActive(false);
                    }
                    else
                    {
                        dailyDic[itor.Key].SetActive(true);
                    }
                }
                #region 可接任务
                btnGiveup.SetActive(false);
                lab_free_times.gameObject.SetActive(false);
                btnGo.gameObject.SetActive(true);

                title1.text = LanguageManager.GetWord("TaskView_400");
                title2.text = LanguageManager.GetWord("TaskView_500");
                title3.text = LanguageManager.GetWord("TaskView_600");

                txtTaskName.text = TaskUtil.GetTaskTypeDesc(taskVo.type, true, false);
                //npc名称
                var npcVo = BaseDataMgr.instance.GetNpcVoById((uint)taskVo.TargetNpcId);
                // When no NPC record exists, a lookup word followed by the raw target NPC id is
                // shown instead.
                txt1.text = npcVo != null ? string.Format("[5b3818]{0}[-]", npcVo.name) : string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("TaskView_700") + taskVo.TargetNpcId);
                
                //开启条件
                var openCondition = taskVo.type == TaskType.Guild ? LanguageManager.GetWord("TaskView_800") : string.Empty;
                // The open level is coloured red when the player is below it. Guild tasks get an
                // extra prefix word in front of the level text.
                var lv = Singleton<TaskModel>.Instance.GetTaskTypeOpenLv(taskVo.type);
                openCondition += string.Format(LanguageManager.GetWord("TaskView_900"), string.Format(MeVo.instance.Level < lv ? "[FF0001]{0}[-]" : "[5b3818]{0}[-]", lv));
                txt2.color = ColorConst.Color2_color;
                txt2.text = "[5b3818]" + openCondition;
                // The description is read from SysDailyTaskVo keyed by the task type number, so
                // that table must hold an entry for every takeable type.
                var vo = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>((uint)taskVo.type);
                txt3.text = vo.desc;

                #endregion
            }

            // Only the left grid is repositioned here. The reward grid was repositioned in the
            // current-tab branch.
            grid.Reposition();
        }

        /// <summary>
        /// Adds to an existing amount instead of replacing it. For example, adding 2 and then 3
        /// under the same id leaves 5.
        /// </summary>
        private void DicAddValue(Dictionary<uint, uint> goods, uint key, uint value)
        {
            if (goods.ContainsKey(key))
            {
                goods[key] += value;
            }
            else
            {
                goods.Add(key, value);
            }
        }

        /// <summary>
        /// The confirm text depends on how many of goods 100238 are in the bag compared with the
        /// remaining count. That count is total - accept + 1. With total 10, accept 7 and one item
        /// held, num is 4, and the diamond cost shown is (4-1) times the first diam price of record
        /// 4901.
        /// </summary>
        private void OnQuickFinishClick(GameObject go)
        {
            byte type = (byte)selectTask.SysTaskVo.type;
            var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901);
            var condition = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238);
            var num = selectTask.taskCountInfo.total - selectTask.taskCountInfo.accept + 1;
            string msg = string.Empty;
            string key = string.Empty;
            string text = string.Empty;
            string text1 = string.Empty;
            string taskname = TaskUtil.GetTaskTypeDesc(selectTask.type, true, false);
            //扣钱
            if (condition < num)
            {
                // The diamond amount only covers the shortfall, the part of num the bag cannot
                // supply.
                msg = string.Format(LanguageManager.GetWord("TaskView_1000"), (num - condition) * priceVo.diam[0], taskname);
                key = "TaskQuickFinishUseDiam";
            }
            else
            {
                msg = string.Format(LanguageManager.GetWord("TaskView_1100"), num, taskname);
                key = "TaskQuickFinishUseItem";
            }


            // The type byte is captured before the dialog. The request therefore uses the task
            // selected when the button was pressed, with mode 2, and the key picks which confirm
            // setting applies.
            ConfirmMgr.Instance.ShowOkCancelAlert2(msg, key, () => Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly(type, 2));
        }

        /// <summary>
        /// Picks the item or diamond message by whether any of goods 100238 is held. On confirm it
        /// sends mode 1 and stores the task in TaskUtil.m_CurrTask. HandleAfterOpenView then
        /// reselects it on the next refresh.
        /// </summary>
        private void OnClickBtnOne(GameObject go)
        {

            var taskname = TaskUtil.GetTaskTypeDesc(selectTask.type, true, false);
            var condition = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238);
            var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901);
            string msg = string.Empty;
            string key = string.Empty;
            //扣钱
            if (condition <= 0)
            {
                msg = LanguageManager.GetWord("TaskView_1700");
                key = "TaskQuickFinishUseDiam";
            }
            else
            {
                msg = LanguageManager.GetWord("TaskView_1800");
                key = "TaskQuickFinishUseItem";
            }
            // Unlike OnQuickFinishClick, selectTask is read when the dialog is confirmed, not when
            // the button is pressed.
            ConfirmMgr.Instance.ShowOkCancelAlert2(msg, key, () =>
            {
                Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly((byte)selectTask.type, 1);
                TaskUtil.m_CurrTask = selectTask;
            });
        }

        private void OnBtnGoClick(GameObject go)
        {
            
            // curSelectBtn must be set, which happens whenever showAll selects a row. Daily rows
            // open the experience entry and leave the view open. Other rows run the task and
            // close.
            if (uint.TryParse(curSelectBtn.name, out daily) && Singleton<TaskModel>.Instance.dailyTaskIdList.Contains(daily))
            {
                Singleton<ExperienceMode>.Instance.OpenExperieItem((int)daily);
                return;
            }
            TaskUtil.DoTask(selectTask);
            CloseView();
        }

        /// <summary>
        /// 放弃任务
        /// </summary>
        /// <param name="go"></param>
        private void OnBtnGiveupClick(GameObject go)
        {
            // The task id is read from selectTask when the dialog is confirmed.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TaskView_1200"), "OK_CANCEL", () => Singleton<TaskModel>.Instance.GiveUpTask(selectTask.TaskId));
        }

        /// <summary>
        /// Runs for both toggles. Only the toggle that turns on triggers work, so one tab switch
        /// causes a single rebuild.
        /// </summary>
        private void OnTogChange(bool state)
        {
            if (state == false) return;


            if (UIToggle.current == togTaken)
            {
                togType = TaskTogView.taken;
            }
            else
            {
                togType = TaskTogView.canTake;
                // Switching to the takeable tab clears the static tip flag, so the tip stays
                // hidden for the rest of the session.
                _canShowHHHDCanAccept = false;
            }
            showAll();
            grid.Reposition();
        }
        #endregion


        #region 维护星级属性
        private void SetTaskStar(uint star)
        {

        }
        #endregion

        /// <summary>
        /// Returns the first active row whose name equals the type's byte value, or null. Hidden
        /// leftover rows and rows of the other tab are never returned. showAll uses it to prefer
        /// the selected task's row.
        /// </summary>
        public Button GetLeftGridItemByType(TaskType type){
			var strType = ((byte)type).ToString();

            for (var i = 0; i < grid.transform.childCount; i++){
                var t = grid.transform.GetChild(i);
				if (t.gameObject.name == strType && NGUITools.GetActive(t.gameObject))
                {
                    return t.gameObject.GetComponent<Button>();
                }
			}
			return null;
		}
    }
}
