/*
 * Shows the limited-time shop: a grid of numbered item slots, a button that jumps to the mall's
 * pay page, and a countdown label. Init wires the buttons, collects the slots and draws whatever
 * GoodsLimitsShopMode already holds. HandleAfterOpenView then asks GoodsLimitsShopControl for data
 * through Sen_5_40. When the mode raises its shop or purchase update code, updateHandler redraws
 * every slot. Update refreshes the countdown each frame while the mode reports the shop as open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.GoodsLimitsShop
{
    public class GoodsLimitsShopView : BaseView<GoodsLimitsShopView>
    {
        private UILabel Lab_time;

        /// <summary>
        /// Slot objects under the grid, in child-name order; UpdateItem fills slot i with the i-th
        /// item after sorting.
        /// </summary>
        private List<GameObject> Items = new List<GameObject>();
        private UIGrid grid;

        /// <summary>
        /// Once UpdateItem runs, this holds the same list instance as GoodsLimitsShopMode, so
        /// sorting it also reorders the mode's data.
        /// </summary>
        public List<PLimitShopItem> list = new List<PLimitShopItem>();

        /// <value>The url.</value>
        public override string url
        {
            get
            {
                return "UI/GoodsLimitsShop/GoodsLimitsShopView.assetbundle";
            }
        }

        /// <summary>
        /// 界面层次
        /// </summary>
        /// <value>The type of the layer.</value>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// 是否显示钱币
        /// </summary>
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 界面是否缓存
        /// </summary>
        /// <value><c>true</c> if this instance is destroy; otherwise, <c>false</c>.</value>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 数据请求完毕后，初始化界面
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                this.CloseView();
            };

            FindInChild<Button>("Pay/btn_join").onClick = delegate (GameObject o)
            {
                // Every other open view is closed before the mall opens on its Pay page.
                ViewManager.CloseAllView(false);
                Singleton<com.game.module.Mall.MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
            };

            Lab_time = FindInChild<UILabel>("Pay/Lab_time");
            grid = FindInChild<UIGrid>("Items");
            // Slots are looked up by the names "1" to childCount, so the grid's children must be
            // named with consecutive numbers starting at 1.
            for (int i = 1; i <= grid.gameObject.transform.childCount; i++)
            {
                Items.Add(NGUITools.FindChild(grid.gameObject, i.ToString()));
            }

            // This first draw uses whatever the mode already holds, and fresh data arrives later
            // through updateHandler.
            UpdateItem();
        }

        private void UpdateItem()
        {
            int i = 0;
            // With an empty list nothing is redrawn, so the slots keep their previous content.
            if (Singleton<GoodsLimitsShopMode>.Instance.list.Count == 0)
                return;

            // 按pos排序
            this.list = Singleton<GoodsLimitsShopMode>.Instance.list;
            // Sorts ascending by pos: comparing pos 3 with pos 1 gives 2, so the pos-3 item goes
            // after the pos-1 item.
            this.list.Sort((PLimitShopItem o2, PLimitShopItem o1) =>
            {
                return o2.pos - o1.pos;
            });
            foreach (PLimitShopItem shopItem in Singleton<GoodsLimitsShopMode>.Instance.list)
            {
                // pay is declared inside the loop, so each slot's confirm closure keeps its own
                // discount text. The currency word depends on moneyType: 1 picks one word and any
                // other value picks the other.
                string pay = shopItem.discount.ToString();
                if (shopItem.moneyType == 1)
                {
                    NGUITools.FindInChild<UISprite>(Items[i], "price/old_price/icon").spriteName = "icon_ls_1";
                    NGUITools.FindInChild<UISprite>(Items[i], "price/cur_price/icon").spriteName = "icon_ls_1";

                    pay += LanguageManager.GetWord("GoodsLimitsShopView_200");
                }
                else
                {
                    NGUITools.FindInChild<UISprite>(Items[i], "price/old_price/icon").spriteName = "icon_bz_1";
                    NGUITools.FindInChild<UISprite>(Items[i], "price/cur_price/icon").spriteName = "icon_bz_1";

                    pay += LanguageManager.GetWord("GoodsLimitsShopView_300");
                }
                NGUITools.FindInChild<UILabel>(Items[i], "price/old_price").text = shopItem.money.ToString();
                NGUITools.FindInChild<UILabel>(Items[i], "price/cur_price").text = shopItem.discount.ToString();

                Button but = NGUITools.FindInChild<Button>(Items[i], "btn_get");
                // onClick is assigned, not added, so each redraw replaces the previous handler
                // instead of stacking them.
                but.onClick = delegate (GameObject o)
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("GoodsLimitsShopView_100"), pay)
                    , string.Empty, delegate ()
                    {
                        // Sends the clicked slot's name parsed as a byte, which is the item's
                        // 1-based position in sorted order, not its goods id.
                        Singleton<GoodsLimitsShopControl>.Instance.Sen_5_41(byte.Parse(o.transform.parent.name));
                    });
                };
                UISprite b = NGUITools.FindInChild<UISprite>(Items[i], "buy");
                // Hidden by default and shown again below only for items whose count is zero.
                NGUITools.SetActive(b, false);

                SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(shopItem.goodsId);

                // The colour prefix is read at index color - 1, so colour 1 uses the first entry
                // of ColorStrings.
                NGUITools.FindInChild<UILabel>(Items[i], "ItemName").text = ColorUtils.ColorStrings[sysItemVo.color - 1] + sysItemVo.name;


                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(Items[i], "item")).initContainer();
                itemContainer.setGoods(shopItem.goodsId);
                itemContainer.setItemCount(shopItem.count, true, false);
                // A zero count disables the buy button and shows the "buy" sprite over the slot.
                if (shopItem.count == 0)
                {
                    but.isEnabled = false;
                    NGUITools.SetActive(b, true);
                }
                itemContainer.updateGoodsSprite();

                i++;
            }

        }

        public override void OpenView()
        {
            ViewManager.CloseAllView(false);
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            // The request is sent on every open, so the list is refreshed each time the view is
            // shown.
            Singleton<GoodsLimitsShopControl>.Instance.Sen_5_40();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsLimitsShopMode>.Instance.dataUpdated += new DataUpateHandler(updateHandler);
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsLimitsShopMode>.Instance.dataUpdated -= new DataUpateHandler(updateHandler);
        }

        /// <summary>
        /// 界面相关数据更新以后的响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        public void updateHandler(object sender, int code)
        {
            // Only events raised by the mode singleton are handled, and both update codes cause a
            // full redraw.
            if (Singleton<GoodsLimitsShopMode>.Instance == sender)
            {
                if (code == Singleton<GoodsLimitsShopMode>.Instance.UPDATE_LIMITSHOP)
                {
                    UpdateItem();
                }
                if (code == Singleton<GoodsLimitsShopMode>.Instance.UPDATE_LIMITSHOPBUY)
                {
                    UpdateItem();
                }
            }
        }
        public override void Update()
        {
            if (Singleton<GoodsLimitsShopMode>.Instance.IsOpen)
            {
                // Time is a deadline on the realtimeSinceStartup clock. For example, Time 1000 at
                // 940.5 seconds elapsed truncates to 59. Past the deadline, the value is clamped
                // to 0.
                int time = (int)(Singleton<GoodsLimitsShopMode>.Instance.Time - Time.realtimeSinceStartup);
                if (time <= 0)
                {
                    time = 0;
                }
                Lab_time.text = TimeUtil.GetTimeHhmmss2(time);
            }
        }
    }
}
