/*
 * Holds three pieces of task code: a small record pairing a task id with a monster id and
 * position, a pop-up view for special tasks, and string codes for task action kinds. The caller
 * hands a SysSpecialTaskVo to OpenView(vo), which stores it before the view opens, so
 * HandleAfterOpenView can fill in the title, button text and icon. The view closes when the button
 * is pressed or once more than 3 seconds of real time have passed. Before it closes, it dismounts
 * the player, applies the task's action, spawns effects at each target and, two seconds later,
 * asks TaskModel to play the task's keyed action.
 */
using com.game.data;
using com.game.module.effect;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Task
{
    /// <summary>
    /// Plain holder whose constructor copies its three arguments straight into the public fields,
    /// with no checks.
    /// </summary>
    public class TaskMonsterVo
    {
        public uint TaskId;
        public uint monsterId;
        public Vector3 monsterPos;

        public TaskMonsterVo(uint TaskId, uint monsterId, Vector3 monsterPos)
        {
            this.TaskId = TaskId;
            this.monsterId = monsterId;
            this.monsterPos = monsterPos;
        }
    }

    class TaskSpecialView : BaseView<TaskSpecialView>
    {
        private UISprite item;
        private UILabel labTitle;
        private Button btnOk;
        /// <summary>
        /// Real-time stamp set on open; Update measures the 3-second auto-close from this value.
        /// </summary>
        private float startTime;
        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("anchor/name");
            btnOk = FindInChild<Button>("anchor/btn_equip");
            btnOk.onClick = OnOk;
            item = FindInChild<UISprite>("anchor/item/background");
        }

        private void OnOk(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Runs on every close path, whether from the button or from the timeout in Update, so the
        /// dismount, action, effects and delayed action happen either way.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<MountMode>.Instance.MountDown();
            AppMap.Instance.me.Controller.ACTControler.SetImmediately(specialVo.action);
            // Each target needs at least two entries, read as x then z; a shorter array throws
            // here and stops the later steps.
            foreach (uint[] list in specialVo.target)
            {
                var point = new Vector3();
                // Half is added before scaling, so target {2, 3} gives x = 2.5 × 0.62225395 and z
                // = 3.5 × 0.62225395, with y left at 0.
                point.x = (list[0]+0.5f)* 0.62225395f;
                point.y = 0;
                point.z = (list[1] + 0.5f) * 0.62225395f;
                EffectMgr.Instance.CreateStorySceneEffect(specialVo.effect.ToString(), point);
            }
            // Copying unikey into a local makes the lambda capture the value held at close time
            // rather than the field, which a later OpenView(vo) could replace before the 2-second
            // timer fires.
            var unikey = specialVo.unikey;
            vp_Timer.In(2f, () =>
            {
                Singleton<TaskModel>.Instance.PlayAction(unikey);
            });
        }

        protected override void HandleAfterOpenView()
        {
            // realtimeSinceStartup is not affected by Time.timeScale, so the timeout still
            // advances when game time is scaled or paused.
            startTime = Time.realtimeSinceStartup;
            labTitle.text = specialVo.name;
            btnOk.label.text = specialVo.text;
            item.SetItemIcon(specialVo.icon);
        }

        private SysSpecialTaskVo specialVo;

        /// <summary>
        /// Precondition: open through this overload, because HandleAfterOpenView and
        /// HandleBeforeCloseView read specialVo and would see a stale or null value otherwise.
        /// </summary>
        public void OpenView(SysSpecialTaskVo vo)
        {
            specialVo = vo;
            OpenView();
        }

        public override string url
        {
            get
            {
                return "UI/Task/TaskSpecialView.assetbundle";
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

        /// <summary>
        /// A strict comparison: the view closes on the first frame after more than 3 seconds have
        /// passed since HandleAfterOpenView.
        /// </summary>
        public override void Update()
        {
            if (Time.realtimeSinceStartup - startTime > 3f)
            {
                CloseView();
            }
        }
    }

    /// <summary>
    /// Constants only, with no instance state: short string codes for task action kinds, where
    /// FB_Normal, FB_Elite and FB_Hard are described in their comments as dungeon subtypes.
    /// </summary>
    public class TaskAction
    {
        /// <summary>
        /// 找怪对话
        /// </summary>
        public const string Npc = "n";
        /// <summary>
        /// 杀怪
        /// </summary>
        public const string MONSTER = "m";
        /// <summary> 任务副本 </summary>
        public const string FB = "fb";
        /// <summary> 任务副本（主线） </summary>
        public const string FBT = "fbt";
        /// <summary> 任务副本类型 -> 普通副本 </summary>
        public const string FB_Normal = "pfb";
        /// <summary> 任务副本类型 -> 精英副本 </summary>
        public const string FB_Elite = "jfb";
        /// <summary> 任务副本类型 -> 困难副本 </summary>
        public const string FB_Hard = "kfb";
        /// <summary>
        /// 抽奖
        /// </summary>
        public const string Draw = "cj";
        /// <summary>
        /// 活动引导界面
        /// </summary>
        public const string HouDong = "hd";
        /// <summary>
        /// 送花任务
        /// </summary>
        public const string Flower_Give = "zs";
        /// <summary>
        /// 受花任务
        /// </summary>
        public const string Flower_Recive = "sd";
        /// <summary>
        /// 快捷购买
        /// </summary>
        public const string Mall_Limit = "sh";
        /// <summary>
        /// 引导获得道具界面
        /// </summary>
        public const string Item = "gm";
        /// <summary>
        /// 采集
        /// </summary>
        public const string Collect = "t";

        /// <summary>
        /// 丝绸运输
        /// </summary>
        public const string SilkRoad = "sr";

        /// <summary>
        /// 保护NPC
        /// </summary>
        public const string Protect = "protect";

        /// <summary>
        /// 提交NPC
        /// </summary>
        public const string TzNpc = "tznpc";

        /// <summary>
        /// 副本越界
        /// </summary>
        public const string MapEnter = "fbjq";

        /// <summary>
        /// 强化
        /// </summary>
        public const string QiangHua = "qh";

        /// <summary>
        /// 引导
        /// </summary>
        public const string Guide = "gd";

        /// <summary>
        /// 特殊事件
        /// </summary>
        public const string Special = "ts";
        public const string OpenUI = "c";

    }
}
