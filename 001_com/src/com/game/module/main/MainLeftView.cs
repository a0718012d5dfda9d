/*
 * Runs the left side of the main screen: a task/team panel that slides in and out, and a column of
 * feature buttons (camp, guild, personal zone, mall). Init finds the child objects and wires the
 * click and press handlers. It also passes each button's "weikaiqi" child to MainBottomRightView
 * under a numeric id. While the view is open, Update polls several singleton modes once a second
 * to show or hide the "hhhd" sprites and the team tips object. Opening the view and task or guide
 * model events all go through UpdateTaskGuideStatu, which decides whether the task navigator shows
 * its guide.
 */
using Com.Game.Module;
using Com.Game.Module.Camp;
using com.game.module.marry;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Task;
using com.game.module.test;
using Com.Game.Module.Guild;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using com.game.module.ElfAdventure;
using com.game.Public.Message;
using Com.Game.Utils;
using com.game.consts;
using com.game.module.Mall;
using UnityEngine;
using com.game.module.Guide;
using com.game.module.Task;
using com.game.module.Team;
using com.game.vo;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using Assets.Scripts.com.game.module.Love;

namespace com.game.module.main
{
    public class MainLeftView : BaseView<MainLeftView>
    {
        public bool isAutoRoad;
        private UIToggle togTask;
        private Button btnLeft;
        /// <summary>
        /// True while the task panel sits at x = 0, false while it is slid to x = -263; it starts
        /// true and only FunctionMenuSwitch flips it.
        /// </summary>
        private bool isOpen;
        private GameObject panel;
        private UIToggle togTeam;
        /// <summary>
        /// Time.time after which Update polls the modes again, so the checks run at most once per
        /// second.
        /// </summary>
        private float nextTime;
        private Button btn_camp;
        private Button btn_zongpai;
        private Button btn_personalZone;
        private Button btn_mall;

        /// <summary>
        /// "hhhd" child sprites of the buttons, hidden in Init and in HandleAfterOpenView and then
        /// driven by Update.
        /// </summary>
        public UISprite hhhd_zongpai;
        public UISprite hhhd_love;
        public UISprite hhhd_mall;
        public UISprite hhh_camp;

        private GameObject teamTips;

        public MainLeftView()
        {
            isOpen = true;
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public UIToggle TogTask { get { return togTask; } }

        GameObject task;
        GameObject container;
        protected override void Init()
        {
            task = FindChild("task");
            container = FindChild("container");

            btn_camp = FindInChild<Button>("container/btn_camp");
            btn_zongpai = FindInChild<Button>("container/btn_zongpai");
            btn_personalZone = FindInChild<Button>("container/btn_personalZone");
            btn_zongpai.onClick = GongHuiOnClick;
            btn_personalZone.onClick = PersonalZoneOnClick;
            // A campGroup of 0 shows the CampMode_300 text and stops there, so CampView is not
            // opened.
            btn_camp.onClick = (o) =>
            {
                if (MeVo.instance.campGroup == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("CampMode_300"));
                    return;
                }
                Singleton<CampView>.Instance.OpenView();
            };
            btn_mall = FindInChild<Button>("container/btn_mall");
            btn_mall.onClick = o =>
            {
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.SHOP_LIMIT_MALL);
            };

            // 165 is also the id that PersonalZoneOnClick checks through
            // OpenLevelLimitManager.CheckOpenState.
            Singleton<MainBottomRightView>.Instance.AddButton(293,btn_camp.FindChild("weikaiqi"));
            Singleton<MainBottomRightView>.Instance.AddButton(7,btn_zongpai.FindChild("weikaiqi"));
            Singleton<MainBottomRightView>.Instance.AddButton(165, btn_personalZone.FindChild("weikaiqi"));
            Singleton<MainBottomRightView>.Instance.AddButton(42, btn_mall.FindChild("weikaiqi"));

            hhhd_zongpai = FindInChild<UISprite>(btn_zongpai.gameObject, "hhhd");
            NGUITools.SetActive(hhhd_zongpai, false);
            hhhd_love = FindInChild<UISprite>(btn_personalZone.gameObject, "hhhd");
            NGUITools.SetActive(hhhd_love, false);
            hhhd_mall = FindInChild<UISprite>(btn_mall.gameObject, "hhhd");
            NGUITools.SetActive(hhhd_mall, false);
            hhh_camp = FindInChild<UISprite>(btn_camp.gameObject, "hhhd");
            NGUITools.SetActive(hhh_camp, false);

