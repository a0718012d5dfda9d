/*
 * Battle side panel for team dungeon and dream demon maps, with a task tab and a team tab. TryOpen
 * chooses the mode from MapParser and opens or closes the view. Init wires the collapse button and
 * hands the task node to TeamTaskNavigator and the team node to MainTeamDungeon. Opening or
 * closing this view also opens or closes MainTeamDungeon. In dream mode the task tab is hidden
 * after a short delay; otherwise the task tab is selected and the navigator opened. Hide, Show and
 * SetActive slide the panel in or out with tweens.
 */
using Assets.Scripts.com.game.module.Task;
using com.game.module.battle;
using com.game.module.Guide;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.TeamDungeon;
using UnityEngine;
using XLua;

namespace com.game.module.TeamDungeon
{
    [Hotfix]
    public class TeamDungeonTaskView : BaseView<TeamDungeonTaskView>, BattleViewNode, IView
    {
        public bool isAutoRoad = false;
        private Button btnLeft;
        /// <summary>
        /// Starts true, so the first call to FunctionMenuSwitch collapses the panel.
        /// </summary>
        private bool isOpen = true;
        private GameObject panel;

        private GameObject teamTask;
        /// <summary>
        /// Set in TryOpen before OpenView, because HandleAfterOpenView reads it to lay out the
        /// tabs.
        /// </summary>
        private bool isDream = false;

        private UIToggle togTask;
        private UIToggle togTeam;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override void Clear()
        {
            Singleton<TaskNavigator>.Instance.Clear();
            base.Clear();
        }

        /// <summary>
        /// 收缩展开左侧菜单
        /// </summary>
        private void FunctionMenuSwitch(GameObject go)
        {
            // Flips the state and rotates the arrow button half a turn. It then tweens the panel
            // over 0.2 s to x 0 when open or x -263 when collapsed, keeping y and z.
            isOpen = !isOpen;
            Vector3 pos = panel.transform.localPosition;
            btnLeft.transform.Rotate(new Vector3(0, 0, 180));
            if (isOpen)
            {
                pos.x = 0;
            }
            else
            {
                pos.x = -263;
            }

            TweenPosition.Begin(panel, 0.2f, pos);
        }

        public void Hide()
        {
            // Collapses only when expanded, since FunctionMenuSwitch toggles and would otherwise
            // expand the panel.
            if (isOpen)
            {
                FunctionMenuSwitch(null);
            }
            btnLeft.SetActive(false);
        }

        public bool TryOpen(BattleView battle)
        {
            // Team dungeon is checked before dream demon, and only the team dungeon turns on half
            // AI for the local player. Any other map closes the view and returns false.
            if (MapParser.Instance.isTeamDungeon)
            {
                isDream = false;
                OpenView();
                AppMap.Instance.me.Controller.AiController.SetHalfAi(true);
                return true;
            }
            else if (MapParser.Instance.isDreamDemon)
            {
                isDream = true;
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        public void Show()
        {
            // Counterpart of Hide: expands only when collapsed, then shows the button.
            if (!isOpen)
            {
                FunctionMenuSwitch(null);
            }
            btnLeft.SetActive(true);
        }

        protected override void Init()
        {
            teamTask = FindChild("teamTask");
            panel = FindChild("teamTask/panel");
            btnLeft = NGUITools.FindInChild<Button>(gameObject, "teamTask/btnLeft");
            btnLeft.onClick = FunctionMenuSwitch;

            Singleton<TeamTaskNavigator>.Instance.Init(FindChild("teamTask/panel/task"));
            // MainTeamDungeon uses this child as its root object instead of loading its own.
            Singleton<MainTeamDungeon>.Instance.gameObject = FindChild("teamTask/panel/team");

            this.togTask = this.FindInChild<UIToggle>("teamTask/panel/btnTask");
            this.togTeam = this.FindInChild<UIToggle>("teamTask/panel/btnTeam");

            // Opens TeamView only when the team toggle is pressed down while already selected.
            this.togTeam.onPress = (o, s) =>
            {
                if (s)
                {
                    if (this.togTeam.value)
                    {
                        Singleton<com.game.module.Team.TeamView>.Instance.OpenView();
                    }
                }
            };

        }
        protected override void HandleAfterOpenView()
        {
            Singleton<MainTeamDungeon>.Instance.OpenView();
            // Dream mode: after 0.2 s, hides the task tab and navigator, moves the team tab to x
            // -7 and shows the team panel.
            if (isDream)
            {
                vp_Timer.In(0.2f, () =>
                {
                    togTask.SetActive(false);
                    togTeam.gameObject.transform.localPosition = new Vector3(-7, 51.3f);
                    Singleton<TeamTaskNavigator>.Instance.SetActive(false);
                    Singleton<MainTeamDungeon>.Instance.gameObject.SetActive(true);

                });
            }
            else
            {
                // Normal mode selects the task tab now. After 0.2 s it opens the navigator, shows
                // it according to the toggle value and puts the team tab at x 57.8.
                togTask.value = true;
                vp_Timer.In(0.2f, () =>
                {
                    Singleton<TeamTaskNavigator>.Instance.OpenView();
                    Singleton<TeamTaskNavigator>.Instance.SetActive(togTask.value);
                    togTask.SetActive(true);
                    togTeam.gameObject.transform.localPosition = new Vector3(57.8f, 51.3f);
                });
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Pairs with the MainTeamDungeon.OpenView call in HandleAfterOpenView.
            Singleton<MainTeamDungeon>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated += TaskDataUpdate;
            Singleton<GuideModel>.Instance.dataUpdated += GuideDataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= TaskDataUpdate;
            Singleton<GuideModel>.Instance.dataUpdated -= GuideDataUpdate;
        }

        private void TaskDataUpdate(object sender, int code)
        {
            // TaskModel code 7 triggers a main-task click 0.6 s later; other codes are ignored.
            if (code == 7)
            {
                vp_Timer.In(0.6f, () =>
                {
                    Singleton<TaskNavigator>.Instance.OnClickTask(TaskType.Main);
                });

            }
        }

        private void GuideDataUpdate(object sender, int code)
        {
        }

        /// <summary>
        /// 展开或者收起
        /// </summary>
        public void SetActive(bool active)
        {
            // Tweens teamTask between x -160 and x 85 over 0.5 s, keeping its current y and z.
            // Active slides from -160 to 85, and inactive does the reverse.
            if (active)
            {
                Vector3 startPos = teamTask.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(teamTask, new Vector3(-160, startPos.y, startPos.z), new Vector3(85, startPos.y, startPos.z), 0.5f, true);
            }
            else
            {
                Vector3 startPos = teamTask.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(teamTask, new Vector3(85, startPos.y, startPos.z), new Vector3(-160, startPos.y, startPos.z), 0.5f, true);
            }
        }
    }
}
