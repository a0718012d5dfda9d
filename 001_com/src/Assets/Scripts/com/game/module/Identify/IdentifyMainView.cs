/*
 * Hosts a tabbed panel whose toggles open child views (identify, element change, compose,
 * synthesis, forging) bound to children of this panel's own prefab. Callers choose the starting
 * tab with OpenIdentifyView or OpenOtherView, which store the tab and an optional id before
 * OpenView. HandleAfterOpenView then switches the matching toggle on, and that toggle's
 * state-change handler opens the child view with the stored id and then clears it. Each handler
 * first checks an unlock rule and, if the check fails, turns the previously accepted tab back on.
 * Bag updates drive red-dot markers on the compose and forging tabs, and closing the panel closes
 * the child views and can restore the bag it was opened from.
 */
using System.Collections;
using com.game.module.fight.vo;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.net;
using Com.Game;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Com.Game.Utils;
using Assets.Scripts.com.game.module.Alchemy.Compose;
using Aliyun.OSS;
using UnityEngine;
using com.game.module.login;
using Com.Game.Module.Lottery;
using com.game.module.Alchemy.SimpleBag;

namespace  Assets.Scripts.com.game.module.Identify
{
    class IdentifyMainView : BaseView<IdentifyMainView>
    {
        /// <summary>
        /// Values start at 1; HandleAfterOpenView reads them to pick which toggle to switch on
        /// after opening.
        /// </summary>
        public enum NAVIGATION_TYPE
        {
            NAV_IDENTIFY = 1,             // 鉴定
            NAV_GAOJI_IDENTIFY,           // 高级鉴定
            NAV_ZHUANXI,                  // 装备转移数值
            NAV_ZHUANZHI,                 // 装备转移
            NAV_COMPOSE,                  // 融合
            NAV_SYNTHESIS,                // 合成
            NAV_FORGING,                  // 锻造
        }
        /// <summary>
        /// Written by OpenIdentifyView, OpenOtherView and the tab handlers. Read in
        /// HandleAfterOpenView, so it must be set before OpenView is called.
        /// </summary>
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_COMPOSE;

        // =========================== tabs =============================
        private UILabel txtTitle;
        public UIToggle chkGaojiIdentify, chkZhuanxi, chkZhuanzhi, chkCompose, chkSynthesis, chkForging;
        /// <summary>
        /// Last toggle whose unlock check passed, or the one set by delayToChangeToggle. A handler
        /// whose check fails sets it back on, so it must be assigned before any check can fail.
        /// </summary>
        private UIToggle curTab;

        private Button btn_close;

        /// <summary>
        /// Marker objects named "hhhd" under each tab toggle. Only the compose and forging markers
        /// are switched on or off in this class.
        /// </summary>
        private GameObject hhhd_menu_compose;
        private GameObject hhhd_menu_gaoji_identify;
        private GameObject hhhd_chb_menu_Synthesis;
        private GameObject hhhd_chb_menu_Forging;
        //打开打开界面时转到指定的 uid identify id Fusion Id等
        private uint openId;
        /// <summary>
        /// Set only by OpenViewCompseFromBag and cleared on every close, so a later open from
        /// elsewhere does not reshow the bag.
        /// </summary>
        private bool fromBag = false;