            panel = FindChild("task/panel");
            btnLeft = FindInChild<Button>(gameObject, "task/btnLeft");
            btnLeft.onClick = FunctionMenuSwitch;

            // The navigator and MainTeam are bound to their sub-panels here, so Clear,
            // HandleAfterOpenView and HandleBeforeCloseView depend on Init having run.
            Singleton<TaskNavigator>.Instance.Init(FindChild("task/panel/task"));
            Singleton<MainTeam>.Instance.gameObject = FindChild("task/panel/team");

            togTask = FindInChild<UIToggle>("task/panel/btnTask");
            // TaskView opens only when the press goes down (s true) on a toggle whose value is
            // already true. A press that selects the toggle for the first time does not open it.
            togTask.onPress = (o, s) =>
            {
                if (s && togTask.value)
                {
                    Singleton<TaskView>.Instance.OpenView(TaskView.TaskTogView.taken);
                }
            };
            togTeam = FindInChild<UIToggle>("task/panel/btnTeam");
            togTeam.onPress = (o, s) =>
                {
                    if (s && togTeam.value)
                    {
                        Singleton<TeamView>.Instance.OpenView();
                    }
                };
            teamTips = FindChild("task/panel/btnTeam/tips");

        }

        /// <summary>
        /// The task navigator is cleared before the base view's own cleanup.
        /// </summary>
        public override void Clear()
        {
            Singleton<TaskNavigator>.Instance.Clear();

            base.Clear();
        }

        /// <summary>
        /// Sends a new guild apply request, closes every open view, then starts UI guide 7.
        /// </summary>
        private void GongHuiOnClick(GameObject go)
        {
            Singleton<GuildMode>.Instance.NewApply();
            ViewManager.CloseAllView();
            UIGuideConst.openByUIGuideID(7);
        }

