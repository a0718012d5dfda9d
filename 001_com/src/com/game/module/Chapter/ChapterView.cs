/*
 * Shows the chapter screen: five toggles, each named by a chapter id, select a chapter. Selection
 * fills a ChapterElf on the right, the list of gather items, and the reward items. A position
 * tween slides the view toward the reward side or back, depending on whether the chapter has
 * rewards and has been claimed. GetNowTaskInfo derives the default chapter (selectVo) and the last
 * unlocked chapter (ChapterTrueId) from the current main task. Those values feed
 * HandleAfterOpenView and SetItem. Events from TaskModel and ChapterMode trigger refreshes, and
 * Update redraws the per-toggle tip markers once per second. Init must have run before
 * HandleAfterOpenView, because that method uses ckbs, items and the tween.
 */
namespace com.game.module.Chapter
{
    using Assets.Scripts.com.game.module.Map;
    using Com.Game.Module.Elf;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using com.game.module.Task;
    using com.game.module.map;
    using com.game.vo;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    internal class ChapterView : BaseView<ChapterView>
    {
        private GameObject panal;
        private GameObject right;
        private List<ChapterItem> items;
        private List<ChapterRewardItem> rewarditems;
        private UILabel labElf;
        private bool canBack;
        private Button btn_close;
        private UIToggle ckb_1;
        private UIToggle ckb_2;
        private UIToggle ckb_3;
        private UIToggle ckb_4;
        private UIToggle ckb_5;
        private GameObject tips1;
        private GameObject tips2;
        private GameObject tips3;
        private GameObject tips4;
        private GameObject tips5;
        private List<UIToggle> ckbs;
        private List<SysChapterGatherVo> lsc;
        private UIPanel tips;
        private TweenPosition Twe_Position;
        /// <summary>
        /// Zero means the opened chapter follows task progress; otherwise it is the 1-based index
        /// of the toggle to select.
        /// </summary>
        private int chaptertype;
        /// <summary>
        /// Id of the chapter whose toggle is on; reward updates for other chapters are ignored.
        /// </summary>
        private uint chapterRewardNowId;
        /// <summary>
        /// Default chapter chosen by GetNowTaskInfo; HandleAfterOpenView uses its id as a 1-based
        /// toggle index.
        /// </summary>
        private SysChapterVo selectVo;
        /// <summary>
        /// First chapter whose task_finish has not yet been passed; chapters with an id up to this
        /// one are unlocked in SetItem. It is reset to 0 on close.
        /// </summary>
        private uint ChapterTrueId;
        private ChapterElf rightItem;
        private ChapterElf slectItem;
        private ChapterElf startItem;
        /// <summary>
        /// Next Time.time at which Update refreshes the tips, which limits Update to once per
        /// second.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// All chapter configs, loaded when the view is constructed. Update indexes positions 0 to
        /// 4, so the list order must match chapters 1 to 5.
        /// </summary>
        private List<SysChapterVo> task_finish = BaseDataMgr.instance.GetDataListByType<SysChapterVo>();

        public override string url
        {
            
            get
            {
                return "UI/Chapter/ChapterView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            
            get
            {
                return 0x13b;
            }
        }

        /// <summary>
        /// Finds the widgets and wires the handlers once, before the view is first shown.
        /// </summary>
        protected override void Init()
        {
            UIToggle.OnStateChange d;
            this.lsc = BaseDataMgr.instance.GetDataListByType<SysChapterGatherVo>();
            this.ckbs = new List<UIToggle>();
            this.ckb_1 = base.FindInChild<UIToggle>("ckbs/1");
            this.ckb_2 = base.FindInChild<UIToggle>("ckbs/2");
            this.ckb_3 = base.FindInChild<UIToggle>("ckbs/3");
            this.ckb_4 = base.FindInChild<UIToggle>("ckbs/4");
            this.ckb_5 = base.FindInChild<UIToggle>("ckbs/5");
            UIToggle ckbStep = this.ckb_1;
            UIToggle ckb = this.ckb_2;
            UIToggle toggle3 = this.ckb_3;
            UIToggle toggle4 = this.ckb_4;
            // The chained assignment gives all five toggles the same OnStateChange handler, which
            // tells them apart through UIToggle.current.
            this.ckb_5.onStateChange = d = new UIToggle.OnStateChange(this.OnStateChange);
            toggle4.onStateChange = d;
            toggle3.onStateChange = d;
            ckb.onStateChange = d;
            ckbStep.onStateChange = d;
            this.ckbs.Add(this.ckb_1);
            this.ckbs.Add(this.ckb_2);
            this.ckbs.Add(this.ckb_3);
            this.ckbs.Add(this.ckb_4);
            this.ckbs.Add(this.ckb_5);
            this.tips1 = NGUITools.FindChild(this.ckb_1.gameObject, "tips");
            this.tips2 = NGUITools.FindChild(this.ckb_2.gameObject, "tips");
            this.tips3 = NGUITools.FindChild(this.ckb_3.gameObject, "tips");
            this.tips4 = NGUITools.FindChild(this.ckb_4.gameObject, "tips");
            this.tips5 = NGUITools.FindChild(this.ckb_5.gameObject, "tips");
            this.btn_close = base.FindInChild<Button>("btn_close");
            this.btn_close.onClick = new UIWidgetContainer.VoidDelegate(this.ReBack);
            this.panal = this.FindChild("panal");
            // The tween starts disabled, and PlayForward or PlayReverse moves it. Forward slides
            // the view 702.5 units left to reveal the reward side; reverse returns it to the
            // origin.
            this.Twe_Position = NGUITools.AddMissingComponent<TweenPosition>(this.FindChild("panal/view"));
            this.Twe_Position.enabled = false;
            this.Twe_Position.duration = 0.3f;
            this.Twe_Position.from = Vector3.zero;
            this.Twe_Position.to = new Vector3(-702.5f, 0f, 0f);
            this.right = NGUITools.FindChild(base.gameObject, "panal/view/right");
            this.right.SetActive(true);
            // Passing panal as the parent makes the claim button and condition label come from
            // panal rather than from the right item itself.
            this.rightItem = new ChapterElf(NGUITools.FindChild(base.gameObject, "panal/view/right/0"), this.panal);
            NGUITools.RemoveComponent<UIWidgetContainer>(this.rightItem.gameObject);
            // The right item stays hidden until SetItem fills it, and its next button is never
            // used here.
            this.rightItem.btn_next.SetActive(false);
            this.rightItem.gameObject.SetActive(false);
            this.labElf = base.FindInChild<UILabel>("panal/view/title");
            this.items = new List<ChapterItem>();
            this.rewarditems = new List<ChapterRewardItem>();
            // Points the shared ElfSkillTips singleton at this view's tip object and starts with
            // it closed.
            Singleton<ElfSkillTips>.Instance.gameObject = NGUITools.FindChild(base.gameObject, "elfskillvec/elfskilltips");
            Singleton<ElfSkillTips>.Instance.CloseView();
            this.tips = base.FindInChild<UIPanel>("panal/btn_call/tips");
        }

        /// <summary>
        /// Opens the view on a given chapter toggle, with chaptertype as a 1-based index.
        /// </summary>
        public void GuideOpenView(uint elfvoId, int chaptertype)
        {
            this.chaptertype = chaptertype;
            base.OpenView();
        }

        /// <summary>
        /// Resetting chaptertype makes the opened chapter follow the player's progress.
        /// </summary>
        public void OpenView()
        {
            this.chaptertype = 0;
            base.OpenView();
        }

        /// <summary>
        /// Each subscription here is undone in CancelUpdateHandler. Removal works with a new
        /// delegate because delegates compare equal by target and method.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<ChapterMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<ChapterMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// For code 0x63, re-checks the claim button and recomputes progress. If the selected
        /// chapter has reward rows, it then slides to the rewards with the normal 0.3 second
        /// animation.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            List<SysChapterReward> list;
            if (code == 0x63)
            {
                if (this.rightItem != null)
                {
                    this.rightItem.ReCheckIsGet();
                }
                this.GetNowTaskInfo();
                list = BaseDataMgr.instance.GetDataListByType<SysChapterReward>().FindAll(delegate (SysChapterReward o) {
                    return o.chapter == this.chapterRewardNowId;
                });
                if (list.Count > 0)
                {
                    this.Twe_Position.duration = 0.3f;
                    this.Twe_Position.PlayForward();
                }
            }
        }

        /// <summary>
        /// For codes 2 and 3, it finds the chapter of the reward ChapterMode last reported and
        /// refreshes the reward items only when that reward belongs to the shown chapter. Passing
        /// false leaves the slide position untouched.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            uint chapter;
            if ((code == 2) || (code == 3))
            {
                chapter = BaseDataMgr.instance.GetDataById<SysChapterReward>(Singleton<ChapterMode>.Instance.chapterrewardId).chapter;
                if (chapter == this.chapterRewardNowId)
                {
                    this.UpdateElfState(chapter, false);
                }
            }
        }

