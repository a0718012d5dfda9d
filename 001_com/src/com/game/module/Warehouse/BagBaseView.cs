/*
 * Builds a paged grid of bag cells, where slot positions above Capacity are shown as locked. Init
 * clones one page container per page and fills page 0 at once, while other pages are filled lazily
 * when they or their left neighbour become current. Every created cell passes through
 * OnAddComplete, which places it, gives it a 1-based slot number, sets its lock state and goods,
 * and records it in posDic. UpdateGoodsInfo and UpdateLockState later refresh only the cells in
 * posDic. firstLockItem marks the cell at Capacity + 1 that carries the extend button. Subclasses
 * supply page sizes, goods, capacity and the click and post-creation handlers.
 */
namespace com.game.module.Warehouse
{
    using com.game.Public.core;
    using com.game.module.Bag;
    using com.game.module.test;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class BagBaseView<T> : BaseView<T> where T: new()
    {
        /// <summary>
        /// Page index mapped to the creator that builds that page's cells.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        /// <summary>
        /// 1-based slot number mapped to its cell. Only cells already created are present, so pages
        /// never visited have no entries.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();
        /// <summary>
        /// Pages whose cells have been queued. InitPageGrid uses it so each page is filled only
        /// once.
        /// </summary>
        private Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();
        private int _pageIndex;
        private GameObject gridGOTemplete;
        private UIGrid pageViewGrid;
        private UICenterOnChild centerOnChild;
        private UIScrollView scrollView;
        private GameObject btn_extend;
        private UILabel lab_capacity;
        /// <summary>
        /// The created cell at slot Capacity + 1, or null when that cell does not exist yet.
        /// </summary>
        private BagItemView firstLockItem;
        private Button currPageBtn;

        protected BagBaseView()
        {
        }

        protected override void Init()
        {
            this.scrollView = base.FindInChild<UIScrollView>("content");
            this.btn_extend = base.FindChild("content/extend");
            this.btn_extend.SetActive(false);
            this.lab_capacity = base.FindInChild<UILabel>("lab_capacity");
            this.pageViewGrid = base.FindInChild<UIGrid>("content/PageView");
            // The grid is disabled because InitPage places the pages by hand.
            this.pageViewGrid.enabled = false;
            this.centerOnChild = this.pageViewGrid.GetComponent<UICenterOnChild>();
            this.centerOnChild.onCenterFinish = new UICenterOnChild.OnCenterFinish(this.OnCenterFinish);
            this.gridGOTemplete = base.FindChild("content/PageView/grid");
            this.gridGOTemplete.SetActive(false);
            this.InitPage();
            // Page buttons are named "1" to PageNumMax, and OnPageBtnClick turns the name back
            // into a 0-based page index.
            for (int i = 0; i < this.PageNumMax; i++)
            {
                base.FindInChild<Button>("pageBar/" + (i + 1)).onClick = new UIWidgetContainer.VoidDelegate(this.OnPageBtnClick);
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateCapacity();
        }

        protected void UpdateCapacity()
        {
            // Example: 23 goods entries with capacity 40 show "23/40".
            this.lab_capacity.text = this.GoodsDic.Count + "/" + this.Capacity;
        }

        private void OnSortBtnClick(GameObject go)
        {
            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.ReqSort(0);
        }

        /// <summary>
        /// Page i sits at x = i * cellWidth and is named by its index, which OnCenterFinish parses.
        /// Page 0 is filled synchronously so it shows at once, and page 1 is queued asynchronously.
        /// ChangePage(0) then finds both already marked in gridInitedDic.
        /// </summary>
        private void InitPage()
        {
            this.posDic.Clear();
            for (int i = 0; i < this.PageNumMax; i++)
            {
                GameObject itemGo = NGUITools.AddChild(this.pageViewGrid.gameObject, this.gridGOTemplete);
                itemGo.SetActive(true);
                itemGo.name = i.ToString();
                itemGo.transform.localPosition = new Vector3((float)(i * this.pageViewGrid.cellWidth), 0f, 0f);
                ItemAsynCreater createor = itemGo.AddComponent<ItemAsynCreater>();
                createor.itemTemplete = NGUITools.FindChild(itemGo, "item");
                this.pageViewDic.Add(i, createor);
                createor.grid.enabled = false;
            }
            this.InitPageGrid(0, false);
            this.InitPageGrid(1, true);
            this.ChangePage(0);
        }

        private void InitPageGrid(int page, bool isAsyn = true)
        {
            // Out-of-range pages, such as page + 1 after the last page, are ignored.
            if ((page >= 0) && (page < this.PageNumMax))
            {
                if (!this.gridInitedDic.ContainsKey(page))
                {
                    this.gridInitedDic.Add(page, true);
                    ItemAsynCreater createor = this.pageViewDic[page];
                    // Each queued cell receives the dictionary GoodsDic returns at queue time,
                    // together with its grid, its index in the page and its page.
                    Dictionary<int, PCustomDataType.PGoods> goods = this.GoodsDic;
                    int num = this.OnePageNum(page);
                    for (int i = 0; i < num; i++)
                    {
                        com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>> parm = new com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>>(createor.grid, i, page, goods);
                        if (isAsyn)
                        {
                            createor.AddAsyn<BagItemView>(new Action<BagItemView, object>(this.OnAddComplete), parm);
                        }
                        else
                        {
                            createor.Add<BagItemView>(new Action<BagItemView, object>(this.OnAddComplete), parm);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example with PageItemNum 25 and PageItemNumMax 60: pages 0 and 1 get 25 cells each, and
        /// page 2 gets 60 - 50 = 10.
        /// </summary>
        private int OnePageNum(int page)
        {
            int num = this.PageItemNum;
            int num2 = this.PageItemNumMax - (page * this.PageItemNum);
            if (num2 < this.PageItemNum)
            {
                num = num2;
            }
            return num;
        }

        private void OnAddComplete(BagItemView itemView, object parm)
        {
            com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>> tuple = (com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>>) parm;
            // The column (index % maxPerLine) times cellWidth is shifted left by half the row span
            // so each row is centred. With maxPerLine 5 and cellWidth 80, index 7 is column 2,
            // giving x = 160 - 160 = 0, and row 7 / 5 = 1, giving y = -cellHeight.
            float x = (tuple.item2 % tuple.item1.maxPerLine) * tuple.item1.cellWidth;
            x -= (tuple.item1.cellWidth * (tuple.item1.maxPerLine - 1)) / 2;
            itemView.transform.localPosition = new Vector3(x, (tuple.item2 / tuple.item1.maxPerLine) * -tuple.item1.cellHeight, 0f);
            itemView.gameObject.name = tuple.item2.ToString();
            itemView.onClick = delegate (GameObject o) {
                this.OnItemClick(itemView);
            };
            // Slot numbers are 1-based and run across pages. Page 1, index 3, with 25 cells per
            // page gives 1 * 25 + 3 + 1 = 29.
            int num = (tuple.item3 * this.PageItemNum) + tuple.item2 + 1;
            itemView.pos = num;
            // Locked cells get a 30x30 icon and unlocked cells a 64x64 one. The same rule is
            // repeated in UpdateGoodsInfo and UpdateLockState.
            itemView.isLock = itemView.pos > this.Capacity;
            if (itemView.isLock)
            {
                itemView.item.spriteIcon.width = 30;
                itemView.item.spriteIcon.height = 30;
            }
            else
            {
                itemView.item.spriteIcon.width = 0x40;
                itemView.item.spriteIcon.height = 0x40;
            }
            PCustomDataType.PGoods goods = null;
            if (tuple.item4.ContainsKey(num))
            {
                goods = tuple.item4[num];
            }
            itemView.SetInfo(goods);
            // Dictionary.Add throws on a repeated key. Slots stay distinct because each page is
            // filled only once.
            this.posDic.Add(itemView.pos, itemView);
            // Called after every creation, because the Capacity + 1 cell may only now exist.
            this.UpdateUnLockText();
            this.OnAddCompleteEx(itemView);
        }

        /// <summary>
        /// Refreshes goods and lock size for every created cell. guideButton becomes the item of
        /// the first cell holding goods in posDic's enumeration. updateCallback runs once and is
        /// then cleared.
        /// </summary>
        protected void UpdateGoodsInfo()
        {
            Dictionary<int, PCustomDataType.PGoods> goods = this.GoodsDic;
            this.guideButton = null;
            foreach (BagItemView view in this.posDic.Values)
            {
                PCustomDataType.PGoods goods2 = null;
                if (goods.ContainsKey(view.pos))
                {
                    goods2 = goods[view.pos];
                }
                view.isLock = view.pos > this.Capacity;
                if (view.isLock)
                {
                    view.item.spriteIcon.width = 30;
                    view.item.spriteIcon.height = 30;
                }
                else
                {
                    view.item.spriteIcon.width = 0x40;
                    view.item.spriteIcon.height = 0x40;
                }
                if ((goods2 != null) && (this.guideButton == null))
                {
                    this.guideButton = view.item;
                }
                view.SetInfo(goods2);
                this.OnAddCompleteEx(view);
            }
            this.UpdateLockState();
            if (this.updateCallback != null)
            {
                this.updateCallback();
                this.updateCallback = null;
            }
        }

        /// <summary>
        /// Work is done only when firstLockItem no longer sits at Capacity + 1. Cells are rechecked
        /// from the old first locked slot (or 0) up to Capacity + 1, and then the marker is found
        /// again. Example: capacity grows from 30 to 35 with the marker at 31, so slots 31 to 35
        /// unlock, 36 stays locked, and cell 36 becomes the marker if it has been created.
        /// </summary>
        protected void UpdateLockState()
        {
            int pos = 0;
            if (this.firstLockItem != null)
            {
                pos = this.firstLockItem.pos;
            }
            if ((this.firstLockItem == null) || (this.firstLockItem.pos != (this.Capacity + 1)))
            {
                this.firstLockItem = null;
                for (int i = pos; i <= (this.Capacity + 1); i++)
                {
                    if (this.posDic.ContainsKey(i))
                    {
                        BagItemView view = this.posDic[i];
                        view.isLock = view.pos > this.Capacity;
                        if (view.isLock)
                        {
                            view.item.spriteIcon.width = 30;
                            view.item.spriteIcon.height = 30;
                        }
                        else
                        {
                            view.item.spriteIcon.width = 0x40;
                            view.item.spriteIcon.height = 0x40;
                        }
                    }
                }
                this.UpdateUnLockText();
            }
            // The extend button shows only while a created first locked cell exists.
            this.btn_extend.SetActive(this.firstLockItem != null);
        }

        /// <summary>
        /// Acts only when no marker is held and the Capacity + 1 cell exists, then moves the extend
        /// button onto that cell's world position.
        /// </summary>
        private void UpdateUnLockText()
        {
            if ((this.firstLockItem == null) && this.posDic.ContainsKey(this.Capacity + 1))
            {
                BagItemView view = this.posDic[this.Capacity + 1];
                this.firstLockItem = view;
                this.btn_extend.transform.position = this.firstLockItem.transform.position;
                this.btn_extend.SetActive(true);
            }
        }

        /// <summary>
        /// Restores the previous page button's normal look, highlights the new one, and fills the
        /// current and next pages.
        /// </summary>
        public void ChangePage(int page)
        {
            this._pageIndex = page;
            if (this.currPageBtn != null)
            {
                NGUITools.SetActive(this.currPageBtn.background, true);
                NGUITools.SetActive(this.currPageBtn.highLight, false);
            }
            this.currPageBtn = base.FindInChild<Button>("pageBar/" + (page + 1));
            if (this.currPageBtn != null)
            {
                NGUITools.SetActive(this.currPageBtn.background, false);
                NGUITools.SetActive(this.currPageBtn.highLight, true);
            }
            this.InitPageGrid(page, true);
            this.InitPageGrid(page + 1, true);
            // Centring only when the page is not already centred stops the loop in which
            // OnCenterFinish calls ChangePage again.
            if (this.centerOnChild.centeredObject != this.pageViewDic[page].gameObject)
            {
                this.centerOnChild.CenterOn(this.pageViewDic[page].transform);
            }
        }

        private void OnCenterFinish()
        {
            if (this.centerOnChild.centeredObject.activeSelf)
            {
                try
                {
                    // A page name that is not an integer is caught and logged, and the page does
                    // not change.
                    int num = int.Parse(this.centerOnChild.centeredObject.name);
                    this.ChangePage(num);
                }
                catch (Exception)
                {
                    Debug.Log("ChangePage error:" + this.centerOnChild.centeredObject.name);
                }
            }
        }

        private void OnPageBtnClick(GameObject go)
        {
            int num = int.Parse(go.name) - 1;
            this.ChangePage(num);
        }

        protected abstract void OnAddCompleteEx(BagItemView itemView);

        protected abstract void OnItemClick(BagItemView cell);

        /// <summary>
        /// Number of cells on a full page.
        /// </summary>
        protected abstract int PageItemNum { get; }

        protected abstract int PageNumMax { get; }

        /// <summary>
        /// Total slots across all pages. It caps the size of the last page in OnePageNum.
        /// </summary>
        protected abstract int PageItemNumMax { get; }

        protected abstract Dictionary<int, PCustomDataType.PGoods> GoodsDic { get; }

        /// <summary>
        /// Number of unlocked slots. Slot numbers above it are locked.
        /// </summary>
        protected abstract int Capacity { get; }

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
                return true;
            }
        }
    }
}
