/*
 * Runs the auction "sell" sub-panel, which shows the player's stalled listings in one grid and
 * their sellable bag goods in another. On open it requests stall info, fills the goods grid and
 * starts a one-second timer that refreshes each listing's remaining time. Updates from AuctionMode
 * and RoleMode arrive through DataUpdated, which rebuilds the stall grid, the goods grid or both.
 * Clicking a stalled listing opens AuctionSellView to relist or take it down, and clicking a bag
 * item opens a tips view whose button opens AuctionSellView to list it. The itemS list, rebuilt on
 * each goods refresh, is shared with the click handlers so they can clear every highlight.
 */
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using System;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.Public.Message;
using com.game.module.SystemData;
using com.game.vo;
using com.game.utils;
using Assets.Scripts.com.game.module.Tips;
using com.game.consts;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Auction
{
    class SubSellView : BaseView<SubSellView>
    {
        UILabel labelCount;

        UIGrid gridEquip;
        /// <summary>
        /// Cached stall item views indexed by grid slot, so slot i always maps to the child named
        /// i; updateMyStall reuses entries and only appends new ones.
        /// </summary>
        List<AuctionItemView> listItemStall = new List<AuctionItemView>();

        const byte ITEM_COUNT_MAX = 8;

        GameObject goNoItem;
    

        UIGrid ItemsGrid;
        UIScrollView ItemScrollView;
        GameObject ItemObj;
        /// <summary>
        /// Makes the scroll view reset its position only on the first stall refresh, so later
        /// refreshes keep the player's scroll position.
        /// </summary>
        bool initview = true;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            // 摆摊数量
            labelCount = transform.FindInChild<UILabel>("count");
            // 自己的装备
            gridEquip = transform.FindInChild<UIGrid>("itemsMy");

            goNoItem = FindChild("noItem");

            transform.FindInChild<Button>("btnRecord").onClick = o =>
            {
                Singleton<AuctionRecordView>.Instance.OpenView();
            };

            // Every existing child of the goods grid gets an ItemContainer and is initialized up
            // front, because updateMyGoods later looks containers up by child name and expects
            // them to be ready.
            int childCount = gridEquip.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gridEquip.gameObject, i.ToString()));
                // 初始化格子
                itemContainer.initContainer();
            }

            listItemStall.Clear();
            ItemsGrid = transform.FindInChild<UIGrid>("ItemScrollView/itemsStall");
            ItemScrollView = transform.FindInChild<UIScrollView>("ItemScrollView");
            // Stall child "0" is the template that updateMyStall clones when the stall has more
            // listings than existing slots.
            ItemObj = FindChild("ItemScrollView/itemsStall/0");
        }

        public override void RegisterUpdateHandler()
        {
            // Both modes feed the same DataUpdated handler, which tells them apart by sender;
            // CancelUpdateHandler must remove the same pair.
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        // 界面开启
        protected override void HandleAfterOpenView()
        {
            Singleton<AuctionControl>.Instance.GetStallInfo();
            updateMyGoods();
            // Schedules subSellTimeChange on vp_Timer after one second; closing the view cancels
            // timers through vp_Timer.CancelAll.
            vp_Timer.In(1.0f, subSellTimeChange, 1000000000);
        }

        // 界面关闭
        protected override void HandleBeforeCloseView()
        {
            Singleton<EquiptTipsView>.Instance.CloseView();

            Singleton<GoodsTipsView>.Instance.CloseView();
            vp_Timer.CancelAll("subSellTimeChange");
        }

        void subSellTimeChange()
        {
            // Only views already created by updateMyStall are refreshed, including hidden slots
            // beyond the current listing count.
            foreach (AuctionItemView each in listItemStall)
            {
                each.UpdateLeftTime();
            }
        }

        // 数据监听
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                switch (code)
                {
                    case 1:// 获取拍卖行摆摊物品信息
                        updateMyStall();
                        break;
                    case 6:// 从拍卖行摆摊回收物品
                        updateMyGoods();
                        break;
                    case 9:// 出售
                        // After a sale or takedown the stall is re-requested from the server, and
                        // the goods grid is rebuilt at once from local bag data.
                        Singleton<AuctionControl>.Instance.GetStallInfo();
                        updateMyGoods();
                        break;
                    case 11:// 下架
                        Singleton<AuctionControl>.Instance.GetStallInfo();
                        updateMyGoods();
                        break;
                    default:
                        break;
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                // Role updates matter here only for equipment changes, since those change which
                // bag goods can be sold.
                if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
                {
                    updateMyGoods();
                }
            }
        }

        // 我的摊位
        void updateMyStall()
        {
            // The VIP privilege row supplies the stall capacity shown as the second value in the
            // count label.
            SysVipDroitVo sysVipDroitVo = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 46);

            List<PAuctionHouse> ItemNumber = Singleton<AuctionMode>.Instance.listMyStall;

            int count = ItemNumber.Count;
            /// 拍卖行格子个数
            labelCount.text = string.Format(LanguageManager.GetWord("SubSellView_100"), count, sysVipDroitVo.value);

            if (count == 0)
            {
                goNoItem.SetActive(true);
            }
            else
            {
                goNoItem.SetActive(false);
            }

            // Loops over whichever is larger, the existing slots or the listing count, so extra
            // slots are hidden and missing ones are created; with 5 children and 7 listings, slots
            // 5 and 6 are cloned from the template.
            for (int i = 0; i < ItemsGrid.transform.childCount || i < ItemNumber.Count; i++)
            {
                AuctionItemView a;
                if (i < listItemStall.Count)
                {
                    a = listItemStall[i];
                }
                else
                {
                    GameObject itemObj = NGUITools.FindChild(ItemsGrid.gameObject, i.ToString());
                    if (itemObj == null)
                    {
                        itemObj = NGUITools.AddChild(ItemsGrid.gameObject, ItemObj);
                        itemObj.name = i.ToString();
                    }
                    // New or found slot objects get their view added, initialized and click-wired
                    // once, then cached in listItemStall so later refreshes skip this setup.
                    a = itemObj.AddMissingComponent<AuctionItemView>();
                    // 初始化容器
                    a.initItem();
                    listItemStall.Add(a);
                    itemObj.FindInChild<UIWidgetContainer>("item").onClick = onStall;
                }

                if (count > i)
                {
                    listItemStall[i].Data = ItemNumber[i];
                    listItemStall[i].gameObject.SetActive(true);

                    listItemStall[i].NeedAutoGray = true;
                    // Status 2 listings are grayed out; onStall uses the same status to choose
                    // between relisting and taking the item down.
                    listItemStall[i].setIconGray(ItemNumber[i].status == 2);

                }
                else
                {
                    listItemStall[i].gameObject.SetActive(false);
                }
            }

            ItemsGrid.Reposition();
            // 初始化界面位置
            if (initview)
            {
                initview = false;
                ItemScrollView.ResetPosition();
            }
        }

        // 摆摊
        void onStall(GameObject go)
        {
            // The click comes from the "item" child, so the AuctionItemView sits on its parent
            // slot object.
            AuctionItemView IV = go.transform.parent.GetComponent<AuctionItemView>();
            // 下架状态
            if (IV.Data.status == 2)
            {
                Singleton<AuctionSellView>.Instance.Open(IV.Data.goodsId, IV.Data.id, AuctionMode.Opr.OnAgain, IV.Data.price);
            }
            else
            {
                Singleton<AuctionSellView>.Instance.Open(IV.Data.goodsId, IV.Data.id, AuctionMode.Opr.Off, IV.Data.price);
            }
        }

        // 我的物品
        void updateMyGoods()
        {
            // 格子上限
            byte count_MAX = 15;
            int childcount = gridEquip.transform.childCount;
            List<PGoods> itemList = Singleton<AuctionMode>.Instance.GetEquipsSellFromBag();
            int itemCount = itemList.Count;

            // 最大格子数量
            int maxCount = Math.Max(Math.Max(childcount, itemCount), count_MAX);
            GameObject gameObject = NGUITools.FindChild(gridEquip.gameObject, "0");
            ItemContainer itemContainer = NGUITools.FindInChild<ItemContainer>(gridEquip.gameObject, "0");
            itemS.Clear();
            // Each index falls into one case: an empty slot within the 15 minimum is cleared, a
            // slot past both the items and the minimum is hidden, an item with an existing slot is
            // filled, and an item past the existing slots gets a clone of slot "0". For example,
            // 20 children and 3 items give 0-2 filled, 3-14 cleared and 15-19 hidden.
            for (int i = 0; i < maxCount; i++)
            {

                if (i + 1 > itemCount && i + 1 <= count_MAX)
                {
                    // 容器
                    itemContainer = NGUITools.FindInChild<ItemContainer>(gridEquip.gameObject, i.ToString());
                    // 设置物品容器
                    this.setInfo(itemContainer, null);

                }
                else if (i + 1 > itemCount && i + 1 > count_MAX)
                {
                    NGUITools.FindChild(gridEquip.gameObject, i.ToString()).SetActive(false);
                }
                else if (i + 1 <= itemCount && i + 1 <= childcount)
                {
                    // 容器
                    itemContainer = NGUITools.FindInChild<ItemContainer>(gridEquip.gameObject, i.ToString());
                    // 设置物品容器
                    this.setInfo(itemContainer, itemList[i]);

                }
                else
                {
                    GameObject g = NGUITools.AddChild(gridEquip.gameObject, gameObject);
                    g.name = i.ToString();
                    // The clone copies the template's local scale because AddChild parents it
                    // under the grid.
                    g.transform.localScale = gameObject.transform.localScale;

                    // 容器
                    itemContainer = g.GetComponent<ItemContainer>().initContainer();
                    // 设置物品容器
                    this.setInfo(itemContainer, itemList[i]);

                }
                // Highlights start off after every rebuild, and each container is recorded in
                // itemS so a later click can clear all highlights.
                if (itemContainer != null)
                {
                    NGUITools.SetActive(itemContainer.highLight, false);
                    itemS.Add(itemContainer);

                }
            }

            gridEquip.Reposition();
        }

        /// <summary>
        /// A null pGoods turns the container into an inert empty slot with its mask hidden.
        /// Otherwise the container shows the goods, gets a click handler for the matching tips view
        /// and may be locked by the auction timer.
        /// </summary>
        void setInfo(ItemContainer itemContainer, PGoods pGoods)
        {
            GameObject obj = NGUITools.FindChild(itemContainer.gameObject, "mask");
            if (pGoods == null)
            {
                itemContainer.buttonType = Button.ButtonType.Normal;
                itemContainer.Clear();
                // 事件置空
                itemContainer.onClick = null;
                obj.SetActive(false);
            }
            else
            {
                itemContainer.buttonType = Button.ButtonType.Link;
                itemContainer.gameObject.SetActive(true);
                itemContainer.setGoods(pGoods.goodsId, pGoods.id);
                itemContainer.SetBind(pGoods.bind);
                itemContainer.updateGoodsSprite(true);
                itemContainer.onPress = null;
                itemContainer.onClick = (o) =>
                {
                    // Clears every highlight before lighting this one, so only one goods slot is
                    // highlighted at a time.
                    for (int i = 0; i < itemS.Count; i++)
                    {
                        NGUITools.SetActive(itemS[i].highLight, false);
                    }
                    NGUITools.SetActive(itemContainer.highLight, true);

                    // Equipment uses EquiptTipsView with an added sell button, and other goods use
                    // GoodsTipsView; each closes the other view first so only one tips popup is
                    // shown.
                    if (GoodsConst.IsEquip(pGoods.goodsId))
                    {
                        Singleton<GoodsTipsView>.Instance.CloseView();
                        Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("SubSellView_200"), (go) =>
                          {
                              Singleton<EquiptTipsView>.Instance.CloseView();
                              Singleton<AuctionSellView>.Instance.Open(pGoods.goodsId, pGoods.id, AuctionMode.Opr.On);
                          });
                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(pGoods, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, o);
                    }
                    else
                    {
                        Singleton<EquiptTipsView>.Instance.CloseView();
                        Singleton<GoodsTipsView>.Instance.openViewByGoodsId(pGoods.goodsId, PopupRule.B_ManualRule, 0, 0, (go2) =>
                        {

                            Singleton<GoodsTipsView>.Instance.CloseView();
                            Singleton<AuctionSellView>.Instance.Open(pGoods.goodsId, pGoods.id, AuctionMode.Opr.On);
                        }, LanguageManager.GetWord("SubSellView_300"), false);
                        Singleton<GoodsTipsView>.Instance.SetBind(pGoods.bind);
                    }


                };

                // 开始报价时间
                int leftTime = (int)(1296000L - ServerTime.Instance.Timestamp + pGoods.auctionTime);

                // A positive leftTime means the item cannot be auctioned yet, so the mask covers
                // the slot and the icon is grayed. For example, with auctionTime 1000000 seconds
                // before now, leftTime is 296000 and the item stays locked.
                if (leftTime > 0)
                {
                    obj.SetActive(true);
                    obj.GetComponent<UIWidgetContainer>().onClick = (a) =>
                    {

                        uint auctionTime = a.transform.parent.GetComponent<ItemContainer>().GoodsInfo.auctionTime;
                        // The remaining time is recomputed when the mask is clicked, so the
                        // message reflects the current server time rather than the time the grid
                        // was built.
                        int leftTime2 = (int)(1296000L - ServerTime.Instance.Timestamp + pGoods.auctionTime);
                        MessageManager.Show(LanguageManager.GetWord("SubSellView_400") + TimeUtil.GetTimeDdHhmmss(leftTime2) + LanguageManager.GetWord("SubSellView_500"), MessageManager.ShowType.NORMAL);
                    };

                    var sprite = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON);
                    sprite.IsGray = true;
                }
                else
                {
                    obj.SetActive(false);
                    var sprite = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON);
                    sprite.IsGray = false;
                }
            }
        }



        private List<ItemContainer> itemS = new List<ItemContainer>();
    }
}
