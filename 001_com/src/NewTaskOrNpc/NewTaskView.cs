/*
 * Shows a panel, parented under the NPC dialog view, that displays either an NPC's function page
 * or one task's talk text, reward icons and action button. A caller picks the mode through one of
 * the two OpenView overloads. Each overload stores the NPC or task record and sets the mode before
 * the base OpenView runs, and HandleAfterOpenView then branches on that mode. In task mode, item,
 * contribution, experience and gold rewards are merged into one dictionary and laid onto the
 * prefab's reward slots. A one-second countdown then runs the same click handler as the buttons,
 * which acts on the task's status and closes this view and the NPC dialog view.
 */
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using Assets.Scripts.com.game.module.SilkRoad;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.module.NpcDialog;
using com.game.module.Task;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.Public.Message;
using XLua;

namespace NewTaskOrNpc
{
    [Hotfix(HotfixFlag.Stateless)]
    public class NewTaskView : BaseView<NewTaskView>
    {
        /// <summary>
        /// The timer handle is reused across openings, so taskview can cancel a countdown left from
        /// a previous opening before it starts a new one.
        /// </summary>
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

        //npc界面  npc title  npc名字  任务title 任务名字  任务title
        private UILabel taskornpctitle, TaskOrNpcname, taskdesc;

        //  奖励父物体  任务父物体  npc父物体  奖励title
        private GameObject reward, task, npc, rewardtitle;

        //自动提交时间
        private UILabel autotips;

        //关闭按钮  任务按钮
        private Button btn_close, btn_task;

        private Button btn_noClick;

        // 奖励列表
        private List<GameObject> rewards;

        //界面类型  任务任务
        private NewTaskType type;

        /// <summary>
        /// This is the task shown in task mode. Only OpenView(TaskVo) sets it, and taskview and
        /// BtnTaskOnClick read it.
        /// </summary>
        private TaskVo vo;

        private UILabel btn_tasklabel;

