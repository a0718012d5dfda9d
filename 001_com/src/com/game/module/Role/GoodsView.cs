/*
 * Shows the player's bag as six swipeable pages of 25 cells for the selected category, plus a
 * popup for paying to unlock more slots. Page containers are cloned from a template in Init, and
 * their cells are built asynchronously on demand. Each finished cell is registered in posDic by
 * its 1-based bag position, and the lock, cooldown, highlight, guide and lookup code all read that
 * dictionary. Category toggles, page buttons and swipe centering all lead to ChangeBagCategory or
 * ChangePage. GoodsMode update events refresh the built cells, and paging stays blocked while a
 * page is still building.
 */
namespace Com.Game.Module.Role
{
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Alchemy.Wing;
    using Assets.Scripts.com.game.module.Identify;
    using Assets.Scripts.com.game.module.MagicCrystalExchange;
    using Assets.Scripts.com.game.module.Role.Goods;
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.Public.core;
    using com.game.Public.Message;
    using com.game.manager;
    using com.game.module.Alchemy.SimpleBag;
    using com.game.module.Bag;
    using com.game.module.Guide;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.module.Warehouse;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Equip;
    using Com.Game.Module.Role.Equip;
    using Com.Game.Module.Tips;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class GoodsView : BaseView<GoodsView>
    {
        /// <summary>
        /// Cells per page; a cell's bag position is page * 25 + index + 1, so page 2 holds
        /// positions 51 to 75.
        /// </summary>
        private int PageItemNum = 0x19;
        /// <summary>
        /// Number of page containers created in InitPage and number of page buttons wired in Init.
        /// </summary>
        private int PageNumMax = 6;
        /// <summary>
        /// Denominator shown in the capacity label for every category except the one with value 0.
        /// </summary>
        private int GridNumMax = 200;
        public uint GuideGoodsId;
        public GoodsMode.BagCategory GuideCategory;
        public EventDelegate.Callback GuideCallback;
        public Button GuideButton;
        /// <summary>
        /// Cleared while a page's cells are still being queued and set again by SetCanPage when the
        /// creater reports completion; while it is false, onToggleChangedHandler refuses category
        /// switches.
        /// </summary>
        private bool canPage = true;
        private UIToggle currentToggle;
        private int _pageIndex;
        public PCustomDataType.PGoods currentGoods;
        private GoodsMode.BagCategory currentShowedCategory;
        public ResetPositionDelegate ResetPositionDelegate;
        public UIToggle[] bagToggles;
        public Button closeButton;
        /// <summary>
        /// Asynchronous cell builder for each page container, keyed by page index 0 to 5.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        /// <summary>
        /// Built cells keyed by bag position; ChangeBagCategory does not rebuild them, it only
        /// rebinds their goods.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();
        private GameObject gridGOTemplete;
        private UIGrid pageViewGrid;
        private UICenterOnChild centerOnChild;
        private UIScrollView scrollView;
        private Vector3 scale;
        private GameObject btn_extend;
        private UISprite btn_extendSprite;
        public Button btn_sort;
        public Button btn_forge;
        public Button btn_market;
        public Button btn_compose;
        private GameObject debrisTipsGo;
        private GameObject hhhd_compose;
        private UILabel lab_capacity;
        public GameObject bagItemCDTips;
        private Button btn_cdTipsClose;
        private Button btn_cdTipsOK;
        private Button btn_cdTipsCancel;
        private UILabel CDtip;
        private UILabel CDitem;
        /// <summary>
        /// Price entry read in Init; UpdateCDtime uses its diam[1] and diam[2] to size the unlock
        /// cooldown fill.
        /// </summary>
        private SysPriceVo pv;
        public UIToggle tog_canUse;
        private UILabel lab_canUseName;
        private GoodsMode.BagCategory bagtype;
        /// <summary>
        /// Next Time.time at which Update refreshes the cooldown displays, giving a 0.2 second
        /// throttle.
        /// </summary>
        private float f_CDUpdate;
        private int timeAll;
        private int timereduce;
        public bool isSort;
        /// <summary>
        /// Pages whose cells have already been queued; entries are only added, so each page is
        /// built at most once.
        /// </summary>
        private Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();
        private int curCount;
        /// <summary>
        /// Cell at position capacity + 1, which carries the extend button; null when that cell has
        /// not been built or locks are hidden.
        /// </summary>
        private BagItemView firstLockItem;
        private Button currPageBtn;
        private vp_Timer.Handle rightClickHandle = new vp_Timer.Handle();
        private vp_Timer.Handle leftClickHandle = new vp_Timer.Handle();
        /// <summary>
        /// Number of slots chosen in BagItemData, sent to the server when the popup's confirm
        /// button is pressed.
        /// </summary>
        private byte len;

        /// <summary>
        /// Runs only while this view is active in the hierarchy. It attaches EquipList as a child
        /// of this view in bag mode and removes it from ViewManager before opening it, and Clear
        /// detaches it again.
        /// </summary>
        public void showRolePropEquipList()
        {
            if ((base.gameObject != null) && base.gameObject.activeInHierarchy)
            {
                Singleton<EquipList>.Instance.setParent(base.transform, EquipList.OpenMode.BagMode);
                ViewManager.UnRegister(Singleton<EquipList>.Instance);
                Singleton<EquipList>.Instance.OpenView();
            }
        }

        protected override void Init()
        {
            int index;
            uint num2;
            // Both this view and GoodsDetailView subscribe to GoodsMode updates here, once per
            // Init.
            Singleton<GoodsView>.Instance.RegisterUpdateHandler();
            Singleton<GoodsDetailView>.Instance.RegisterUpdateHandler();
            this.closeButton = base.FindInChild<Button>("btn_close");
            this.closeButton.onClick = delegate (GameObject e) {
                this.CloseView();
            };
            this.scrollView = base.FindInChild<UIScrollView>("content");
            this.btn_extend = base.FindChild("content/extend");
            this.btn_extendSprite = base.FindInChild<UISprite>("content/extend");
            this.lab_capacity = base.FindInChild<UILabel>("lab_capacity/lab_capacity");
            this.btn_sort = base.FindInChild<Button>("btn_sort");
            this.btn_forge = base.FindInChild<Button>("btn_forge");
            this.btn_compose = base.FindInChild<Button>("btn_compose");
            this.btn_market = base.FindInChild<Button>("btn_market");
            this.hhhd_compose = base.FindChild("btn_compose/hhhd");
            this.tog_canUse = base.FindInChild<UIToggle>("togCanUse/togCanUse");
            this.lab_canUseName = base.FindInChild<UILabel>("togCanUse/togCanUse/label");
            this.tog_canUse.onStateChange = o => this.UpdateGoodsInfo();
            this.pageViewGrid = base.FindInChild<UIGrid>("content/PageView");
            // The grid stays disabled so it never repositions children; InitPage places each page
            // container by hand at i * cellWidth.
            this.pageViewGrid.enabled = false;
            this.centerOnChild = this.pageViewGrid.GetComponent<UICenterOnChild>();
            this.centerOnChild.onCenterFinish = new UICenterOnChild.OnCenterFinish(this.OnCenterFinish);
            this.gridGOTemplete = base.FindChild("content/PageView/grid");
            this.gridGOTemplete.SetActive(false);
            GameObject gameObject = NGUITools.FindChild(this.gridGOTemplete, "item");
            // BagItemView is added to the template's item before any cloning, so every cell cloned
            // from it already carries the component; its scale is kept so built cells can be reset
            // to it.
            NGUITools.AddMissingComponent<BagItemView>(gameObject).InitBagItem();
            this.scale = gameObject.transform.localScale;
            this.InitPage();
            for (index = 0; index < this.PageNumMax; index++)
            {
                this.FindInChild<Button>("pageBar/" + (index + 1)).onClick = new UIWidgetContainer.VoidDelegate(this.OnPageBtnClick);
            }
            this.btn_sort.onClick = new UIWidgetContainer.VoidDelegate(this.OnSortBtnClick);
            this.btn_compose.onClick = e => Singleton<IdentifyMainView>.Instance.OpenViewCompseFromBag();
            this.btn_forge.onClick = e => Singleton<EquipDestroyView>.Instance.OpenView(true);
            this.btn_market.onClick = delegate (GameObject e) {
                Singleton<ExchangeView>.Instance.OpenViewFromBag(1);
            };
            // The array is sized by BagCategory.MaxFlag and indexed by category value, so toggle
            // slot n selects category n; slots left without a toggle stay null and are skipped
            // below.
            this.bagToggles = new UIToggle[Convert.ToInt32(GoodsMode.BagCategory.MaxFlag)];
            this.bagToggles[0] = base.FindInChild<UIToggle>("function/ckb_item");
            this.bagToggles[1] = base.FindInChild<UIToggle>("function/ckb_debris");
            this.bagToggles[4] = base.FindInChild<UIToggle>("function/ckb_store");
            this.bagToggles[3] = base.FindInChild<UIToggle>("function/ckb_equip");
            this.bagToggles[2] = base.FindInChild<UIToggle>("function/ckb_gem");
            for (num2 = 0; num2 < this.bagToggles.Length; num2++)
            {
                if (this.bagToggles[num2] != null)
                {
                    this.bagToggles[num2].onStateChange = new UIToggle.OnStateChange(this.onToggleChangedHandler);
                }
            }
            this.debrisTipsGo = NGUITools.FindChild(this.bagToggles[1].gameObject, "hhhd");
            this.debrisTipsGo.SetActive(false);
            this.bagItemCDTips = base.FindChild("CD");
            this.bagItemCDTips.SetActive(false);
            this.btn_cdTipsClose = base.FindInChild<Button>("CD/tanchuang1/btn_close");
            this.btn_cdTipsOK = base.FindInChild<Button>("CD/tanchuang1/btn_queding");
            this.btn_cdTipsCancel = base.FindInChild<Button>("CD/tanchuang1/btn_quxiao");
            // Close and cancel share this handler, which hides the unlock popup and stops its
            // one-second countdown timers.
            UIWidgetContainer.VoidDelegate delegate2 = delegate (GameObject c) {
                this.bagItemCDTips.SetActive(false);
                vp_Timer.CancelAll("UpdateCDTimeValue");
            };
            this.btn_cdTipsClose.onClick = delegate2;
            this.btn_cdTipsCancel.onClick = delegate2;
            this.btn_cdTipsOK.onClick = new UIWidgetContainer.VoidDelegate(this.OpenBagCDTips);
            this.CDtip = base.FindInChild<UILabel>("CD/tanchuang1/tip");
            this.CDitem = base.FindInChild<UILabel>("CD/tanchuang1/itemcd");
            this.pv = BaseDataMgr.instance.GetDataById<SysPriceVo>(4768);
        }

        public void OpenView(GoodsMode.BagCategory bagtype = GoodsMode.BagCategory.Item)
        {
            // Stored so HandleAfterOpenView can select the matching toggle once the view is
            // loaded.
            this.bagtype = bagtype;
            base.OpenView();
        }

        private void openOtherView(int panelId, bool closeSlefView = true)
        {
            // The current view is closed only if the target panel passes the open-level check.
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                if (closeSlefView)
                {
                    Singleton<GoodsView>.Instance.CloseView();
                }
                UIGuideConst.openByUIGuideID(panelId, null);
            }
        }

