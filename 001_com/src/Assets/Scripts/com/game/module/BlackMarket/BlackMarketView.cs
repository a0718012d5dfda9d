/*
 * Drives the black market window from data held by BlackMarketMode and GoodsMode. Init finds the
 * NGUI widgets and hides the grid's slot template. Show only sends two requests to
 * BlackMarketControl. Opening the window closes GoodsView and fills the coin, grid, refresh cost
 * and item count, and closing it reopens GoodsView on the item tab. While its handler is
 * registered, DataUpdated redraws parts of the window according to BlackMarketMode's update codes.
 * Clicking a slot asks for confirmation before sending request3 with that slot's pos, and the
 * refresh button sends request4.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    class BlackMarketView : BaseView<BlackMarketView>
    {

        /// <summary>
        /// Shows BlackMarketMode.coin; rewritten on open and whenever the mode raises
        /// UPDATE_CODE_1.
        /// </summary>
        UILabel txtCoinOwn;
        /// <summary>
        /// Bag count of item 100012, written in HandleAfterOpenView.
        /// </summary>
        UILabel txtItemCount;
        UILabel txtDiam;

        /// <summary>
        /// Countdown label, rewritten by updateTime when the mode raises UPDATE_CODE_4.
        /// </summary>
        UILabel txtTime;

        UIScrollView scrollView;
        UIGrid grid;
        /// <summary>
        /// The grid's own first child, kept disabled; UpdateGrid clones it when the grid has too
        /// few children for posInfo.
        /// </summary>
        GameObject gridItemTemplate;
        /// <summary>
        /// Holds either the item-based or the diamond-based refresh cost text, chosen by
        /// updateRefreshInfo.
        /// </summary>
        UILabel txtCost;
        public Button btnRefresh;

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override bool isDestroy { get { return true; } }
        public override String url { get { return "UI/BlackMarket/BlackMarketView.assetbundle"; } }


        public override bool IsShowMoney { get { return true; } }

        protected override void Init()
        {
            // 关闭按钮
            this.FindInChild<Button>("window/btn_close").onClick = (GameObject e) => { CloseView(); };
            btnRefresh = this.FindInChild<Button>("window/bottom/btn_refresh");
            btnRefresh.onClick = OnBtnRefreshClick;
            scrollView = this.FindInChild<UIScrollView>("window/part1/ScrollView");
            grid = this.FindInChild<UIGrid>("window/part1/ScrollView/Grid");
            gridItemTemplate = FindChild("window/part1/ScrollView/Grid/01");
            // Instantiating an inactive object gives inactive clones, which is why UpdateGrid
            // calls SetActive(true) on every slot it uses.
            gridItemTemplate.SetActive(false);

            txtTime = this.FindInChild<UILabel>("window/bottom/time");
            txtCoinOwn = this.FindInChild<UILabel>("window/bottom/moneyValue");
            txtItemCount = this.FindInChild<UILabel>("window/bottom/cost/item/num");
            txtDiam = this.FindInChild<UILabel>("window/bottom/cost/money/num");
            txtCost = this.FindInChild<UILabel>("window/bottom/cost/txt");
            // The template gets the coin sprite before any clone exists, so every slot cloned from
            // it carries the same icon.
            SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gridItemTemplate, "icon"));
            SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(this.gameObject, "window/bottom/jb"));
            var spriteRefreshIcon = this.FindInChild<UISprite>("window/bottom/cost/item/icon");
            spriteRefreshIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The sprite name is the item's icon id turned into text.
            spriteRefreshIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(100012u).icon.ToString();
        }


        public void Show()
        {
            // Nothing here opens the view or reads a reply; it only sends the two requests.
            Singleton<BlackMarketControl>.Instance.request1(false);
            Singleton<BlackMarketControl>.Instance.request2();
        }


        /// <summary>
        /// Closes GoodsView, which HandleBeforeCloseView reopens, then fills every section from the
        /// data the modes hold at this moment.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GoodsView>.Instance.CloseView();
            this.txtItemCount.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012u).ToString();
            UpdateCoin();
            UpdateGrid();
            updateRefreshInfo();

        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GoodsView>.Instance.OpenView(GoodsMode.BagCategory.Item);
        }

        public override void RegisterUpdateHandler()
        {
            // Pairs with CancelUpdateHandler; while subscribed, the mode's event holds a reference
            // to this view and will call DataUpdated.
            Singleton<BlackMarketMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BlackMarketMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(System.Object sender, int code)
        {
            // Events raised by any other sender are ignored.
            if (sender == Singleton<BlackMarketMode>.Instance)
            {
                if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_1)
                {
                    UpdateCoin();
                }
                else if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_2 || code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_3)
                {
                    // Codes 2 and 3 both redraw the grid and the refresh cost, since both read
                    // posInfo and the refresh counters.
                    UpdateGrid(false);
                    updateRefreshInfo();
                    if (updateCallback != null)
                    {
                        // Cleared right after the call, so a callback runs once, on the first grid
                        // update after it was set.
                        updateCallback();
                        updateCallback = null;
                    }
                }
                else if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_4)
                {
                    updateTime();
                }
            }
        }



        void UpdateCoin()
        {
            this.txtCoinOwn.text = Singleton<BlackMarketMode>.Instance.coin.ToString();

        }

        void UpdateGrid(bool resetScrollView = true)
        {


            int i;
            // Hides every child, template included. For example, with a template plus 5 slots and
            // a new list of 3, children 1 to 3 are reused and 4 and 5 stay hidden.
            for (i = grid.transform.childCount - 1; i >= 0; i--)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            List<PBlackMarket> posList = Singleton<BlackMarketMode>.Instance.posInfo;
            SysEquipVo equipVo = null;
            SysItemVo itemVo = null;

            for (i = 0; i < posList.Count; i++)
            {
                GameObject go;
                // Child 0 is the hidden template, so slot i reuses child i + 1 when it exists.
                if (i + 1 >= grid.transform.childCount)
                {
                    go = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                }
                else
                {
                    go = grid.transform.GetChild(i + 1).gameObject;
                }
                // The slot's index becomes its name; OnShopItemClick parses it back to find the
                // matching posInfo entry.
                go.name = i.ToString();
                go.SetActive(true);
                go.GetComponent<Button>().onClick = OnShopItemClick;
                if (i == 0)
                {
                    // The first slot's button is kept in guideButton.
                    this.guideButton = go.GetComponent<Button>();
                }

                PBlackMarket data = posList[i];
                // The goods id decides which table is read; equipVo and itemVo are only read in
                // the branch that just set them.
                bool isEquip = GoodsConst.IsEquip(data.goodsId);

                if (isEquip)
                {
                    equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(data.goodsId);
                }
                else
                {
                    itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(data.goodsId);
                }


                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go.transform.Find("item").gameObject).initContainer();
                ic.equipTipsModeClick = false;
                ic.setGoods(data.goodsId);
                ic.updateGoodsSprite();
                // The sold-out mark is visible exactly when the entry cannot be bought.
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "sellout"), !data.canBuy);



                UILabel mz = NGUITools.FindInChild<UILabel>(go, "mz");
                if (isEquip)
                {
                    // The label reads name, "X", then count, coloured by the goods' quality
                    // colour.
                    mz.text = ColorUtils.GetEquipColor(equipVo.color, equipVo.name + "X" + data.num);
                }
                else
                {
                    mz.text = ColorUtils.GetEquipColor(itemVo.color, itemVo.name + "X" + data.num);
                }
                UILabel price = NGUITools.FindInChild<UILabel>(go, "price");
                price.text = "" + data.price;
                // Affordability colour: with coin 500, a price of 500 shows green and a price of
                // 501 shows red.
                if (Singleton<BlackMarketMode>.Instance.coin >= data.price)
                {
                    price.color = ColorConst.GREEN_COLOR;
                }
                else
                {
                    price.color = ColorConst.RED_COLOR;
                }
            }

            // Lays out the slots again after some were shown, hidden or added.
            grid.Reposition();
        }





        public override void CloseView()
        {
            base.CloseView();
        }

        void updateRefreshInfo()
        {
            // If the bag holds the item, the cost text names the item and its count; otherwise it
            // shows the diamond cost.
            int refreshItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012u);
            SysItemVo refreshItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(100012u);
            if (refreshItemCount > 0)
            {
                this.txtCost.text = string.Format(LanguageManager.GetWord("BlackMarketView_100"), refreshItemVo.name, refreshItemCount);
            }
            else
            {
                SysPriceVo pricevo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4604u);
                // The price table is indexed by how many diamond refreshes have been used, with
                // the last entry as the cap. For example, with diam {10, 20, 50}, a count of 1
                // gives 20, and a count of 3 or 7 gives 50.
                uint costDiam = (Singleton<BlackMarketMode>.Instance.diamRefreshCount >= pricevo.diam.Length) ? pricevo.diam[pricevo.diam.Length - 1] : pricevo.diam[(int)Singleton<BlackMarketMode>.Instance.diamRefreshCount];
                this.txtCost.text = string.Format(LanguageManager.GetWord("BlackMarketView_200"), costDiam,
                    Singleton<BlackMarketMode>.Instance.diamRefreshCount, Singleton<BlackMarketMode>.Instance.diamRefreshCountMax);
            }
        }

        void updateTime()
        {
            txtTime.text = LanguageManager.GetWord("BlackMarketView_300") + TimeUtil.GetTimeHhmmss(Singleton<BlackMarketMode>.Instance.nextTimeRe);
        }

        // 商店中的商品项目点击回调
        private void OnShopItemClick(GameObject go)
        {
            // Depends on UpdateGrid having named each slot with its posInfo index.
            int index = int.Parse(go.name);
            PCustomDataType.PBlackMarket data = Singleton<BlackMarketMode>.Instance.posInfo[index];
            // Sold-out slots do nothing when clicked.
            if (!data.canBuy)
            {
                return;
            }

            bool isEquip = GoodsConst.IsEquip(data.goodsId);
            string str = string.Empty;
            if (isEquip)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(data.goodsId);

                str = string.Format(LanguageManager.GetWord("BlackMarketView_400"), ColorUtils.GetEquipColor(equipVo.color, equipVo.name) + "X" + data.num);
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(data.goodsId);

                str = string.Format(LanguageManager.GetWord("BlackMarketView_500"), ColorUtils.GetEquipColor(itemVo.color, itemVo.name) + "X" + data.num);
            }

            // request3 is sent only if the player confirms, using the pos captured from this
            // slot's entry.
            ConfirmMgr.Instance.ShowOkCancelAlert(str, "Equip_Destory", () =>
            {
                Singleton<BlackMarketControl>.Instance.request3(data.pos);
            }, NGUIText.Alignment.Automatic);
        }

        private void OnBtnRefreshClick(GameObject go)
        {
            bool hasItem = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012u) > 0;
            // Sends 1 when the bag holds the item and 2 otherwise, the same test updateRefreshInfo
            // uses to choose its cost text.
            Singleton<BlackMarketControl>.Instance.request4(hasItem ? (byte)1 : (byte)2);

        }


        public void SetBlackCoinIcon(UISprite sp)
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            // Used by Init on the slot template and on the bottom coin sprite.
            sp.spriteName = "900022";
        }
    }
}
