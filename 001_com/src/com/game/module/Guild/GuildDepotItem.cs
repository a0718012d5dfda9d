/*
 * Shows one guild depot slot as a clickable item icon built from the PGuildItem passed to SetInfo.
 * Awake must run first, because it attaches the ItemContainer and finds the uptips mark and deltag
 * button that the other methods use. Item clicks are forwarded to OnClickHandler. The delete
 * button opens a confirmation whose callback shows the waiting view and asks GuildMode to delete
 * the item by id. Its visibility depends on GuildDepotView batch mode, and ShowDelTag can be
 * called again to refresh it.
 */
namespace Com.Game.Module.Guild
{
    using com.game.Public.Confirm;
    using com.game.utils;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Waiting;
    using System;
    using UnityEngine;

    public class GuildDepotItem : MonoBehaviour
    {
        public Action<GuildDepotItem> OnClickHandler;
        public PCustomDataType.PGuildItem pItem;
        public ItemContainer item;
        private GameObject markObj;
        private GameObject delTag;
        public int pos;

        private void Awake()
        {
            this.item = NGUITools.AddMissingComponent<ItemContainer>(base.gameObject).initContainer();
            this.item.onClick = new UIWidgetContainer.VoidDelegate(this.OnItemClick);
            this.markObj = NGUITools.FindChild(base.gameObject, "uptips");
            this.delTag = NGUITools.FindChild(base.gameObject, "deltag");
            Button component = this.delTag.GetComponent<Button>();
            component.onClick = new UIWidgetContainer.VoidDelegate(this.OnDelClick);
            this.markObj.SetActive(false);
        }

        public void SetInfo(PCustomDataType.PGuildItem vo)
        {
            // A null vo turns this into an empty slot: collider-only button, goods id 0, count 0
            // and the empty icon.
            this.pItem = vo;
            if (this.pItem != null)
            {
                this.item.buttonType = Button.ButtonType.Click;
                this.item.setTipsActive(false);
                this.item.setItemCount(1, true);
                this.item.setGoods(this.pItem.goodsId, 0, true, 0);
                this.item.SetBind(this.pItem.bind);
                this.item.updateGoodsSprite(true);
            }
            else
            {
                this.item.buttonType = Button.ButtonType.Collider;
                this.item.setTipsActive(false);
                this.item.setGoods(0, 0, true, 0);
                this.item.setItemCount(0, true);
                ItemManager.Instance.InitItem(this.item, ItemManager.Instance.EMPTY_ICON, 0);
            }
            // The uptips mark appears only for a held item with a nonzero auctionPrice; SetMark
            // can force it on afterwards.
            this.markObj.SetActive((this.pItem != null) && (this.pItem.auctionPrice != 0));
            this.ShowDelTag();
        }

        public void SetMark()
        {
            this.markObj.SetActive(true);
        }

        public void ShowDelTag()
        {
            if (this.delTag != null)
            {
                // Shown only in batch mode for a held item whose auctionNum is 0, so an empty slot
                // or an item with a nonzero auctionNum hides it.
                this.delTag.SetActive((GuildDepotView.Instance.IsBatchMode && (this.pItem != null)) && (this.pItem.auctionNum == 0));
            }
        }

        private void OnDelClick(GameObject go)
        {
            if (this.pItem != null)
            {
                string strColor;
                string str2;
                GoodsConst.GetNameColor(this.pItem.goodsId, out str2, out strColor);
                string msg = string.Format(LanguageManager.GetWord("GuildDepotItem_100"), ColorUtils.GetColorText(strColor, str2));
                // pItem.id is read when the player confirms, not when the alert opens, so a
                // SetInfo call in between changes which id is sent.
                ConfirmMgr.Instance.ShowCommonAlert2(msg, "DelGuildDepotItem", delegate
                {
                    WaitingView.Instance.OpenView(true, null);
                    GuildMode.Instance.DelGuildDepotItem(this.pItem.id);
                }, string.Empty, null, string.Empty);
            }
        }

        private void OnItemClick(GameObject go)
        {
            // Clicks on an empty slot, or with no handler set, are ignored.
            if ((this.OnClickHandler != null) && (this.pItem != null))
            {
                this.OnClickHandler(this);
            }
        }
    }
}