        public override void Update()
        {
            // Keeps the debris toggle's marker in step with GoodsMode every frame, while the
            // cooldown work below runs at most every 0.2 seconds.
            this.debrisTipsGo.SetActive(Singleton<GoodsMode>.Instance.ShowTips);
            if (this.f_CDUpdate < Time.time)
            {
                this.f_CDUpdate = Time.time + 0.2f;
                this.UpdateCD();
                this.UpdateCDtime();
            }
        }

        private void UpdateCD()
        {
            // Applies only to category value 0 and only once the current page's cells have been
            // queued. With _pageIndex 1, positions 26 to 50 receive the use cooldown rate of their
            // goods.
            if ((((int) this.currentShowedCategory) == 0) && this.gridInitedDic.ContainsKey(this._pageIndex))
            {
                for (int i = (this._pageIndex * this.PageItemNum) + 1; i <= (this.PageItemNum * (this._pageIndex + 1)); i++)
                {
                    if (this.posDic.ContainsKey(i) && (this.posDic[i].pGoods != null))
                    {
                        this.posDic[i].item.SetCD(Singleton<SkillMode>.Instance.GetUseEatCDRateByGoodsID(this.posDic[i].item.GoodsId));
                    }
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Setting the toggle fires onToggleChangedHandler, which switches to the requested
            // category and builds its pages.
            this.bagToggles[(int) this.bagtype].value = true;
            Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
            this.UpdateCapacity();
            this.checkNeedUseMoneyItem();
            this.showRolePropEquipList();
            this.UpdateComposeTips();
        }

        private void Test()
        {
            Debug.Log("测试私有");
        }

        public void UpdateComposeTips()
        {
            if (this.hhhd_compose != null)
            {
                Singleton<SimpleBagView>.Instance.ReloadSimple();
                // The compose marker is shown when at least one entry of PurpleEquipCountDic has a
                // count of three or more, after the simple bag data is reloaded.
                this.hhhd_compose.SetActive(Singleton<SimpleBagView>.Instance.PurpleEquipCountDic.Values.Where<int>(i => i >= 3).Count<int>() > 0);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateGoodsHandler);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateGoodsHandler);
        }

        protected override void HandleBeforeCloseView()
        {
            // Stops any running unlock countdown so it does not keep writing labels after the view
            // closes.
            vp_Timer.CancelAll("UpdateCDTimeValue");
            Singleton<GoodsDetailView>.Instance.CloseView();
            Singleton<GoodsSellView>.Instance.CloseView();
            Singleton<WingEquipView>.Instance.CloseView();
            // Clearing the guide target stops OnAddComplete from firing a stale guide callback the
            // next time the view opens.
            this.GuideGoodsId = 0;
        }

        private void UpdateGoodsHandler(object sender, int code)
        {
            int num;
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                this.UpdateGoodsInfo();
                this.UpdateCapacity();
            }
            else if (code == Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT)
            {
                this.UpdateCapacity();
                this.UpdateLockState();
            }
            // This check is separate from the chain above, so an equip-fight update refreshes only
            // current-page cells whose goods id appears in m_EquipFight.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_EQUIP_FIGHT)
            {
                num = (this._pageIndex * this.PageItemNum) + 1;
                while (num <= (this.PageItemNum * (this._pageIndex + 1)))
                {
                    if (this.posDic.ContainsKey(num) && ((this.posDic[num].pGoods != null) && Singleton<GoodsMode>.Instance.m_EquipFight.ContainsKey(this.posDic[num].pGoods.id)))
                    {
                        this.posDic[num].UpdateInfo();
                    }
                    num++;
                }
            }
        }

