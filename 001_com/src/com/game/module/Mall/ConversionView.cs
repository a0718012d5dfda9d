/*
 * Hosts a tabbed shop that shows the shared StoreShopView singleton inside its own StoreView
 * child. Each of the eight toggles stands for one store type. OpenView records the requested type.
 * After opening, two tabs are shown or hidden by function checks, the toggle for that type is
 * switched on, and setTabView opens the store for the selected tab. Later tab clicks go through
 * onToggleChange, which also hands a pending goodsid to the store once. Closing, clearing or
 * destroying this view also closes or clears the singleton.
 */
using UnityEngine;
using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.Store;


namespace com.game.module.Mall
{
    class ConversionView : BaseView<ConversionView>
    {

        public UIToggle toggle1;
        public UIToggle toggle2;
        public UIToggle toggle3;
        public UIToggle toggle4;
        public UIToggle toggle6;
        public UIToggle toggle7;
        public UIToggle toggle8;
        public UIToggle toggle9;

        /// <summary>
        /// Type to preselect on open; it keeps the last value given to OpenView(shopType) and
        /// starts as PVP duel.
        /// </summary>
        public StoreShopConst.StoreType openType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
        /// <summary>
        /// Given to StoreShopView on the next toggle turning on, then reset to 0, so it applies to
        /// one tab change only.
        /// </summary>
        public uint goodsid = 0;


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            toggle1 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle1");
            toggle2 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle2");
            toggle3 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle3");
            toggle4 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle4");
            toggle6 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle6");
            toggle7 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle7");
            toggle8 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle8");
            toggle9 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle9");


            // Runs before any handler is attached, so these resets raise no onToggleChange;
            // toggle9 keeps its prefab value.
            toggle1.value = toggle2.value = toggle3.value = toggle4.value
                = toggle6.value = toggle7.value = toggle8.value = false;



            toggle1.onStateChange = onToggleChange ;
            toggle2.onStateChange = onToggleChange;
            toggle3.onStateChange = onToggleChange;
            toggle4.onStateChange = onToggleChange;
            toggle6.onStateChange = onToggleChange;
            toggle7.onStateChange = onToggleChange;
            toggle8.onStateChange = onToggleChange;
            toggle9.onStateChange = onToggleChange;

            // Binds the singleton's view object to this container's child; this must happen before
            // setTabView opens the store.
            Singleton<StoreShopView>.Instance.gameObject = this.FindChild("StoreView");
        }
        public void OpenView(StoreShopConst.StoreType shopType)
        {
            // Stored before the base open so the tab selection in HandleAfterOpenView uses this
            // type.
            this.openType = shopType;

            base.OpenView();
        }


        protected override void HandleAfterOpenView()
        {
            // Tabs hidden here fail setTabView's activeSelf check, so a preselected tab whose
            // function is closed opens no store.
            toggle7.SetActive(GameConfig.isFuncOpen(219));
            toggle8.SetActive(OpenLevelLimitManager.CheckOpenState(330, false) && GameConfig.isFuncOpen(330));

            // Only switches the matching toggle on; the others keep their current values, and an
            // unlisted type selects nothing new.
            switch (openType)
            {
                case StoreShopConst.StoreType.SHOPTYPE_ARENA:
                    toggle1.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_PVPDUEL:
                    toggle2.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI:
                    toggle3.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_YUANZHENG:
                    toggle4.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_LIVENESS:
                    toggle6.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_CTD:
                    toggle7.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_CAMP:
                    toggle8.value = true;
                    break;
                case StoreShopConst.StoreType.SHOPTYPE_MOJING:
                    toggle9.value = true;
                    break;
            }
            // Opens the store for the current selection once visibility and the preselected tab
            // are settled.
            setTabView();
        }
        protected override void HandleBeforeCloseView()
        {
            // The embedded store closes together with this container.
            Singleton<StoreShopView>.Instance.CloseView();
        }

        /// <summary>
        /// Ignores toggles turning off. When one turns on, it passes the pending goodsid along and
        /// then reopens the store.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                Singleton<StoreShopView>.Instance.goodsid = goodsid;
                goodsid = 0;

                setTabView();
            }

        }

        /// <summary>
        /// Checks toggles in the fixed order 9, 8, 2, 3, 4, 6, 7, 1 and opens only the first that
        /// is both on and active. For example, if toggle1 and toggle2 are both on, the PVP duel
        /// store opens. If none qualifies, nothing is opened.
        /// </summary>
        private void setTabView()
        {
            if (toggle9.value && toggle9.gameObject.activeSelf)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_MOJING);
            }
            else if (toggle8.value && toggle8.gameObject.activeSelf)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_CAMP);
            }
            else if (toggle2.value && toggle2.gameObject.activeSelf)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_PVPDUEL);
            }
            else if (toggle3.value && toggle3.gameObject.activeSelf)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI);
            }
            else if (toggle4.value && toggle4.gameObject.activeSelf)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_YUANZHENG);
            }
            else if (toggle6.value && toggle6.gameObject.activeSelf)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_LIVENESS);
            }

            else if (toggle7.value && toggle7.gameObject.activeSelf)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_CTD);
            }
            else if (toggle1.value && toggle1.gameObject.activeSelf)
            {
                Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_ARENA);
            }

        }

        public override void Clear()
        {
            // The singleton is cleared before the base clear, so its state does not outlive this
            // container.
            Singleton<StoreShopView>.Instance.Clear();
            base.Clear();
        }

        public override void Destroy()
        {
            // As in Clear, the embedded store is cleared before this view is destroyed.
            Singleton<StoreShopView>.Instance.Clear();
            base.Destroy();
        }
    }
}
