/*
 * A confirmation dialog for selling part of the goods stack currently selected in GoodsView. On
 * opening, it reads that goods from the GoodsView singleton, fills the name, owned count, unit
 * price and icon from the SysItemVo row, and resets the quantity to 1. The add, subtract and all
 * buttons move currentSellCount between 1 and the owned count, and updateSellCount redraws the
 * "chosen/owned" label and the total price after each change. The sell button sends the goods id
 * and quantity to the server, opens the waiting view and closes the dialog.
 */
using UnityEngine;
using Proto;
using System.IO;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsSellView : BaseView<GoodsSellView>
    {
        /// <summary>
        /// 发送消息的数量
        /// </summary>
        private ushort currentSellCount = (ushort)1;

        //UI控件
        private Button closeButton;
        private UILabel lblGoodsName;
        private UILabel lblGoodsCount;
        private UILabel lblSellCount;
        private UILabel lblPrice;
        private Button btnSubtract;
        private Button btnAdd;
        private Button btnAll;
        private UILabel lblSellTotal;
        private Button btnSell;
        private ItemContainer iconContainer;
        
        public GoodsSellView() { }
        public override string url { get { return "UI/Bag/GoodsSellView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } } //--- layerType需要 ---
        public override bool isDestroy { get { return true; } }                        //--- 是否关闭,看需求 ---

        protected override void Init()
        {
            /* ------- 获取UI对象 ------- */
            closeButton = FindInChild<Button>("btn_close");
            if (null != closeButton)
            {
                closeButton.onClick += CloseView;
            }
            // Clicking the background widget also closes the dialog, the same as the close button.
            FindInChild<UIWidgetContainer>("background/background").onClick += CloseView;

            lblGoodsName = FindInChild<UILabel>("background/lblGoodsName");
            lblGoodsCount = FindInChild<UILabel>("background/lblGoodsCount");
            lblSellCount = FindInChild<UILabel>("sell_count/Label");
            lblPrice = FindInChild<UILabel>("background/price/lblPrice");
            btnSubtract = FindInChild<Button>("btn_subtract");
            btnAdd = FindInChild<Button>("btn_add");
            btnAll = FindInChild<Button>("btn_all");
            lblSellTotal = FindInChild<UILabel>("background/lblSellTotal");
            btnSell = FindInChild<Button>("btn_sell");

            GameObject iconGameObject = FindInChild<Transform>("background/sprite_icon").gameObject;
            iconContainer = NGUITools.AddMissingComponent<ItemContainer>(iconGameObject);
            iconContainer.initContainer();

            btnAll.onClick += onAllClicked;
            btnAdd.onClick += onAddSellValueClicked;
            btnSubtract.onClick += onSubtractSellValueClicked;
            btnSell.onClick += onSellClicked;
        }

        private void onAllClicked(GameObject go)
        {
            // Selects the whole stack: owning 7 makes the label read 7/7.
            currentSellCount = (ushort)Singleton<GoodsView>.Instance.currentGoods.count;
            updateSellCount();
        }

        private void CloseView(GameObject go)
        {
            this.CloseView();
        }

        private void onAddSellValueClicked(GameObject go)
        {
            ushort goodsCount = (ushort)Singleton<GoodsView>.Instance.currentGoods.count;

            this.currentSellCount += (ushort)(1);
            // Increment first, then clamp. Owning 3 with 3 already chosen, the sum 4 falls back to
            // 3, so the quantity stays within the stack.
            this.currentSellCount = this.currentSellCount > goodsCount ? goodsCount : this.currentSellCount;

            updateSellCount();
        }

        private void onSubtractSellValueClicked(GameObject go)
        {
            ushort goodsCount = (ushort)Singleton<GoodsView>.Instance.currentGoods.count;

            this.currentSellCount -= (ushort)(1);
            // From 1, the decrement gives 0, which this check turns back into 1, so repeated
            // presses stay at one.
            this.currentSellCount = this.currentSellCount <= 0 ? (ushort)1 : this.currentSellCount;

            updateSellCount();
        }

        private void onSellClicked(GameObject go)
        {
            // The stack count is re-read at click time, and only a non-zero quantity no larger
            // than it is sent.
            if (0 != currentSellCount && currentSellCount <= Singleton<GoodsView>.Instance.currentGoods.count)
            {
                // The request carries the goods instance id (currentGoods.id, not the item table
                // id goodsId) and the chosen quantity.
                MemoryStream stream = Module_5.write_5_5(Singleton<GoodsView>.Instance.currentGoods.id, currentSellCount);
                AppNet.gameNet.send(stream);

                // The waiting view is opened with the sell button passed to it before this dialog
                // closes itself.
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnSell });
                CloseView();
            }
        }

        /// <summary>
        /// 更新出售物品后端的数字
        /// </summary>
        public void updateSellCount()
        {
            // The method is public and can run while the label has not been looked up; in that
            // case it does nothing.
            if (null == lblSellCount)
            {
                return;
            }
            lblSellCount.text = string.Format("{0}/{1}", this.currentSellCount, Singleton<GoodsView>.Instance.currentGoods.count.ToString());
            var sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<GoodsView>.Instance.currentGoods.goodsId);
            // The total is quantity times the table's unit price. With 4 of 9 chosen at price 25,
            // the labels read "4/9" and "100".
            lblSellTotal.text = (currentSellCount * sysItemVo.price).ToString();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // The goods is read again from GoodsView on each opening, so the dialog shows whatever
            // GoodsView has selected at that moment.
            PCustomDataType.PGoods goods = Singleton<GoodsView>.Instance.currentGoods;
            if (null != goods)
            {
                showGoodsDetail(goods);
            }

            updateSellCount();
        }

        /// <summary>
        /// 展示物品详情
        /// </summary>
        /// <param name="goods"></param>
        private void showGoodsDetail(PCustomDataType.PGoods goods)
        {
            var sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);

            lblGoodsName.text = sysItemVo.name;
            lblGoodsCount.text = LanguageManager.GetWord("GoodsSellView_100") + ColorConst.GreenHighText(goods.count.ToString()) + LanguageManager.GetWord("GoodsSellView_200");
            lblPrice.text = sysItemVo.price.ToString();
            // The icon container takes both the item table id and the instance id of this goods.
            iconContainer.setGoods((uint)sysItemVo.id, Singleton<GoodsView>.Instance.currentGoods.id, true, 0);
            iconContainer.updateGoodsSprite(true);

            // Every goods shown starts at a quantity of one, before the labels are refreshed.
            this.currentSellCount = 1;
            updateSellCount();
        }
    }
}