        private void UpdateCDtime()
        {
            float num2;
            // The fill is shown only while a first locked cell exists and the bag cooldown is
            // still running; otherwise the sprite is hidden.
            if (((this.firstLockItem != null) && (this.btn_extendSprite != null)) && (Singleton<GoodsControl>.Instance.bagCD > Time.time))
            {
                // Full duration is (first locked position - CapacityStart) * diam[1], capped at
                // diam[2]. With position 52, CapacityStart 50 and diam[1] 60, the duration is 120;
                // with 60 seconds left the fill is 0.5.
                num2 = (uint) ((this.firstLockItem.pos - GoodsMode.CapacityStart) * (int) this.pv.diam[1]);
                num2 = (num2 > this.pv.diam[2]) ? ((float) this.pv.diam[2]) : num2;
                this.btn_extendSprite.fillAmount = (Singleton<GoodsControl>.Instance.bagCD - ServerTime.Instance.Timestamp) / num2;
                this.btn_extendSprite.enabled = true;
            }
            else
            {
                this.btn_extendSprite.enabled = false;
            }
        }

        private void UpdateMoreTime()
        {
            // Remaining cooldown in whole seconds; a negative value means it has expired, so the
            // popup is hidden.
            this.timeAll = (int) (Singleton<GoodsControl>.Instance.bagCD - ServerTime.Instance.Timestamp);
            if (this.timeAll < 0)
            {
                this.bagItemCDTips.SetActive(false);
            }
            else
            {
                string timeHhmmss = TimeUtil.GetTimeHhmmss(this.timeAll);
                this.CDitem.text = string.Format(LanguageManager.GetWord("GoodsControl_1400"), ColorConst.GreenText(timeHhmmss));
                // Existing countdowns are cancelled first so repeated popups never run two timers;
                // the new timer fires every second, timeAll times.
                vp_Timer.CancelAll("UpdateCDTimeValue");
                vp_Timer.In(1f, new vp_Timer.Callback(this.UpdateCDTimeValue), this.timeAll, 1f, null);
            }
        }

