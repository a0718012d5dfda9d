/*
 * Left half of the warehouse window, listing warehouse goods by slot position from WarehouseMode
 * with 20 slots per page and up to 140 slots. isSaveMode is toggled by btn_get; each toggle
 * relabels the button, redraws the cells and pushes the new mode to WarehouseRight so both halves
 * stay in step. In save mode, tapping a filled cell takes the item out of the warehouse; tapping a
 * locked cell in any mode asks to unlock slots up to it. The view refreshes from WarehouseMode's
 * dataUpdated events while registered.
 */
namespace com.game.module.Warehouse
{
    using System.Collections.Generic;
    using UnityEngine;
    using com.game.module.Bag;
    using com.game.module.test;

    public class WarehouseLeft : BagBaseView<WarehouseLeft>
    {
        /// <summary>
        /// Starts true, matching WarehouseRight's initial mode; only OnGetBtnClick changes it.
        /// </summary>
        public bool isSaveMode = true;
        Button btn_sort;
        public Button btn_get;
        GameObject highlight;
        #region override

        protected override int PageItemNum
        {
            get { return WarehouseMode.CapacityStart; }
        }

        protected override int PageItemNumMax
        {
            get { return WarehouseMode.CapacityMax; }
        }

        protected override int PageNumMax
        {
            // 7 pages of 20 slots give exactly the 140-slot maximum.
            get { return 7; }
        }

        protected override Dictionary<int, PCustomDataType.PGoods> GoodsDic
        {
            get { return Singleton<WarehouseMode>.Instance.GoodsPosDic; }
        }

        protected override int Capacity
        {
            get { return Singleton<WarehouseMode>.Instance.capacity; }
        }

        protected override void OnItemClick(BagItemView cell)
        {
            if (cell.isLock)
            {
                // Unlocking is priced and confirmed inside WarehouseMode, which may open a dialog
                // before anything is sent.
                Singleton<WarehouseMode>.Instance.ReqUnLockBag(cell.pos);
            }
            else if (isSaveMode && cell.item.GoodsInfo != null)
            {
                // Hides the cell's xin marker before requesting the transfer, so it is gone even
                // before the server update arrives.
                NGUITools.SetActive(cell.xin, false);
                Singleton<WarehouseControl>.Instance.GetFromWarehouse(cell.item.Id);
            }
        }
        #endregion

        protected override void Init()
        {
            base.Init();
            btn_sort = FindInChild<Button>("btn_sort");
            btn_sort.onClick = OnSortBtnClick;
            btn_get = FindInChild<Button>("btn_get");
            btn_get.onClick = OnGetBtnClick;
            highlight = FindChild("highlight");
            highlight.SetActive(false);
            // Must run after btn_get is found, since it writes that button's label.
            SetBtnName();
        }

        private void SetBtnName()
        {
            if (isSaveMode)
            {
                btn_get.label.text = LanguageManager.GetWord("WarehouseLeft_100");
            }
            else
            {
                btn_get.label.text = LanguageManager.GetWord("WarehouseLeft_200");
            }
        }

        void OnGetBtnClick(GameObject go)
        {
            isSaveMode = !isSaveMode;
            SetBtnName();
            highlight.SetActive(false);
            UpdateGoodsInfo();
            // WarehouseRight must already be initialized, because ChangeSaveMode touches its
            // highlight object.
            Singleton<WarehouseRight>.Instance.ChangeSaveMode(isSaveMode);
        }
       
        void OnSortBtnClick(GameObject go)
        {
            // Sorting goes through the shared GoodsControl; this panel passes 3 while the bag
            // panel passes 1.
            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.ReqSort(3);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WarehouseMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WarehouseMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        void UpdateGoodsHandler(object sender, int code)
        {
            // Goods changes also refresh capacity; capacity changes also refresh which cells are
            // locked.
            if (code == WarehouseMode.UPDATE_GOODS)
            {
                UpdateGoodsInfo();
                UpdateCapacity();
            }
            else if (code == WarehouseMode.UPDATE_BAG_COUNT)
            {
                UpdateCapacity();
                UpdateLockState();
            }
        }

        protected override void OnAddCompleteEx(BagItemView cell)
        {
            if (cell.item != null && cell.item.GoodsInfo != null)
            {
                cell.item.equipTipsModeClick = false;
                // In save mode the press handler is removed so a tap reaches OnItemClick as a
                // transfer; otherwise tips are opened for the item.
                if (isSaveMode)
                {
                    cell.item.onPress = null;
                }
                else
                {
                    Singleton<Com.Game.Module.Tips.TipsManager>.Instance.openTipsByGoodsId(cell.item.GoodsId, cell.item, Com.Game.Module.Tips.PopupRule.A_AutoRule, cell.item.GoodsInfo);
                }
           
            }
        }
    }
}