        //重写父类中的部分虚函数
        public override string url
        {
            get { return "UI/Identify/Identify.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Same value that onIdentifyStateChange passes to OpenLevelLimitManager.CheckOpenState.
        /// </summary>
        public override int panelID
        {
            get { return 127; }
        }

        // findchild
        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            // Closing runs HandleBeforeCloseView, which shuts every child view.
            btn_close.onClick = delegate (GameObject o) {
                CloseView();
            };

            txtTitle = FindInChild<UILabel>("title_bg/title");

            chkGaojiIdentify = FindInChild<UIToggle>("function/chb_menu_gaoji_identify");
            chkZhuanxi = FindInChild<UIToggle>("function/chb_menu_zhuanxi");
            chkZhuanzhi = FindInChild<UIToggle>("function/chb_menu_zhuanzhi");
            chkCompose = FindInChild<UIToggle>("function/chb_menu_compose");
            chkSynthesis = FindInChild<UIToggle>("function/chb_menu_Synthesis");
            chkForging = FindInChild<UIToggle>("function/chb_menu_Forging");
            hhhd_menu_compose = NGUITools.FindChild(chkCompose.gameObject, "hhhd");
            hhhd_menu_gaoji_identify = NGUITools.FindChild(chkGaojiIdentify.gameObject, "hhhd");
            hhhd_chb_menu_Synthesis = NGUITools.FindChild(chkSynthesis.gameObject, "hhhd");
            hhhd_chb_menu_Forging = NGUITools.FindChild(chkForging.gameObject, "hhhd");
            // Hiding a toggle stops clicks on it, but HandleAfterOpenView can still set its value
            // when that tab is requested.
            chkZhuanxi.SetActive(GameConfig.isFuncOpen(337));

            // Uses the same id that onForgingStateChange checks before opening the forging view.
            chkForging.SetActive(GameConfig.isFuncOpen(365)); //锻造功能 关联 功能开放

            //用当前UI中的View覆盖掉父UI中的此View
            Singleton<IdentifyView>.Instance.gameObject = FindChild("identify");
            // Child views start hidden, so only a tab handler's OpenView makes one visible.
            Singleton<IdentifyView>.Instance.gameObject.SetActive(false);

            Singleton<EquipZhuanXiView>.Instance.gameObject = FindChild("changejob");
            Singleton<EquipZhuanXiView>.Instance.gameObject.SetActive(false);
            Singleton<ComposeView>.Instance.gameObject = FindChild("Compose");
            Singleton<ComposeView>.Instance.gameObject.SetActive(false);
            Singleton<global::com.game.module.Synthesis.SynthesisView>.Instance.gameObject = FindChild("Synthesis");
            Singleton<global::com.game.module.Synthesis.SynthesisView>.Instance.gameObject.SetActive(false);
            Singleton<Assets.Scripts.com.game.module.ChangeElement.ChangeElementView>.Instance.gameObject = FindChild("changeElement");

            Singleton<Assets.Scripts.com.game.module.ChangeElement.ChangeElementView>.Instance.gameObject.SetActive(false);
            Singleton<Assets.Scripts.com.game.module.Alchemy.Forging.ForgingView>.Instance.gameObject = FindChild("ForGing");
            Singleton<Assets.Scripts.com.game.module.Alchemy.Forging.ForgingView>.Instance.gameObject.SetActive(false);
            
            // Handlers are bound after every child view object is assigned, because switching a
            // toggle on calls the child view's OpenView.
            chkGaojiIdentify.onStateChange = onGaojiIdentifyStateChange;
            chkZhuanxi.onStateChange = onZhanxiStateChange;
            chkCompose.onStateChange = onComposeStateChange;
            chkSynthesis.onStateChange = onSynthesisStateChange;
            chkForging.onStateChange = onForgingStateChange;
        }

        /// <summary>
        /// Hides the bag window while this panel is up. fromBag makes HandleBeforeCloseView show it
        /// again, and the null check covers a bag that has no GameObject.
        /// </summary>
        public void OpenViewCompseFromBag()
        {
            if (Singleton<GoodsView>.Instance.gameObject != null)
            {
                Singleton<GoodsView>.Instance.gameObject.SetActive(false);
            }
            fromBag = true;
            OpenIdentifyView(IdentifyView.IdentifyViewType.compose);
        }

        /// <summary>
        /// Maps the view type to a tab: first goes to NAV_IDENTIFY, compose goes to NAV_COMPOSE,
        /// and any other type, for example again, goes to NAV_GAOJI_IDENTIFY. With no arguments it
        /// opens on the compose tab with id 0.
        /// </summary>
        public void OpenIdentifyView(IdentifyView.IdentifyViewType type = IdentifyView.IdentifyViewType.compose,uint id = 0)
        {

            // The id waits here until the tab handler passes it to its child view and resets it to
            // 0. A plain tab click later then opens with no preselection.
            openId = id;
            if (type == IdentifyView.IdentifyViewType.first)
            {
                currentClickNavID = NAVIGATION_TYPE.NAV_IDENTIFY;
            }
            else if (type == IdentifyView.IdentifyViewType.compose)
            {
                currentClickNavID = NAVIGATION_TYPE.NAV_COMPOSE;
            }
            else
            {
                currentClickNavID = NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY;
            }

            OpenView();
        }

        /// <summary>
        /// Accepts any tab directly. NAV_IDENTIFY and NAV_ZHUANZHI have no case in
        /// HandleAfterOpenView, so no toggle is switched on for them.
        /// </summary>
        public void OpenOtherView(IdentifyMainView.NAVIGATION_TYPE NATYPE,uint id = 0)
        {
            openId = id;
            currentClickNavID = NATYPE;
            OpenView();
        }
        /// <summary>
        /// The handlers share one pattern. When a toggle turns on and its unlock check passes, they
        /// record the toggle, set the nav id, open the child view, set the title and consume
        /// openId. When the check fails, they restore the previous tab. When a toggle turns off,
        /// they close its child view.
        /// </summary>
        void onIdentifyStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(127, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_IDENTIFY;

                    Singleton<IdentifyView>.Instance.OpenView(IdentifyView.IdentifyViewType.first,openId);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_100");
                    openId = 0;
                }
                else
                {
                    // Turns the previously accepted tab back on, so the blocked tab does not
                    // remain the selected one.
                    curTab.value = true;

                }

            }
            else
            {
                
                Singleton<IdentifyView>.Instance.CloseView();
            }

        }

