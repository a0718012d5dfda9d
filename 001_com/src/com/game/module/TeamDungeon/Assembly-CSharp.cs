/*
 * Drives the team-dungeon task tracker panel and a pop-up tip for daily activities.
 * TeamTaskNavigator is a singleton: OpenView and SetAllTask do nothing until Init has been given
 * the panel's root object. Once it has, it listens to four model singletons and redraws one task
 * entry, the experience-bonus labels and the quit checkmark when they report change codes. On the
 * code-2 event it shows a confirmation and schedules an automatic exit from the copy after 15
 * seconds. It also runs a separate one-second countdown on a label the caller supplies.
 * ActivityTipsView finds its widgets in Init, and HandleAfterOpenView fills them from the
 * SysDailyActivityVo that openViewByVO stores before opening.
 */
namespace com.game.module.TeamDungeon
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.Task;
    using com.game.Public.Confirm;
    using com.game.module.test;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using com.game.module.Team;
    using com.game.utils;
    using com.game.vo;
    using com.net.debug;
    using Com.Game.Module.Copy;
    using Com.Game.Module.TeamCopy;
    using Proto;
    using System;
    using System.Runtime.CompilerServices;
    using Assets.Scripts.com.game.module.VIP;

    internal class TeamTaskNavigator : Singleton<TeamTaskNavigator>
    {
        private UnityEngine.GameObject gameObject;
        private UnityEngine.GameObject taskItemTemplate;
        private UIPanel scrollPanel;
        private UIScrollView scrollView;
        private UIGrid grid;
        private bool _canShowHHHDCanAccept;
        public UnityEngine.GameObject taskGuide;
        public UnityEngine.GameObject taskGuideEffectParent;
        private UnityEngine.GameObject effectGo;
        private UISprite bg;
        private Button ckb_danxuan_gou;
        private UISprite gou;
        private UILabel labTeamExp;
        private UILabel labVipExp;
        /// <summary>
        /// Confirmation dialog shown on the code-2 event, kept so ApplyQuitCopy can close it if it
        /// is still open.
        /// </summary>
        private ConfirmView cView;
        /// <summary>
        /// Seconds left in the countdown; showZXTime lowers it by one per tick, and a stop sets it
        /// to 0.
        /// </summary>
        private int remainTime;
        /// <summary>
        /// Label the countdown writes to, set by showZhiXianTime.
        /// </summary>
        private UILabel txtZhiXian;

        public TeamTaskNavigator()
        {
        }

        /// <summary>
        /// Shows this panel and hides MainTeamDungeon's object, or the reverse; gameObject is used
        /// without a check, so Init must have run first.
        /// </summary>
        public void SetActive(bool isActive)
        {
            this.gameObject.SetActive(isActive);
            if (Singleton<MainTeamDungeon>.Instance.gameObject != null)
            {
                Singleton<MainTeamDungeon>.Instance.gameObject.SetActive(!isActive);
            }
        }

        /// <summary>
        /// Looks up widgets by fixed child paths under obj, so the prefab must contain all of them;
        /// the grid's first child becomes the one task entry that SetAllTask fills.
        /// </summary>
        public void Init(UnityEngine.GameObject obj)
        {
            this.gameObject = obj;
            this.labTeamExp = NGUITools.FindInChild<UILabel>(this.gameObject, "teamExpAdd");
            this.labVipExp = NGUITools.FindInChild<UILabel>(this.gameObject, "vipExpAdd");
            this.ckb_danxuan_gou = NGUITools.FindInChild<Button>(this.gameObject, "ckb_danxuan_gou");
            this.ckb_danxuan_gou.onClick = new UIWidgetContainer.VoidDelegate(this.OnStateClick);
            this.gou = NGUITools.FindInChild<UISprite>(this.ckb_danxuan_gou.gameObject, "checkmark");
            this.scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "ScrollView");
            this.scrollPanel = this.scrollView.GetComponent<UIPanel>();
            this.grid = NGUITools.FindInChild<UIGrid>(this.gameObject, "ScrollView/Grid");
            this.taskItemTemplate = this.grid.transform.GetChild(0).gameObject;
            this.bg = NGUITools.FindInChild<UISprite>(this.gameObject, "bg");
            this.RegisterEvent();
        }

        /// <summary>
        /// Only sends the request; the checkmark changes later, when TeamCopyMode reports code 30
        /// to DataUpdatedQuitFlag.
        /// </summary>
        private void OnStateClick(UnityEngine.GameObject obj)
        {
            Singleton<TeamCopyMode>.Instance.RequestTeamDungeonQuitFlag();
        }

        private void UpdateExp(uint exp)
        {
            // The rate is shown as given, for example 15 becomes "15%".
            this.labTeamExp.text = exp + "%";
            // The growth value for the player's VIP level and key 13 is parsed as a float, then
            // 10000 is subtracted and the result divided by 100: "12500" gives (12500 - 10000) /
            // 100 = 25, shown as "25%". float.Parse throws on non-numeric text.
            this.labVipExp.text = (float.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13u).value) - 10000f) / 100f + "%";
        }

        public void OpenView()
        {
            if (this.gameObject != null)
            {
                NGUITools.SetActive(this.gou, Singleton<TeamCopyMode>.Instance.TeamDungeonQuitFlag);
                // Init already registered the handlers; each open removes them before adding them
                // again, so only one copy of each stays and Clear takes it off.
                this.RemoveEvent();
                this.RegisterEvent();
                this.SetAllTask(false);
            }
        }

        /// <summary>
        /// Drops the subscriptions so the singleton's handlers stop running after a clear.
        /// </summary>
        public override void Clear()
        {
            this.RemoveEvent();
            base.Clear();
        }

        /// <summary>
        /// Hides every grid child, then shows only child 0, filled from TeamDungeonModel.taskInfo;
        /// with no task info all entries stay hidden and the grid is not repositioned.
        /// </summary>
        public void SetAllTask(bool resetScrollView = false)
        {
            if (this.gameObject != null)
            {
                this.UpdateExp(Singleton<TeamMode>.Instance.ExpAddRate);
                for (int i = 0; i < this.grid.transform.childCount; i++)
                {
                    this.grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                TeamDungeonTaskInfoMsg_49_23 taskInfo = Singleton<TeamDungeonModel>.Instance.taskInfo;
                if (taskInfo != null)
                {
                    UnityEngine.GameObject gameObject = this.grid.transform.GetChild(0).gameObject;
                    gameObject.SetActive(true);
                    this.UpdateTaskText(taskInfo, gameObject);
                    this.grid.Reposition();
                    if (resetScrollView)
                    {
                        this.scrollView.ResetPosition();
                    }
                }
            }
        }

        /// <summary>
        /// The parent object's name must be the numeric TaskType value, such as "3"; any other name
        /// makes int.Parse throw FormatException.
        /// </summary>
        private void OnClickTask(UnityEngine.GameObject go)
        {
            TaskType type = (TaskType) int.Parse(go.transform.parent.name);
            this.OnClickTask(type);
        }

        public void OnClickTask(TaskType type)
        {
            StatisLog.SendNewbieStep(10060);
            TaskVo taskVoByType = Singleton<TaskModel>.Instance.GetTaskVoByType(type);
            TaskUtil.DoTask(taskVoByType);
        }

        /// <summary>
        /// Builds the label text as the task row's description followed by one progress line per
        /// tracked goal; returns an empty string when no SysTeamTaskVo row exists for taskId.
        /// </summary>
        private string GetTaskDescribe(TeamDungeonTaskInfoMsg_49_23 task)
        {
            SysTeamTaskVo vo;
            string describe = string.Empty;
            if ((vo = BaseDataMgr.instance.GetDataById<SysTeamTaskVo>(task.taskId)) == null)
            {
                return string.Empty;
            }
            describe = describe + vo.describe + "\n";
            SysKillerCollectionVo killerVO = null;
            // Only type-2 tasks load a collection row, and it is looked up with the task row's own
            // id.
            if (vo.type == 2)
            {
                killerVO = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(vo.id);
            }
            foreach (PCustomDataType.PTeamTaskTrack track in task.list)
            {
                string trackName = string.Empty;
                // An id of 0 names the collection row's goods. Any other id is tried first as a
                // monster and then as an item; if neither exists the name stays empty, but the
                // counts are still printed.
                if ((track.id == 0) && (killerVO != null))
                {
                    trackName = string.Format(LanguageManager.GetWord("TeamTaskNavigator_100"), killerVO.goods_name);
                }
                else
                {
                    SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(track.id);
                    if (monsterVo != null)
                    {
                        trackName = monsterVo.name;
                    }
                    else
                    {
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(track.id);
                        if (itemVo != null)
                        {
                            trackName = itemVo.name;
                        }
                    }
                }
                // NGUI colour markup shows the progress n in one colour and the total in another.
                // With name "Wolf", n 2 and sum 5 this appends
                // "\nWolf([9cff00]2[-]/[f51d00]5[-])". The description ends with "\n" and each
                // track line starts with one, so a blank line sits between them.
                describe = describe + string.Format("\n{0}([9cff00]{1}[-]/[f51d00]{2}[-])", trackName, track.n, track.sum);
            }
            return describe;
        }

        private void UpdateTaskText(TeamDungeonTaskInfoMsg_49_23 task, UnityEngine.GameObject taskItemGo)
        {
            if ((task != null) && (taskItemGo != null))
            {
                UILabel label = NGUITools.FindInChild<UILabel>(taskItemGo, "tips");
                UILabel label2 = NGUITools.FindInChild<UILabel>(taskItemGo, "tips/tips");
                // The task counter falls back to 1 when no count has been received, like the
                // code-2 handler. The total comes from daily-task row 0x119.
                uint count = (Singleton<TeamCopyMode>.Instance.teamDungeonTaskCount == null) ? 1 : ((uint) (((int) Singleton<TeamCopyMode>.Instance.teamDungeonTaskCount.n) + 1));
                label2.text = $"{LanguageManager.GetWord("TeamTaskNavigator_200")}({count}/{BaseDataMgr.instance.GetDataById<SysDailyTaskVo>(0x119).number})";
                label.text = this.GetTaskDescribe(task);
                // When the text is taller than 36 pixels, the extra height shifts the checkbox
                // down and grows the background. For example, a printed height of 60 gives num 24,
                // a checkbox y of -131.76 - 24 = -155.76 and a background of 182 by 139 + 24 + 22
                // = 185. Otherwise a fixed y of -108.76 and 182 by 139 are used.
                if (label.printedSize.y > 36)
                {
                    int num = ((int) label.printedSize.y) - 36;
                    this.ckb_danxuan_gou.transform.localPosition = new UnityEngine.Vector3(this.ckb_danxuan_gou.transform.localPosition.x, -131.76f - num, 0f);
                    this.bg.SetDimensions(0xb6, (0x8b + num) + 0x16);
                }
                else
                {
                    this.ckb_danxuan_gou.transform.localPosition = new UnityEngine.Vector3(this.ckb_danxuan_gou.transform.localPosition.x, -108.76f, 0f);
                    this.bg.SetDimensions(0xb6, 0x8b);
                }
            }
        }

        /// <summary>
        /// Each handler is added once per call, so calling this twice without RemoveEvent would run
        /// the handlers twice per event.
        /// </summary>
        private void RegisterEvent()
        {
            Singleton<TeamDungeonModel>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<TeamCopyMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdatedQuitFlag);
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedExp);
            Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdatedHander);
        }

        /// <summary>
        /// New delegate instances still remove the existing ones, because C# delegate removal
        /// matches on target and method; removing a handler that is not subscribed does nothing.
        /// </summary>
        private void RemoveEvent()
        {
            Singleton<TeamDungeonModel>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<TeamCopyMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdatedQuitFlag);
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedExp);
            Singleton<VIPModel>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdatedHander);
        }

        /// <summary>
        /// Reacts to code 1 only: it repeats UpdateExp's VIP formula and leaves the team label as
        /// it is.
        /// </summary>
        private void DataUpdatedHander(object sender, int code)
        {
            if (code == 1)
            {
                this.labVipExp.text = (float.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13u).value) - 10000f) / 100f + "%";
            }
        }

        /// <summary>
        /// On code 6, param must be a boxed uint; any other boxed type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void DataUpdatedExp(object sender, int code, object param)
        {
            if (code == 6)
            {
                this.UpdateExp((uint) param);
            }
        }

        /// <summary>
        /// Runs either from the OK button or from the 15-second timer. It clears the countdown flag
        /// so the next code-2 event can take the leader branch again, closes the dialog only while
        /// it is open, and then leaves the copy.
        /// </summary>
        private void ApplyQuitCopy()
        {
            ConfirmMgr.Instance.isDowtTime = false;
            if (this.cView != null)
            {
                if (this.cView.isOpen)
                {
                    this.cView.CloseView();
                    this.cView = null;
                }
            }
            Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
        }

        /// <summary>
        /// Code 1 redraws the task; code 2 starts the exit sequence; all other codes are ignored.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    this.SetAllTask(false);
                    break;

                case 2:
                    // The quit happens after 15 seconds even if nobody presses OK.
                    vp_Timer.In(15f, new vp_Timer.Callback(this.ApplyQuitCopy));
                    // Same counter as the task label: a received n of 4 is shown as 5.
                    uint n = (Singleton<TeamCopyMode>.Instance.teamDungeonTaskCount == null) ? 1 : ((uint) (((int) Singleton<TeamCopyMode>.Instance.teamDungeonTaskCount.n) + 1));
                    // The leader gets message 300 only when no countdown is already flagged;
                    // non-leaders, and a repeated event while the flag is set, get message 400.
                    // Both branches set the flag and replace cView.
                    if (Singleton<TeamMode>.Instance.IsLeader() && !ConfirmMgr.Instance.isDowtTime)
                    {
                        ConfirmMgr.Instance.isDowtTime = true;
                        this.cView = ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("TeamTaskNavigator_300"), n), "OK", () => {
                            this.ApplyQuitCopy();
                            // After quitting at once, cancels the pending vp_Timer callbacks named
                            // ApplyQuitCopy and DownTime; the 15-second fallback scheduled above
                            // is one of them.
                            vp_Timer.CancelAll("ApplyQuitCopy");
                            vp_Timer.CancelAll("DownTime");
                        }, string.Empty);
                    }
                    else
                    {
                        ConfirmMgr.Instance.isDowtTime = true;
                        this.cView = ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("TeamTaskNavigator_400"), n), "OK", () => {
                            this.ApplyQuitCopy();
                            vp_Timer.CancelAll("ApplyQuitCopy");
                            vp_Timer.CancelAll("DownTime");
                        }, string.Empty);
                    }
                    break;
            }
        }

        private void DataUpdatedQuitFlag(object sender, int code)
        {
            if (code == 30)
            {
                NGUITools.SetActive(this.gou, Singleton<TeamCopyMode>.Instance.TeamDungeonQuitFlag);
            }
        }

        /// <summary>
        /// isStop cancels the ticks and zeroes the count. Otherwise counting starts from
        /// vo.RemainTime, and a value of 1 or less shows fixed text instead of a countdown.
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
                this.remainTime = (int) vo.RemainTime;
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

        /// <summary>
        /// Each tick first cancels pending ticks, so only one chain runs, and it decrements before
        /// displaying, so the first value shown is RemainTime - 1. With RemainTime 3 the label
        /// shows 2, then 1, and at 0 the chain stops without changing the text. A null label also
        /// stops it.
        /// </summary>
        private void showZXTime()
        {
            vp_Timer.CancelAll("showZXTime");
            this.remainTime--;
            if ((this.txtZhiXian != null) && (this.remainTime > 0))
            {
                string timeHhmmss = TimeUtil.GetTimeHhmmss(this.remainTime);
                this.txtZhiXian.text = LanguageManager.GetWord("TaskNavigator_1500") + "(" + timeHhmmss + ")";
                vp_Timer.In(1f, new vp_Timer.Callback(this.showZXTime));
            }
        }
    }
}
namespace com.game.module.Tips
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using System;
    using UnityEngine;
    using XLua;

    public class ActivityTipsView : BaseView<ActivityTipsView>
    {
        private UISprite background;
        private UILabel lab_name;
        private UILabel lab_time;
        private UILabel lab_level;
        private UILabel lab_activeReward;
        private UILabel lab_Desc;
        private SysDailyActivityVo actVO;
        private ItemAsynCreater itemList;
        private UITable table;

        /// <summary>
        /// A click on the mask closes the tip. An ItemAsynCreater is attached to the reward grid,
        /// and its "item" child is the template for each icon added later.
        /// </summary>
        protected override void Init()
        {
            base.FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject e)
            {
                this.CloseView();
            };
            this.background = base.FindInChild<UISprite>("bg");
            this.lab_name = base.FindInChild<UILabel>("Scroll View/Table/lab_name");
            this.lab_time = base.FindInChild<UILabel>("Scroll View/Table/lab_time");
            this.lab_level = base.FindInChild<UILabel>("Scroll View/Table/lab_level");
            this.lab_activeReward = base.FindInChild<UILabel>("Scroll View/Table/lab_activeReward");
            this.lab_Desc = base.FindInChild<UILabel>("Scroll View/Table/lab_Desc");
            this.itemList = base.FindChild("Scroll View/Table/lab/grid").AddComponent<ItemAsynCreater>();
            this.itemList.itemTemplete = base.FindChild("Scroll View/Table/lab/grid/item");
            this.table = base.FindInChild<UITable>("Scroll View/Table");
        }

        protected override void HandleAfterOpenView()
        {
            this.lab_name.text = this.actVO.name;
            // An info value of "0" shows word 100 in place of a time; any other value follows word
            // 200, with line breaks turned into spaces so it fits on one line.
            if (this.actVO.info.Equals("0"))
            {
                this.lab_time.text = LanguageManager.GetWord("ActivityTipsView_100");
            }
            else
            {
                this.lab_time.text = LanguageManager.GetWord("ActivityTipsView_200") + this.actVO.info.Replace("\n", " ");
            }
            SysGuideLimitVo dataById = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) this.actVO.id);
            // A level of 0 shows word 500; otherwise the level is formatted into word 300.
            this.lab_level.text = (dataById.lvl == 0) ? LanguageManager.GetWord("ActivityTipsView_500") : string.Format(LanguageManager.GetWord("ActivityTipsView_300"), dataById.lvl);
            // A max of 0 shows word 600 in place of a number.
            this.lab_activeReward.text = LanguageManager.GetWord("ActivityTipsView_400") + ((this.actVO.max == 0) ? LanguageManager.GetWord("ActivityTipsView_600") : this.actVO.max.ToString());
            this.lab_Desc.text = this.actVO.des;
            // Plain reward icons are added first, then the bind rewards, which are marked with
            // SetBind(1).
            int[] rewardIds = StringUtils.GetStringToInt(this.actVO.rewards);
            int[] bindRewardIds = StringUtils.GetStringToInt(this.actVO.rewards_bind);
            for (int i = 0; i < rewardIds.Length; i++)
            {
                ItemContainer container = this.itemList.Add<ItemContainer>();
                container.initContainer();
                container.setGoods((uint) rewardIds[i], 0, true);
                container.updateGoodsSprite(true);
            }
            for (int j = 0; j < bindRewardIds.Length; j++)
            {
                ItemContainer bindContainer = this.itemList.Add<ItemContainer>();
                bindContainer.initContainer();
                bindContainer.setGoods((uint) bindRewardIds[j], 0, true);
                bindContainer.SetBind(1);
                bindContainer.updateGoodsSprite(true);
            }
            // The grid is repositioned before the table so that the table lays out its rows with
            // the grid's new size.
            this.itemList.Reposition();
            this.table.Reposition();
        }

        /// <summary>
        /// A null vo opens nothing; the click coordinates are handed to the base view before
        /// opening.
        /// </summary>
        public void openViewByVO(SysDailyActivityVo vo, float clickX = 0f, float clickY = 0f)
        {
            this.actVO = vo;
            if (this.actVO != null)
            {
                base.SetClickWorldPos(clickX, clickY);
                base.OpenView();
            }
        }

        /// <summary>
        /// The background sprite's width and height are reported as the panel's size.
        /// </summary>
        public override float GetPanelWidth()
        {
            return this.background.width;
        }

        public override float GetPanelHeight()
        {
            return this.background.height;
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Tips/ActivityTips/ActivityTipsView.assetbundle";
            }
        }

        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
    }
}
