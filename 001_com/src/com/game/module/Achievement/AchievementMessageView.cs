/*
 * Shows a short popup when an achievement is reached, with popups queued in a list shared with
 * AchievementMode. Show only stores the text and icon, which are applied in HandleAfterOpenView,
 * so Show must be called before the view opens. On opening, the popup slides down and fades in,
 * then removes the head of the queue. After 1.5 seconds it fades and slides back while opening the
 * next queued popup, and half a second later it closes itself.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.Achievement
{
	public class AchievementMessageView : BaseView<AchievementMessageView>
	{
        /// <summary>
        /// This field is static, so every popup uses the same panel depth.
        /// </summary>
        public static int Index = 900000;

        private UILabel _name;
        private UILabel _condition;
        private UISprite _icon;
		private UIPanel _panel;

        private GameObject container;
        private string name;
        private string condition;
        private uint icon;

        /// <summary>
        /// Opening slides the container from upPos to downPos, 84 units lower, and closing reverses
        /// the move.
        /// </summary>
        private Vector3 upPos = new Vector3(0, 0, 0);
        private Vector3 downPos = new Vector3(0, -84, 0);
        /// <summary>
        /// This flag makes the fade-out sequence run only once per instance.
        /// </summary>
        private bool isAutoClose = true;

        private List<AchievementMessageView> messageList;
        public AchievementMessageView() : base()
        {
            // The list is the same object that AchievementMode holds, so removals here change its
            // queue.
            messageList = Singleton<AchievementMode>.Instance.messageList;
        }

        #region implemented abstract members of BaseView

        public override string url
        {
            get { return "UI/Achievement/AchievementMessageView.assetbundle"; }
        }

        // 所属顶层
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            container = FindChild("container");

			_name = this.FindInChild<UILabel>("container/name");
			_condition = this.FindInChild<UILabel>("container/condition");
			_icon = this.FindInChild<UISprite>("container/icon");

            _panel = gameObject.transform.GetComponent<UIPanel>();
        }

        public void Show(string name, string condition, uint icon)
        {
            this.name = name;
            this.condition = condition;
            this.icon = icon;
        }

        public override void Update()
        { }

        #endregion

        protected override void HandleAfterOpenView()
        {
            SetDepth();

            // 添加滑动tween
            TweenUtils.AddTweenPositionComponent(container, upPos, downPos);

            _name.text = name;
            _condition.text = condition;
            _icon.SetItemIcon(icon);

            // 添加alpha tween
            TweenUtils.AddTweenAlphaComponent(container, 0, 1);

            // Removes the head of the queue, taken to be this popup, so that MyCloseView later
            // opens the next entry at index 0.
            messageList.RemoveAt(0);

            // 计时
            vp_Timer.In(1.5f, MyCloseView);
        }

        private void VpTimerCallBack()
        {
            // The view may already be gone after the delay, so CloseView is called only while its
            // object still exists.
            if (gameObject != null)
            {
                CloseView();
            }
        }

        private void MyCloseView()
        {
            if (isAutoClose && gameObject != null)
            {
                isAutoClose = false;
                TweenUtils.AddTweenAlphaComponent(container, 1, 0);
                TweenUtils.AddTweenPositionComponent(container, downPos, upPos);
                vp_Timer.In(0.5f, VpTimerCallBack);

                // The next popup opens as this one starts fading, so for the last half second the
                // two overlap at the same depth.
                if (messageList.Count > 0)
                {
                    messageList[0].OpenView();
                }
            }
        }

		/// <summary>
		/// 设置深度
		/// </summary>
		private void SetDepth()
		{
			_panel.depth = Index ;
		}
    }
}
