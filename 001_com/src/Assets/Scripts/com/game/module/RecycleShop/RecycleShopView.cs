/*
 * Shows the recycle shop: a fixed grid of slots, each offering a reward in exchange for a stack of
 * some item, with a confirm popup, a paid refresh and a sold-out mark. Opening the view asks
 * RecycleShopModle for the list, and the model's dataUpdated event then redraws either the whole
 * grid or just the slot that was bought. Clicking a slot finds its 1-based position, fills the
 * popup and remembers the position, item id and entry, which the buy button and the post-exchange
 * message then read. Positions are 1-based throughout, matching the model's pos - 1 indexing.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Store;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    class RecycleShopView : BaseView<RecycleShopView>
    {
        /// <summary>
        /// Number of clones added to the template slot in Init, so the grid holds 12 slots. Slots
        /// beyond the list count are hidden.
        /// </summary>
        const int gridNum = 11;

        byte buyPos;
        uint buyGoodsId;
        
        Button btn_refresh;  //刷新按钮
        UILabel refreshLabel;    //刷新倒计时label
        List<Transform> GoodsList;
        UIScrollView ScrollView;
        UIGrid GoodsGrid;
        GameObject shopItem;
        UILabel itemName;
        UILabel itemPrice;
        GameObject BuyView;
        GameObject BuyViewitemObj;
        UILabel buyName;
        UILabel buyNum;
        UILabel buyPrice;
        UILabel buyDesc;
        UILabel lbldesc;

        /// <summary>
        /// The entry shown last in the popup, used after the exchange reply arrives to name the
        /// reward.
        /// </summary>
        PRecycleItem buyShopInfo;
        public override string url
        {
            get
            {
                return "UI/Mall/RecycleShopView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 118;
            }
        }

        protected override void Init()
        {
            //关闭按钮
            FindInChild<Button>("btn_close").onClick = go => { this.CloseView(); };
            FindInChild<UIWidgetContainer>("duihuan/StoreView/mainView/temp/rule").onClick = go =>
            {
                RulesView.instance.ShowWindow(118, null);
            };
            FindInChild<Button>("duihuan/StoreView/mainView/temp/btn_open").onClick = go =>
            {
                ViewManager.CloseAllView(false, null);
                Singleton<LuckDrawView>.Instance.OpenView();
            };
            btn_refresh = FindInChild<Button>("duihuan/StoreView/mainView/temp/btn_refresh");
            btn_refresh.onClick = refreshOnClick;
            refreshLabel = FindInChild<UILabel>("duihuan/StoreView/mainView/temp/txt_refresh");

            ScrollView = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");
            GoodsGrid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
            shopItem = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
            GoodsList = new List<Transform>();
            // The template itself stays in the grid as slot 1, so GoodsList index i is position i
            // + 1.
            GoodsList.Add(shopItem.GetComponent<Transform>());
            shopItem.SetActive(true);
            // Recentres the scroll view whenever the grid lays out its children.
            GoodsGrid.onReposition += ScrollView.ResetPosition;
            for (int i = 0; i < gridNum; i++)
            {
                GameObject dupChild = NGUITools.AddChild(GoodsGrid.gameObject, shopItem.gameObject);
                GoodsList.Add(dupChild.GetComponent<Transform>());
            }
            foreach (var item in GoodsList)
            {
                // All slots share one handler, and shopItemOnClick works out which slot was
                // clicked.
                item.transform.GetComponent<UnityEngine.Transform>().GetComponent<Button>().onClick = shopItemOnClick;
            }

            BuyView = FindChild("duihuan/StoreView/alertView");
            BuyView.SetActive(false);
            BuyViewitemObj = FindChild("duihuan/StoreView/alertView/topleft");
            NGUITools.AddMissingComponent<ItemContainer>(BuyViewitemObj).initContainer();

            FindInChild<Button>("duihuan/StoreView/alertView/btn_close").onClick = go =>
           {
               BuyView.SetActive(false);
           };
            FindInChild<Button>("duihuan/StoreView/alertView/btn_buy").onClick = buyGoods;
            buyName = FindInChild<UILabel>("duihuan/StoreView/alertView/name");
            buyNum = FindInChild<UILabel>("duihuan/StoreView/alertView/count");
            buyPrice = FindInChild<UILabel>("duihuan/StoreView/alertView/price");
            buyDesc = FindInChild<UILabel>("duihuan/StoreView/alertView/des");
            lbldesc = FindInChild<UILabel>("duihuan/StoreView/alertView/text_panel/Label");
        }

        protected override void HandleAfterOpenView()
        {
            // Draws from whatever list the model already holds. If no list has arrived yet, it is
            // null and updateShopItemInfo returns at once, leaving the drawing to the reply.
            updateOtherInfo();
            updateShopItemInfo();
        }

        public override void OpenView()
        {
            // The request goes out before the base class opens the view. The reply arrives later
            // as UPDATESHOPLIST and redraws the grid.
            Singleton<RecycleShopModle>.Instance.Request5_13();
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RecycleShopModle>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RecycleShopModle>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // UPDATEREFRESH matches neither branch, so a refresh reply by itself leaves the screen
            // as it is.
            if (code == RecycleShopModle.UPDATESHOPLIST)
            {
                updateShopItemInfo();
            }
            else if (code == RecycleShopModle.UPDATEBUYGOODS)
            {
                // This pos comes from the server reply, not from buyPos.
                updateItemBuyAfter(Singleton<RecycleShopModle>.Instance.pos);
            }
        }

        /// <summary>
        /// 刷新按钮点击
        /// </summary>
        /// <param name="go"></param>
        void refreshOnClick(GameObject go)
        {
            uint refreshdiam = Singleton<RecycleShopModle>.Instance.RefreshDiam;
            // The model's refresh price is formatted into the confirm text. Confirming calls
            // refreshSureOnClick.
            string text1 = string.Format(LanguageManager.GetWord("RecycleShopView_100"), refreshdiam.ToString());
            ConfirmMgr.Instance.ShowCommonAlert(text1, "STROE_REFRESH", refreshSureOnClick, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// 刷新确认点击
        /// </summary>
        void refreshSureOnClick()
        {
            Singleton<RecycleShopModle>.Instance.Request5_15();
        }

        void updateOtherInfo()
        {
            // The countdown text comes from StoreMode, not from the recycle model.
            refreshLabel.text = LanguageManager.GetWord("StoreShopView.nextAutoRefresh") + Singleton<StoreMode>.Instance.GetNexRefreshTimeStr();
        }

        void updateShopItemInfo()
        {
            List<PRecycleItem> listInfo = Singleton<RecycleShopModle>.Instance.listRecycleItem;

            // With no list there is nothing to draw, and the slots keep their prefab state.
            if (listInfo == null) return;

            int infoCount = listInfo.Count;
            // Example: with 8 entries, slots 0 to 7 are filled and slots 8 to 11 are hidden.
            for (int i = 0; i < GoodsList.Count; i++)
            {

                if (i < infoCount)
                {
                    updateGoodsInfo(GoodsList[i], listInfo[i]);
                }
                else
                {
                    GoodsList[i].gameObject.SetActive(false);
                }
            }
        }

        void updateGoodsInfo(Transform item, PRecycleItem shopInfo)
        {
            // The container is added on first use and reused on later redraws of the same slot.
            ItemContainer itemCsin = NGUITools.AddMissingComponent<ItemContainer>(item.Find("item").gameObject).initContainer();
            itemCsin.setGoods(shopInfo.chipId, 0, true);
            itemCsin.updateGoodsSprite();

            UISprite sp_icon = NGUITools.FindInChild<UISprite>(itemCsin.gameObject, ItemContainer.IC_ICON);
            // A count of 0 marks the entry as used: the icon turns grey and the sellout sprite
            // shows.
            NGUITools.SetSpriteGray(sp_icon, shopInfo.count == 0);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item.gameObject, "sellout"), shopInfo.count == 0);

            string colorStr = string.Empty;
            Color C;
            GoodsConst.GetNameColor(shopInfo.chipId, out colorStr, out C);
            UILabel itemName = item.Find("mz").GetComponent<UILabel>();
            // The label text is the string GetNameColor writes to colorStr, then × and the
            // required stack size chipNum.
            itemName.text = colorStr + "×" + shopInfo.chipNum;
            itemName.color = C;

            UILabel itemPrice = item.Find("price").GetComponent<UILabel>();
            SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(shopInfo.rewardGoods);
            // Shows the reward item's name and amount inside NGUI colour markup, closed by [-].
            itemPrice.text = "[dc36ff]" + itemInfo.name + "×" + shopInfo.rewardNum + "[-]";
        }

        void shopItemOnClick(GameObject go)
        {
            // 100 is a marker meaning no slot matched; real positions run from 1 to 12.
            byte posIndex = 100;
            ItemContainer itemCsin = go.transform.Find("item").gameObject.GetComponent<ItemContainer>();
            for (byte i = 0; i < GoodsList.Count; i++)
            {
                // The clicked object arrives only as a GameObject, so the slot is identified by
                // comparing ItemContainer components.
                if (GoodsList[i].Find("item").gameObject.GetComponent<ItemContainer>() == itemCsin)
                {
                    posIndex = (byte)(i + 1);
                    break;
                }
            }
            List<PRecycleItem> listInfo = Singleton<RecycleShopModle>.Instance.listRecycleItem;
            if (posIndex == 100 || listInfo == null)
                return;
            PRecycleItem shopInfo = listInfo[posIndex - 1];
            // Entries already exchanged do not open the popup.
            if (shopInfo.count == 0)
            {
                return;
            }
            updateBuyViewInfo(posIndex, shopInfo);
        }

        void updateBuyViewInfo(byte pos,PRecycleItem shopInfo)
        {
            BuyView.SetActive(true);

            SysEquipVo equipInfo = null;
            SysItemVo itemInfo = null;
            uint goodsId = shopInfo.chipId;
            // Equipment and other items live in different config tables, so the name, colour and
            // description come from whichever table holds the id.
            if (GoodsConst.IsEquip(goodsId))
            {
                equipInfo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
                Singleton<ItemManager>.Instance.InitItemToObj(BuyViewitemObj, (uint)equipInfo.id, 1, null);
                buyName.text = equipInfo.name + "×" + shopInfo.chipNum.ToString();
                buyName.color = GoodsConst.ConvertColor(equipInfo.color);
                buyDesc.text = equipInfo.desc;
            }
            else
            {
                itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                Singleton<ItemManager>.Instance.InitItemToObj(BuyViewitemObj, (uint)itemInfo.id, 0, null);
                buyName.text = itemInfo.name + "×" + shopInfo.chipNum.ToString();
                buyName.color = GoodsConst.ConvertColor(itemInfo.color);
                buyDesc.text = itemInfo.desc;
            }

            SysItemVo rewardInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(shopInfo.rewardGoods);
            buyPrice.text = LanguageManager.GetWord("RecycleShopView_200")+"[dc36ff]" + rewardInfo.name+"×" + shopInfo.rewardNum.ToString() + "[-]";
            lbldesc.text = rewardInfo.desc;

            // Shows how many of the required item the player holds, read from the bag by chip id.
            int numNeed = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            buyNum.text = string.Format(LanguageManager.GetWord("RecycleShopView_300"), numNeed.ToString());

            // Saved for buyGoods, which sends them, and for updateItemBuyAfter, which names the
            // reward.
            buyPos = pos;
            buyGoodsId = goodsId;
            buyShopInfo = shopInfo;
        }

        void updateItemBuyAfter(byte pos)
        {
            BuyView.SetActive(false);
            // The message uses the entry last opened in the popup, while the sold-out mark uses
            // the server's pos.
            if (buyShopInfo != null)
            {
                SysItemVo rewardInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(buyShopInfo.rewardGoods);
                MessageManager.Show(LanguageManager.GetWord("RecycleShopView_400") + rewardInfo.name + "[09C600]X" + buyShopInfo.rewardNum, MessageManager.ShowType.NORMAL);
            }
            // pos is 1-based, so position 3 is GoodsList[2].
            UISprite spda = NGUITools.FindInChild<UISprite>(GoodsList[pos - 1].gameObject, "sellout");
            NGUITools.SetActive(spda, true);
        }

        void buyGoods(GameObject go)
        {
            // Sends the position and item id saved by the last updateBuyViewInfo. The reply comes
            // back through the control as UPDATEBUYGOODS.
            Singleton<RecycleShopModle>.Instance.Request5_14(buyPos, buyGoodsId);
        }
    }
}
