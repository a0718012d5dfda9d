/*
 * Runs the copy screen. Init binds three child panels to their singleton views and hides them. The
 * public open methods record which mode was asked for before opening, so the after-open hook can
 * either pass the chosen copy id to CopyPointMode or open the point-selection panel. Closing
 * resets the money flag, closes two subpanels, clears the fast-fight lock and returns to selection
 * mode.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using UnityEngine.UI;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.data;
using Com.Game.Module.Copy;


namespace Com.Game.Module.Copy
{
    public class CopyView : BaseView<CopyView>
    {
        public bool _isShowMoney = true;

        private bool openDetailsView = false;
        private uint copyId = 0;

        private CopyType copyType;

        private bool _showArrow = true;

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        public override string url
        {
            get { return "UI/Copy/CopyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsShowMoney
        {
            get { return _isShowMoney; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 280; }
        }

        protected override void Init()
        {
            // Each singleton panel gets its child object here, before anything calls its OpenView
            // or Clear, and starts hidden.
            Singleton<CopyPointView>.Instance.gameObject = FindChild("CopyPointView");
            Singleton<FastFightView>.Instance.gameObject = FindChild("FastFightView");
            Singleton<StarRewardView>.Instance.gameObject = FindChild("StarRewardView");

            Singleton<CopyPointView>.Instance.gameObject.SetActive(false);
            Singleton<FastFightView>.Instance.gameObject.SetActive(false);
            Singleton<StarRewardView>.Instance.gameObject.SetActive(false);
        }

        public override void Destroy()
        {
            // Each singleton panel's state is cleared along with this view's own teardown.
            base.Destroy();
            Singleton<FastFightView>.Instance.Clear();
            Singleton<CopyPointView>.Instance.Clear();
            Singleton<StarRewardView>.Instance.Clear();
        }

        public override void OpenView()
        {
            // When the view is already shown, base.OpenView is skipped, but the fields set by the
            // caller are still updated.
            if (IsOpened)
                return;
            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // Reads the mode set by an open method: details mode only hands copyId to
            // CopyPointMode, and the other mode opens the selection panel.
            if (openDetailsView)
            {
                Singleton<CopyPointMode>.Instance.selectedCopyPoint = copyId;
            }
            else
            {
                Singleton<CopyPointView>.Instance.OpenView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Restores the defaults, so the next open starts in selection mode with money shown,
            // whichever mode was used last.
            _isShowMoney = true;
            Singleton<FastFightView>.Instance.CloseView();
            Singleton<CopyPointView>.Instance.CloseView();
            FastFightView.lockItemId = 0;
            openDetailsView = false;
        }

        public void OpenCopyPointView(uint _copyId, bool showArrow = true)
        {
            // Fields must be set before OpenView, because the after-open step reads
            // openDetailsView and copyId.
            openDetailsView = false;
            copyId = _copyId;
            _showArrow = showArrow;
            OpenView();
        }

        /// <summary>
        /// 打开关卡选择
        /// </summary>
        public void OpenCopyPointView(CopyType _copyType = CopyType.Common)
        {
            openDetailsView = false;
            copyType = _copyType;
            // Resets copyId to 0, so a value from an earlier call is not carried over.
            copyId = 0;
            _showArrow = true;
            OpenView();
        }

        /// <summary>
        /// 打开详细界面
        /// </summary>
        public void OpenCopyDetailsView(uint _copyId)
        {
            openDetailsView = true;
            copyId = _copyId;
            OpenView();
        }
    }
}
