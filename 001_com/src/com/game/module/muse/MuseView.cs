/*
 * Runs a tabbed window with three toggle tabs: muse, star league and list. Each tab opens some
 * child sub-views and closes others. OpenView records which tab to start on and an optional name
 * before the base class opens the window. HandleAfterOpenView then selects that tab and runs the
 * shared tab handler directly. Tab switches are locked by canChange for half a second, and a
 * switch refused during that time puts the previous tab back on. Closing the window refreshes the
 * tab badge, clears isApply and closes the sub-views that belong to the muse tab.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Chat;
namespace com.game.module.muse
{
    public class MuseView : BaseView<MuseView>
    {
        //===================== UI控件 =================================//
        //--  Mid --//
        public UIToggle tog_muse;
        public UIToggle tog_star;
        public UIToggle tog_list;
        private Button btn_close;

        /// <summary>
        /// 菜单按钮是否可点击
        /// </summary>
        public bool canChange = true;

        /// <summary>
        /// Badge under the muse tab, set by UpdateTips.
        /// </summary>
        private GameObject muse_tips;

        public enum OpenType
        {
            List,
            Muse,
        }

        public override string url
        {
            get { return "UI/Muse/MuseView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool IsShowMoney
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Chooses which toggle OpenViewHelper turns on when the window opens.
        /// </summary>
        private OpenType openType;
        /// <summary>
        /// Name passed to OpenView; an empty string means no lookup by name.
        /// </summary>
        private string findBy = string.Empty;

        #region UI初始化

        protected override void Init()
        {
            //右上角关闭按钮
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject o)
            {
                base.CloseView();
            };

            tog_muse = FindInChild<UIToggle>("function/menu_h");
            tog_star = FindInChild<UIToggle>("function/menu_d");
            tog_list = FindInChild<UIToggle>("function/menu_n");

            // All three toggles share one handler, which tells them apart by comparing
            // UIToggle.current with each toggle.
            tog_muse.onStateChange = tog_star.onStateChange = tog_list.onStateChange = OnStateChange;

            // Binds the window's child objects to the singleton sub-views, so the tab handler and
            // HandleBeforeCloseView can open and close them.
            Singleton<MuseStartView>.Instance.gameObject = FindChild("startMuse");
            Singleton<MuseStarsLeageView>.Instance.gameObject = FindChild("starsLeagueView");
            Singleton<MuseChooseView>.Instance.gameObject = FindChild("chooseMuse");
            Singleton<MuseSuccessView>.Instance.gameObject = FindChild("knightSuccess");
            Singleton<MuseGivingView>.Instance.gameObject = FindChild("givingView");
            Singleton<MuseCheckView>.Instance.gameObject = FindChild("checkMuseView");

            muse_tips = FindChild("function/menu_h/tips");
        }
        #endregion

        protected override void HandleAfterOpenView()
        {
            // OpenViewHelper must run first, because OnStateChange reads the UIToggle.current
            // value it sets to decide which tab's content to show.
            OpenViewHelper();
            OnStateChange(true);

            // The muse list is refreshed only when the window was opened without a name. findBy is
            // cleared afterwards, but only after OnStateChange has used it for the list tab.
            if (findBy == string.Empty)
            {
                Singleton<MuseMode>.Instance.RefreshMuseList();
            }

            findBy = string.Empty;
        }

        public void OpenView(OpenType openType = OpenType.Muse, string findBy = "")
        {
            this.findBy = findBy;
            this.openType = openType;

            // With a name, MuseMode gets both the name and its id, and the name must be a key in
            // ChatMode's nameToIdDic.
            if (findBy != string.Empty)
            {
                Singleton<MuseMode>.Instance.museName = findBy;
                Singleton<MuseMode>.Instance.museID = Singleton<ChatMode>.Instance.nameToIdDic[findBy];
            }

            // Resetting checkMuseID to 0 makes the muse tab skip its first branch unless something
            // sets the value again before the tab runs.
            Singleton<MuseMode>.Instance.checkMuseID = 0;
            base.OpenView();
        }

        private void OpenViewHelper()
        {
            // OpenType has only these two values, so one of the two toggles is always selected
            // here.
            switch (openType)
            {
                case OpenType.List:
                    tog_list.value = true;
                    UIToggle.current = tog_list;
                    break;
                case OpenType.Muse:
                    tog_muse.value = true;
                    UIToggle.current = tog_muse;
                    break;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            UpdateTips();

            //刷新选王数据
            Singleton<MuseMode>.Instance.isApply = false;

            //关闭入选界面和选王界面
            Singleton<MuseStartView>.Instance.CloseView();
            Singleton<MuseSuccessView>.Instance.CloseView();
            Singleton<MuseChooseView>.Instance.CloseView();
        }

        public void UpdateTips()
        {
            // The badge shows when either the gift-log check or the apply check reports something
            // pending.
            muse_tips.SetActive((Singleton<MuseMode>.Instance.CheckGiftLogTips() || Singleton<MuseMode>.Instance.CheckApplyTips()) ? true : false);
        }

        /// <summary>
        /// 恢复菜单按钮可点击
        /// </summary>
        public void SetCanChange()
        {
            // Called by the timer 0.5 s after an accepted switch, which unlocks the tabs again.
            if (!canChange)
            {
                canChange = true;
            }
        }

        /// <summary>
        /// Toggle of the last accepted switch, turned back on when a switch arrives while the tabs
        /// are locked.
        /// </summary>
        private UIToggle current;

        /// <summary>
        /// 切换按钮的响应事件
        /// </summary>
        /// <param name="change"></param>
        private void OnStateChange(bool change)
        {
            // Only a toggle turning on is handled; events for a toggle turning off do nothing.
            if (change)
            {
                if (canChange)
                {
                    current = UIToggle.current;
                    canChange = false;
                    // Pending SetCanChange timers are cancelled before a new one is scheduled, so
                    // rapid switches leave just one unlock pending.
                    vp_Timer.CancelAll("SetCanChange");
                    vp_Timer.In(0.5f, SetCanChange);

                    // The muse tab tries its branches in order: checkMuseID, then museID, then
                    // museState 3, which shows the player's own info by MeVo.instance.Id. For
                    // example, with both ids 0 and museState 3, the success view opens for the
                    // player. With both ids 0 and museState at most 2, the pass reward is
                    // refreshed and the success view is closed.
                    if (UIToggle.current == tog_muse)
                    {
                        Singleton<MuseStarsLeageView>.Instance.CloseView();
                        Singleton<MuseChooseView>.Instance.CloseView();
                        if (Singleton<MuseMode>.Instance.checkMuseID != 0)
                        {
                            Singleton<MuseMode>.Instance.RefreshMuseInfo(Singleton<MuseMode>.Instance.checkMuseID);
                            Singleton<MuseSuccessView>.Instance.OpenView();
                        }
                        else if (Singleton<MuseMode>.Instance.museID != 0)
                        {
                            Singleton<MuseMode>.Instance.RefreshMuseInfo(Singleton<MuseMode>.Instance.museID);
                            Singleton<MuseSuccessView>.Instance.OpenView();
                        }
                        else if (Singleton<MuseMode>.Instance.museState == 3)
                        {
                            Singleton<MuseSuccessView>.Instance.OpenView();
                            Singleton<MuseMode>.Instance.RefreshMuseInfo(MeVo.instance.Id);
                        }
                        else if (Singleton<MuseMode>.Instance.museName != string.Empty && Singleton<MuseMode>.Instance.museID != 0)
                        {
                            Singleton<MuseMode>.Instance.RefreshMuseInfo(Singleton<MuseMode>.Instance.museID);
                            Singleton<MuseSuccessView>.Instance.OpenView();
                            Singleton<MuseMode>.Instance.museID = 0;
                        }
                        else if (Singleton<MuseMode>.Instance.museID == 0 && Singleton<MuseMode>.Instance.museState <= 2)
                        {
                            Singleton<MuseMode>.Instance.RefreshPassReward();
                            if (Singleton<MuseSuccessView>.Instance.IsOpened) Singleton<MuseSuccessView>.Instance.CloseView();
                        }
                    }
                    else if (UIToggle.current == tog_star)
                    {
                        //星王联赛
                        Singleton<MuseStartView>.Instance.CloseView();
                        Singleton<MuseSuccessView>.Instance.CloseView();
                        Singleton<MuseChooseView>.Instance.CloseView();
                        Singleton<MuseMode>.Instance.RefreshLastWeekRank(1);
                        Singleton<MuseStarsLeageView>.Instance.OpenView();
                        // openType is assigned after OpenView has been called.
                        Singleton<MuseStarsLeageView>.Instance.openType = MuseStarsLeageView.OpenType.Muse;
                    }
                    else if (UIToggle.current == tog_list)
                    {
                        //主播列表

                        Singleton<MuseStartView>.Instance.CloseView();
                        Singleton<MuseSuccessView>.Instance.CloseView();
                        Singleton<MuseStarsLeageView>.Instance.CloseView();
                        // findBy is still set at this point when the window was opened by name, so
                        // the choose view receives that name.
                        Singleton<MuseChooseView>.Instance.OpenTheView(findBy);

                    }
                }
                else if (canChange == false)
                {
                    // A switch made during the 0.5 s lock is undone by turning the previously
                    // accepted toggle back on.
                    current.value = true;
                }
            }
        }

    }
}
