/*
 * The main trump window, a middle-layer city view with two tabs: advance and trump list. In Init,
 * each tab's page is a singleton sub-view whose gameObject is assigned from a child. OpenView
 * stores the tab choice, the full-UI flag and isPointShow before opening. HandleAfterOpenView then
 * selects a tab, which triggers onFunChange to open one page and close the other. The advance tab
 * is refused while there is no advance info or its level is 0. Update refreshes the two tab tip
 * markers at most once per second. Closing clears both pages, the list view and the shared skill
 * tooltip.
 */
using Com.Game.Module.Main;
namespace Com.Game.Module.Trump
{
    using com.game.Public.Message;
    using com.game.consts;
    using com.game.data;
    using com.game.module.Task;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using UnityEngine;

    internal class TrumpView : BaseView<TrumpView>
    {
        /// <summary>
        /// The default is 1, which selects the advance tab; only 2 selects the trump tab.
        /// </summary>
        private int MainType = 1;
        /// <summary>
        /// Passed to TrumpNewListView.TryOpenView when the trump tab is turned on.
        /// </summary>
        private int subType = 1;
        private bool _isFullUI;
        public EventDelegate.Callback UpdateCallback;
        private UIToggle tag_advance;
        private UIToggle tag_trump;
        private GameObject hhhd_advance;
        private GameObject hhhd_trump;
        public bool isPointShow;
        /// <summary>
        /// The Time.time at which tips next refresh. It starts at 0, so the first Update refreshes
        /// at once.
        /// </summary>
        private float CheckTipsTime;

        protected override void Init()
        {
            // TrumpListView is bound to the list and tooltip children here. It is closed in
            // HandleBeforeCloseView and cleared in Destroy.
            Singleton<TrumpListView>.Instance.gameObject = NGUITools.FindChild(this.gameObject, "trumplist");
            Singleton<TrumpListView>.Instance.tipGo = NGUITools.FindChild(this.gameObject, "tips/skillTips");
            NGUITools.FindChild(this.gameObject, "tips").SetActive(true);
            this.FindInChild<Button>("btn_close").onClick = o => this.CloseView();
            this.tag_advance = this.FindInChild<UIToggle>("function/advance");
            this.tag_trump = this.FindInChild<UIToggle>("function/pet");
            UIToggle toggle = this.tag_advance;
            // Both toggles share one handler, which uses UIToggle.current to tell which one fired.
            toggle.onStateChange = this.tag_trump.onStateChange = new UIToggle.OnStateChange(this.onFunChange);
            this.hhhd_advance = NGUITools.FindChild(this.tag_advance.gameObject, "tips");
            this.hhhd_trump = NGUITools.FindChild(this.tag_trump.gameObject, "tips");
            this.hhhd_advance.SetActive(false);
            this.hhhd_trump.SetActive(false);
            Singleton<TrumpAdvanceView>.Instance.gameObject = base.FindChild("Advance");
            Singleton<TrumpNewListView>.Instance.gameObject = base.FindChild("trump");
            // Must run after the two marker objects are found, because UpdateTips writes to them.
            this.UpdateTips();
        }

        private void onFunChange(bool t)
        {
            // A toggle turning off is ignored, so only the toggle being turned on does any work.
            if (t)
            {
                if (UIToggle.current == this.tag_advance)
                {
                    // With no advance info or level 0, a message is shown and the selection moves
                    // to the trump tab instead.
                    if ((Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo == null) || (Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl == 0))
                    {
                        MessageManager.Show(LanguageManager.GetWord("RoleView_3000", new string[0]), MessageManager.ShowType.NORMAL);
                        this.tag_trump.value = true;
                    }
                    else
                    {
                        Singleton<TrumpAdvanceView>.Instance.OpenView();
                        Singleton<TrumpNewListView>.Instance.CloseView();
                    }
                }
                else if (UIToggle.current == this.tag_trump)
                {
                    Singleton<TrumpNewListView>.Instance.TryOpenView(this.subType);
                    Singleton<TrumpAdvanceView>.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// The values are stored before base.OpenView so that HandleAfterOpenView can use them. For
        /// example, OpenView(false, 2, 3) selects the trump tab, which passes 3 to TryOpenView.
        /// </summary>
        public void OpenView(bool isFullUI = false, int MainType = 1, int SubType = 1, bool isPointShow = false)
        {
            this.MainType = MainType;
            this.subType = SubType;
            this._isFullUI = isFullUI;
            this.isPointShow = isPointShow;
            base.OpenView();
        }

        /// <summary>
        /// Both pages are closed and cleared before the base view closes.
        /// </summary>
        public override void CloseView()
        {
            Singleton<TrumpAdvanceView>.Instance.CloseView();
            Singleton<TrumpAdvanceView>.Instance.Clear();
            Singleton<TrumpNewListView>.Instance.CloseView();
            Singleton<TrumpNewListView>.Instance.Clear();
            base.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Any MainType other than 2, including the default of 1, selects the advance tab.
            if (this.MainType == 2)
            {
                this.tag_trump.value = true;
            }
            else
            {
                this.tag_advance.value = true;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            TrumpSkillTips.Instance.clear();
            Singleton<TrumpListView>.Instance.CloseView();
            // Reset so the next opening starts from false unless the caller passes true again.
            this.isPointShow = false;
        }

        public Button GetGuideButton()
        {
            return null;
        }

        /// <summary>
        /// Only id 0xc7 gets an offset of -52; every other id gets 0.
        /// </summary>
        public static int ModelDisplayYOffset(uint id)
        {
            if (id == 0xc7)
            {
                return -52;
            }
            return 0;
        }

        /// <summary>
        /// Ids 200 and 0xc9 return 1.5; all other ids, including 0x67 and 0xc0, return 1.
        /// </summary>
        public static float ModelDisplayScale(uint id)
        {
            if ((id == 0x67) || (id == 0xc0))
            {
                return 1f;
            }
            if ((id == 200) || (id == 0xc9))
            {
                return 1.5f;
            }
            return 1f;
        }

        public override void Update()
        {
            // Throttles the tip checks. For example, at Time.time 10.3 with CheckTipsTime 10.0,
            // tips refresh and the next refresh is at 11.3.
            if (this.CheckTipsTime < Time.time)
            {
                this.CheckTipsTime = Time.time + 1f;
                this.UpdateTips();
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            TrumpSkillTips.Instance.clear();
            Singleton<TrumpListView>.Instance.Clear();
        }

        public void UpdateTips()
        {
            // Each marker is shown exactly when its check returns true.
            this.hhhd_advance.SetActive(Singleton<TrumpMode>.Instance.CheckTrumpAdvanceTips());
            this.hhhd_trump.SetActive(TrumpLogic.checkNeedTips());
        }

        public override string url
        {
            get
            {
                return "UI/Trump/TrumpView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 4;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// Reflects the flag passed to the most recent OpenView call; it is false by default.
        /// </summary>
        public override bool IsFullUI
        {
            get
            {
                return this._isFullUI;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
