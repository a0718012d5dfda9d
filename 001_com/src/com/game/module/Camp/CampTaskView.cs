/*
 * Camp-war HUD panel with a collapsible task list, a description tab and a revive countdown.
 * TryOpen opens it only on camp-war maps and closes it elsewhere. Init wires the collapse button
 * and two tab toggles, and hands child objects to the CampTaskNavigator, CampDescView and
 * CampTaskDescView singletons, which HandleAfterOpenView opens after a short delay. Update runs
 * roughly once a second to count down the revive and calls ReLife(4) when it reaches zero.
 */
using UnityEngine;
using com.game;
using com.game.module.battle;
using com.game.module.Guide;
using com.game.module.Task;
using com.game.module.test;

namespace Com.Game.Module.Camp
{
    public class CampTaskView : BaseView<CampTaskView>, BattleViewNode, IView
    {
        public bool isAutoRoad;
        private Button btnLeft;
        /// <summary>
        /// Starts true, matching the panel at x 0; FunctionMenuSwitch flips this flag and the arrow
        /// rotation together, so the two stay in step only if every toggle goes through it.
        /// </summary>
        private bool isOpen = true;
        private GameObject panel;
        private GameObject campTask;
        private UIToggle togTask;
        private UIToggle togDesc;
        private UILabel lab_reviveTime;
        private int reviveTime;
        /// <summary>
        /// Starting at -1 lets the first Update pass its one-second check at once.
        /// </summary>
        private float lastTime = -1f;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override void Clear()
        {
			
			
            // Clears the TaskNavigator singleton in the Task module, not CampTaskNavigator.
            Singleton<Assets.Scripts.com.game.module.Task.TaskNavigator>.Instance.Clear();
            base.Clear();
        }

        /// <summary>
        /// Each call rotates the arrow 180 degrees and tweens the panel over 0.2 s to x 0 when
        /// opening or x -263 when collapsing; go is unused, so Hide and Show pass null.
        /// </summary>
        private void FunctionMenuSwitch(GameObject go)
        {
			
			
            this.isOpen = !this.isOpen;
            Vector3 localPosition = this.panel.transform.localPosition;
            this.btnLeft.transform.Rotate(new Vector3(0f, 0f, 180f));
            if (this.isOpen)
            {
				
				
                localPosition.x = 0f;
            }
            else
            {
				
				
                localPosition.x = -263f;
            }
            TweenPosition.Begin(this.panel, 0.2f, localPosition);
        }

        public void Hide()
        {
			
			
            // Collapses only when open, so repeated Hide calls do not reopen the panel.
            if (this.isOpen)
            {
                this.FunctionMenuSwitch(null);
            }
            this.btnLeft.SetActive(false);
        }

        public bool TryOpen(BattleView battle)
        {
			
			
            if (MapParser.Instance.IsCampWarMap)
            {
				
				
                base.OpenView();
                return true;
            }
			
			
            this.CloseView();
            return false;
        }

        public void Show()
        {
			
			
            if (!this.isOpen)
            {
                this.FunctionMenuSwitch(null);
            }
            this.btnLeft.SetActive(true);
        }

        protected override void Init()
        {
			
			
            this.campTask = this.FindChild("campTask");
            this.panel = this.FindChild("campTask/panel");
            this.btnLeft = NGUITools.FindInChild<Button>(this.gameObject, "campTask/btnLeft");
            this.btnLeft.onClick = new UIWidgetContainer.VoidDelegate(this.FunctionMenuSwitch);
            // CampTaskNavigator.Init also registers its data events here, before any OpenView.
            Singleton<CampTaskNavigator>.Instance.Init(this.FindChild("campTask/panel/task"));
            this.togTask = this.FindInChild<UIToggle>("campTask/panel/btnTask");
            this.togDesc = this.FindInChild<UIToggle>("campTask/panel/btnDesc");
            this.togDesc.onStateChange = new UIToggle.OnStateChange(this.OnDescStateChange);
            this.togTask.onStateChange = new UIToggle.OnStateChange(this.OnTaskStateChange);
            Singleton<CampDescView>.Instance.gameObject = this.FindChild("campTask/panel/desc");
            Singleton<CampTaskDescView>.Instance.gameObject = this.FindChild("campTask/panel/task/desc");

            // The revive label belongs to MainView, so that view must already be loaded when Init
            // runs.
            this.lab_reviveTime = Singleton<com.game.module.main.MainView>.Instance.FindInChild<UILabel>("revive");
        }

