/*
 * Hosts the mall screen as a tabbed shell: five toggles switch between the MallView singleton,
 * which shows the item, limit, bind and VIP shops, and the ConversionView singleton for the
 * exchange tab. Callers use an OpenView overload, OpenLimitView or OpenPushGoods to store the
 * starting tab, subType, conversion store type and optional callback around base.OpenView.
 * HandleAfterOpenView then turns on the matching toggle and, for pushed goods, opens the buy
 * popup. Every method and property first checks its static XLua DelegateBridge and, when one is
 * set, hands the whole call to it instead of running the C# body. In TW_CHECK function mode only
 * the item tab is shown and every open request is forced to it.
 */
namespace com.game.module.Mall
{
    using Assets.Scripts.com.game.module.RedTower;
    using com.game.consts;
    using com.game.module.test;
    using UnityEngine;
    using XLua;

    public class MallShopView : BaseView<MallShopView>
    {
        public UIToggle btn_item;
        public UIToggle btn_limit;
        public UIToggle btn_bind;
        public UIToggle btn_dh;
        public UIToggle btn_vip;
        /// <summary>
        /// Starting tab read by HandleAfterOpenView; each open method overwrites it before
        /// base.OpenView.
        /// </summary>
        private OpenType openType = OpenType.Item;
        /// <summary>
        /// Store type passed to ConversionView when the exchange toggle turns on; OpenPushGoods
        /// sets SHOPTYPE_VIP_NEW, the other open paths reset it to PVPDUEL or take it from their
        /// argument.
        /// </summary>
        private StoreShopConst.StoreType ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
        /// <summary>
        /// Consumed once: onToggleChange copies it to MallMode and resets it to 1. For example,
        /// OpenLimitView(3) makes the first tab selection use 3, and any later tab switch uses 1.
        /// </summary>
        private byte subType = 1;
        /// <summary>
        /// Set only by the first OpenView overload; the close button uses it to bring the
        /// RedTowerView back.
        /// </summary>
        private bool isredtowerview;
        private UISprite bind_hhhd;
        private UISprite vip_hhhd;
        /// <summary>
        /// One-shot flag set by OpenPushGoods and cleared in HandleAfterOpenView as soon as it is
        /// seen.
        /// </summary>
        public bool isPushGoods;
        public OpenShopViewCallBack openShopViewcallback;
        /// <summary>
        /// One static bridge per member; a non-null value replaces that member's body. The three
        /// OpenView overloads use the fields numbered 0, 1 and 2 in declaration order.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_IsShowMoney;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_get_panelID;
        private static DelegateBridge __Hotfix0_get_IsOpen;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_DataUpdated;
        private static DelegateBridge __Hotfix0_Destroy;
        private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static DelegateBridge __Hotfix0_onToggleChange;
        private static DelegateBridge __Hotfix0_onConversionChage;
        private static DelegateBridge __Hotfix0_OpenLimitView;
        private static DelegateBridge __Hotfix0_OpenView;
        private static DelegateBridge __Hotfix0_OpenPushGoods;
        private static DelegateBridge __Hotfix1_OpenView;
        private static DelegateBridge __Hotfix2_OpenView;

        /// <summary>
        /// Apart from the bridge call nothing runs here, so fields keep their initializer values:
        /// Item tab, subType 1, PVPDUEL store type.
        /// </summary>
        public MallShopView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        /// <summary>
        /// Pairs with RegisterUpdateHandler; the new delegate built from the same method and target
        /// compares equal, so the -= removes the earlier subscription.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_CancelUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                Singleton<MallMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            }
        }

