/*
 * Right half of the warehouse window, showing the player's bag items from GoodsMode in pages of
 * 20. Its save mode is set by WarehouseLeft through ChangeSaveMode and starts true like the left
 * half. In save mode, tapping a filled cell puts the item into the warehouse; otherwise tapping
 * shows item tips. Tapping a locked cell asks GoodsControl to unlock bag slots, and GoodsMode's
 * dataUpdated events drive redraws while registered.
 */
namespace com.game.module.Warehouse
{
    using System.Collections.Generic;
    using Com.Game.Module.Role;
    using Com.Game.Module.Tips;
    using UnityEngine;
    using com.game.module.Bag;
    using com.game.module.test;
    using Button = global::Button;

    public class WarehouseRight : BagBaseView<WarehouseRight>
    {
        private bool isSaveMode = true;

        Button btn_sort;
        GameObject highlight;
        #region override

        protected override int PageItemNum
        {
            get { return 20; }
        }

        protected override int PageItemNumMax
        {
            get { return GoodsMode.CapacityMax; }
        }

        protected override int PageNumMax
        {
            get { return 10; }
        }

        protected override Dictionary<int, PCustomDataType.PGoods> GoodsDic
        {
            // Only the Item category of the bag is shown, so other categories can't be stored from
            // here.
            get { return Singleton<GoodsMode>.Instance.GetPGoodsByCategory(GoodsMode.BagCategory.Item); }
        }

        protected override int Capacity
        {
            get { return Singleton<GoodsMode>.Instance.capacity; }
        }

        protected override void OnItemClick(BagItemView cell)
        {
            // Locked cells are bag slots, so unlocking uses the bag's own control, not
            // WarehouseMode.
            if (cell.isLock)
            {
                Singleton<GoodsControl>.Instance.ReqUnLockBag(cell.pos);
            }
            else if (isSaveMode && cell.item.GoodsInfo != null)
            {
                Singleton<WarehouseControl>.Instance.PutInWarehouse(cell.item.Id);
            }
        }
        #endregion
        protected override void Init()
        {
            base.Init();
            btn_sort = FindInChild<Button>("btn_sort");
            btn_sort.onClick = OnSortBtnClick;
            highlight = FindChild("highlight");
            highlight.SetActive(false);
        }

        public void ChangeSaveMode(bool isSaveMode)
        {
            // Only the field changes here; the redraw reapplies press handlers for the new mode
            // through OnAddCompleteEx.
            this.isSaveMode = isSaveMode;
            highlight.SetActive(false);
            UpdateGoodsInfo();
        }

        void OnSortBtnClick(GameObject go)
        {
            Singleton<GoodsControl>.Instance.ReqSort(1);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        void UpdateGoodsHandler(object sender, int code)
        {
            // The event codes are instance members of GoodsMode, read through its singleton.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateGoodsInfo();
                UpdateCapacity();
            }
            else if (code == Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT)
            {
                UpdateCapacity();
                UpdateLockState();
            }
        }

        protected override void OnAddCompleteEx(BagItemView cell)
        {
            if (cell.item != null && cell.item.GoodsInfo != null)
            {
                // In save mode the press handler is removed so a tap reaches OnItemClick as a
                // deposit; otherwise the xin marker is hidden and tips are opened.
                if (isSaveMode)
                {
                    cell.item.onPress = null;
                }
                else
                {
                    NGUITools.SetActive(cell.xin, false);
                    cell.item.equipTipsModeClick = false;
                    Singleton<TipsManager>.Instance.openTipsByGoodsId(cell.item.GoodsId, cell.item, PopupRule.A_AutoRule, cell.item.GoodsInfo);
                }
            }
        }
    }
}