        private void UpdateCDTimeValue()
        {
            // Recomputed from the server clock on every tick rather than decremented, so the text
            // stays correct even if ticks are delayed.
            int timeAll = (int) (Singleton<GoodsControl>.Instance.bagCD - ServerTime.Instance.Timestamp);
            if ((timeAll < 0) && ((this.bagItemCDTips != null) && this.bagItemCDTips.activeSelf))
            {
                this.bagItemCDTips.SetActive(false);
            }
            else
            {
                string timeHhmmss = TimeUtil.GetTimeHhmmss(timeAll);
                if ((this.CDitem != null) && this.CDitem.gameObject.activeSelf)
                {
                    this.CDitem.text = string.Format(LanguageManager.GetWord("GoodsControl_1400"), ColorConst.GreenText(timeHhmmss));
                }
            }
        }

        private void UpdateCapacity()
        {
            // curCount comes from UpdateGoodsInfo, so the label reflects the count from the last
            // refresh, not a live one.
            this.lab_capacity.text = this.curCount + "/" + (((int) this.currentShowedCategory == 0) ? Singleton<GoodsMode>.Instance.capacity : this.GridNumMax);
        }

        private void OnSortBtnClick(GameObject go)
        {
            // Sends a sort request and sorts equipment and gems locally, then clears the new-item
            // markers.
            Singleton<GoodsControl>.Instance.ReqSort(0);
            Singleton<GoodsMode>.Instance.SortEquip();
            Singleton<GoodsMode>.Instance.SortGem();
            this.isSort = true;
            this.CloseXinTip();
        }

        private void InitPage()
        {
            this.posDic.Clear();
            for (int i = 0; i < this.PageNumMax; i++)
            {
                // Each clone of the template becomes one page container named by its index;
                // OnCenterFinish later parses that name back into a page number.
                GameObject obj2 = NGUITools.AddChild(this.pageViewGrid.gameObject, this.gridGOTemplete);
                obj2.SetActive(true);
                obj2.name = i.ToString();
                obj2.transform.localPosition = new Vector3((float) (i * this.pageViewGrid.cellWidth), 0f, 0f);
                ItemAsynCreater creater = obj2.AddComponent<ItemAsynCreater>();
                if (i == 0)
                {
                    // Only the first page gets these builder settings; the others keep the
                    // ItemAsynCreater defaults.
                    creater.interval = 2;
                    creater.asynCount = 30;
                }
                creater.itemTemplete = NGUITools.FindChild(obj2, "item");
                this.pageViewDic.Add(i, creater);
                creater.grid.enabled = false;
            }
            // Pages 0 and 1 are built up front so the neighbour of the first page is ready when
            // the player swipes.
            this.InitPageGrid(0, true);
            this.InitPageGrid(1, true);
        }

        private void CloseXinTip()
        {
            // Hides the marker on every built cell and records each AllDic key in HasGoodsInfo,
            // skipping keys already present so none is added twice.
            foreach (BagItemView view in this.posDic.Values)
            {
                NGUITools.SetActive(view.xin, false);
            }
            foreach (KeyValuePair<uint, PCustomDataType.PGoods> pair in Singleton<GoodsMode>.Instance.AllDic)
            {
                if (!Singleton<GoodsControl>.Instance.HasGoodsInfo.Contains(pair.Key))
                {
                    Singleton<GoodsControl>.Instance.HasGoodsInfo.Add(pair.Key);
                }
            }
        }

        private void InitPageGrid(int page, bool isAsyn = true)
        {
            // Out-of-range pages are ignored, which covers ChangePage asking for page + 1 when it
            // is on the last page (5 + 1 = 6).
            if ((page >= 0) && (page < this.PageNumMax))
            {
                if (this.gridInitedDic.ContainsKey(page))
                {
                    this.UpdateItemUpTips();
                }
                else
                {
                    this.gridInitedDic.Add(page, true);
                    ItemAsynCreater creater = this.pageViewDic[page];
                    // Goods are captured once for the whole page; OnAddComplete only uses this
                    // snapshot if the category is still the same when the cell finishes.
                    Dictionary<int, PCustomDataType.PGoods> infos = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(this.currentShowedCategory);
                    // Paging is blocked until the creater calls SetCanPage once all 25 queued
                    // cells have been created.
                    this.canPage = false;
                    creater.createCompleteCallBack = new Action(this.SetCanPage);
                    for (int i = 0; i < this.PageItemNum; i++)
                    {
                        // The tuple carries the grid, the cell index, the page, the goods snapshot
                        // and the category at queue time, for OnAddComplete to unpack.
                        com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory> item = new com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory>(creater.grid, i, page, infos, this.currentShowedCategory);
                        if (isAsyn)
                        {
                            creater.AddAsyn<BagItemView>(new Action<BagItemView, object>(this.OnAddComplete), item);
                        }
                        else
                        {
                            creater.Add<BagItemView>(new Action<BagItemView, object>(this.OnAddComplete), item);
                        }
                    }
                    this.UpdateItemUpTips();
                }
            }
        }