        public GameObject taskGuide;
        public GameObject taskGuideEffectParent;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        /// <summary>
        /// This is the NPC record shown in function mode. OpenView(SysNpcVo) sets it, and
        /// Npcfunction reads it.
        /// </summary>
        private SysNpcVo _currentSysNpcVo;
        public override bool IsCloseCantrol
        {
            get { return false; }
        }
        public override string url
        {
            get { return "UI/NewNpcTask/NewTaskView.assetbundle"; }
        }
        /// <summary>
        /// Binds the prefab's children once and places the view at the origin of the NPC dialog
        /// view. Clicks on the mask, the close button and the task button are all routed to
        /// BtnTaskOnClick.
        /// </summary>
        protected override void Init()
        {
            gameObject.transform.parent =
                Singleton<NpcDialogView>.Instance.gameObject.transform;
            gameObject.transform.localPosition = new Vector3(0, 0, 0);

            // Clicking the background mask acts exactly like pressing the task button, so
            // dismissing the panel also performs the task action.
            FindInChild<UIWidgetContainer>("mask").onClick = BtnTaskOnClick;

            btn_tasklabel = FindInChild<UILabel>("anchor/task/btn_task/label");

            taskornpctitle = FindInChild<UILabel>("anchor/desc/Label");

            //任务父物体
            task = FindChild("anchor/task"); task.SetActive(false);
            //npc 父物体
            npc = FindChild("anchor/npc"); npc.SetActive(false);

            //npc任务 名称
            TaskOrNpcname = FindInChild<UILabel>("anchor/bg/title_bg/title");
            //npc任务 说话内容
            taskdesc = FindInChild<UILabel>("anchor/desc");

            rewardtitle = FindChild("anchor/task/rewardtitle");
            //奖励列表
            reward = FindChild("anchor/task/reward");
            // The slots keep the prefab's child order, and the number of rewards shown can never
            // exceed the number of children.
            rewards = new List<GameObject>();
            for (int i = 0; i < reward.transform.childCount; i++)
            {
                rewards.Add(reward.transform.GetChild(i).gameObject);
            }

            //自动提交时间
            autotips = FindInChild<UILabel>("anchor/task/autotips");

            //关闭按钮
            btn_close = FindInChild<Button>("anchor/btn_close");
            btn_close.onClick = BtnTaskOnClick;
            //提交任务按钮
            btn_task = FindInChild<Button>("anchor/task/btn_task");
            btn_task.onClick = BtnTaskOnClick;

            npcFunctionView = new NpcFunctionView();
            npcFunctionView.buildView(FindChild("anchor/npc"));
            npcFunctionView.Hide();

            taskGuide = FindChild("anchor/guide");
            taskGuideEffectParent = NGUITools.FindChild(taskGuide, "GuideEffect");
            // The guide's effect goes on the NGUI layer while its arrow goes on the TopUI layer.
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "GuideEffect"), LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "Arrow"), LayerMask.NameToLayer("TopUI"));
            taskGuide.SetActive(false);

        }

        /// <summary>
        /// Switches to function mode before opening, so that HandleAfterOpenView reads the NPC
        /// record stored here.
        /// </summary>
        public void OpenView(SysNpcVo _currentSysNpcVo)
        {
            type = NewTaskType.NPCFUNCTION;
            this._currentSysNpcVo = _currentSysNpcVo;
            OpenView();
        }
        /// <summary>
        /// On a null task the mode is still set to task, but the view does not open and vo keeps
        /// its earlier value.
        /// </summary>
        public void OpenView(TaskVo taskvo)
        {
            type = NewTaskType.NPCTask;

            if (taskvo == null)
            {
                return;
            }
            vo = taskvo;
            OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            
            // Hides any function page left from an earlier opening. Function mode shows it again
            // through Npcfunction.
            npcFunctionView.Hide();

            switch (type)
            {
                //任务
                case NewTaskType.NPCTask:
                    taskornpctitle.text = LanguageManager.GetWord("NewTaskView_200"); //"任务";
                    task.SetActive(true);
                    NGUITools.SetActive(btn_task.highLight, false);
                    btn_task.label.color = ColorConst.WHITE_COLOR;
                    taskview();
                    // The guide appears only for main-line tasks whose id is at most 100033. For
                    // example, main task 100020 shows it, while main task 100040 or a non-main
                    // task 100020 does not.
                    if (vo.TaskId <= 100033 && vo.type == TaskType.Main)
                    {
                        taskGuide.SetActive(true);
                    }
                    else
                    {
                        taskGuide.SetActive(false);
                    }
                    break;
                //npc
                case NewTaskType.NPCFUNCTION:
                    npcFunctionView.SetData(_currentSysNpcVo);
                    taskornpctitle.text = LanguageManager.GetWord("NewTaskView_300");
                    Npcfunction();
                    break;

            }
        }
        //打开NPC界面 并设置npc相关属性1
        private void Npcfunction()
        {           
            TaskOrNpcname.text = _currentSysNpcVo.name;
            taskdesc.text = _currentSysNpcVo.fixspeak;
            
            npcFunctionView.ShowView();

        }
        /// <summary>
        /// Fills the task page: the name, talk text and button label follow the task status, then
        /// the merged rewards fill the slots, and last the auto-submit countdown starts.
        /// </summary>
        private void taskview()
        {
            TaskOrNpcname.text = vo.SysTaskVo.name;//"任务名字";

            reward.SetActive(true);
            rewardtitle.SetActive(true);
            // An accepted task that cannot be committed and is not of subtype CannotCommit gets no
            // new label here, and neither does a finished NewPlayer task. Those cases keep
            // whatever text the label had before.
            switch (vo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    btn_tasklabel.text = LanguageManager.GetWord("NewTaskView_700");
                    taskdesc.text = TaskUtil.GetNpcTalkAccept(vo.SysTaskVo);

                    break;
                case TaskStatu.StatuAccepted:
                    taskdesc.text = vo.SysTaskVo.talk_mid;

                    if (vo.CanCommit)
                    {
                        taskdesc.text = TaskUtil.GetNpcTalkComplete(vo.SysTaskVo);
                        btn_tasklabel.text = LanguageManager.GetWord("NewTaskView_400");
                    }
                    else
                    {
                        //如果是进度任务，显示领取奖励
                        if (vo.SysTaskVo.subType == (int)TaskSubType.CannotCommit)
                        {
                            //不显示奖励
                            reward.SetActive(false);
                            rewardtitle.SetActive(false);

                            btn_tasklabel.text = LanguageManager.GetWord("NewTaskView_500");


                        }
                    }
                    break;
                case TaskStatu.StatuFinished:
                    taskdesc.text = TaskUtil.GetNpcTalkComplete(vo.SysTaskVo);

					if (vo.SysTaskVo.type != (int)TaskType.NewPlayer)
					{
						btn_tasklabel.text = LanguageManager.GetWord("NewTaskView_400");
					}
                    break;
            }
            //奖励乘以多少倍经验
            float multip = vo.type != TaskType.Main && !vo.IsZhiXian? 1f + MeVo.instance.Level/1000f: 1;
          

            Dictionary<uint, uint> goods = new Dictionary<uint, uint>();

            // A reward string of two characters or fewer is treated as having no item reward.
            if (vo.SysTaskVo.item_reward.Length > 2)//物品奖励去掉""
            {
                // The string splits into per-job lists. With three or more lists, the player's job
                // (counted from 1) picks one; otherwise the first list applies to everyone. Each
                // inner entry is read as id then count.
                if (vo.SysTaskVo.ir_pro_limit)
                {
                    string[] jobReward=StringUtils.GetValueListFromString3(vo.SysTaskVo.item_reward);
                    int[][] itemArr;
                    if (jobReward.Length >= 3)
                    {
                        itemArr = StringUtils.GetArrayStringToInt2(jobReward[MeVo.instance.job-1]);
                    }
                    else
                    {
                        itemArr = StringUtils.GetArrayStringToInt2(jobReward[0]);
                    }
                    foreach (var item in itemArr)
                    {
                        DicAddValue(goods, (uint)item[0], (uint)item[1]);
                    }
                }
                else
                {
                    // The flat list is read as alternating id and count, so [101,2,102,5] gives
                    // 101→2 and 102→5.
                    int[] itemArr = StringUtils.GetArrayStringToInt(vo.SysTaskVo.item_reward);
                    for (int i = 0; i < itemArr.Length; i += 2)
                    {
                        DicAddValue(goods, (uint)itemArr[i], (uint)itemArr[i + 1]);
                    }
                }
            }

            // Contribution, experience and gold are added under fixed item ids so they appear in
            // slots like items. DicAddValue sums them if the same id already came from the item
            // list.
            if (vo.SysTaskVo.guild_con > 0)
            {
                DicAddValue(goods, 900013u, (uint)vo.SysTaskVo.guild_con);
            }
            if (vo.SysTaskVo.exp > 0)
            {
                // The cast truncates. With exp 999 and a factor of 1.05 the result is 1048.95,
                // which shows as 1048.
                DicAddValue(goods, 900000u, (uint)(vo.SysTaskVo.exp * multip));
            }

            if (vo.SysTaskVo.gold > 0)
            {
                DicAddValue(goods, 900003u, (uint)(vo.SysTaskVo.gold * multip));
            }

            if (goods.Count > 0)
            {
                for (int i = 0; i < rewards.Count; i++)
                {
                    // Slot i shows the i-th entry in the dictionary's enumeration order while
                    // entries remain. Leftover slots are hidden, and entries beyond the slot count
                    // are not shown.
                    if (goods.Count > 0 && goods.Count >= (i + 1))
                    {
                        // For Exp and Reward task types the count is scaled again by the star
                        // factor. For example, 1050 experience on a 3-star task shows 1575.
                        ItemContainer itemContainer =
                            rewards[i].AddMissingComponent<ItemContainer>().initContainer();
                        //物品
                        itemContainer.setGoods(goods.ElementAt(i).Key, 
                                               showEffect:true,
                                              ShowSuit: 0);

                        //只有任务类型才乘以倍数
                        if (vo.type == TaskType.Exp || 
							vo.type == TaskType.Reward)
                        {
                            //数量
                            itemContainer.setItemCount((uint)(goods.ElementAt(i).Value*GetStarMultip(vo.star)));
                        }else{
                            //数量
                            itemContainer.setItemCount(goods.ElementAt(i).Value);
                        }
                        itemContainer.updateGoodsSprite (true);
                        rewards[i].SetActive(true);
                    }
                    else
                    {
                        rewards[i].SetActive(false);
                    }
                }
            }
            else
            {
                rewardtitle.SetActive(false);
                reward.SetActive(false);
            }
            // Cancelling first stops two countdowns from running at once when the view is
            // refreshed or reopened.
            autoStepHandler.Cancel();
            int iterator = 4;
            autotips.text = string.Format(LanguageManager.GetWord("NewTaskView_100"), iterator + 1);
            // The label starts at 5, and the timer fires once a second for five ticks, showing 4,
            // 3, 2, 1 and 0. The closure shares iterator, so after the fifth tick it reaches -1
            // and the task action runs automatically if the view is still active.
            vp_Timer.In(1, () =>
            {
                autotips.text = string.Format(LanguageManager.GetWord("NewTaskView_100"), iterator);
                iterator--;
                if (iterator < 0 && gameObject.activeSelf)
                {
                    
                    BtnTaskOnClick(null);
                }
            }, iterator+1, autoStepHandler);
        }

        /// <summary>
        /// Counts are summed per id, so one reward coming from several sources shows once with its
        /// total.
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
        /// Stars 1 to 5 map to 1, 1.2, 1.5, 2 and 3. Any other value, 0 included, gives 1.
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
        public NpcFunctionView npcFunctionView;
        /// <summary>
        /// The mask, both buttons and the countdown (which passes null) all call this handler. In
        /// task mode it acts on the status, while function mode sends nothing. Either way it then
        /// hides the pages and closes the view, so closing a task panel still accepts or commits
        /// it.
        /// </summary>
        private void BtnTaskOnClick(GameObject obj)
        {
            if (type == NewTaskType.NPCTask)
            {
                switch (vo.Statu)
                {
                    case TaskStatu.StatuUnAccept:
                        // The waiting overlay opens before the request. Silk road tasks start
                        // loading through SilkRoadControl instead of sending an accept.
                        Singleton<WaitingView>.Instance.OpenView(true, null);
                        if (vo.type == TaskType.SilkRoad)
                        {
                            Singleton<SilkRoadControl>.Instance.BeginLoad();
                        }
                        else
                        {
                            // Accepting uses the NPC id from NpcDialogModel, whereas the talk
                            // request and the commit of a finished task use the task's
                            // TargetNpcId.
                            Singleton<TaskModel>.Instance.AccetpTask(vo.TaskId, Singleton<NpcDialogModel>.Instance.CurrentNpcId);
                        }

                        break;
                    case TaskStatu.StatuAccepted:
                        if (vo.CanCommit)
                        {
                            Singleton<WaitingView>.Instance.OpenView(true, null);
                            Singleton<TaskModel>.Instance.CommitTask(vo.TaskId, Singleton<NpcDialogModel>.Instance.CurrentNpcId);
                        }
                        else
                        {
                            //无法提交时 如果是进度任务 仍然提交任务 但是不发消息
                            if (vo.SysTaskVo.subType == (int)TaskSubType.CannotCommit || vo.SysTaskVo.subType == (int)TaskSubType.OpenSceneTO)
                            {
                                Singleton<TaskModel>.Instance.RequestNPCtalk(vo.TaskId, uint.Parse(vo.TargetNpcId.ToString()));

                            }
                            else
                            {
                                MessageManager.Show(LanguageManager.GetWord("NpcDialogView.NotFinished"), MessageManager.ShowType.NORMAL);
                            }

                        }
                        break;
                    case TaskStatu.StatuFinished:
                        //添加隐藏任务接取任务链 点击进行提交
                        if (vo.SysTaskVo.type != (int)TaskType.NewPlayer)
                        {
                            Singleton<TaskModel>.Instance.CommitTask(vo.TaskId, (uint)vo.TargetNpcId);
                        }
                        break;

                }
            }
            task.SetActive(false);
            npc.SetActive(false);

            CloseView();

            // The parent NPC dialog closes too, so the whole NPC interaction ends with this panel.
            if (Singleton<NpcDialogView>.Instance.IsOpened)
            {
                Singleton<NpcDialogView>.Instance.CloseView();
            }
        }
    }
}
