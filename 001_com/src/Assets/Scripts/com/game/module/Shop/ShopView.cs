/*
 * Shows the NPC shop's goods in a scrolling grid and marks the goods that the player's open tasks
 * still need. On open it asks ShopControl for the Normal shop, and ShopMode answers through
 * dataUpdated: code 1 rebuilds every row and code 2 redraws the single row at ShopBuyIndex. Each
 * row is renamed to its index in ShopMode.Infos, so click handling and partial refreshes can find
 * the entry again. A click, or a pending BuyItem after a full refresh, stores that index and opens
 * FastBuyView with onBuy as its callback. onBuy then reads the stored index to send the purchase,
 * so the index must be set before the dialog can confirm.
 */
using System.Collections.Generic;

using Com.Game.Module.Role;

using com.game.module.test;
using UnityEngine;
using com.game.Public.Message;
using com.game.utils;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.u3d.bases.consts;
using Assets.Scripts.com.game.module.FastBuy;
using com.game.module.Chat;
using Assets.Scripts.com.game.module.SilkRoad;
using com.game.module.Task;

namespace Assets.Scripts.com.game.module.Shop
{
    class ShopView : BaseView<ShopView>
    {

        UIGrid grid;
        GameObject template;
         /// <summary>
         /// Position in ShopMode.Infos of the entry last shown in FastBuyView; onBuy reads it when
         /// the player confirms.
         /// </summary>
         byte index;
        /// <summary>
        /// Goods ids still needed by accepted tasks or the silk road challenge; setInfo reads it to
        /// toggle each row's task marker.
        /// </summary>
        List<uint> taskGoods;
        /// <summary>
        /// Goods id whose buy dialog opens automatically after the next full refresh;
        /// CheckGuideOpenItem clears it back to 0 after one pass.
        /// </summary>
        public uint BuyItem;
        public byte BuyCount;

        public ShopView() { taskGoods = new List<uint>(); }

        public override bool isDestroy { get { return true; } }

        public override string url { get { return "UI/Shop/ShopView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override bool IsShowMoney { get { return true; } }

        public override int panelID
        {
            get
            {
                return 155;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                this.CloseView();
            }
  ;
            grid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
            // Each time the grid lays out, the scroll view resets its position.
            grid.onReposition = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer").ResetPosition;
            // Row "0" is both the first visible row and the prefab cloned for extra rows.
            template = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/0");
            // The ItemContainer goes on the template before any clone is made, so rows made by
            // AddChild carry it too.
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(template, "item"));
            container.initContainer();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ShopControl>.Instance.GetInfo(ShopMode.Type.Normal);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ShopMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ShopMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ShopMode>.Instance)
            {
                // Code 1 is a full list update, while code 2 only refreshes the row that was just
                // bought from.
                if (code == 1)
                {
                    updateInfo();
                }
                else if (code == 2)
                {
                    getTaskGoods();
                    // Lookup by name works because setInfo renames each row to its Infos index.
                    setInfo(NGUITools.FindChild(grid.gameObject, Singleton<ShopMode>.Instance.ShopBuyIndex.ToString()), Singleton<ShopMode>.Instance.ShopBuyIndex);
                }
            }
        }
        
