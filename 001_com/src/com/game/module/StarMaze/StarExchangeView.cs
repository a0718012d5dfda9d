/*
 * Shows a panel for exchanging goods for rewards, with a label for the player's current count of
 * one bag item and a grid of reward items. When the view opens, it wires its three buttons, draws
 * the count from the bag, and asks StarMazeControl for the exchange list. The reward grid is drawn
 * only when StarMazeMode raises ExchangeGoodsListUpdate. The grid is filled from that mode's
 * exchangeGoodsList. A goods update from GoodsMode only redraws the count.
 */
using UnityEngine;
using com.game.module.test;
using Proto;
using System.Collections.Generic;

using PCustomDataType;

using  com.game.module.StarMaze;

/// <summary>
/// 糖果兑换面板
/// </summary>
namespace com.game.module.StarMaze
{
    public class StarExchangeView : BaseView<StarExchangeView>
    {
        Button btn_close;
        Button btn_refresh;
        Button btn_exchange;
        UILabel lab_currStone;
        /// <summary>
        /// Pooled row creator on the "grid" child; GetPoolItem(i) hands back the container for row
        /// i, cloned from the template set in Init.
        /// </summary>
        ItemAsynCreater itemList;

        public override string url {
            get { return "UI/StarExchange/StarExchangeView.assetbundle"; }
        }
  
        public override bool isDestroy {
            get { return true; }
        }

        public override ViewLayer layerType {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney { get { return true; } }

        protected override void Init()
        {
            btn_close = this.FindInChild<Button>("btn_close");
            btn_refresh = this.FindInChild<Button>("btn_refresh");
            btn_exchange = this.FindInChild<Button>("btn_exchange");
            lab_currStone = this.FindInChild<UILabel>("lab_currStone");

            //物品列表
            itemList = FindChild("grid").AddMissingComponent<ItemAsynCreater>();
            // The template is assigned in Init, before any list update can ask the pool for rows.
            itemList.itemTemplete = FindChild("grid/item");    
        }

        /// <summary>
        /// The click handlers are assigned with "=", not added, so opening the view again replaces
        /// them rather than stacking them.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            ((UIWidgetContainer)btn_close).onClick = (GameObject e) => { CloseView(); };
            ((UIWidgetContainer)btn_refresh).onClick = OnRefreshClick;
            ((UIWidgetContainer)btn_exchange).onClick = OnExchangeClick;

            // The count can be shown at once from local bag data, while the reward list has to
            // wait for the exchange list request below to be answered.
            UpdateCurrStone();
            Singleton<StarMazeControl>.Instance.ReqExchangeList();
        }
 

        private void UpdateCurrStone() {
            // The text has two colour-tagged segments, a localized caption and the bag count of
            // goods 100297; the -1 argument is passed as it stands.
            lab_currStone.text = "[5B3818]" + LanguageManager.GetWord("StarExchangeView_100") + "[-] [9D7354]" + Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100297u, -1) + "[-]";
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<StarMazeMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            // These remove the same two delegates that RegisterUpdateHandler adds, so the two
            // methods must stay paired.
            Singleton<StarMazeMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only ExchangeGoodsListUpdate is handled; other codes from StarMazeMode, such as
            // MazeInfoListUpdate, are ignored here.
            switch (code)
            {
                case StarMazeMode.ExchangeGoodsListUpdate:
                    UpdateRewardList();
                    UpdateCurrStone();
                    break;
            }
        }

        public void UpdateGoodsHandler(object sender, int code)
        {
            // GoodsMode raises several codes; only UPDATE_GOODS changes the displayed count.
            if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS == code)
            {
                UpdateCurrStone();
            }
        }

        private void UpdateRewardList()
        {
            List<PKeyValue> list = Singleton<StarMazeMode>.Instance.exchangeGoodsList;
            // Entry i goes to pooled row i, with key as the goods id and val as its count; e.g.
            // [{key 5, val 3}] makes row 0 show goods 5 with count 3. Pool rows past the list
            // length are not touched.
            for (int i = 0, len = list.Count; i < len; i++)
            {
                PKeyValue pk = list[i];
                ItemContainer go = itemList.GetPoolItem<ItemContainer>(i);
                go.initContainer();
                go.setGoods(pk.key, 0, true);
                go.setItemCount(pk.val, true);
                go.updateGoodsSprite(true);             
            }
            // The grid is laid out again only after every row has been filled.
            itemList.Reposition();
        }

       

        /// <summary>刷新奖励</summary>
        private void OnRefreshClick(GameObject go)
        {
            Singleton<StarMazeControl>.Instance.ReqRefreshExchange();
        }

        /// <summary>兑换</summary>
        private void OnExchangeClick(GameObject go)
        {
            Singleton<StarMazeControl>.Instance.ReqExchange();
        }

    }
}