        private void UpdateItemUpTips()
        {
            // Walks only the current page's positions; with _pageIndex 0, positions 1 to 25 are
            // refreshed.
            for (int i = (this._pageIndex * this.PageItemNum) + 1; i <= (this.PageItemNum * (this._pageIndex + 1)); i++)
            {
                if (this.posDic.ContainsKey(i) && (this.posDic[i].pGoods != null))
                {
                    this.posDic[i].UpdateInfo();
                }
            }
        }

        private void OnAddComplete(BagItemView itemView, object parm)
        {
            com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory> tuple = (com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory>) parm;
            // Column offset from the left edge minus cellWidth * maxPerLine / 2.5. If maxPerLine
            // were 5 and cellWidth 100, index 7 sits in column 2, so x = 200 - 200 = 0 and y = 1
            // row * -cellHeight.
            float num = (tuple.item2 % tuple.item1.maxPerLine) * tuple.item1.cellWidth;
            num -= (tuple.item1.cellWidth * tuple.item1.maxPerLine) / 2.5f;
            itemView.transform.localPosition = new Vector3(num, (tuple.item2 / tuple.item1.maxPerLine) * -tuple.item1.cellHeight, 0f);
            itemView.transform.localScale = this.scale;
            itemView.gameObject.name = tuple.item2.ToString();
            itemView.OnClickHandler = new Action<BagItemView>(this.ShowRightTips);
            int num2 = (tuple.item3 * this.PageItemNum) + tuple.item2 + 1;
            itemView.pos = num2;
            // Positions beyond capacity are locked only in categories that show locks; Equip, Gem
            // and Debris cells are never locked.
            itemView.isLock = this.IsShowLock ? (itemView.pos > Singleton<GoodsMode>.Instance.capacity) : false;
            PCustomDataType.PGoods pGoods = null;
            // The goods snapshot is used only if the category has not changed since the cell was
            // queued; otherwise the goods of the shown category are read again.
            Dictionary<int, PCustomDataType.PGoods> cellInfos = (tuple.item5 == this.currentShowedCategory) ? tuple.item4 : Singleton<GoodsMode>.Instance.GetPGoodsByCategory(this.currentShowedCategory);
            if (cellInfos.ContainsKey(num2))
            {
                pGoods = cellInfos[num2];
            }
            itemView.SetInfo(pGoods);
            // Icons are shrunk to 30 while locked and restored to 64 once the slot is unlocked;
            // isLockIcon records which size is applied so the restore happens only once.
            if (itemView.isLockIcon && !itemView.isLock)
            {
                itemView.item.spriteIcon.width = 0x40;
                itemView.item.spriteIcon.height = 0x40;
                itemView.isLockIcon = false;
            }
            if (itemView.isLock)
            {
                itemView.item.spriteIcon.width = 30;
                itemView.item.spriteIcon.height = 30;
                itemView.isLockIcon = true;
            }
            // The guide target is consumed here: its id is cleared, its button is kept, and the
            // callback runs after the scroll settles.
            if (((pGoods != null) && (pGoods.goodsId == this.GuideGoodsId)) && (this.GuideCallback != null))
            {
                this.GuideGoodsId = 0;
                this.GuideButton = itemView.item;
                CoroutineManager.StartCoroutine(this.CheckMoveToCenter(), true);
            }
            // Dictionary.Add throws on a repeated position; because gridInitedDic lets each page
            // be built once, each position arrives once.
            this.posDic.Add(itemView.pos, itemView);
            // Each finished cell may be position capacity + 1, so the extend button is re-placed
            // as cells appear.
            this.UpdateUnLockText();
        }

        private IEnumerator CheckMoveToCenter()
        {
            // Polls every 0.2 seconds until the scroll panel's SpringPanel stops moving, so the
            // guide callback sees the target cell at rest.
            while (this.scrollView.panel.cachedGameObject.GetComponent<SpringPanel>().enabled)
            {
                yield return new WaitForSeconds(0.2f);
            }
            // The callback is invoked once and then cleared.
            this.GuideCallback();
            this.GuideCallback = null;
        }

