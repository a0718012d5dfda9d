/*
 * Runs a drop-down panel of feature buttons laid out in a grid on the main screen. Init finds the
 * buttons under "grid", wires click handlers for three of them and hides their red-dot sprites.
 * Each time the panel opens, each of those three buttons is shown only when its feature passes two
 * open checks, and the grid is then laid out again. OpenHdOrGnView toggles the panel and installs
 * a global click handler that closes it when the player clicks elsewhere. While open, the panel
 * hides parts of MainTopLeftView and GlobalBuffView and restores them on close, and Update
 * refreshes the red dots once per second.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.WaBao;
using Com.Game.Module.Arena;
using Com.Game.Module.Role;
using Com.Game.Module.TopList;
using Com.Game.Module.Trump;
using com.game.module.Achievement;
using com.game.module.Alchemy.Medicine;
using com.game.module.Contract;
using com.game.module.Love;
using com.game.module.Mall;
using com.game.module.PrimordialSpirit;
using com.game.module.SkillViewNew;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.main
{

    public class MainTopGongNengView : BaseView<MainTopGongNengView>
    {
        //图鉴
        public Button btn_bossTj = null;
        //契约
        public Button btn_qiyue = null;
        //药领取
        public Button btn_medicine = null;
        //挖宝按钮
        public Button btn_wabao = null;

        /// <summary>
        /// Of these red-dot sprites, Init looks up only hhhd_bossBook, hhhd_qiyue and
        /// hhhd_medicine, each from the "hhhd" child of its button, and Update toggles only those
        /// three.
        /// </summary>
        private UISprite hhhd_bossBook;
        private UISprite hhhd_qiyue;
        private UISprite hhhd_medicine;
        private UISprite hhhd_achievement;
        private UISprite hhhd_Skill;
        private UISprite hhhd_Zongpai;
        private UISprite hhhd_Fabao;
        private UISprite hhhd_Mount;
        private UISprite hhhd_Qianghua;
        private UISprite hhhd_PaiMai;
        private UISprite hhhd_Bag;
        private UISprite hhh_PersonalZone;
        private UISprite hhhd_role;

        private UIGrid grid;

        /// <summary>
        /// Filled once in Init and read by setBtnStatus.
        /// </summary>
        private List<Button> list_allBtn = new List<Button>();

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("grid");

            // GetComponentsInChildren with no argument skips inactive objects, so this list holds
            // only the grid buttons that are active when Init runs.
            list_allBtn.AddRange(grid.gameObject.GetComponentsInChildren<Button>());
            btn_bossTj = FindInChild<Button>("grid/btn_bosstj");
            btn_qiyue = FindInChild<Button>("grid/btn_qiyue");
            btn_medicine = FindInChild<Button>("grid/btn_medicine");

            // Plain assignment replaces any handler already stored in onClick instead of adding to
            // it.
            btn_bossTj.onClick = bosstjIconOnClick;
            btn_qiyue.onClick = qiYueIconOnClick;
            btn_medicine.onClick = medicineOnClick;

            hhhd_bossBook = FindInChild<UISprite>("grid/btn_bosstj/hhhd");
            // The dots start hidden and stay hidden until the first Update pass decides whether
            // they should show.
            NGUITools.SetActive(hhhd_bossBook, false);

            hhhd_qiyue = FindInChild<UISprite>("grid/btn_qiyue/hhhd");
            NGUITools.SetActive(hhhd_qiyue, false);

            hhhd_medicine = FindInChild<UISprite>("grid/btn_medicine/hhhd");
            NGUITools.SetActive(hhhd_medicine, false);
        }

        protected override void HandleAfterOpenView()
        {
            gameObject.SetActive(true);
            // A button shows only when both the open-level check and the config flag pass for the
            // same id. Id 185 is checked again in Update, so the boss-book dot can only appear
            // when this button can too.
            btn_bossTj.SetActive(OpenLevelLimitManager.CheckOpenState(185, false) && GameConfig.isFuncOpen(185));
            btn_qiyue.SetActive(OpenLevelLimitManager.CheckOpenState(373, false) && GameConfig.isFuncOpen(373));
            btn_medicine.SetActive(OpenLevelLimitManager.CheckOpenState(374, false) && GameConfig.isFuncOpen(374));
            // Runs after the buttons are toggled, so the grid lays itself out again using
            // whichever buttons are now active.
            grid.Reposition();
        }

        protected override void HandleBeforeCloseView()
        {
            gameObject.SetActive(false);
        }

        private void bosstjIconOnClick(GameObject go)
        {
            BossBookView.Instance.OpenView();
        }

        private void MrifOnClick(GameObject go)
        {
            // Each of these shortcut handlers closes every open view first, so the target view
            // opens on its own.
            ViewManager.CloseAllView();
            UIGuideConst.openByUIGuideID(58, null);
        }

        private void BagOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            GoodsView.Instance.OpenView(GoodsMode.BagCategory.Item);
        }

        private void GongHuiOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            UIGuideConst.openByUIGuideID(7, null);
        }

        private void FabaoOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            TrumpView.Instance.OpenView(false);
        }

        private void MountOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            MountView.Instance.OpenView(1, 1, false);
        }

        private void PaiMaiOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            AuctionView.Instance.OpenView(1);
        }

        private void SkillOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            SkillNewView.Instance.OpenView(SkillViewType.Normal);
        }

        private void ShangChengOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            MallShopView.Instance.OpenView(MallShopView.OpenType.Limit, com.game.consts.StoreShopConst.StoreType.STORE_TYPE_TIMELIMIT);
        }

        private void AlchemyOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            // The navigation id is set before OpenView, so the view opens on that tab.
            AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            AlchemyView.Instance.OpenView();
        }

        private void PaiHangOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            TopListView.Instance.OpenView();
        }

        private void YingXiongBOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            ArenaView.Instance.OpenArenaMainView();
        }

        private void WabaoClick(GameObject go)
        {
            // Sends a request instead of opening a view directly.
            DiggerModle.Instance.Request67_2();
        }

        // 召唤情缘
        private void CallLoveClick(GameObject go)
        {
            LoveControl.Instance.CallLover();
        }

        // 情缘界面
        private void PersonalZoneOnClick(GameObject go)
        {
            LoveView.Instance.OpenView();
        }

        private void renWuIconOnClick(GameObject go)
        {
            RoleView.Instance.OpenView();
        }

        // 契约界面
        private void qiYueIconOnClick(GameObject go)
        {
            PracticeMainView.Instance.OpenView(PracticeViewType.Contract);
        }

        // 药界面
        private void medicineOnClick(GameObject go)
        {
            PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
        }

        private void achievementOnClick(GameObject go)
        {
            AchievementView.Instance.OpenView();
        }

        /// <summary>
        /// Shows or hides every button collected in list_allBtn. It does not reposition the grid
        /// afterwards.
        /// </summary>
        private void setBtnStatus(bool state)
        {
            for (int i = 0; i < list_allBtn.Count; i++)
                list_allBtn[i].SetActive(state);
        }

        /// <summary>
        /// When isHideAll is true, the panel closes and the method returns early, so
        /// UpdateButtonOpenStatus is not called. Otherwise it toggles on IsOpened. The open branch
        /// also turns on MainTopRightView's mask and registers GlobalClickHandler, which is what
        /// later closes the panel on an outside click.
        /// </summary>
        public void OpenHdOrGnView(bool isHideAll = false)
        {
            if (isHideAll)
            {
                MainTopGongNengView.Instance.CloseView();
                return;
            }
            else
            {
                if (IsOpened)
                    MainTopGongNengView.Instance.CloseView();
                else
                {
                    MainTopGongNengView.Instance.OpenView();
                    MainTopRightView.Instance.mask.SetActive(true);
                    UICamera.SetUIGlobalClickHandler(GlobalClickHandler);
                }
            }
            MainTopRightView.Instance.UpdateButtonOpenStatus();
        }

        private void GlobalClickHandler(GameObject obj)
        {
            // A click on a button that sits directly in the grid keeps the panel open. The handler
            // is registered again through vp_Timer with zero delay instead of inline, which moves
            // the call out of the current click dispatch.
            if (obj.transform.parent == grid.transform)
            {
                vp_Timer.In(0.0f, () =>
                {
                    UICamera.SetUIGlobalClickHandler(GlobalClickHandler);
                });
            }
            else if (obj == MainTopLeftView.Instance.btn_head.gameObject)
            {
                //do nothing
            }
            else
            {
                // Any other click hides the mask and calls OpenHdOrGnView(false). Because the
                // panel is open, that call takes the close branch.
                MainTopRightView.Instance.mask.SetActive(false);
                OpenHdOrGnView(false);
            }
        }

        public override void OpenView()
        {
            // After the base open, this hides btnBianQiang, closes GlobalBuffView and hides the
            // Juese display. CloseView undoes each step. Every step is skipped when its reference
            // is null.
            base.OpenView();
            if (MainTopLeftView.Instance.btnBianQiang != null)
                MainTopLeftView.Instance.btnBianQiang.SetActive(false);
            if (GlobalBuffView.Instance.gameObject != null)
                GlobalBuffView.Instance.CloseView();
            if (MainTopLeftView.Instance.gameObject != null)
                MainTopLeftView.Instance.ShowJuese(false);
        }
        public override void CloseView()
        {
            base.CloseView();
            // This shows btnBianQiang again, after OpenView hid it.
            if (MainTopLeftView.Instance.btnBianQiang != null)
                MainTopLeftView.Instance.btnBianQiang.SetActive(true);
            if (GlobalBuffView.Instance.gameObject != null)
                GlobalBuffView.Instance.OpenView();
            if (MainTopLeftView.Instance.gameObject != null)
                MainTopLeftView.Instance.ShowJuese(true);
        }

        /// <summary>
        /// Opens or closes the panel without touching the mask or the global click handler, then
        /// refreshes MainTopRightView's button states as OpenHdOrGnView does.
        /// </summary>
        public void ShowView(bool bOpen)
        {
            if (bOpen)
                OpenView();
            else
                CloseView();
            MainTopRightView.Instance.UpdateButtonOpenStatus();
        }

        /// <summary>
        /// Throttles the red-dot refresh. It starts at 0, so the first Update refreshes at once. If
        /// a refresh runs at Time.time 5.3, the next one waits until Time.time passes 6.3.
        /// </summary>
        private float nextShowTipsTime = 0;
        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                // Only the boss-book dot also needs function 185 to be open. The other two dots
                // follow only their mode's ShowTips flag.
                NGUITools.SetActive(hhhd_bossBook, BossBookMode.Instance.ShowTips && GameConfig.isFuncOpen(185));//图鉴红点刷新
                NGUITools.SetActive(hhhd_qiyue, ContractMode.Instance.ShowTips);//契约红点刷新
                NGUITools.SetActive(hhhd_medicine, MedicineMode.Instance.ShowTips);//药领取
            }
        }
    }
}
