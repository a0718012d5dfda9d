/*
 * Runs the task tracker panel on the main screen. Init binds the singleton to its UI root and
 * caches the main-task row, the tower row and a scroll grid whose first child is the row template,
 * then subscribes to model events and requests task data. SetAllTask rebuilds the panel from
 * TaskModel's navigator list, reusing or cloning grid rows; DataUpdated calls it when TaskModel,
 * RoleMode or ExperienceMode report relevant codes, and UpdateTaskTextByVo refreshes a single row.
 * Row clicks lead to task execution, teleporting, quick-finish dialogs or reward claims, and the
 * class also tags the current main task's NPC and runs a one-second countdown for timed side
 * tasks. SetAllTask, ShowGuide, OpenView and UpdateTaskTextByVo return early until Init has set
 * the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Experience;
using com.game.module.map;
using com.game.vo;
using Com.Game.Module.ClimbTower;
using UnityEngine;
using Com.Game.Module.LevelingPlace;
using com.u3d.bases.display;
using com.game.module.Task;
using Com.Game.Module.Role;
using com.game;
using com.game.sound;
using com.game.module.test;
using com.game.module.main;
using com.game.utils;
using com.net.debug;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Task
{
    internal class TaskNavigator : Singleton<TaskNavigator>
    {
        public delegate void FlyCallBack(TaskVo vo);

        private GameObject gameObject;
        private GameObject taskItemTemplate;
        private UIPanel scrollPanel;

        private UIScrollView scrollView;
        private UIGrid grid;
        /// <summary>
        /// Replaced on every SetAllTask by TaskModel.GetTaskNavigatorList and then sorted with
        /// TaskUtil.TaskListSort.
        /// </summary>
        private List<TaskVo> taskVOList = new List<TaskVo>();
        private bool _canShowHHHDCanAccept = false;

        public GameObject taskGuide;
        public GameObject taskGuideEffectParent;
        public GameObject zhixiantaskEffectParent;
        /// <summary>
        /// Last effect instance created by loadEffect or showEffect. showEffect destroys whatever
        /// instance this references before it creates a new one, while loadEffect removes any child
        /// named "30076" under its own target parent.
        /// </summary>
        private GameObject effectGo;

        GameObject mainGo;
        GameObject towerGo;
        /// <summary>
        /// Clip offset captured once in Init, so UpdateTower can shift the scroll view by how far
        /// the clip has drifted since then.
        /// </summary>
        Vector2 clipOffset;
        /// <summary>
        /// Effect holder added once under grid child 1, the first side-task row, and shown only
        /// while the main task's level is above the player's.
        /// </summary>
        GameObject secondEffect;
        /// <summary>
        /// Keeps secondEffect to a single creation; set to false by the first SetAllTask that meets
        /// the conditions.
        /// </summary>
        bool addEffect = true;
        /// <summary>
        /// TaskType of the last teleport click, stored as an int. It is written before the
        /// two-second throttle, so ignored clicks still update it.
        /// </summary>
        public int flyType = 0;
        /// <summary>
        /// Time.time of the last accepted teleport click. It starts at 0, so a click within the
        /// first two seconds of play time is also ignored.
        /// </summary>
        private float _btnClickLastTime = 0f;

        /// <summary>
        /// The panel shows only when asked to and when the main view's task toggle exists and is
        /// on. The team panel takes the opposite state, so when it exists exactly one of the two is
        /// visible.
        /// </summary>
        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive && MainLeftView.Instance.TogTask != null && MainLeftView.Instance.TogTask.value);
            if (MainTeam.Instance.gameObject)
            {
                MainTeam.Instance.gameObject.SetActive(!gameObject.activeSelf);
            }
        }

        /// <summary>
        /// Must run before the other UI methods. It caches children of obj, restyles the
        /// quick-finish button on every grid row present at this point and hides the guide pieces,
        /// then hooks model events and requests task data.
        /// </summary>
        public void Init(GameObject obj)
        {
            this.gameObject = obj;
            mainGo = NGUITools.FindChild(gameObject, "main");
            towerGo = NGUITools.FindChild(gameObject, "tower");
            // The tower row's button opens UI guide 19 instead of a task action.
            NGUITools.FindInChild<Button>(towerGo, "btn_renwu").onClick = delegate(GameObject o)
            {
                UIGuideConst.openByUIGuideID(19);
            };

            scrollView = NGUITools.FindInChild<UIScrollView>(this.gameObject, "ScrollView");
            scrollPanel = scrollView.GetComponent<UIPanel>();
            clipOffset = scrollPanel.clipOffset;
            grid = NGUITools.FindInChild<UIGrid>(this.gameObject, "ScrollView/Grid");
            // Child 0 is the template that SetAllTask clones for extra rows. SetAllTask hides it
            // and never fills it, because side-task rows start at index 1.
            taskItemTemplate = grid.transform.GetChild(0).gameObject;
            // Each existing row's quick-finish button takes its highlight and background from the
            // CommonIcon atlas, falling back to child sprites found by name when the Button fields
            // are unset. Rows cloned later copy the template's already restyled sprites.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject go = grid.transform.GetChild(i).gameObject;
                Button btn = NGUITools.FindInChild<Button>(go, "quickly_finish");
                if (btn.highLight != null)
                {
                    btn.highLight.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    btn.highLight.spriteName = "100238";
                }
                else
                {
                    btn.FindInChild<UISprite>("hightlisht").atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                }
                if (btn.background != null)
                {
                    btn.background.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    btn.background.spriteName = "100238";
                }
                else
                {
                    btn.FindInChild<UISprite>("background").atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                }
            }

            taskGuide = NGUITools.FindChild(this.gameObject, "guide");
            taskGuideEffectParent = NGUITools.FindChild(taskGuide, "GuideEffect");
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "GuideEffect"), LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "Arrow"), LayerMask.NameToLayer("TopUI"));
            // Every guide piece starts hidden, and ShowGuide turns them back on.
            taskGuideEffectParent.SetActive(false);

            zhixiantaskEffectParent = NGUITools.FindChild(gameObject, "zhixianTaskEffect");
            zhixiantaskEffectParent.SetActive(false);

            taskGuide.SetActive(false);

            // Handlers are attached before GetTaskInfo is called, so any dataUpdated event it
            // triggers already reaches DataUpdated.
            RegisterEvent();
            TaskModel.Instance.GetTaskInfo();

        }

        /// <summary>
        /// Shows or hides the tutorial arrow over the task list. At level 15 or below, the arrow
        /// sits 37 units above the main row, scrolling is locked while it shows, and its effect is
        /// on. Above level 15, scrolling is re-enabled and the arrow effect turned off, but only
        /// when the scroll view has children. When the arrow is shown, the list is scrolled back to
        /// the start and the effect is loaded if none exists yet.
        /// </summary>
        public void ShowGuide(bool value)
        {
            if (!gameObject) return;

            // Hidden first, so the side-task highlight only reappears through the level-above-15
            // branch below, after it has been moved onto the right row.
            zhixiantaskEffectParent.SetActive(false);
                
            if (MeVo.instance.Level <= 15)
            {
                Vector3 pos = taskGuide.transform.localPosition;
                Vector3 mainPos = mainGo.transform.localPosition;
                // Example: a main row at y -42 puts the arrow at y -5.
                pos.y = mainPos.y + 37;
                taskGuide.transform.localPosition = pos;

                scrollView.enabled = !value;
                taskGuideEffectParent.SetActive(true);
            }
            else if (scrollView.transform.childCount > 0)
            {
                scrollView.enabled = true;
                taskGuideEffectParent.SetActive(false);
            }

            if (value)
            {
                scrollView.ResetPosition();

                // The effect loads asynchronously, so an empty parent means no load has completed
                // yet. A repeat call before then requests another load, and loadEffect replaces
                // the earlier instance by name.
                if (taskGuideEffectParent.transform.childCount <= 0)
                {
                    loadEffect(taskGuideEffectParent);
                }
            }

            taskGuide.SetActive(value);
            // Above level 15, the highlight moves onto the first grid row that is active in the
            // hierarchy; once SetAllTask has hidden the template, child 0 is passed over this way.
            // If no row is active, the highlight stays under its previous parent but is still
            // shown at the offset.
            if (value && MeVo.instance.Level > 15)
            {
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    GameObject go = grid.gameObject.transform.GetChild(i).gameObject;
                    if (go.activeInHierarchy)
                    {
                        // Reparenting carries the loaded effect along, so each holder loads it
                        // once and reuses it on whichever row it moves to.
                        zhixiantaskEffectParent.transform.parent = go.transform;
                        if (zhixiantaskEffectParent.transform.childCount == 0)
                        {
                            loadEffect(zhixiantaskEffectParent);
                        }
                        break;
                    }
                }
                zhixiantaskEffectParent.transform.localPosition = new Vector3(-26f, 2f, 0);
                zhixiantaskEffectParent.SetActive(true);
            }
        }

        /// <summary>
        /// Loads UI effect 30076 asynchronously and attaches one instance to parent. The callback
        /// runs later, so it checks parent again; Unity's null comparison also treats a destroyed
        /// object as null. It replaces any existing child named "30076", so repeated calls leave a
        /// single instance.
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            string fullpath = UrlUtils.GetUIEffectUrl("30076");
            AssetManager.Instance.LoadAsset<GameObject>(fullpath, (obj1) =>
            {
                if (parent == null)
                {
                    return;
                }
                if (obj1 != null)
                {
                    effectGo = NGUITools.FindChild(parent,"30076");
                    if (effectGo != null)
                    {
                        UnityEngine.Object.Destroy(effectGo);
                        effectGo = null;
                    }
                    GameObject go = UnityEngine.Object.Instantiate(obj1) as GameObject;
                    CommonEffectControler.DoGameObject(go, fullpath);
                    NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                    // Kept inactive until it is fully placed, then activated at the end.
                    go.SetActive(false);
                    go.name = "30076";
                    // Scale is read before reparenting and restored afterwards. Assigning
                    // transform.parent keeps world scale, which would otherwise rescale the effect
                    // under a scaled parent.
                    Vector3 scale = go.transform.localScale;
                    go.transform.parent = parent.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = scale;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Removes before registering so a reopen never leaves DataUpdated attached twice; in C#,
        /// removing a handler that is not attached does nothing.
        /// </summary>
        public void OpenView()
        {
            if (gameObject != null)
            {
                RemoveEvent();
                RegisterEvent();
                SetAllTask();
            }
        }
        /// <summary>
        /// Detaches from the model events before the base singleton clear, so the models stop
        /// calling into this instance.
        /// </summary>
        public override void Clear()
        {
            RemoveEvent();
            base.Clear();
        }

        /// <summary>
        /// Parameterless form of SetAllTask, used as a vp_Timer callback.
        /// </summary>
        private void UpdataTask()
        {
            SetAllTask();
        }
        /// <summary>
        /// Rebuilds every row from the model. It refreshes the tower row and layout, hides all grid
        /// rows, fetches and sorts the navigator list, and then gives each task a row. The main
        /// task uses mainGo; other tasks take grid children from index 1 upward, and the template
        /// is cloned when the grid runs out. Each row then gets click handlers and text that depend
        /// on its task kind, and rows left hidden stay in the grid for later reuse.
        /// </summary>
        public void SetAllTask(bool resetScrollView = false)
        {
            #region 任务列表判断及更新
            // Reset before the null check, so HaveExeTask is false even when the panel is not
            // bound. The loop sets it again if an experience task is listed.
            TaskModel.Instance.HaveExeTask = false;

            if (gameObject == null)
            {
                return;
            }

            UpdateTower();

            // At level 70 or below, and only while addEffect is true, an effect holder is added
            // under grid child 1. If the grid holds only the template, nothing is created and a
            // later call tries again.
            if (MeVo.instance.Level <= 70 && addEffect && grid.transform.childCount > 1)
            {
                this.secondEffect = NGUITools.AddChild(grid.transform.GetChild(1).gameObject);
                secondEffect.transform.localPosition = new Vector3(-26f, 2f, 0);
                loadEffect(secondEffect);
                addEffect = false;
            }

            // Every row, the template included, is hidden. The loop below reactivates only the
            // rows it fills, so rows of tasks that have gone stay hidden.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            taskVOList = TaskModel.Instance.GetTaskNavigatorList();
            taskVOList.Sort(TaskUtil.TaskListSort);

            GameObject taskItemGo;
            int index = 0;

            for (int i = 0; i < taskVOList.Count(); i++)
            {
                if (taskVOList[i].SysTaskVo != null && taskVOList[i].type == TaskType.Exp)
                {
                    TaskModel.Instance.HaveExeTask = true;
                }
                TaskVo taskVo = taskVOList[i];
                // A main task with config data always takes the fixed main row instead of a grid
                // slot and is stored as TaskModel.MainTask.
                if (taskVo.SysTaskVo != null && taskVo.type == TaskType.Main)
                {
                    if (secondEffect != null)
                    {
                        secondEffect.SetActive(taskVo.Level > MeVo.instance.Level);
                    }
                    TaskModel.Instance.MainTask = taskVo;
                    taskItemGo = mainGo;
                }
                else
                {
                    // When the experience task is listed, the gold task is left out and takes no
                    // row.
                    if (taskVOList.Contains(TaskModel.Instance.ExpVo) && taskVo == TaskModel.Instance.GoldVo)
                    {
                        continue;
                    }
                    // Incremented before use, so the first side task lands on child 1 and child 0
                    // stays the template. Example: with the template plus one row and three side
                    // tasks, index 1 reuses child 1. Index 2 equals childCount 2, so a clone is
                    // added; the clone raises childCount to 3, so index 3 clones again.
                    index++;


                    if (index < grid.transform.childCount)
                    {
                        taskItemGo = grid.transform.GetChild(index).gameObject;
                    }
                    else
                    {
                        taskItemGo = NGUITools.AddChild(grid.gameObject, taskItemTemplate);
                    }

                }
                taskItemGo.SetActive(true);

                Button btnNavigator = NGUITools.FindInChild<Button>(taskItemGo, "btn_renwu");
                // taskVo is declared inside the loop, so each lambda captures its own task rather
                // than the last one.
                btnNavigator.onClick = (o) => { OnClickTask(taskVo); };
                GameObject sprFly = NGUITools.FindChild(taskItemGo, "fly");
                ItemSpriteExt.SetItemIcon(sprFly.FindInChild<UISprite>("fly"), 100240);

                Button btnFinishQuickly = NGUITools.FindInChild<Button>(taskItemGo, "quickly_finish");
                // A reused row may still carry the button and handler from its previous task, so
                // both are reset before the branches below decide.
                if (btnFinishQuickly)
                {
                    btnFinishQuickly.SetActive(false);
                    btnFinishQuickly.onClick = null;
                }

                // Task 281 gets a fixed row name, and its click opens the UI guide keyed by its
                // task id instead of running the task.
                if (taskVo.TaskId == 281u)
                {
                    sprFly.SetActive(false);
                    taskItemGo.name = "xiaolingshidazuozhan";
                     string[] trace = { "n", "10000", "100009" };
                    btnNavigator.onClick = (o) =>
                        {
                                UIGuideConst.openByUIGuideID2((int)taskVo.TaskId);
                        };
                }else
                if (TaskModel.Instance.dailyTaskIdList.Contains(taskVo.TaskId))
                { //各种任务
                    sprFly.SetActive(false);
                    taskItemGo.name = taskVo.TaskId.ToString();
                }
                else if (taskVo.TaskId == 323u)
                {
                    // Task 323 shows a daily activity. Activities with a nonzero each field and a
                    // level at or below the player's are sorted with Sort, ReturnVo picks one, and
                    // the pick is stored in ExperienceMode for UpdateTaskText.
                    taskItemGo.name = "meiribiwan";
                    sprFly.SetActive(false);
                    var vos = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>().FindAll(v => v.each != 0 && v.level <= MeVo.instance.Level);
                    if (vos.Count > 0)
                    {
                        vos.Sort(Sort);
                    }


                    Singleton<ExperienceMode>.Instance.TaskDailyActivityVo = ReturnVo(vos);
                    //新版本 直接在任务列表显示最新可领取奖励，领取之后不显示
                    showEffect(btnNavigator.gameObject, false);
                    if (Singleton<ExperienceMode>.Instance.TaskDailyActivityVo != null && ExperienceMode.CheckIsOver((uint)Singleton<ExperienceMode>.Instance.TaskDailyActivityVo.id) == true)
                    {
                        showEffect(btnNavigator.gameObject, true);
                        btnNavigator.onClick = (o) =>
                            {
                                // Checked again at click time, because a later SetAllTask can
                                // replace the stored activity.
                                if (Singleton<ExperienceMode>.Instance.TaskDailyActivityVo != null)
                                    Singleton<ExperienceControl>.Instance.Send_53_6((uint)Singleton<ExperienceMode>.Instance.TaskDailyActivityVo.id);
                            };// 领取奖励 
                    }
                }
                else if (taskVo.type == TaskType.Main && taskVo.Level > MeVo.instance.Level)
                {
                    sprFly.SetActive(false);
                    taskItemGo.name = taskVo.SysTaskVo.type.ToString();

                }
                else if (taskVo.IsZhiXian)
                { //有时限的支线任务不显示传送
                    taskItemGo.name = taskVo.SysTaskVo.type.ToString();
                }
                else
                {
                    // Ordinary tasks show the teleport icon when TaskUtil.ShowFlyShoe allows it.
                    // The row name is the config type, which is what UpdateTaskTextByVo searches
                    // for by numeric type.
                    sprFly.GetComponent<UIWidgetContainer>().onClick = (o) =>
                    {
                        OnFlyToTask(taskVo);
                    };
                    sprFly.SetActive(TaskUtil.ShowFlyShoe(taskVo));
                    taskItemGo.name = taskVo.SysTaskVo.type.ToString();

                    // Daily tasks flagged finish show the teleport icon regardless of ShowFlyShoe,
                    // and accepted ones also get the quick-finish button.
                    if (taskVo.SysDailyTask != null && taskVo.SysDailyTask.finish)
                    {
                        if (taskVo.Statu != TaskStatu.StatuUnAccept)
                        {
                            btnFinishQuickly.SetActive(true);
                            sprFly.SetActive(true);
                            TaskVo task = taskVo;
                            btnFinishQuickly.onClick = o => OnQuicklyFinishClick(task);
                        }
                        else
                        {
                            sprFly.SetActive(true);
                        }
                    }
                }

                // The stored daily activity is passed for every row, but only the task 323 branch
                // of UpdateTaskText reads it.
                UpdateTaskText(taskVo, taskItemGo, Singleton<ExperienceMode>.Instance.TaskDailyActivityVo);
            }
            grid.Reposition();
            // Besides an explicit request, the list also snaps back to its start whenever it holds
            // three tasks or fewer.
            if (resetScrollView || taskVOList.Count() <= 3)
            {
                scrollView.ResetPosition();
            }
            #endregion
        }

        /// <summary>
        /// Sorts ascending by Check, so completed activities, shifted down by 100, come before
        /// unfinished ones. Example: a completed activity with order 5 scores -95 and sorts ahead
        /// of an unfinished one with order 3.
        /// </summary>
        private int Sort(SysDailyActivityVo vo, SysDailyActivityVo vo1)
        {
            return Check(vo) - Check(vo1);
        }

        /// <summary>
        /// Config order is kept within each group. The groups interleave when order values span 100
        /// or more: a completed order 150 scores 50 and falls behind an unfinished order 40.
        /// </summary>
        private int Check(SysDailyActivityVo vo)
        {
            if (ExperienceMode.CheckIsOver((uint)vo.id) == true)
            {
                return vo.order - 100;
            }
            return vo.order;
        }

        /// <summary>
        /// Same effect as loadEffect, but tracked in effectGo, layered according to the parent's
        /// layer, and left shown or hidden as isShow says. A parent on the NGUI layer puts the
        /// effect on Viewport; any other parent puts it on TopUI.
        /// </summary>
        private void showEffect(GameObject go, bool isShow)
        {
            string fullpath = UrlUtils.GetUIEffectUrl("30076");
            AssetManager.Instance.LoadAsset<GameObject>(fullpath, (obj1) =>
                {
                    GameObject parentGo = go;
                    if (parentGo == null)
                    {
                        return;
                    }
                    if (obj1 != null)
                    {
                        // Destroys the instance from the previous call wherever it was attached,
                        // so at most one effect created here exists at a time.
                        if (effectGo != null)
                        {
                            UnityEngine.Object.Destroy(effectGo);
                            effectGo = null;
                        }
                        effectGo = UnityEngine.Object.Instantiate(obj1) as GameObject;
                        CommonEffectControler.DoGameObject(effectGo, fullpath);
                        switch (LayerMask.LayerToName(parentGo.layer))
                        {
                            case "NGUI":
                                NGUITools.SetLayer(effectGo, LayerMask.NameToLayer("Viewport"));
                                break;

                            default:
                                NGUITools.SetLayer(effectGo, LayerMask.NameToLayer("TopUI"));
                                break;
                        }
                        effectGo.SetActive(false);
                        effectGo.name = "30076";
                        Vector3 scale = effectGo.transform.localScale;
                        effectGo.transform.parent = parentGo.transform;
                        effectGo.transform.localPosition = Vector3.zero;
                        effectGo.transform.localScale = scale;
                        effectGo.transform.localEulerAngles = Vector3.zero;
                        effectGo.SetActive(isShow);
                    }

                });
        }

        /// <summary>
        /// Picks the activity that task 323 shows, following the sorted order. It first looks for
        /// one that is complete and has an Infos record whose isReward is 0, then for the first one
        /// not yet complete. It returns null when neither exists, for example when every activity
        /// is complete and none has isReward 0.
        /// </summary>
        private SysDailyActivityVo ReturnVo(List<SysDailyActivityVo> listVo)
        {
            foreach (SysDailyActivityVo vo in listVo)
            {
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id) == true &&
                    Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id].isReward == 0 && ExperienceMode.CheckIsOver((uint)vo.id) == true)
                {
                    return vo;
                }
            }
            foreach (SysDailyActivityVo vo in listVo)
            {
                if (ExperienceMode.CheckIsOver((uint)vo.id) == false)
                {
                    return vo;
                }
            }
            return null;
        }

        #region 通天塔
        /// <summary>
        /// Decides whether the tower row shows. Function trailer 5 must be passed, either because
        /// there is no main task or because its id is above the condition; the player must reach
        /// its level; and GetNextHaveJJD must find a floor. When the tower row is present, the main
        /// row and scroll view move further down.
        /// </summary>
        private void UpdateTower()
        {
            TaskVo mainTask = TaskModel.Instance.GetTaskVoByType(TaskType.Main);
            SysFunctionTrailerVo vo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(5u);
            SysThroughVo throughVo = GetNextHaveJJD() as SysThroughVo;
            bool hasTower = (mainTask == null || mainTask.TaskId > vo.condition) && MeVo.instance.Level >= vo.lvl && throughVo != null;
            towerGo.SetActive(hasTower);

            // The scroll view is deactivated while it is moved and reactivated at the end on both
            // paths.
            scrollView.gameObject.SetActive(false);
            if (hasTower)
            {
                mainGo.transform.localPosition = new Vector3(6, -97, 0);
                // The y position subtracts the clip drift since Init. Example: Init clip y 0 and
                // current clip y -50 give y = 0 + 50 - 142 = -92.
                scrollView.transform.localPosition = new Vector3(6, clipOffset.y - scrollPanel.clipOffset.y - 142, 0);
                NGUITools.FindInChild<BoxCollider>(towerGo, "item").enabled = false;
                UILabel tips = NGUITools.FindInChild<UILabel>(towerGo, "tips");
                UILabel currentTips = NGUITools.FindInChild<UILabel>(towerGo, "tips/tips");
                currentTips.text = LanguageManager.GetWord("TaskNavigator_Tower");
                UISlider slider = NGUITools.FindInChild<UISlider>(towerGo, "slider");

                SysThroughVo sysThrough = BaseDataMgr.instance.GetTower(ClimbTowerMode.Instance.MapId);
                // Shows progress as cleared floors out of nine for the current map's tower entry,
                // not for throughVo. Example: layer 4 gives 3/9 and a slider value of 0.333.
                slider.value = (sysThrough.layer - 1) / 9.0f;
                NGUITools.FindInChild<UILabel>(towerGo, "slider/txt").text = (sysThrough.layer - 1) + "/9";

                ItemContainer ic = NGUITools.FindChild(towerGo, "item").AddMissingComponent<ItemContainer>().initContainer();
                Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysMedal>();
                // Only the first medal whose through field matches the current tower entry is
                // shown, as an item with its star count.
                foreach (KeyValuePair<uint, object> item in dic)
                {
                    SysMedal sysMedal = item.Value as SysMedal;
                    if (sysMedal.through != sysThrough.id)
                    {
                        continue;
                    }
                    ic.setGoods(sysMedal.unikey, 0U, true);
                    ic.setItemCount((uint)sysMedal.star, false, true);
                    ic.SetBind((byte)0);
                    ic.SetTipsStyle(1);
                    ic.updateGoodsSprite(true);
                    ic.labelNumber.transform.localPosition = new Vector3(21, -5, 0);
                    ic.labelNumber.effectColor = new Color(0.757f, 0.353f, 0.039f);
                    ic.SetActive(true);
                    break;
                }
            }
            else
            {
                mainGo.transform.localPosition = new Vector3(6, -42, 0);
                scrollView.transform.localPosition = new Vector3(6, clipOffset.y - scrollPanel.clipOffset.y - 88, 0);
            }
            scrollView.gameObject.SetActive(true);
        }

        /// <summary>
        /// Walks the tower chain from the current map's entry through next until a floor's goods
        /// field parses to a non-empty first row, and returns that floor. It returns null if the
        /// chain ends first.
        /// </summary>
        public SysThroughVo GetNextHaveJJD()
        {
            SysThroughVo sysThrough = BaseDataMgr.instance.GetTower(ClimbTowerMode.Instance.MapId);
            while (sysThrough != null)
            {
                int[][] goods = StringUtils.GetArrayStringToInt2(sysThrough.goods);
                if (goods.Length > 0 && goods[0].Length > 0)
                {
                    return sysThrough;
                }
                sysThrough = BaseDataMgr.instance.GetTower((uint)sysThrough.next);
            }
            return null;
        }
        #endregion

        #region btn Click
        /// <summary>
        /// Sets an item slot's icon and both frame sprites from an activity's icon and color. The
        /// effect background uses the frame name with "1" appended.
        /// </summary>
        private void InitIcon(ItemContainer ic, SysDailyActivityVo vo)
        {
            NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_ICON).SetItemIcon(vo.icon);
            UISprite frameColor = NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_COLOR_BORDER);
            frameColor.atlas = AtlasManager.Instance.GetAtlas("common");
            frameColor.spriteName = UIUtils.getItemFrameNameByColor(vo.color);

            frameColor = NGUITools.FindInChild<UISprite>(ic.gameObject, ItemContainer.IC_EFFECT_BACKGROUND);
            frameColor.atlas = AtlasManager.Instance.GetAtlas("common");
            frameColor.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + "1";
        }

        /// <summary>
        /// Teleports toward the task, ignoring clicks less than two seconds after the last accepted
        /// one. Example: after a click accepted at 10.0s, a click at 11.5s is dropped, and one at
        /// 12.1s goes through and restarts the clock.
        /// </summary>
        private void OnFlyToTask(TaskVo vo)
        {
            flyType = (int)vo.type;
            var time = Time.time - _btnClickLastTime;
            if (time < 2f)
                return;
            else
                _btnClickLastTime = Time.time;
            TaskUtil.OnFlyToTask(vo);
            this.ShowGuide(false);
        }
        /// <summary>
        /// Opens a dialog with two options for a repeatable task: finish once or finish all
        /// remaining runs. count is the number of runs left; for example, total 10 and accept 4
        /// give 7. The price of one run is the first diam value of price entry 4901.
        /// </summary>
        private void OnQuicklyFinishClick(TaskVo taskVo)
        {
            int count = taskVo.taskCountInfo.total - taskVo.taskCountInfo.accept + 1;  // 任务可以领取时，accept＝total＋1，所以这里＋1。
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901u);
            string message = string.Empty;
            message = string.Format(LanguageManager.GetWord("TaskNavigator_1700"), count, (int)priceVo.diam[0]);
            ConfirmMgr.Instance.ShowCommonAlert(message, "mainQuickFinish", () =>
            {
                // The once option passes only the task type, while the all option keeps the whole
                // task so it can recompute the count.
                byte type = (byte)taskVo.type;
                OnOnceClick(type);
            }
            ,LanguageManager.GetWord("TaskNavigator_1900"),() =>
                                                    {
                                                        TaskVo task = taskVo;
                                                        OnAllClick(task);
                                                    }, LanguageManager.GetWord("TaskNavigator_2000"));
        }

        /// <summary>
        /// Finishes one run. With at least one item 100238 in the bag, the request goes out
        /// directly; with none, the player must confirm a diamond prompt first.
        /// </summary>
        private void OnOnceClick(byte type)
        {
            int getGoodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1);
            string strContent = string.Empty;
            string strKey = string.Empty;
            if (getGoodsCountInBag <= 0)
            {
                strContent = LanguageManager.GetWord("TaskNavigator_1600");
                strKey = "TaskQuickFinishUseDiam";
                ConfirmMgr.Instance.ShowOkCancelAlert2(strContent, strKey, () =>
                  Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly(type, (byte)QuickFinishType_TaskConst.StatuOnce));
            }
            else
                Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly(type, (byte)QuickFinishType_TaskConst.StatuOnce);
        }

        /// <summary>
        /// Finishes all remaining runs. When the bag holds fewer items than runs, the prompt quotes
        /// diamonds for the shortfall. Example: 7 runs, 3 items and price 20 give (7 - 3) * 20 =
        /// 80.
        /// </summary>
        private void OnAllClick(TaskVo selectTask)
        {
            int getGoodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1);
            int count = selectTask.taskCountInfo.total - selectTask.taskCountInfo.accept + 1;  // 任务可以领取时，accept＝total＋1，所以这里＋1。
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901u);
            string message = string.Empty;
            string strKey = string.Empty;
            string taskName = TaskUtil.GetTaskTypeDesc(selectTask.type, true);

            if (getGoodsCountInBag < count)
            {

                message = string.Format(LanguageManager.GetWord("TaskView_1000"), (count - getGoodsCountInBag) * (int)priceVo.diam[0], taskName);
                strKey = "TaskQuickFinishUseDiam";
                ConfirmMgr.Instance.ShowOkCancelAlert2(message, strKey, () =>
                    Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly((byte)selectTask.type, (byte)QuickFinishType_TaskConst.StatuAll));
            }
            else
                Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly((byte)selectTask.type, (byte)QuickFinishType_TaskConst.StatuAll);
        }

        /// <summary>
        /// Parses the parent's name as a TaskType number, so this works only for rows named after a
        /// numeric type. int.Parse throws FormatException for a name such as meiribiwan.
        /// </summary>
        private void OnClickTask(GameObject go)
        {
            TaskType type = (TaskType)int.Parse(go.transform.parent.name);
            OnClickTask(type);
        }

        /// <summary>
        /// Records newbie step 10060, then resolves the task of that type.
        /// </summary>
        public void OnClickTask(TaskType type)
        {
            StatisLog.SendNewbieStep(10060);

            TaskVo vo = TaskModel.Instance.GetTaskVoByType(type);

            OnClickTask(vo);
        }

        /// <summary>
        /// Any task not in StatuUnAccept, any task without config data and any non-main task goes
        /// to TaskUtil.DoTask. An unaccepted main task is only checked against its level: a config
        /// level of "[]" counts as 1, otherwise the first parsed number is used. If that level is
        /// above the player's, the level-up panel opens; otherwise the click does nothing more.
        /// </summary>
        private void OnClickTask(TaskVo vo)
        {
            this.ShowGuide(false);

            if (vo.Statu != TaskStatu.StatuUnAccept || vo.SysTaskVo == null || vo.type != TaskType.Main)
            {
                TaskUtil.DoTask(vo);
            }
            else
            {
                if (vo.type == TaskType.Main && vo.SysTaskVo != null)
                {
                    int lv = vo.SysTaskVo.level == "[]" ? 1 : StringUtils.GetStringToInt(vo.SysTaskVo.level)[0];
                    if (lv > MeVo.instance.Level)
                    {
                        NeedLevelUpPanel.Instance.ShowPanel(lv);
                    }
                }
            }
        }
        #endregion
        #region Task NPC 特效

        /// <summary>
        /// Component that last received an effect id. UpdateNpcTaskEffect sets it to 0 and drops
        /// the reference before choosing a new NPC.
        /// </summary>
        private TaskNpcEffect _lastNPCEffect;
        private uint _lastNPCId;
        /// <summary>
        /// Tags the given display when the current main task's trace has the form
        /// "n.&lt;map&gt;.&lt;npc&gt;" and both parts match. For example, "n.12.345" marks only NPC
        /// 345 on map 12. Other trace kinds are ignored.
        /// </summary>
        public void SetNpcTaskEffect(BaseDisplay display)
        {
            if (display == null)
            {
                return;
            }
            if (display.GoBase == null)
            {
                return;
            }
            TaskVo taskVo = TaskModel.Instance.CurrentMainTaskVo;
            if (taskVo == null)
            {
                return;
            }

            string traceInfo = TaskUtil.GetTraceInfo(taskVo);
            string[] traceStr = traceInfo.Split('.');

            if (traceStr[0] == "n")
            {
                uint mapId = uint.Parse(traceStr[1]);
                if (mapId == MapParser.Instance.MapId && display.GetVo().Id == uint.Parse(traceStr[2]))
                {
                    TaskNpcEffect res = display.GoBase.AddMissingComponent<TaskNpcEffect>();
                    res.Display = display;
                    res.EffectId = taskVo.TaskIcon;
                    _lastNPCId = mapId;
                    _lastNPCEffect = res;
                }
            }
        }

        /// <summary>
        /// Clears the previous tag, then chooses the NPC from the main task's status. An unaccepted
        /// task uses trace_accept, and an accepted task that can be committed uses trace_com; every
        /// other case tags nothing. Only an "n" trace on the current map counts, and the NPC must
        /// be present in AppMap.
        /// </summary>
        public void UpdateNpcTaskEffect()
        {
            if (_lastNPCEffect != null)
            {
                // The old component gets EffectId 0 and the reference is dropped.
                // AddMissingComponent below reuses an existing component if the same NPC is picked
                // again.
                _lastNPCEffect.EffectId = 0;
                _lastNPCEffect = null;
            }

            TaskVo taskVo = TaskModel.Instance.CurrentMainTaskVo;
            if (taskVo == null || taskVo.SysTaskVo == null)
            {
                return;
            }
            uint currentNpcId = 0;
            switch (taskVo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    string trace_accept = taskVo.SysTaskVo.trace_accept;
                    var traceArr_accept = trace_accept.Split('.');
                    
                    if (traceArr_accept[0] == "n")
                    {
                        var mapId = uint.Parse(traceArr_accept[1]);
                        if (mapId == MapParser.Instance.MapId)
                        {
                            currentNpcId = uint.Parse(traceArr_accept[2]);
                        }
                    }
                    break;
                case TaskStatu.StatuAccepted:
                    if (taskVo.CanCommit)
                    {
                        string trace_uncom = taskVo.SysTaskVo.trace_uncom;
                        var traceArr_unCom = trace_uncom.Split('.');
                        
                        string trace_com = taskVo.SysTaskVo.trace_com;
                        var traceArr_com = trace_com.Split('.');
                     
                        if (traceArr_com[0] == "n")
                        {
                            var mapId = uint.Parse(traceArr_com[1]);
                            if (mapId == MapParser.Instance.MapId)
                            {
                                currentNpcId = uint.Parse(traceArr_com[2]);
                            }
                        }
                    }
                    else
                    {
                        string trace_accepted = taskVo.SysTaskVo.trace_accept;
                        var traceArr_accepted = trace_accepted.Split('.');
                    }
                    break;
                case TaskStatu.StatuFinished:
                    string trace_com2 = taskVo.SysTaskVo.trace_com;
                    var traceArr_com2 = trace_com2.Split('.');

                    break;
            }
            if (currentNpcId > 0)
            {
                BaseDisplay npc = AppMap.Instance.GetNpcDisplay(currentNpcId);
                if (npc != null && npc.GoBase != null)
                {
                    TaskNpcEffect res = npc.GoBase.AddMissingComponent<TaskNpcEffect>();
                    res.Display = npc;
                    res.EffectId = taskVo.TaskIcon;
                    _lastNPCId = currentNpcId;
                    _lastNPCEffect = res;
                }
            }
        }

        #endregion

        /// <summary>
        /// Finds the task of that type and refreshes its row.
        /// </summary>
        public void UpdateTaskTextByType(TaskType type)
        {
            UpdateTaskTextByVo(TaskModel.Instance.GetTaskVoByType(type));
        }

        /// <summary>
        /// Refreshes one row and first re-evaluates panel visibility, hiding the panel on map type
        /// 7 and on house maps. The row is the grid child named after the numeric task type, except
        /// for a main task with config data, which uses mainGo; if no child has that name, nothing
        /// changes. A row whose type opens above the player's level is hidden.
        /// </summary>
        public void UpdateTaskTextByVo(TaskVo task)
        {
            if (gameObject == null || task == null)
            {
                return;
            }

            this.SetActive(MapParser.Instance.MapVo.type != 7 && MapParser.Instance.MapVo.type != MapType.MAP_HOUSE);

            GameObject taskItemGo = NGUITools.FindChild(grid.gameObject, (int)task.type + "");
            if (task.SysTaskVo != null && task.type == TaskType.Main)
            {
                taskItemGo = mainGo;
            }
            else if (taskItemGo == null)
            {
                return;
            }

            if (task == null || MeVo.instance.Level < TaskModel.Instance.GetTaskTypeOpenLv(task.type))
            {
                taskItemGo.SetActive(false);
                return;
            }
            taskItemGo.SetActive(true);

            UpdateTaskText(task, taskItemGo);
        }

        /// <summary>
        /// Fills a row's two labels, with the title in tips/tips and the detail in tips. Daily
        /// tasks and task 323 return after writing their own text; all other tasks end with the
        /// shared description and level-lock text at the bottom.
        /// </summary>
        private void UpdateTaskText(TaskVo task, GameObject taskItemGo, SysDailyActivityVo vo = null)
        {
            UILabel label = NGUITools.FindInChild<UILabel>(taskItemGo, "tips");
            UILabel tipsLabel = NGUITools.FindInChild<UILabel>(taskItemGo, "tips/tips");
            if (task == null || taskItemGo == null)
            {
                return;
            }
            bool isCanAccept = false;

            if (TaskModel.Instance.dailyTaskIdList.Contains(task.TaskId) == true)
            {
                //那种随到随做的任务
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(task.TaskId) == true)
                {
                    // Progress is the count from ExperienceMode.Infos out of the configured
                    // number, for example "name(2/5)". Without a record, task 319 shows the
                    // leveling place timer and other tasks show 0.
                    tipsLabel.text = string.Format("{0}({1}/{2})", task.sysDailyTaskVo.name, Singleton<ExperienceMode>.Instance.Infos[task.TaskId].count, task.sysDailyTaskVo.number);
                    label.text = task.sysDailyTaskVo.desc;
                }
                else if (task.TaskId == 319u)
                {
                    // If LevelingPlaceMode has no instance, the timer shows "00:00:00".
                    var timeOf = (Singleton<LevelingPlaceMode>.Instance != null) ? TimeUtil.GetTimeHhmmss(Singleton<LevelingPlaceMode>.Instance.Levelmsg.time) : "00:00:00";
                    tipsLabel.text = string.Format("{0}", task.sysDailyTaskVo.name);
                    label.text = string.Format("{0}{1}", LanguageManager.GetWord("LevelingPlace_200"), timeOf);
                }
                else
                {
                    tipsLabel.text = string.Format("{0}({1}/{2})", task.sysDailyTaskVo.name, 0, task.sysDailyTaskVo.number);
                    label.text = task.sysDailyTaskVo.desc;
                }
                return;
            }
            else if (task.TaskId == 323u)
            {

                //和实时任务不同
                tipsLabel.text = LanguageManager.GetWord("TaskNavigator_1200");
                if (vo == null)
                {
                    label.text = LanguageManager.GetWord("TaskNavigator_1300");
                }
                else if (ExperienceMode.CheckIsOver((uint)vo.id) == true)
                {
                    // NGUI color tags show the activity in white followed by green completion
                    // text. A completed activity shows limit over limit, for example (3/3).
                    label.text = "[FFFFFF]" + string.Format("{0}({1}/{2})", vo.name, vo.limit, vo.limit) + "[00ff00]" + LanguageManager.GetWord("TaskNavigator_1800");
                }
                else if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id) == true)
                {
                    label.text = "[FFFFFF]" + string.Format("{0}({1}/{2})", vo.name, Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id].count, vo.limit);
                }
                else
                {
                    label.text = "[FFFFFF]" + string.Format("{0}({1}/{2})", vo.name, 0, vo.limit);
                }
                return;
            }
            else if (task.IsZhiXian && task.SysTaskVo.subType == (int)TaskOutType.android6)
            {
                //限时支线任务显示剩余时间
                showZhiXianTime(tipsLabel, task);
            }
            else
            {
                tipsLabel.text = TaskUtil.GetTaskTypeDesc(task, true, true);

                string[] traceArr = TaskUtil.GetTraceInfo(task).Split('.');

                GameObject sprFly = NGUITools.FindChild(taskItemGo, "fly");
                // The teleport icon shows only for trace kinds n, m and t, and its handler is
                // rebound on each refresh.
                if (traceArr[0] == "n" || traceArr[0] == "m" || traceArr[0] == "t")
                {
                    NGUITools.FindChild(taskItemGo, "fly").SetActive(true);
                    sprFly.GetComponent<UIWidgetContainer>().onClick = (o) => { OnFlyToTask(task); };
                }
                else
                {
                    sprFly.SetActive(false);
                }
            }

            if (isCanAccept)
            {
                tipsLabel.text = LanguageManager.GetWord("TaskNavigator_2300");
            }


            // Overwritten below when the task cannot be taken yet. Main tasks show
            // TaskNavigator_200 as it is; other tasks use it as a format string with the task
            // level.
            label.text = TaskUtil.GetTaskDescribe(task);

            if (task.type == TaskType.Main)
            {
                if (!task.CanTake)
                {
                    label.text = LanguageManager.GetWord("TaskNavigator_200");
                }
            }
            else
            {
                if (!task.CanTake)
                {
                    label.text = string.Format(LanguageManager.GetWord("TaskNavigator_200"), task.Level);
                }
            }
        }

        public void updateGuildText(TaskVo task)
        {
            UpdateTaskTextByVo(task);
        }

        public void updateMainTaskText(TaskVo task)
        {
            UpdateTaskTextByVo(task);
        }

        public void UdpateAllText()
        {
            SetAllTask();
        }

        #region 事件
        /// <summary>
        /// dataUpdated from all three models goes to DataUpdated, which filters by sender.
        /// TaskModel's event with a parameter goes to DataUpdatedWithParam.
        /// </summary>
        private void RegisterEvent()
        {
            TaskModel.Instance.dataUpdated += DataUpdated;
            RoleMode.Instance.dataUpdated += DataUpdated;
            TaskModel.Instance.dataUpdatedWithParam += DataUpdatedWithParam;

            Singleton<ExperienceMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// Mirrors RegisterEvent so that OpenView and Clear detach every handler that was attached.
        /// </summary>
        private void RemoveEvent()
        {
            TaskModel.Instance.dataUpdated -= DataUpdated;
            TaskModel.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            RoleMode.Instance.dataUpdated -= DataUpdated;


            Singleton<ExperienceMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// TaskModel codes 10, 11 and 13 and RoleMode's upgrade code rebuild the panel at once.
        /// ExperienceMode code 10 rebuilds after 0.3 seconds through UpdataTask, and its codes 2
        /// and 11 rebuild at once. Other codes are ignored.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (sender == TaskModel.Instance)
            {
                if (code == 10)
                {
                    SetAllTask();
                }
                else if (code == 11 || code == 13) // 刷新右侧任务部分
                {
                    SetAllTask();
                }
            }
            else if (sender == RoleMode.Instance)
            {
                if (code == RoleMode.Instance.PLAYER_UPGRADE_INFO)
                {
                    SetAllTask();
                }
            }


            if (sender == Singleton<ExperienceMode>.Instance)
            {
                if (code == 10)
                {
                    vp_Timer.In(0.3f, UpdataTask);
                }
                if (code == 2 || code == 11)
                {
                    SetAllTask();
                }
            }
        }

        /// <summary>
        /// TaskModel code 12 carries one TaskVo and refreshes only that task's row. An args value
        /// that is not a TaskVo becomes null, and UpdateTaskTextByVo ignores it.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object args)
        {
            if (sender == TaskModel.Instance)
            {
                if (code == 12)
                {
                    TaskVo newVo = args as TaskVo;
                    UpdateTaskTextByVo(newVo);
                }
            }
        }
        #endregion

        /// <summary>
        /// Label the running countdown writes into. There is only one countdown, so the latest call
        /// to showZhiXianTime takes it over.
        /// </summary>
        UILabel txtZhiXian;

        int remainTime = 0;
        /**
         * 展示支线时间，如果txtTaskType为null，可以设置isStop为true停止显示
         */
        public void showZhiXianTime(UILabel txtTaskType, TaskVo vo, bool isStop = false)
        {
            if (isStop)
            {
                remainTime = 0;
                vp_Timer.CancelAll("showZXTime");
            }
            else
            {
                // RemainTime is truncated to whole seconds. A value of 1 or less shows the expired
                // text without starting a timer.
                remainTime = (int)vo.RemainTime;
                txtZhiXian = txtTaskType;
                if (remainTime > 1)
                {
                    showZXTime();
                }
                else
                {
                    txtTaskType.text = LanguageManager.GetWord("TaskNavigator_1400");
                }
            }
        }

        /// <summary>
        /// Ticks once a second. Pending timers for this method are cancelled first, so calling
        /// showZhiXianTime again replaces the running chain instead of adding a second one. The
        /// decrement happens before display, so 60 seconds left first shows 59. At 0 the chain
        /// stops and the last text stays on the label.
        /// </summary>
        private void showZXTime()
        {
            vp_Timer.CancelAll("showZXTime");
            remainTime--;
            if (txtZhiXian != null && remainTime > 0)
            {
                string timeOf = TimeUtil.GetTimeHhmmss(remainTime);
                txtZhiXian.text = LanguageManager.GetWord("TaskNavigator_1500") + "(" + timeOf + ")";
                vp_Timer.In(1f, showZXTime);
            }
        }
    }
}