        /// <summary>
        /// Handler subscribed to MallMode.dataUpdated; without a bridge it does nothing.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            DelegateBridge bridge = __Hotfix0_DataUpdated;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp44(this, sender, code);
            }
        }

        /// <summary>
        /// Clears both child views and MallMode's left item list before base.Destroy, so a later
        /// open starts from empty lists.
        /// </summary>
        public override void Destroy()
        {
            DelegateBridge bridge = __Hotfix0_Destroy;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                Singleton<ConversionView>.Instance.Clear();
                Singleton<MallView>.Instance.Clear();
                Singleton<MallMode>.Instance.list_leftItem.Clear();
                base.Destroy();
            }
        }

        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Declared up front and filled only in the push goods branch below.
                PCustomDataType.PLimitGoods gs;
                Singleton<MallMode>.Instance.CheckVipRedPoint();
                Singleton<MallMode>.Instance.IsChangeList = false;
                // Only these five values turn a toggle on; other values, such as None, Vip_new or
                // ActivityGiftBag, leave every toggle as it was.
                if (this.openType == OpenType.Item)
                {
                    this.btn_item.value = true;
                }
                else if (this.openType == OpenType.Limit)
                {
                    this.btn_limit.value = true;
                }
                else if (this.openType == OpenType.BindDiamond)
                {
                    this.btn_bind.value = true;
                }
                else if (this.openType == OpenType.Conversion)
                {
                    this.btn_dh.value = true;
                }
                else if (this.openType == OpenType.VIP)
                {
                    this.btn_vip.value = true;
                }
                if (this.isPushGoods)
                {
                    this.isPushGoods = false;
                    // Looks up the pushed item by the page and ID held in MallMode; when it is not
                    // found, the flag is already cleared and no popup opens.
                    gs = Singleton<MallMode>.Instance.GetLimitGoods(Singleton<MallMode>.Instance.PushGoodsPage, Singleton<MallMode>.Instance.PushGoodsID);
                    if (gs != null)
                    {
                        Singleton<MallView>.Instance.buyView.OpenView(gs, Singleton<MallMode>.Instance.PushGoodsPage);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the buy popup first, then the exchange and mall views, and only then runs the
        /// base close logic.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            DelegateBridge bridge = __Hotfix0_HandleBeforeCloseView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                Singleton<MallView>.Instance.buyView.CloseView();
                Singleton<ConversionView>.Instance.CloseView();
                Singleton<MallView>.Instance.CloseView();
                base.HandleBeforeCloseView();
            }
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // Closing also restores RedTowerView when this screen was opened with
                // isredtowerview set, refreshing its count before reactivating it.
                base.gameObject.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) {
                    this.CloseView();
                    if (this.isredtowerview)
                    {
                        Singleton<RedTowerView>.Instance.UpdateNum();
                        Singleton<RedTowerView>.Instance.gameObject.SetActive(true);
                    }
                };
                // Toggles are found by child path; the digit prefixes in the names match the tab
                // order in the grid.
                this.btn_item = base.gameObject.FindInChild<UIToggle>("function/grid/0btn_menu_item");
                this.btn_limit = base.gameObject.FindInChild<UIToggle>("function/grid/1btn_menu_limit");
                this.btn_bind = base.gameObject.FindInChild<UIToggle>("function/grid/2btn_menu_bind");
                // Marker sprites on the bind and VIP tabs start hidden.
                this.bind_hhhd = this.FindInChild<UISprite>("function/grid/2btn_menu_bind/hhhd");
                this.bind_hhhd.SetActive(false);
                this.btn_dh = base.gameObject.FindInChild<UIToggle>("function/grid/3btn_menu_duihuan");
                this.btn_vip = base.gameObject.FindInChild<UIToggle>("function/grid/4btn_menu_vip");
                this.vip_hhhd = this.FindInChild<UISprite>("function/grid/4btn_menu_vip/hhhd");
                this.vip_hhhd.SetActive(false);
                // Binds the MallView and ConversionView singletons to child objects of this prefab
                // and hides both until a tab selection shows one.
                Singleton<MallView>.Instance.gameObject = base.gameObject.FindChild("mall");
                Singleton<MallView>.Instance.gameObject.SetActive(false);
                Singleton<ConversionView>.Instance.gameObject = base.gameObject.FindChild("duihuan");
                Singleton<ConversionView>.Instance.gameObject.SetActive(false);
                // One shared handler serves the four MallView tabs and uses UIToggle.current to
                // tell them apart; the exchange tab has its own handler because it shows a
                // different view.
                UIToggle.OnStateChange toggleChange = new UIToggle.OnStateChange(this.onToggleChange);
                this.btn_vip.onStateChange = toggleChange;
                this.btn_limit.onStateChange = toggleChange;
                this.btn_item.onStateChange = toggleChange;
                this.btn_bind.onStateChange = toggleChange;
                this.btn_dh.onStateChange = new UIToggle.OnStateChange(this.onConversionChage);
                // TW_CHECK mode keeps only the item tab, moved to the grid origin so it does not
                // sit where the layout placed it among the hidden tabs.
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    this.btn_item.transform.localPosition = new Vector3(0f, 0f, 0f);
                    this.btn_limit.SetActive(false);
                    this.btn_bind.SetActive(false);
                    this.btn_dh.SetActive(false);
                    this.btn_vip.SetActive(false);
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_RegisterUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                Singleton<MallMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            }
        }

        /// <summary>
        /// Acts only when the exchange toggle turns on; it hides the mall child and opens
        /// ConversionView with the store type stored by the last open call.
        /// </summary>
        private void onConversionChage(bool state)
        {
            DelegateBridge bridge = __Hotfix0_onConversionChage;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp42(this, state);
            }
            else if (state)
            {
                Singleton<MallView>.Instance.gameObject.SetActive(false);
                Singleton<ConversionView>.Instance.OpenView(this.ConversionViewOpenType);
            }
        }

        /// <summary>
        /// Acts only on the toggle that turned on, so the call for the toggle being turned off is
        /// ignored.
        /// </summary>
        private void onToggleChange(bool state)
        {
            DelegateBridge bridge = __Hotfix0_onToggleChange;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp42(this, state);
            }
            else if (state)
            {
                // Hands the pending subType to MallMode before resetting it, so only the first tab
                // shown after an open gets the caller's subType.
                Singleton<MallMode>.Instance.subType = this.subType;
                this.subType = 1;
                Singleton<ConversionView>.Instance.CloseView();
                Singleton<MallView>.Instance.gameObject.SetActive(true);
                // A nonzero guideGoodsId clears both it and the stored callback on any tab
                // selection.
                if (Singleton<MallView>.Instance.guideGoodsId != 0)
                {
                    this.openShopViewcallback = null;
                    Singleton<MallView>.Instance.guideGoodsId = 0;
                }
                if (UIToggle.current == this.btn_item)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.Item);
                }
                else if (UIToggle.current == this.btn_limit)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.Limit);
                }
                else if (UIToggle.current == this.btn_bind)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.BindDiamond);
                }
                else if (UIToggle.current == this.btn_vip)
                {
                    // Sets MallMode.IsOpenVIP before the VIP tab opens.
                    Singleton<MallMode>.Instance.IsOpenVIP = true;
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.VIP);
                }
            }
        }

        /// <summary>
        /// Opens on the Limit tab with the given subType and the default PVPDUEL store type; no
        /// callback or isredtowerview value is set.
        /// </summary>
        public void OpenLimitView(byte subType)
        {
            DelegateBridge bridge = __Hotfix0_OpenLimitView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp135(this, subType);
            }
            else
            {
                this.openType = OpenType.Limit;
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    this.openType = OpenType.Item;
                }
                this.subType = subType;
                this.ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
                base.OpenView();
            }
        }

        public void OpenPushGoods()
        {
            DelegateBridge bridge = __Hotfix0_OpenPushGoods;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
            else
            {
                // The flag must be set before opening so HandleAfterOpenView can see it.
                // PushGoodsPage is cast straight to OpenType, so page numbers must match the enum
                // values.
                this.isPushGoods = true;
                this.OpenView((OpenType) Singleton<MallMode>.Instance.PushGoodsPage, StoreShopConst.StoreType.SHOPTYPE_VIP_NEW);
            }
        }

        /// <summary>
        /// The only overload that sets subType and isredtowerview; the other two leave both at
        /// their last values. The callback is stored only after base.OpenView returns.
        /// </summary>
        public void OpenView(OpenType openType, byte subType, OpenShopViewCallBack callback, bool isredtowerview = false)
        {
            DelegateBridge bridge = __Hotfix0_OpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp995(this, openType, subType, callback, isredtowerview);
            }
            else
            {
                this.openType = openType;
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    this.openType = OpenType.Item;
                }
                this.subType = subType;
                this.ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
                base.OpenView();
                this.openShopViewcallback = callback;
                this.isredtowerview = isredtowerview;
            }
        }

        /// <summary>
        /// Opens on the given tab without a callback; the store type argument controls what the
        /// exchange tab shows.
        /// </summary>
        public void OpenView(OpenType openType, StoreShopConst.StoreType _conversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
        {
            DelegateBridge bridge = __Hotfix1_OpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp996(this, openType, _conversionViewOpenType);
            }
            else
            {
                this.openType = openType;
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    this.openType = OpenType.Item;
                }
                this.ConversionViewOpenType = _conversionViewOpenType;
                base.OpenView();
            }
        }

        /// <summary>
        /// Same as the previous overload but also stores the callback once base.OpenView has
        /// returned.
        /// </summary>
        public void OpenView(OpenType openType, OpenShopViewCallBack callback, StoreShopConst.StoreType _conversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
        {
            DelegateBridge bridge = __Hotfix2_OpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp997(this, openType, callback, _conversionViewOpenType);
            }
            else
            {
                this.openType = openType;
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
                    this.openType = OpenType.Item;
                }
                this.ConversionViewOpenType = _conversionViewOpenType;
                base.OpenView();
                this.openShopViewcallback = callback;
            }
        }

        public override string url
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_url;
                // Asset bundle path of this view's prefab.
                return ((bridge == null) ? "UI/Mall/MallShopView.assetbundle" : bridge.__Gen_Delegate_Imp31(this));
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                return ((bridge == null) ? ViewLayer.TopLayer : bridge.__Gen_Delegate_Imp33(this));
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsShowMoney;
                // Defaults to true when no bridge is set.
                return ((bridge == null) || bridge.__Gen_Delegate_Imp34(this));
            }
        }

        public override bool isDestroy
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_isDestroy;
                // Defaults to true when no bridge is set.
                return ((bridge == null) || bridge.__Gen_Delegate_Imp34(this));
            }
        }

        public override int panelID
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_panelID;
                return ((bridge == null) ? 0x2a : bridge.__Gen_Delegate_Imp57(this));
            }
        }

        public bool IsOpen
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsOpen;
                // Checks the open state with the same id that panelID returns.
                return ((bridge == null) ? OpenLevelLimitManager.CheckOpenState(0x2a, false) : bridge.__Gen_Delegate_Imp34(this));
            }
        }

        /// <summary>
        /// The numeric values are fixed because OpenPushGoods casts a page number from MallMode
        /// directly to this type.
        /// </summary>
        public enum OpenType
        {
            None = 0,
            Item = 1,
            Limit = 2,
            VIP = 3,
            Conversion = 4,
            BindDiamond = 5,
            Vip_new = 6,
            ActivityGiftBag = 9
        }
    }
}