        void onComposeStateChange(bool state)
        {
            if (state)
            {
                // Compose and synthesis pass the same unlock id, so they unlock together.
                if (OpenLevelLimitManager.CheckOpenState((int)OPEN_LEVEL_BTN_ID.OPEN_LEVEL_BTN_ID_501, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_COMPOSE;
                    // Passes the id given by the caller so the compose view can start on that
                    // entry. It is 0 for an ordinary click.
                    Singleton<ComposeView>.Instance.OpenView(openId);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_400");
                    openId = 0;
                }
                else
                {
                    
                    curTab.value = true;
                }

            }
            else
            {
                
                Singleton<ComposeView>.Instance.CloseView();
            }

        }
        void onSynthesisStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)OPEN_LEVEL_BTN_ID.OPEN_LEVEL_BTN_ID_501, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_SYNTHESIS;
                    // The synthesis view takes no id, but openId is still reset so it cannot carry
                    // over to another tab.
                    Singleton<global::com.game.module.Synthesis.SynthesisView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_600");
                    openId = 0;
                }
                else
                {
                    
                    curTab.value = true;
                }

            }
            else
            {
                Singleton<global::com.game.module.Synthesis.SynthesisView>.Instance.CloseView();
            }

        }

        void onForgingStateChange(bool state)
        {
            if (state)
            {
                // Checks the same id that Init uses to decide whether the forging toggle is shown
                // at all.
                if (OpenLevelLimitManager.CheckOpenState(365, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_FORGING;
                    Singleton<Assets.Scripts.com.game.module.Alchemy.Forging.ForgingView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_700");
                    openId = 0;
                }
                else
                {

                    curTab.value = true;
                }

            }
            else
            {
                Singleton<Assets.Scripts.com.game.module.Alchemy.Forging.ForgingView>.Instance.CloseView();
            }

        }

        void onGaojiIdentifyStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)OPEN_LEVEL_BTN_ID.OPEN_LEVEL_BTN_ID_176, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY;
                    // Reuses IdentifyView in its again mode with any pending id. Its title key is
                    // the same one the identify handler uses.
                    Singleton<IdentifyView>.Instance.OpenView(IdentifyView.IdentifyViewType.again,openId);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_100");
                    openId = 0;
                }
                else
                {
                    curTab.value = true;
                }

            }
            else
            {
                
                Singleton<IdentifyView>.Instance.CloseView();
            }

        }

        void onZhanxiStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)OPEN_LEVEL_BTN_ID.OPEN_LEVEL_BTN_ID_337, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_ZHUANXI;
                    Singleton<Assets.Scripts.com.game.module.ChangeElement.ChangeElementView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_300");
                }
                else
                {
                    
                    curTab.value = true;

                }

            }
            else
            {
                Singleton<Assets.Scripts.com.game.module.ChangeElement.ChangeElementView>.Instance.CloseView();
            }

        }

        void onZhanzhiStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((int)OPEN_LEVEL_BTN_ID.OPEN_LEVEL_BTN_ID_187, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_ZHUANZHI;
                    Singleton<EquipZhuanZhiView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_500");
                }
                else
                {
                    curTab.value = true;
                }

            }
            else
            {
                Singleton<EquipZhuanZhiView>.Instance.CloseView();
            }

        }

        /// <summary>
        /// StartCoroutine runs the body up to the yield at once, so the toggle is set during the
        /// StartCoroutine call. The yield only ends the coroutine on the next frame.
        /// </summary>
        IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            // Set before value changes, so a failed unlock check inside the handler re-asserts
            // this same toggle instead of an older one.
            curTab = toggle;
            // Setting value to true fires the toggle's onStateChange, which opens the child view.
            toggle.value = true;
            yield return 0;
        }

        /// <summary>
        /// Closes every child view, not only the active one, so none stays open behind the panel.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            //子面板关闭
            Singleton<IdentifyView>.Instance.CloseView();
            Singleton<EquipZhuanXiView>.Instance.CloseView();
            Singleton<EquipZhuanZhiView>.Instance.CloseView();
            Singleton<ComposeView>.Instance.CloseView();
            Singleton<global::com.game.module.Synthesis.SynthesisView>.Instance.CloseView();
            Singleton<Assets.Scripts.com.game.module.Alchemy.Forging.ForgingView>.Instance.CloseView();
            Singleton<Assets.Scripts.com.game.module.ChangeElement.ChangeElementView>.Instance.CloseView();
            // Restore the bag only if this panel was opened from it and it still exists, and
            // reopen the money bar alongside it.
            if (fromBag && Singleton<GoodsView>.Instance.gameObject != null)
            {
                Singleton<GoodsView>.Instance.gameObject.SetActive(true);
                Singleton<GoodsView>.Instance.UpdateComposeTips();
                Singleton<global::com.game.module.main.MoneyView>.Instance.OpenView();
            }
            // Cleared whether or not the bag was restored.
            fromBag = false;
        }

        /// <summary>
        /// On UPDATE_EQUIP, the compose marker lights when any equipment counted three or more
        /// times in the simple bag can also pay its first cost entry. On UPDATE_GRID, the forging
        /// marker mirrors IdentifyMode.ForGingShowTip. Other codes change nothing.
        /// </summary>
        private void UpdateHhhd(object sender, int code)
        {
            if(code == Singleton<GoodsMode>.Instance.UPDATE_EQUIP)
            {
                // Reloads first, so PurpleEquipCountDic reflects the bag after the update.
                Singleton<SimpleBagView>.Instance.ReloadSimple();
                bool msg = false;
                foreach (var item in Singleton<SimpleBagView>.Instance.PurpleEquipCountDic)
                {
                    // Fewer than three copies cannot light the marker, whatever the item cost.
                    if (item.Value >= 3)
                    {
                        SysEquipVo info = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.Key);
                        // Only spend[0] is checked, read as an item id then an amount. For
                        // example, spend[0] = {2001, 5} with 6 of item 2001 in the bag gives 5 <=
                        // 6, so the marker shows. With 4 in the bag it does not.
                        int[][] spend = info.spend;

                        if (spend[0][1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)spend[0][0]))
                        {
                            msg = true;
                            // One qualifying entry is enough, so the loop stops early.
                            break;
                        }
                    }
                }
                hhhd_menu_compose.SetActive(msg);
            }
            else if (code == Singleton<GoodsMode>.Instance.UPDATE_GRID)
            {
                hhhd_chb_menu_Forging.SetActive(Singleton<IdentifyMode>.Instance.ForGingShowTip);
            }
        }   

        /// <summary>
        /// Pairs with CancelUpdateHandler. Both use the same method, so removal undoes the
        /// subscription exactly.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateHhhd;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateHhhd;
        }

        /// <summary>
        /// Repeats the marker logic from UpdateHhhd, because no data update event fires when the
        /// panel opens.
        /// </summary>
        protected override void HandleAfterOpenView()
        {

            hhhd_chb_menu_Forging.SetActive(Singleton<IdentifyMode>.Instance.ForGingShowTip);

            Singleton<SimpleBagView>.Instance.ReloadSimple();
            bool msg = false;
            foreach (var item in Singleton<SimpleBagView>.Instance.PurpleEquipCountDic)
            {
                if (item.Value >= 3)
                {
                    SysEquipVo info = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.Key);
                    int[][] spend = info.spend;

                    if (spend[0][1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)spend[0][0]))
                    {
                        msg = true;
                        break;
                    }
                }
            }
            hhhd_menu_compose.SetActive(msg);

            //用于鉴定时显示界面的选项卡，兼顾从品质生息或融合跳转过来的情况
            switch (currentClickNavID)
            {
              
                // NAV_IDENTIFY and NAV_ZHUANZHI reach the default branch, so no toggle is changed
                // for them.
                case NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY:
                    // btn_close hosts the coroutine. It runs only while that button's object is
                    // active.
                    btn_close.StartCoroutine(delayToChangeToggle(chkGaojiIdentify));
                    break;
                case NAVIGATION_TYPE.NAV_ZHUANXI:
                    btn_close.StartCoroutine(delayToChangeToggle(chkZhuanxi));
                    break;
              
                case NAVIGATION_TYPE.NAV_COMPOSE:
                    btn_close.StartCoroutine(delayToChangeToggle(chkCompose));
                    break;
                case NAVIGATION_TYPE.NAV_SYNTHESIS:
                    btn_close.StartCoroutine(delayToChangeToggle(chkSynthesis));
                    break;
                case NAVIGATION_TYPE.NAV_FORGING:
                    btn_close.StartCoroutine(delayToChangeToggle(chkForging));
                    break;
                default:
                    break;
                    
            }

        }
    }
}