        public void UpdateGoodsInfo()
        {
            Dictionary<int, PCustomDataType.PGoods> pGoodsByCategory = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(this.currentShowedCategory);
            // curCount is the number of goods in the shown category and feeds the capacity label.
            this.curCount = pGoodsByCategory.Count;
            this.guideButton = null;
            // Every built cell on every page is rebound to the current category's goods by
            // position; cells whose position has no goods get null.
            using (Dictionary<int, BagItemView>.ValueCollection.Enumerator enumerator = this.posDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PCustomDataType.PGoods pGoods = null;
                    BagItemView itemView = enumerator.Current;
                    if (pGoodsByCategory.ContainsKey(itemView.pos))
                    {
                        pGoods = pGoodsByCategory[itemView.pos];
                    }
                    itemView.isLock = this.IsShowLock ? (itemView.pos > Singleton<GoodsMode>.Instance.capacity) : false;
                    if (itemView.isLockIcon && !itemView.isLock)
                    {
                        itemView.item.spriteIcon.width = 0x40;
                        itemView.item.spriteIcon.height = 0x40;
                        itemView.isLockIcon = false;
                    }
                    if (itemView.isLock)
                    {
                        itemView.item.spriteIcon.width = 30;
                        itemView.item.spriteIcon.height = 30;
                        itemView.isLockIcon = true;
                    }
                    if ((pGoods != null) && (this.guideButton == null))
                    {
                        // Holds the first cell met in posDic enumeration that has goods.
                        this.guideButton = itemView.item;
                    }
                    itemView.SetInfo(pGoods);
                }
            }
            if (this.IsShowLock)
            {
                this.UpdateLockState();
            }
            else
            {
                this.btn_extend.SetActive(false);
            }
            // The callback runs once and is then cleared, so it fires after the next refresh only.
            if (this.updateCallback != null)
            {
                this.updateCallback();
                this.updateCallback = null;
            }
            this.UpdateItemUpTips();
        }

        /// <summary>
        /// True for every category except Equip, Gem and Debris; only those three ignore capacity
        /// and show no locked cells.
        /// </summary>
        private bool IsShowLock =>
            ((this.currentShowedCategory != GoodsMode.BagCategory.Equip) && (this.currentShowedCategory != GoodsMode.BagCategory.Gem)) && (this.currentShowedCategory != GoodsMode.BagCategory.Debris);

        private void UpdateLockState()
        {
            int num = 0;
            if (this.firstLockItem != null)
            {
                num = this.firstLockItem.pos;
            }
            // Work is skipped when the first locked cell already sits at capacity + 1. Otherwise
            // the scan starts from the old first locked position, or 0 if none. With the old first
            // lock at 51 and capacity now 55, positions 51 to 55 unlock and 56 locks.
            if ((this.firstLockItem == null) || (this.firstLockItem.pos != (Singleton<GoodsMode>.Instance.capacity + 1)))
            {
                this.firstLockItem = null;
                for (int i = num; i <= (Singleton<GoodsMode>.Instance.capacity + 1); i++)
                {
                    if (this.posDic.ContainsKey(i))
                    {
                        BagItemView view = this.posDic[i];
                        view.isLock = view.pos > Singleton<GoodsMode>.Instance.capacity;
                    }
                }
                // Picks the cell at capacity + 1 as the new first lock; if that cell is not built
                // yet, firstLockItem stays null and the extend button is hidden.
                this.UpdateUnLockText();
            }
            this.btn_extend.SetActive(this.firstLockItem != null);
        }

        private void UpdateUnLockText()
        {
            BagItemView view;
            if (this.IsShowLock)
            {
                // A first lock is taken only when none is set and the cell at capacity + 1 exists;
                // the extend button is then moved onto that cell.
                if ((this.firstLockItem == null) && this.posDic.ContainsKey(Singleton<GoodsMode>.Instance.capacity + 1))
                {
                    view = this.posDic[Singleton<GoodsMode>.Instance.capacity + 1];
                    this.firstLockItem = view;
                    this.btn_extend.transform.position = this.firstLockItem.transform.position;
                    this.btn_extend.SetActive(true);
                }
            }
        }

        public void ChangePage(int page)
        {
            // The index is set before the object check, so code reading pageIndex sees the target
            // page even while the retry is pending.
            this._pageIndex = page;
            if (base.gameObject)
            {
                if (this.currPageBtn != null)
                {
                    NGUITools.SetActive(this.currPageBtn.background, true);
                    NGUITools.SetActive(this.currPageBtn.highLight, false);
                }
                this.currPageBtn = base.FindInChild<Button>("pageBar/" + (page + 1));
                // The requested page and the next one are built, so the neighbour is ready for
                // swiping.
                this.InitPageGrid(page, true);
                this.InitPageGrid(page + 1, true);
                if (this.currPageBtn != null)
                {
                    NGUITools.SetActive(this.currPageBtn.background, false);
                    NGUITools.SetActive(this.currPageBtn.highLight, true);
                }
                // CenterOn is skipped when the page is already centered; without this, each
                // finished centering would call ChangePage and start centering again.
                if (this.centerOnChild.centeredObject != this.pageViewDic[page].gameObject)
                {
                    this.centerOnChild.CenterOn(this.pageViewDic[page].transform);
                }
            }
            else
            {
                // While the view object does not exist, the change is retried every 0.5 seconds
                // until it does.
                vp_Timer.In(0.5f, new vp_Timer.Callback(() => this.ChangePage(page)), null);
            }
        }

        private void OnCenterFinish()
        {
            if (this.centerOnChild.centeredObject.activeSelf)
            {
                try
                {
                    // Page containers are named by index in InitPage, so the centered object's
                    // name gives the page number; a name that fails to parse is logged and
                    // ignored.
                    int page = int.Parse(this.centerOnChild.centeredObject.name);
                    this.ChangePage(page);
                }
                catch (Exception)
                {
                    Debug.Log("ChangePage error:" + this.centerOnChild.centeredObject.name);
                }
            }
        }

        public void ChangeBagCategory(GoodsMode.BagCategory type)
        {
            PCustomDataType.PGoods pGoodsByGoodsId;
            this.currentShowedCategory = type;
            // When the guide targets this category, the page holding the guided goods is shown.
            // Position 26 gives (26 - 1) / 25 = page 1, and position 25 gives page 0.
            if ((this.GuideCategory == type) && (this.GuideGoodsId > 0))
            {
                pGoodsByGoodsId = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(this.GuideGoodsId);
                Debug.LogWarning("pos:" + pGoodsByGoodsId.pos);
                this.ChangePage((pGoodsByGoodsId.pos - 1) / this.PageItemNum);
            }
            else
            {
                this.ChangePage(0);
            }
            // Cells already built for the old category are rebound to the new one here, then
            // highlights are cleared.
            this.UpdateGoodsInfo();
            this.UpdateCapacity();
            using (Dictionary<int, BagItemView>.ValueCollection.Enumerator enumerator = this.posDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ItemContainer container = enumerator.Current.item;
                    NGUITools.SetActive(container.highLight, false);
                }
            }
        }

        private void OnPageBtnClick(GameObject go)
        {
            // Page buttons are named "1" to "6", so "3" selects page 2.
            int page = int.Parse(go.name) - 1;
            this.ChangePage(page);
        }

        private void onToggleChangedHandler(bool b)
        {
            // Only the toggle being switched on is handled; the off event of the previous toggle
            // does nothing.
            if (b)
            {
                if (this.currentToggle == null)
                {
                    this.currentToggle = UIToggle.current;
                }
                // While a page is still building, and this is not the first open, the previous
                // toggle is forced back on instead of switching.
                if (!this.canPage && !this.FirstOpen)
                {
                    this.currentToggle.value = true;
                }
                else
                {
                    this.currentToggle = UIToggle.current;
                    UIToggle current = UIToggle.current;
                    // The "can use" filter is shown only for the toggles in slots 0 and 3, each
                    // with its own label.
                    if ((this.currentToggle == this.bagToggles[0]) || (this.currentToggle == this.bagToggles[3]))
                    {
                        if (this.currentToggle == this.bagToggles[0])
                        {
                            this.lab_canUseName.text = LanguageManager.GetWord("GoodsView_500");
                        }
                        else
                        {
                            this.lab_canUseName.text = LanguageManager.GetWord("GoodsView_600");
                        }
                        this.tog_canUse.SetActive(true);
                    }
                    else
                    {
                        this.tog_canUse.SetActive(false);
                    }
                    if (current.value)
                    {
                        Singleton<WingEquipView>.Instance.CloseView();
                        Singleton<GoodsDetailView>.Instance.CloseView();
                        if (current == this.bagToggles[4])
                        {
                            // The storage toggle (slot 4) needs vip 1 or higher; otherwise the
                            // toggle of the shown category is turned back on and a message is
                            // shown.
                            if (MeVo.instance.vip < 1)
                            {
                                this.bagToggles[(int) this.currentShowedCategory].value = true;
                                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsView_400"), 1), MessageManager.ShowType.NORMAL);
                            }
                            else
                            {
                                this.CloseXinTip();
                                Singleton<WarehouseView>.Instance.OpenView();
                            }
                        }
                        else
                        {
                            // Slots 0 to 3 map to BagCategory by their index; slot 4 is handled
                            // above and never reaches this branch.
                            int num = 0;
                            while (num < 5)
                            {
                                if (current.Equals(this.bagToggles[num]))
                                {
                                    this.ChangeBagCategory((GoodsMode.BagCategory) num);
                                    break;
                                }
                                num++;
                            }
                        }
                        if (current == this.bagToggles[1])
                        {
                            this.CloseXinTip();
                        }
                        Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
                    }
                }
            }
        }

        private void ShowRightTips(BagItemView cell)
        {
            foreach (BagItemView view in this.posDic.Values)
            {
                ItemContainer container = view.item;
                // Only the clicked cell is highlighted, and only if it holds goods; every other
                // cell is unhighlighted.
                NGUITools.SetActive(container.highLight, (view.pos == cell.pos) && (cell.pGoods != null));
            }
            ItemContainer item = cell.item;
            if (item.GoodsId != 0x0)
            {
                Singleton<WingEquipView>.Instance.CloseView();
                if (item.EquipVo != null)
                {
                    Singleton<GoodsDetailView>.Instance.CloseView();
                    PCustomDataType.PGoods equipPGoodsInfoById = GoodsConst.GetEquipPGoodsInfoById(item.Id);
                    // Equipment of types 7 to 13 opens the wing equip view with goods info looked
                    // up by the item's id.
                    if ((item.EquipVo.type == 7) || ((item.EquipVo.type == 8) || ((item.EquipVo.type == 9) || ((item.EquipVo.type == 10) || ((item.EquipVo.type == 11) || ((item.EquipVo.type == 12) || (item.EquipVo.type == 13)))))))
                    {
                        Singleton<EquiptTipsCompareView>.Instance.CloseView();
                        Singleton<WingEquipView>.Instance.CloseView();
                        Singleton<WingEquipView>.Instance.OpenView(equipPGoodsInfoById, true);
                    }
                    else if (Singleton<RoleMode>.Instance.getEquipByPos((uint) VoUtils.GetEquiptVo(cell.pGoods).pos, MeVo.instance.EquipSet) != null)
                    {
                        Singleton<EquiptTipsCompareView>.Instance.OpenView(cell.pGoods, MeVo.instance.EquipSet);
                    }
                    else
                    {
                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(cell.pGoods, EquiptTipsState.BagShow, PopupRule.B_ManualRule, null, 0UL, false, null);
                    }
                }
                else
                {
                    string tip = null;
                    string btnSecondText = null;
                    this.currentGoods = cell.pGoods;
                    // Only goods whose id is greater than GoodsMode.GoodsId open the detail view;
                    // currentGoods is set first, before the detail data is refreshed.
                    if (this.currentGoods.goodsId > Singleton<GoodsMode>.Instance.GoodsId)
                    {
                        SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.currentGoods.goodsId);
                        if (dataById.can_use)
                        {
                            tip = LanguageManager.GetWord("Goods.QuickUse");
                            btnSecondText = LanguageManager.GetWord("Goods.Use");
                        }
                        Singleton<GoodsDetailView>.Instance.OpenView(null, false);
                        Singleton<GoodsDetailMode>.Instance.UpdateGoodsDetail();
                    }
                }
            }
        }

        private void checkNeedUseMoneyItem()
        {
            // Skipped while either of these two guide types is running.
            if ((GuideScriptManager.Instance.curGuideType != 0x3eb) && (GuideScriptManager.Instance.curGuideType != 0x3ea))
            {
                List<PCustomDataType.PGoods> pGoodsByType = Singleton<GoodsMode>.Instance.GetPGoodsByType(GoodsMode.GoodsType.Consumable);
                // The list is walked backwards so RemoveAt does not shift entries that have not
                // been checked yet; only subtypes 2 and 4 are kept.
                for (int i = pGoodsByType.Count - 1; i >= 0; i--)
                {
                    SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(pGoodsByType[i].goodsId);
                    if ((dataById.subtype != 2) && (dataById.subtype != 4))
                    {
                        pGoodsByType.RemoveAt(i);
                    }
                }
                if (pGoodsByType.Count > 0)
                {
                    Singleton<AutoUseMoneyItem>.Instance.OpenView(pGoodsByType);
                }
            }
        }

        public Button GetGuideItem()
        {
            Button icon = null;
            // Scans only the current page. The first cell holding goods 110002 is returned at
            // once; otherwise the first cell holding 110000 is returned, or null.
            for (int i = 0; i < this.itemGrid.itemList.Count; i++)
            {
                BagItemView component = this.itemGrid.itemList[i].GetComponent<BagItemView>();
                if (component.pGoods != null)
                {
                    if (component.pGoods.goodsId == 110002)
                    {
                        return component.item;
                    }
                    if ((component.pGoods.goodsId == 110000) && (icon == null))
                    {
                        icon = component.item;
                    }
                }
            }
            return icon;
        }

        public override void Clear()
        {
            // EquipList is detached and closed only while it is parented to this view, which keeps
            // it out of this view's hierarchy when the base clear runs.
            if ((Singleton<EquipList>.Instance.gameObject != null) && (Singleton<EquipList>.Instance.gameObject.transform.parent.gameObject == base.gameObject))
            {
                Singleton<EquipList>.Instance.gameObject.transform.parent = null;
                Singleton<EquipList>.Instance.CloseView();
            }
            base.Clear();
        }

        public BagItemView GetFirstCanInheritEquip()
        {
            // Returns the first unlocked equipment cell whose identify marker is active in the
            // hierarchy, in posDic enumeration order, or null.
            foreach (BagItemView view in this.posDic.Values)
            {
                if (!view.isLock && ((view.item != null) && (view.item.IsEquip && view.identify.gameObject.activeInHierarchy)))
                {
                    return view;
                }
            }
            return null;
        }

        public BagItemView GetGoods(uint goodsId)
        {
            // Returns the first unlocked cell holding the given goods id, in posDic enumeration
            // order, or null.
            foreach (BagItemView view in this.posDic.Values)
            {
                if (!view.isLock && ((view.item != null) && (view.item.GoodsId == goodsId)))
                {
                    return view;
                }
            }
            return null;
        }

        public void OpenAll()
        {
            if (this.bagToggles != null)
            {
                // Turning on toggle slot 0 goes through onToggleChangedHandler, which switches the
                // category.
                this.bagToggles[0].value = true;
            }
        }

        public void BagItemData(int pos)
        {
            // Applies only to positions past CapacityStart; the cost is summed for every slot from
            // capacity + 1 through pos.
            if (pos > GoodsMode.CapacityStart)
            {
                uint[] diam = BaseDataMgr.instance.GetDataById<SysPriceVo>(4770).diam;
                int num = 0;
                uint num2 = diam[2];
                // Slot count stored for OpenBagCDTips. With capacity 50 and pos 53, three slots
                // are requested.
                this.len = (byte) (pos - Singleton<GoodsMode>.Instance.capacity);
                for (int i = Singleton<GoodsMode>.Instance.capacity + 1; i <= pos; i++)
                {
                    // The first slot past CapacityStart costs diam[0], and each later slot costs
                    // diam[1] more, capped at diam[2]. If diam were {10, 5, 30} and CapacityStart
                    // and capacity were 50, pos 53 costs 10 + 15 + 20 = 45.
                    if (i == (GoodsMode.CapacityStart + 1))
                    {
                        num += (int) diam[0];
                    }
                    else if ((diam[0] + ((i - GoodsMode.CapacityStart) - 1) * (long) diam[1]) <= num2)
                    {
                        num += (int) (diam[0] + ((i - GoodsMode.CapacityStart) - 1) * (long) diam[1]);
                    }
                    else
                    {
                        num += (int) num2;
                    }
                }
                string text = LanguageManager.GetWord("GoodsControl_500") + ColorConst.GreenText(num.ToString()) + LanguageManager.GetWord("GoodsControl_600") + ColorConst.GreenText(this.len.ToString()) + LanguageManager.GetWord("GoodsControl_700");
                this.CDtip.text = text;
                this.UpdateMoreTime();
                this.bagItemCDTips.SetActive(true);
            }
        }

        private void OpenBagCDTips(GameObject obj)
        {
            // Sends the slot count last set by BagItemData, so that method must have run for the
            // popup being confirmed.
            Singleton<GoodsControl>.Instance.OpenBagItem(this.len);
            this.bagItemCDTips.SetActive(false);
        }

        private void SetCanPage()
        {
            // Completion callback from the page's ItemAsynCreater, set in InitPageGrid.
            this.canPage = true;
        }

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override bool isDestroy =>
            true;

        public override string url =>
            "UI/Bag/BagView.assetbundle";

        public override bool IsShowMoney =>
            true;

        public int pageIndex =>
            this._pageIndex;

        public override int panelID =>
            1;

        /// <summary>
        /// Builder of the current page, or null if that page index has no container.
        /// </summary>
        private ItemAsynCreater itemGrid
        {
            get
            {
                if (this.pageViewDic.ContainsKey(this._pageIndex))
                {
                    return this.pageViewDic[this._pageIndex];
                }
                return null;
            }
        }
    }
}
