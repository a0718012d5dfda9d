/*
 * Shows the goods of one lottery gift. OpenView(gift) stores the gift, Init prepares the item slot
 * once, and opening fills the slot from the gift. Closing takes closeCallback, clears it and then
 * calls it.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>The reward of one draw; closing it runs closeCallback once.</summary>
    public class LuckDrawTipsView : BaseView<LuckDrawTipsView>
    {
        public EventDelegate.Callback closeCallback;

        private ItemContainer item;
        private PGift gift;

        public override string url
        {
            get { return "UI/LuckDraw/LuckDrawTipsView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public void OpenView(PGift gift)
        {
            this.gift = gift;
            OpenView();
        }

        protected override void Init()
        {
            // AddMissingComponent reuses or adds the ItemContainer, and the result of
            // initContainer is kept as the slot.
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            FindInChild<Button>("btn_close").onClick = (GameObject obj) => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // gift must have been set through OpenView(PGift) before this runs.
            item.setGoods(gift.id, 0);
            item.setItemCount(gift.num);
            item.updateGoodsSprite();
        }

        protected override void HandleBeforeCloseView()
        {
            // Cleared before the call, so a callback that sets a new closeCallback keeps it, and
            // the old one cannot run a second time.
            EventDelegate.Callback callback = closeCallback;
            closeCallback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
