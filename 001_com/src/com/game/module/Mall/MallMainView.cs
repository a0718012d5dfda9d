/*
 * Hosts the mall window's recharge tabs. Init finds the first-pay and pay toggles, clones the pay
 * toggle into a second pay tab, maps each shown pay toggle to a payment mode code in modeDic and
 * picks the starting tab from openType. HandleAfterOpenView publishes the pay tab's mode through
 * the static currSelectPayMode, opens or refreshes PayView and wires the three toggles to
 * onToggleChange, which switches the title and PayView as tabs change. MallMode updates refresh
 * the first-pay tip and close the window on the reward update, and closing may hand off to a gift
 * or limited-shop popup.
 */
namespace com.game.module.Mall {
    using Com.Game.Module.Activity;
    using Com.Game.Module.GoodsLimitsShop;
    using Com.Game.Module.RechangeAdd;
    using com.game.consts;
    using com.game.data;
    using com.game.utils;
    using com.game.Public.Message;
    using com.game.module.test;
    using com.game.module.login;
    using Proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class MallMainView : BaseView<MallMainView> {
        private Button btn_close;
        public UIToggle btn_pay;
        public UIToggle btn_firstpay;
        public UIToggle btn_otherPay;
        private UIGrid grid;
        private UILabel labTitle;
        private UISprite hhhd_firstpay;
        /// <summary>
        /// Set by OpenView or PaySelectViewOpenPay before the base open and read by Init to pick
        /// the starting tab.
        /// </summary>
        private OpenType openType = OpenType.FirstPay;
        /// <summary>
        /// Maps each active pay toggle to the payment mode code that becomes currSelectPayMode when
        /// that tab is chosen.
        /// </summary>
        private Dictionary<UIToggle, int> modeDic = new Dictionary<UIToggle, int>();

        /// <summary>
        /// Static, so the mode code of the selected pay tab can be read without an instance; it is
        /// set on open and on each pay tab switch.
        /// </summary>
        public static int currSelectPayMode;

        public override string url {
            get {
                return "UI/Mall/MallView.assetbundle";
            }
        }

        public override ViewLayer layerType {
            get {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney {
            get {
                return true;
            }
        }

        public override bool isDestroy {
            get {
                return true;
            }
        }

        public override void Destroy() {
            Singleton<PayView>.Instance.Clear();
        }

        protected override void Init() {
            btn_close = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
            btn_firstpay = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_menu_firstpay");
            btn_pay = NGUITools.FindInChild<UIToggle>(grid.gameObject, "1btn_menu_chongzhi");
            btn_pay.SetActive(false);

            // btn_otherPay is a copy of the pay toggle added under the same parent and relabelled
            // with MallMainView_400 and MallMainView_500; it stays hidden unless initPayTab shows
            // it.
            btn_otherPay = NGUITools.AddChild(btn_pay.transform.parent.gameObject, btn_pay.gameObject).GetComponent<UIToggle>();
            btn_otherPay.FindInChild<UILabel>("hightlight/label").text = LanguageManager.GetWord("MallMainView_400");
            btn_otherPay.FindInChild<UILabel>("background/label").text = LanguageManager.GetWord("MallMainView_500");

            labTitle = this.FindInChild<UILabel>("bg/title_bg/title");
            hhhd_firstpay = NGUITools.FindInChild<UISprite>(btn_firstpay.gameObject, "hhhd");
            hhhd_firstpay.SetActive(false);
            
            // PayView renders into this view's pay child, so it gets that root here before any tab
            // opens it.
            Singleton<PayView>.Instance.gameObject = FindChild("pay");
            btn_pay.SetActive(Singleton<LoginMode>.Instance.PaymentOpened);

            // initPayTab sets the visibility of both pay toggles itself and fills modeDic, which
            // HandleAfterOpenView reads for btn_pay.
            initPayTab();

            // FirstPay selects the first-pay tab only when it is active in the hierarchy and
            // otherwise marks the pay tab to start active; Pay and onlyPay select the pay tab
            // directly.
            switch (openType) {
                case OpenType.FirstPay:
                    if (btn_firstpay.gameObject.activeInHierarchy) { // 首充
                        btn_firstpay.value = true;
                    } else {
                        btn_pay.startsActive = true;
                    }
                    break;
                case OpenType.Pay: // 常规充值
                case OpenType.onlyPay: // 充值标签
                    btn_pay.value = true;
                    break;
            }

            //屏蔽功能
            btn_pay.SetActive(false);
            btn_firstpay.SetActive(false);

            // Re-lays out the grid after the toggles above were shown and hidden.
            grid.Reposition();
        }

        /// <summary>
        /// Writes the same text to every UILabel under the first-pay toggle.
        /// </summary>
        public void SetFirstPayText (string text) {
            var labels = btn_firstpay.GetComponentsInChildren<UILabel>();
            foreach (var label in labels) {
                label.text = text;
            }
        }

        /// <summary>
        /// Only when Money_Pay_MODE is 1000 does G_PAY_MODE decide: Contain_Other shows both tabs
        /// mapped to 1000 and 1200, NORMAL maps the pay tab to 1000 and ONLY_OTHER maps it to 1200.
        /// Any other Money_Pay_MODE maps the pay tab to that value itself. Dictionary.Add throws on
        /// a key already present, so this relies on running once per modeDic.
        /// </summary>
        private void initPayTab() {
            btn_pay.SetActive(false);
            btn_otherPay.SetActive(false);

            if (GameConfig.Money_Pay_MODE == 1000) {
                // ***特殊渠道 GameConfig.G_PAY_MODE *** START
                switch (GameConfig.G_PAY_MODE) {
                    case GOOGLE_PAY_MODE.Contain_Other:
                        btn_pay.SetActive(true);
                        btn_otherPay.SetActive(true);
                        modeDic.Add(btn_pay, GameConfig.Money_Pay_MODE);
                        modeDic.Add(btn_otherPay, 1200);
                        break;
                    case GOOGLE_PAY_MODE.NORMAL:
                        btn_pay.SetActive(true);
                        modeDic.Add(btn_pay, 1000);
                        break;
                    case GOOGLE_PAY_MODE.ONLY_OTHER:
                        btn_pay.SetActive(true);
                        modeDic.Add(btn_pay, 1200);
                        break;
                }
                // ***特殊渠道 GameConfig.G_PAY_MODE *** END
            } else {
                btn_pay.SetActive(true);
                modeDic.Add(btn_pay, GameConfig.Money_Pay_MODE);
            }
        }

        /// <summary>
        /// The first-pay tip sprite is shown only while the first-pay status is CANGET.
        /// </summary>
        public void ShowTips () {
            hhhd_firstpay.SetActive(Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET);
        }

        protected override void HandleAfterOpenView() {
            btn_close.onClick = this.onCloseClick;
            labTitle.text = LanguageManager.GetWord("MallMainView_100");
            // This lookup throws if initPayTab left btn_pay without an entry, as with a G_PAY_MODE
            // value outside the three handled cases.
            currSelectPayMode = modeDic[btn_pay]; 
            // PayView is opened the first time and only refreshed afterwards, the same pattern
            // onToggleChange uses.
            if (!Singleton<PayView>.Instance.IsOpened) {
                Singleton<PayView>.Instance.OpenView();
            }
            else {
                Singleton<PayView>.Instance.updateView();
            }

            btn_pay.onStateChange = this.onToggleChange;
            btn_firstpay.onStateChange = this.onToggleChange;
            btn_otherPay.onStateChange = this.onToggleChange;

            // When isGetFirstPay is 3 the first-pay tab is hidden and the grid re-laid out before
            // pay is selected, so no gap is left in the menu.
            if (Singleton<MallMode>.Instance.isGetFirstPay == 3) {
                btn_firstpay.SetActive(false);
                grid.Reposition();
                btn_pay.value = true;
            }
            // The pay tab is selected again after a 0.1 second vp_Timer delay rather than at once.
            if (Singleton<MallMode>.Instance.isPay) {
                vp_Timer.In(0.1f, () => {
                    btn_pay.value = true;
                });
            }
            
            ShowTips();
        }

        /// <summary>
        /// Clears MallMode.isPay and closes PayView before the base close, so the next opening
        /// starts without the pay flag.
        /// </summary>
        public override void CloseView() {
            Singleton<MallMode>.Instance.isPay = false;
            Singleton<PayView>.Instance.CloseView();
            base.CloseView();
        }

        public override void RegisterUpdateHandler() {
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler() {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code) {
            // Both first-pay reward and info updates refresh the tip; only the reward update also
            // closes the window.
            if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD || code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO) {
                ShowTips();
            }
            if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD) { // 领奖更新
                CloseView();
            }
        }

        /// <summary>
        /// Notifies RechangeAddMode with UPDATEMODEL and closes the window before choosing a
        /// follow-up popup. A pending first hundred-gift, when hundredGift exists, takes priority:
        /// its flag is cleared, the limited-shop popup is barred and the gift view opens, returning
        /// before IsPay is reset. Otherwise the limited shop opens once when canShow and IsPay are
        /// both set, and IsPay is then cleared.
        /// </summary>
        private void onCloseClick(GameObject go) {
            Singleton<RechangeAddMode>.Instance.DataUpdate(RechangeAddMode.UPDATEMODEL);
            this.CloseView();
            // 如果有充值相关的优惠礼包活动 关闭充值界面直接弹出优惠礼包框
            if (Singleton<ActivityMode>.Instance.firsthundredGift 
                && Singleton<ActivityMode>.Instance.hundredGift != null) {
                // 关闭充值的礼包的自动弹窗
                Singleton<GoodsLimitsShopMode>.Instance.canShow = false;
                Singleton<ActivityMode>.Instance.firsthundredGift = false;
                Singleton<HundredGiftView>.Instance.OpenView();
                return;
            }
            if (Singleton<GoodsLimitsShopMode>.Instance.canShow && Singleton<MallMode>.Instance.IsPay) {//直接打开限时礼包界面
                Singleton<GoodsLimitsShopView>.Instance.OpenView();
                Singleton<GoodsLimitsShopMode>.Instance.canShow = false;
            }
            Singleton<MallMode>.Instance.IsPay = false;
        }

        /// <summary>
        /// Acts only when a toggle turns on and uses UIToggle.current to tell which one; either pay
        /// tab sets its own mode code and shows PayView, while the first-pay tab changes the title
        /// and closes PayView.
        /// </summary>
        private void onToggleChange (bool state) {
            if (state) {
                if (UIToggle.current == btn_pay || UIToggle.current == btn_otherPay) {
                    labTitle.text = LanguageManager.GetWord("MallMainView_100");
                    currSelectPayMode = modeDic[UIToggle.current];
                    if (!Singleton<PayView>.Instance.IsOpened) {
                        Singleton<PayView>.Instance.OpenView();
                    }
                    else {
                        Singleton<PayView>.Instance.updateView();
                    }
                }
                else if (UIToggle.current == btn_firstpay) {
                    labTitle.text = LanguageManager.GetWord("MallMainView_200");
                    Singleton<PayView>.Instance.CloseView();
                }
            }
        }

        public void OpenView (OpenType openType) {
            // While m_InitalInfo exists and fewer than three entries are done, a first-pay request
            // opens InitalChargeView instead and this window stays closed.
            if (openType == OpenType.FirstPay && Singleton<MallMode>.Instance.m_InitalInfo != null && Singleton<MallMode>.Instance.m_InitalInfo.done.Count < 3) {
                // 首充
                Singleton<InitalChargeView>.Instance.OpenView();
                return;
            }
            this.openType = openType;
            base.OpenView();
        }

        /// <summary>
        /// Forces the Pay open type and opens directly, skipping the InitalChargeView redirect that
        /// OpenView applies to FirstPay.
        /// </summary>
        public void PaySelectViewOpenPay () {
            openType = OpenType.Pay;
            base.OpenView();
        }

        /// <summary>
        /// Pay is 0, FirstPay 1 and onlyPay 2; Init treats Pay and onlyPay alike.
        /// </summary>
        public enum OpenType {
            Pay = 0,
            FirstPay,
            onlyPay,
        }
    }
}
