/*
 * Hosts two sub-views, the achievement overview and the title list, on its "overview" and "title"
 * child objects and switches between them with two menu toggles. Init binds each sub-view to its
 * child before opening it, Update polls AchievementMode's tip flags once a second for the toggle
 * badges, and closing this panel closes both sub-views first.
 */
using System.Runtime.Remoting;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.utils;

namespace com.game.module.Achievement
{
    public class AchievementView : BaseView<AchievementView>
    {
        public UIToggle tog_title;
        public UIToggle tog_view;
        public GameObject tips_view;
        public GameObject tips_title;

        /// <summary>
        /// Next time the tip badges are refreshed; Update returns early until then.
        /// </summary>
        private float nextTime;

        public override string url
        {
            get
            {
                return "UI/Achievement/AchievementView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get
            {
                return 226;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
             CloseView();

            };
            // Each sub-view's gameObject is set before OpenView, since the sub-view looks up its
            // widgets under that object.
            Singleton<AchievementOverview>.Instance.gameObject = FindChild("overview");
            Singleton<AchievementOverview>.Instance.OpenView();
            Singleton<AchievementTitleView>.Instance.gameObject = FindChild("title");
            Singleton<AchievementTitleView>.Instance.OpenView();
            tog_title = FindInChild<UIToggle>("menu/tog_title");
            tog_title.onStateChange = OnTitle;
            tog_view = FindInChild<UIToggle>("menu/tog_view");
            tog_view.onStateChange = OnOverview;
            tips_view = FindChild("menu/tog_view/tips");
            tips_title = FindChild("menu/tog_title/tips");
        }

        public override void Update()
        {
            if (Time.time < nextTime)
            {
                return;
            }

            // Throttles the badge refresh to once per second rather than every frame.
            nextTime = Time.time + 1;
            tips_view.SetActive(Singleton<AchievementMode>.Instance.isViewTips);
            tips_title.SetActive(Singleton<AchievementMode>.Instance.isTitleTips);
        }

        void OnOverview(bool state)
        {
            Singleton<AchievementOverview>.Instance.gameObject.SetActive(state);
        }

        void OnTitle(bool state)
        {
            Singleton<AchievementTitleView>.Instance.gameObject.SetActive(state);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<AchievementTitleView>.Instance.CloseView();
            Singleton<AchievementOverview>.Instance.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            if (Singleton<AchievementMode>.Instance.isViewTips)
            {
                // When overview tips are pending, the overview toggle is selected after a 0.03 s
                // delay rather than at once.
                vp_Timer.In(0.03f, delegate ()
                {
                    tog_view.value = true;
                });
            }
        }
    }
}