        /// <summary>
        /// Toggles also fire when switched off; only the one turning on is handled. Its GameObject
        /// name must parse as a uint chapter id, because uint.Parse throws otherwise.
        /// </summary>
        private void OnStateChange(bool state)
        {
            SysChapterVo selectVo;
            if (state)
            {
                selectVo = BaseDataMgr.instance.GetDataById<SysChapterVo>(uint.Parse(UIToggle.current.name));
                this.chapterRewardNowId = selectVo.id;
                this.SetItem(selectVo);
            }
        }

        private void ReBack(GameObject obj)
        {
            base.CloseView();
        }

        /// <summary>
        /// SetLayer is delayed by one second. GetNowTaskInfo runs before the toggle is set, because
        /// setting a toggle's value fires OnStateChange and then SetItem, which needs
        /// ChapterTrueId.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            vp_Timer.In(1f, new vp_Timer.Callback(this.SetLayer), null);
            this.GetNowTaskInfo();
            GameObject obj2 = this.FindChild("panal/view/items");
            GameObject go = null;
            // One ChapterItem is created per child, in child order; SetItem addresses them by
            // index.
            for (int i = 0; i < obj2.transform.childCount; i++)
            {
                go = obj2.transform.GetChild(i).gameObject;
                this.items.Add(new ChapterItem(go));
            }
            obj2 = this.FindChild("panal/view/righttask/taskitems");
            for (int j = 0; j < obj2.transform.childCount; j++)
            {
                go = obj2.transform.GetChild(j).gameObject;
                this.rewarditems.Add(new ChapterRewardItem(go));
            }
            if (this.chaptertype == 0)
            {
                // With progress-based opening, the chapter id selects the toggle. For example, a
                // selectVo id of 3 turns on ckbs[2].
                this.ckbs[((int) this.selectVo.id) - 1].value = true;
            }
            else
            {
                this.ckbs[this.chaptertype - 1].value = true;
            }
        }

        /// <summary>
        /// When the map view is open, pushes this view back by 200 in z and in depth; otherwise it
        /// brings the view forward by the same amount. The inner panel and the tips are then placed
        /// one and two depths above. The model camera is disabled here and enabled again in
        /// HandleBeforeCloseView.
        /// </summary>
        private void SetLayer()
        {
            if (this.IsOpened)
            {
                Vector3 localPosition = this.gameObject.transform.localPosition;
                if (Singleton<MapView>.Instance.IsOpened)
                {
                    localPosition.z += 200f;
                    this.gameObject.GetComponent<UIPanel>().depth -= 200;
                    this.gameObject.transform.localPosition = localPosition;
                }
                else
                {
                    localPosition.z -= 200f;
                    this.gameObject.GetComponent<UIPanel>().depth += 200;
                    this.gameObject.transform.localPosition = localPosition;
                }
                this.panal.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
                this.tips.depth = this.gameObject.GetComponent<UIPanel>().depth + 2;
                MyCamera.Instance.ModelCamera.enabled = false;
            }
        }

        /// <summary>
        /// The first loop walks chapters with a positive task_finish and keeps the last one seen.
        /// It stops at the first chapter that has no current main task, whose task_finish has not
        /// been passed, or that has not been claimed. So selectVo is the first unfinished or
        /// unclaimed chapter, or else the last such chapter. For example, with chapter 1 passed and
        /// claimed and chapter 2 passed but unclaimed, it stops at 2.
        /// </summary>
        private void GetNowTaskInfo()
        {
            List<SysChapterVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysChapterVo>();
            TaskVo currentMainTaskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            this.selectVo = null;
            for (int i = 0; i < dataListByType.Count; i++)
            {
                SysChapterVo vo2 = dataListByType[i];
                if (vo2.task_finish > 0)
                {
                    this.selectVo = vo2;
                    if ((currentMainTaskVo == null) || (vo2.task_finish >= currentMainTaskVo.TaskId) || !Singleton<TaskModel>.Instance.taskChapters.Contains(vo2.id))
                    {
                        break;
                    }
                }
            }
            // ChapterTrueId becomes the first chapter whose task_finish is still at or beyond the
            // current task id. For example, with task_finish values 100, 200, 300 and current task
            // 250, it is the third chapter. If none matches, the old value stays.
            for (int j = 0; j < dataListByType.Count; j++)
            {
                SysChapterVo vo3 = dataListByType[j];
                if ((vo3.task_finish > 0) && ((currentMainTaskVo == null) || (vo3.task_finish >= currentMainTaskVo.TaskId)))
                {
                    this.ChapterTrueId = vo3.id;
                    return;
                }
            }
        }

        /// <summary>
        /// Fills the right panel as open, then each gather item of the chapter, then the rewards
        /// with the slide enabled.
        /// </summary>
        public void SetItem(SysChapterVo selectVoitem)
        {
            List<SysChapterGatherVo> list;
            this.rightItem.SetChapterVo(selectVoitem, true);
            this.startItem = null;
            this.canBack = true;
            this.rightItem.gameObject.SetActive(true);
            list = BaseDataMgr.instance.GetDataListByType<SysChapterGatherVo>();
            list = list.FindAll(delegate (SysChapterGatherVo o) {
                return o.chapter == this.rightItem.dataVo.id;
            });
            // For chapter 1 the predecessor task is this constant. For later chapters it becomes
            // the task_id of the entry just before the chapter's first gather entry in the global
            // lsc order, with entries matched by reference.
            uint taskID = 0x186a1;
            if (selectVoitem.id > 1)
            {
                for (int i = 0; i < this.lsc.Count; i++)
                {
                    if (this.lsc[i] == list[0])
                    {
                        break;
                    }
                    taskID = this.lsc[i].task_id;
                }
            }
            TaskVo currentMainTaskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            // flag starts as unlocked when the chapter is no later than ChapterTrueId. It turns
            // false after the first entry whose task is not done, meaning the current task is
            // earlier, or is equal and not committable. All later entries then receive false.
            bool flag = selectVoitem.id <= this.ChapterTrueId;
            for (int j = 0; j < list.Count; j++)
            {
                // Each item after the first gets the previous entry's task_id as its predecessor.
                // For example, with entries 10, 20, 30 and current task 20 not committable, items
                // 0 and 1 get true and item 2 gets false.
                if (j > 0)
                {
                    taskID = list[j - 1].task_id;
                }
                // Requires at least as many ChapterItem children as gather entries in the chapter.
                this.items[j].SetChapterVo(list[j], flag, taskID);
                if ((currentMainTaskVo == null) || (currentMainTaskVo.TaskId < list[j].task_id) || ((currentMainTaskVo.TaskId == list[j].task_id) && !currentMainTaskVo.CanCommit))
                {
                    flag = false;
                }
            }
            this.labElf.text = this.rightItem.dataVo.title_desc;
            this.UpdateElfState(selectVoitem.id, true);
        }

        /// <summary>
        /// Collects the chapter's reward configs and the matching server reward states, then fills
        /// one reward item per config. When ismove is true, it also moves the tween instantly: back
        /// when there are no rewards or the chapter is unclaimed, forward when it is claimed.
        /// </summary>
        private void UpdateElfState(uint id, bool ismove)
        {
            List<SysChapterReward> reward;
            List<PChapterReward> list2;
            reward = BaseDataMgr.instance.GetDataListByType<SysChapterReward>().FindAll(delegate (SysChapterReward o) {
                return o.chapter == id;
            });
            if ((reward.Count <= 0) && ismove)
            {
                this.Twe_Position.duration = 0.01f;
                this.Twe_Position.PlayReverse();
                return;
            }
            // Server entries are matched to this chapter by looking up each entry's id in the
            // reward config.
            list2 = Singleton<ChapterMode>.Instance.GiftChapterRewardInfo.FindAll(delegate (PChapterReward o) {
                return BaseDataMgr.instance.GetDataById<SysChapterReward>((uint) o.id).chapter == id;
            });
            for (int i = 0; i < reward.Count; i++)
            {
                // Find returns null when no server state exists for a reward, and the item
                // receives that null. The lambda reads i synchronously, so it sees the current
                // index.
                this.rewarditems[i].SetChapterVo(reward[i], list2.Find(p => p.id == reward[i].id));
            }
            bool flag = Singleton<TaskModel>.Instance.taskChapters.Contains(id);
            if (ismove)
            {
                if (flag)
                {
                    this.Twe_Position.duration = 0.01f;
                    this.Twe_Position.PlayForward();
                }
                else
                {
                    this.Twe_Position.duration = 0.01f;
                    this.Twe_Position.PlayReverse();
                }
            }
        }

        /// <summary>
        /// Restores the model camera that SetLayer disabled and clears ChapterTrueId so the next
        /// opening recomputes it.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            MyCamera.Instance.ModelCamera.enabled = true;
            this.ChapterTrueId = 0;
        }

        /// <summary>
        /// Once per second, shows a tip on each toggle. A tip appears when its chapter is unclaimed
        /// and the current main task is past its task_finish. For chapters 1 to 3, it also appears
        /// when the chapter is claimed and a reward in id range 1–4, 5–8 or 9–12 has state 1.
        /// Chapters 4 and 5 only check claimability.
        /// </summary>
        public override void Update()
        {
            if (Time.time > this.nextTime)
            {
                this.nextTime = Time.time + 1f;
                TaskModel taskModel = Singleton<TaskModel>.Instance;
                TaskVo currentMainTaskVo = taskModel.CurrentMainTaskVo;
                bool claimable1 = !taskModel.taskChapters.Contains(1u) && ((currentMainTaskVo != null) && (currentMainTaskVo.TaskId > this.task_finish[0].task_finish));
                bool rewards1 = taskModel.taskChapters.Contains(1u) && (Singleton<ChapterMode>.Instance.GiftChapterRewardInfo.FindAll(o => (o.id <= 4) && (o.state == 1)).Count > 0);
                this.tips1.SetActive(claimable1 || rewards1);
                bool claimable2 = !taskModel.taskChapters.Contains(2u) && ((currentMainTaskVo != null) && (currentMainTaskVo.TaskId > this.task_finish[1].task_finish));
                bool rewards2 = taskModel.taskChapters.Contains(2u) && (Singleton<ChapterMode>.Instance.GiftChapterRewardInfo.FindAll(o => (o.id > 4) && (o.id <= 8) && (o.state == 1)).Count > 0);
                this.tips2.SetActive(claimable2 || rewards2);
                bool claimable3 = !taskModel.taskChapters.Contains(3u) && ((currentMainTaskVo != null) && (currentMainTaskVo.TaskId > this.task_finish[2].task_finish));
                bool rewards3 = taskModel.taskChapters.Contains(3u) && (Singleton<ChapterMode>.Instance.GiftChapterRewardInfo.FindAll(o => (o.id > 8) && (o.id <= 12) && (o.state == 1)).Count > 0);
                this.tips3.SetActive(claimable3 || rewards3);
                this.tips4.SetActive(!taskModel.taskChapters.Contains(4u) && ((currentMainTaskVo != null) && (currentMainTaskVo.TaskId > this.task_finish[3].task_finish)));
                this.tips5.SetActive(!taskModel.taskChapters.Contains(5u) && ((currentMainTaskVo != null) && (currentMainTaskVo.TaskId > this.task_finish[4].task_finish)));
            }
        }
    }
}