        private void PersonalZoneOnClick(GameObject go)
        {
            if (OpenLevelLimitManager.CheckOpenState(165, true))
            {
                Singleton<MarryLifeView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// Each call flips isOpen, turns the arrow 180 degrees to match, and tweens the panel's x
        /// over 0.2 s while keeping y and z. The clicked object is ignored, which lets Hide and
        /// Show pass null.
        /// </summary>
        private void FunctionMenuSwitch(GameObject go)
        {
            isOpen = !isOpen;
            var v3 = panel.transform.localPosition;
            btnLeft.transform.Rotate(new Vector3(0, 0, 180));
            if (isOpen)
            {
                v3.x = 0;
            }
            else
            { 
                v3.x = -263;
            }
            TweenPosition.Begin(panel, 0.2f, v3);
       }

        /// <summary>
        /// The toggle runs only when the panel is open, because calling it while collapsed would
        /// reopen it. After that the arrow button is hidden.
        /// </summary>
        public void Hide()
        {
            if (isOpen)
            {
                FunctionMenuSwitch(null);
            }
            btnLeft.SetActive(false);
        }

        /// <summary>
        /// Mirror of Hide: expands only if collapsed, then shows the arrow button again.
        /// </summary>
        public void Show()
        {
            if (!isOpen)
            {
                FunctionMenuSwitch(null);
            }
            btnLeft.SetActive(true);
        }

        public void SetActive(bool active)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
            
            // The task panel and the button column swap places over 0.5 s. With active true, the
            // task panel fades 0→1 and slides x -190→0, while the container fades 1→0 and slides
            // -55→-115; false runs both tweens in reverse.
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(task, 0, 1, 0.5f);
                var v3 = task.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(task, new Vector3(-190, v3.y, v3.z), new Vector3(0, v3.y, v3.z), 0.5f);
                TweenUtils.AddTweenAlphaComponent(container, 1, 0, 0.5f);
                v3 = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(-55, v3.y, v3.z), new Vector3(-115, v3.y, v3.z), 0.5f);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(task, 1, 0, 0.5f);
                var v3 = task.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(task, new Vector3(0, v3.y, v3.z), new Vector3(-190, v3.y, v3.z), 0.5f);
                TweenUtils.AddTweenAlphaComponent(container, 0, 1, 0.5f);
                v3 = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(-115, v3.y, v3.z), new Vector3(-55, v3.y, v3.z), 0.5f);
            }
        }

        /// <summary>
        /// The sprites are reset until the next Update poll sets them again. After 0.2 s the
        /// navigator opens and its active state follows the task toggle.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(hhhd_zongpai, false);
            NGUITools.SetActive(hhhd_love, false);
            NGUITools.SetActive(hhhd_mall, false);
            NGUITools.SetActive(hhh_camp, false);
            UpdateTaskGuideStatu();
            Singleton<MainTeam>.Instance.OpenView();

            vp_Timer.In(0.2f, () =>
            {
                Singleton<TaskNavigator>.Instance.OpenView();
                Singleton<TaskNavigator>.Instance.SetActive(togTask.value);
            });
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<MainTeam>.Instance.CloseView();
        }

        /// <summary>
        /// Cancels any pending ShowTaskGuide timer before choosing again, so repeated events do not
        /// stack calls. While GuideModel shows a guide the navigator guide is turned off; otherwise
        /// ShowTaskGuide is scheduled after 0.5 s if a main task exists.
        /// </summary>
        private void UpdateTaskGuideStatu()
        {
            TaskVo vo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            //是否开始指引
            vp_Timer.CancelAll("ShowTaskGuide");
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                Singleton<TaskNavigator>.Instance.ShowGuide(false);
            }
            else if (vo != null)
            {
                vp_Timer.In(0.5f, ShowTaskGuide);
            }
        }

        public override void Update()
        {
            if (Time.time > nextTime)
            {
                nextTime = Time.time + 1f;
                //小队
                teamTips.SetActive(Singleton<TeamMode>.Instance.IsShowApplyTips);
                //宗派
                if (MeVo.instance.Level >= 15)
                {
                    NGUITools.SetActive(hhhd_zongpai, Singleton<GuildMode>.Instance.ShowTips);
                }

                //营地小红点
                NGUITools.SetActive(hhh_camp, Singleton<ElfAdventureMode>.Instance.ShowRobTaskTips || Singleton<ElfAdventureMode>.Instance.ShowTaskTips);

                //恋爱
                NGUITools.SetActive(hhhd_love, Singleton<GoodsMode>.Instance.HavLove_Strength_Stone&&Singleton<MarryRingMode>.Instance.HaveRingCanStrength()
                    || (Singleton<GoodsMode>.Instance.HavLoveGoods100800 && Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId) != null)
                    || (Singleton<LoveMode>.Instance.ShowRewardTips || Singleton<LoveMode>.Instance.isLoveCopyTips) 
                    || Singleton<MarrySeek.MarrySeekMode>.Instance.HasNewFans);
                
            }
        }

        /// <summary>
        /// Only at level 15 or below. The guide shows when the pet is not flying and the welcome
        /// view is not open, and is hidden otherwise.
        /// </summary>
        public void ShowTaskGuide()
        {
            //是否开始指引
            if (MeVo.instance.Level <= 15)
            {
                Singleton<TaskNavigator>.Instance.ShowGuide(!Singleton<MainTopRightView>.Instance.PetFlying && !Singleton<WelcomeView>.Instance.IsOpened);
            }
        }

        /// <summary>
        /// Both handlers are removed again in CancelUpdateHandler; the two must stay paired.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated += TaskDataUpdate;
            Singleton<GuideModel>.Instance.dataUpdated += GuideDataUpdate;
        }

        public override void  CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= TaskDataUpdate;
            Singleton<GuideModel>.Instance.dataUpdated -= GuideDataUpdate;
        }

        /// <summary>
        /// Code 7 clicks the main task in the navigator after 0.6 s; code 6 re-runs the guide
        /// decision. Every other code is ignored.
        /// </summary>
        private void TaskDataUpdate(object sender, int code)
        {
            switch (code)
            {
                //追加任务
                case 7:
                    vp_Timer.In(0.6f, () =>
                    {
                        Singleton<TaskNavigator>.Instance.OnClickTask(TaskType.Main);
                    }); 
                    break;
                //刷新任务
                case 6:
                    UpdateTaskGuideStatu();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only code 1 re-runs the guide decision.
        /// </summary>
        private void GuideDataUpdate(object sender, int code)
        {
            switch (code)
            {
                //指引插入任务下一步
                case 1:
                    UpdateTaskGuideStatu();
                    break;
                default:
                    break;
            }
        }

    }
}