        private void updateInfo()
        {
            List<PCustomDataType.PNpcShopGoods> ShopGoodsList = Singleton<ShopMode>.Instance.Infos;
            int size = ShopGoodsList.Count;
            int childCount = grid.transform.childCount;
            // The loop runs to the larger count. With 5 goods and 8 rows, rows 5 to 7 are hidden.
            // With 10 goods and 8 rows, two rows are cloned.
            int maxAmount = size > childCount ? size : childCount;
            // Runs before any setInfo call, because setInfo reads taskGoods for the task marker.
            getTaskGoods();
            for (int i = 0; i < maxAmount; i++)
            {
                if (i + 1 > size)
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                else if (i + 1 > childCount)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, template);
                    setInfo(go, i);
                }
                else
                {
                    setInfo(grid.transform.GetChild(i).gameObject, i);
                }
            }
            // Lays out only the active rows after some were shown, hidden or added.
            grid.Reposition();
            // Runs after the rows are filled, so Infos is current when the guide looks for
            // BuyItem.
            CheckGuideOpenItem();
        }

        private void getTaskGoods()
        {
            // A fresh list each time, so ids from finished tasks drop out.
            taskGoods = new List<uint>();
            foreach (TaskVo vo in Singleton<TaskModel>.Instance.TaskList.Values)
            {
                if (vo.Statu == TaskStatu.StatuAccepted)
                {
                    if (vo.SysTaskVo.subType == (int)TaskType.daily || vo.SysTaskVo.subType == (int)TaskType.guildDaily)
                    {
                        // Only tasks that cannot yet be committed are checked, and short req
                        // values are skipped.
                        if (!vo.CanCommit && vo.SysTaskVo.req.Length > 2)
                        {
                            int[][] req = StringUtils.GetArrayStringToInt2(vo.SysTaskVo.req);
                            uint goodsId = 0, goodsNum = 0;
                            // A single pair applies to every job. Three pairs are picked by job -
                            // 1, so job 2 reads req[1]. Any other count leaves goodsId at 0, and
                            // nothing is added.
                            if (req.Length == 1)
                            {
                                goodsId = (uint)req[0][0];
                                goodsNum = (uint)req[0][1];
                            }
                            else if (req.Length == 3)
                            {
                                goodsId = (uint)req[MeVo.instance.job - 1][0];
                                goodsNum = (uint)req[MeVo.instance.job - 1][1];
                            }
                            // A good is listed only while the bag holds fewer than the task
                            // requires.
                            if (goodsId > 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) < goodsNum)
                            {
                                taskGoods.Add(goodsId);
                            }
                        }
                    }
                }
            }
            PCustomDataType.PSilkRoads vol = Singleton<SilkRoadMode>.Instance.GetInfo(MeVo.instance.Id);
            // Only during the Challenge state, each box whose bag count and nowNum both fall short
            // of num is listed.
            if (vol!=null&&vol.status == (byte)SilkRoadState.Challenge)
            {
                for (int i=0;i<vol.boxes.Count;i++)
                {
                    int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(vol.boxes[i].goodsId);
                    if ((long)num < vol.boxes[i].num && vol.boxes[i].nowNum < vol.boxes[i].num)
                    {
                        taskGoods.Add(vol.boxes[i].goodsId);
                    }
                }
            }

               
        }

        private void setInfo(GameObject go, int i)
        {
            go.SetActive(true);
            // The name carries the Infos index that onItem and the code 2 refresh look up.
            go.name = i.ToString();
            ItemContainer itemContainer = NGUITools.FindInChild<ItemContainer>(go, "item");
            PCustomDataType.PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[i];
            itemContainer.setGoods(info.goodsId);
            itemContainer.setItemCount(1);
            itemContainer.updateGoodsSprite();
            string name;
            string br;
            GoodsConst.GetNameColor(info.goodsId, out name, out br);
            NGUITools.FindInChild<UILabel>(go, "mz").text = name;
            // The currency icon follows the entry's priceType.
            NGUITools.FindInChild<UISprite>(go, "jb").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)info.priceType);
            NGUITools.FindInChild<UILabel>(go, "price").text = info.price.ToString();
            UIWidgetContainer container = go.GetComponent<Button>();
            container.onClick = onItem;
            NGUITools.FindChild(go, "task").SetActive(taskGoods.Contains(info.goodsId));
        }

        private void onItem(GameObject go)
        {
            // Turns the row name back into the Infos index and keeps it for onBuy.
            index = byte.Parse(go.name);
            PCustomDataType.PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[index];
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(info.goodsId);
            if (vo != null)
            {
                if (vo.type == (int)PropConsts.GoodsType.zhuangbei)
                    Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy, 0);
                else
                    Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy, 0);
            }
            else
                Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy, 0);
        }

         /// <summary>
         /// If BuyItem matches several entries, each match opens the dialog and index ends at the
         /// last match.
         /// </summary>
         private void CheckGuideOpenItem()
        {
            if (BuyItem != 0)
            {
                for (int i = 0; i < Singleton<ShopMode>.Instance.Infos.Count; i++)
                {
                    if (Singleton<ShopMode>.Instance.Infos[i].goodsId == BuyItem)
                    {
                        index = (byte)i;
                        PCustomDataType.PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[i];
                        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(info.goodsId);
                        if (vo != null)
                        {
                            if (vo.type == (int)PropConsts.GoodsType.zhuangbei)
                                Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy, 1);
                            else
                                Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy, 1);
                        }
                        else
                            Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy, 1);
                    }
                }
                // Clearing it stops later refreshes from opening the dialog again.
                BuyItem = 0;
            }
        }

        private void onBuy(ushort num)
        {
            // The count comes from FastBuyView. The request sends the entry's shop id, its goods
            // id and that count.
            PCustomDataType.PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[index];
            Singleton<ShopControl>.Instance.Buy(info.id, info.goodsId, num);
        }
    }
}