        private void OnDescStateChange(bool b)
        {
			
			
            if (b)
            {
                // Opening the description waits 0.1 s; closing it happens at once.
                vp_Timer.In(0.1f, delegate
                {
                    Singleton<CampDescView>.Instance.OpenView();
                }, null);
            }
            else
            {
                Singleton<CampDescView>.Instance.CloseView();
            }
        }

        private void OnTaskStateChange(bool b)
        {
			
			
            // The lambda captures b, so each toggle change applies its own state 0.1 s later.
            vp_Timer.In(0.1f, delegate
            {
                Singleton<CampTaskNavigator>.Instance.SetActive(b);
            }, null);
        }

        protected override void HandleAfterOpenView()
        {
			
			
            // Setting the toggle fires OnTaskStateChange; after 0.2 s the navigator rebuilds its
            // rows and takes the toggle value at that moment.
            this.togTask.value = true;
            vp_Timer.In(0.2f, delegate
            {
                Singleton<CampTaskNavigator>.Instance.OpenView();
                Singleton<CampTaskDescView>.Instance.OpenView();
                Singleton<CampTaskNavigator>.Instance.SetActive(this.togTask.value);
            }, null);
        }

        protected override void HandleBeforeCloseView()
        {
			
			
            NGUITools.SetActive(this.lab_reviveTime, false);
        }

        public override void RegisterUpdateHandler()
        {
			
			
            TaskModel.Instance.dataUpdated += new DataUpateHandler(this.TaskDataUpdate);
            GuideModel.Instance.dataUpdated += new DataUpateHandler(this.GuideDataUpdate);
        }

        public override void CancelUpdateHandler()
        {
			
			
            TaskModel.Instance.dataUpdated -= new DataUpateHandler(this.TaskDataUpdate);
            GuideModel.Instance.dataUpdated -= new DataUpateHandler(this.GuideDataUpdate);
        }

        private void TaskDataUpdate(object sender, int code)
        {
			
			
            // Code 7 from TaskModel triggers a click on the main task 0.6 s later.
            if (code == 7)
            {
                vp_Timer.In(0.6f, delegate
                {
					Singleton<Assets.Scripts.com.game.module.Task.TaskNavigator>.Instance.OnClickTask(TaskType.Main);
                }, null);
            }
        }

        private void GuideDataUpdate(object sender, int code)
        {
			
			
            if (code != 1)
            {
                return;
            }
        }

        public void SetActive(bool active)
        {
			
			
            // Slides the panel over 0.5 s between x -160 and x 85, keeping y and z; true slides it
            // in to 85.
            if (active)
            {
                Vector3 localPosition = this.campTask.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.campTask, new Vector3(-160f, localPosition.y, localPosition.z), new Vector3(85f, localPosition.y, localPosition.z), 0.5f, true);
            }
            else
            {
                Vector3 localPosition2 = this.campTask.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.campTask, new Vector3(85f, localPosition2.y, localPosition2.z), new Vector3(-160f, localPosition2.y, localPosition2.z), 0.5f, true);
            }
        }

        public void Revive()
        {
			
			
            this.reviveTime = 6;
        }

        public override void Update()
        {
			
			
            // Ticks only when more than a second has passed since the last tick, so timing depends
            // on how often Update runs. Example: after Revive sets 6, the label shows 5, 4, 3, 2
            // and 1; on the next tick it hits 0, the label is hidden and ReLife(4) is called.
            if (Time.time - this.lastTime > 1f)
            {
                this.lastTime = Time.time;
                if (this.reviveTime > 0)
                {
                    NGUITools.SetActive(this.lab_reviveTime, true);
                    this.reviveTime--;
                    this.lab_reviveTime.text = this.reviveTime + LanguageManager.GetWord("BossTipsView_700");
                    if (this.reviveTime == 0)
                    {
                        NGUITools.SetActive(this.lab_reviveTime, false);
                        Singleton<Com.Game.Module.Role.RoleMode>.Instance.ReLife(4);
                    }
                }
            }
        }
    }
}
