/*
 * Shows one shop's goods, chosen by StoreMode.shopType, in a fixed pool of grid slots, along with
 * the player's balance in that shop's currency, the next auto-refresh time and a detail panel
 * (StoreShopAlertView) for the selected slot. OpenView stores the shop type and asks StoreMode for
 * its items before the base view opens. HandleAfterOpenView then sets up the detail panel, the
 * balance and the grid, and asks other modules for currency values the shop needs. Later
 * dataUpdated events from StoreMode and the currency modules re-run updateMoneyInfo or patch
 * single slots. Selection is kept in goodsid, indexpos, itemcount and shopItemInfo, which survive
 * re-renders until a refresh or close clears them.
 */
using Com.Game.Module.Camp;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.CrossTeamDuel;
using com.game.module.Experience;
using com.game.module.test;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Store
{
    public class StoreShopView : BaseView<StoreShopView>
    {
        Button btn_refresh;
        Button btn_npcHead;

        /// <summary>
        /// Slot transforms in display order: entry 0 is the scene template "01", and the rest are
        /// clones made in initClick. Slot i always shows storeItems[i].
        /// </summary>
        List<Transform> commonGoodsList;

        UIScrollView commonGoodsListScrollView;
        UIGrid commonGoodsGrid;
        GameObject shopItem;

        UILabel refreshLabel;
        UILabel moneyValueLabel;
        UISprite moneyIcon;
        UILabel titleLabel;

        UISprite npcSayLabel;

        UILabel lab_source;

        /// <summary>
        /// Guards StoreShopAlertView.Init so it runs only on the first open of this view instance.
        /// </summary>
        bool isInstantiationAlertView = false;

        List<PShopItem> storeItems;

        /// <summary>
        /// When true, the next showRightGoods keeps the grid layout and scroll position as they are
        /// and then sets the flag back to false; close also resets it.
        /// </summary>
        public bool isClickBuy = false;

        /// <summary>
        /// Balance in the current shop's currency, filled by updateMoneyInfo. It colours every
        /// price and is handed to the detail panel, so it must be current before goods are
        /// rendered.
        /// </summary>
        ulong myMoney = 0;
        private UIArrowScrollMove ScrollArrow;

        /// <summary>
        /// Receives every slot object (template plus clones) and is passed to the scroll arrow as
        /// its item source.
        /// </summary>
        private ItemAsynCreater itemCreat;

        private bool bMove = false;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// initView must run before initClick, because initClick clones the template and fills the
        /// list and creator that initView creates.
        /// </summary>
        protected override void Init()
        {
            initView();
            initClick();
            initTextLanguage();
        }
        public uint goodsid = 0; //刷新过来 需要默认选中的道具id
        /// <summary>
        /// ItemContainers filled during the current render; showRightGoods clears it first and then
        /// searches it to check that goodsid is still on display.
        /// </summary>
        List<ItemContainer> ics = new List<ItemContainer>();
        int itemcount = 0;//刷新过来记录的次数
        /// <summary>
        /// The PShopItem last selected by a click or a render; updateViewAfterBuy passes it to the
        /// detail panel.
        /// </summary>
        PShopItem shopItemInfo;
        /// <summary>
        /// One-based slot of the selected item, with 0 meaning nothing is selected; slot 3 in the
        /// grid is stored as 3, so list index = indexpos - 1.
        /// </summary>
        int indexpos = 0;
        private void initView()//打开的时候需要初始化
        {
            btn_refresh = this.FindInChild<Button>("mainView/btn_refresh");
            refreshLabel = this.FindInChild<UILabel>("mainView/txt_refresh");
            npcSayLabel = this.FindInChild<UISprite>("mainView/npctalk");

            moneyIcon = this.FindInChild<UISprite>("mainView/jb");
            moneyValueLabel = this.FindInChild<UILabel>("mainView/moneyValue");

            commonGoodsListScrollView = this.FindInChild<UIScrollView>("mainView/right/goodsListContainer");
            commonGoodsGrid = this.FindInChild<UIGrid>("mainView/right/goodsListContainer/grid");
            shopItem = FindChild("mainView/right/goodsListContainer/grid/01");
            commonGoodsList = new List<Transform>();
            commonGoodsList.Add(shopItem.GetComponent<Transform>());
            // The template is hidden, and clones copied from it start hidden too; showRightGoods
            // activates only the slots that have goods.
            shopItem.SetActive(false);

            lab_source = this.FindInChild<UILabel>("mainView/lab_source");

            itemCreat = commonGoodsGrid.gameObject.AddMissingComponent<ItemAsynCreater>();
            itemCreat.itemList.Add(shopItem);
            // autoHideBtn is turned off, so the scroll arrows stay visible even when the list
            // cannot scroll further.
            ScrollArrow = FindChild("mainView/right/ScrollArrow").AddMissingComponent<UIArrowScrollMove>().Init(commonGoodsListScrollView.gameObject, itemCreat);
            ScrollArrow.autoHideBtn = false;

        }



        private void initClick()
        {
            // The loop condition tests the list size, not i, so clones are added until the list
            // holds 20 slots (template plus 19); at most 20 goods can ever be shown.
            for (int i = 0; commonGoodsList.Count < 20; i++)
            {
                var newItem = NGUITools.AddChild(commonGoodsGrid.gameObject, shopItem.gameObject);
                var newTrans = newItem.GetComponent<Transform>();
                commonGoodsList.Add(newTrans);
                itemCreat.itemList.Add(newItem);
            }
            // Every slot, template included, shares one click handler that works out which slot
            // was clicked by comparing ItemContainers.
            foreach (var item in commonGoodsList)
            {
                Button tmpItemContainer = item.gameObject.GetComponent<Button>();
                tmpItemContainer.onClick = commonItemOnClick;
            }
            btn_refresh.onClick = refreshOnClick;
        }


        private void initTextLanguage()
        {
            btn_refresh.label.text = LanguageManager.GetWord("StoreShopView.refresh");
        }

        /// <summary>
        /// 商城购买界面 点击关闭
        /// </summary>
        /// <param name="go"></param>
        private void closeOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// 商城购买界面 点击刷新
        /// </summary>
        /// <param name="go"></param>
        private void refreshOnClick(GameObject go)
        {   
            // A null refresh record or a money type of 0 is treated as having no paid refresh
            // available, so only a message is shown. Otherwise the confirm text joins the cost,
            // the currency name and vo.num around the localized pieces.
            RefreshVo vo = Singleton<StoreMode>.Instance.GetRefreshInfo();
            if (vo == null || vo.moneyType == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"), MessageManager.ShowType.NORMAL);
                return;
            }
            string content = LanguageManager.GetWord("StoreShopView.refreshTip1") + vo.money
                + VoUtils.GetMoneyType(vo.moneyType) + LanguageManager.GetWord("StoreShopView.refreshTip21")
                + vo.num + LanguageManager.GetWord("StoreShopView.refreshTip22");
            ConfirmMgr.Instance.ShowCommonAlert(content, "STROE_REFRESH", refreshSureOnClick, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));

        }

        /// <summary>
        /// 点击最终确认刷新弹出框
        /// </summary>
        private void refreshSureOnClick()
        {
            // Clearing the pre-selection makes the refreshed list select its first slot. The
            // request carries the shop type as a byte, and the grid is repainted later, when
            // StoreMode raises UPDATE_GOODS.
            goodsid = 0;
            indexpos = 0;
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            Singleton<StoreControl>.Instance.RefreshStore((byte)shopType);
        }
        /// <summary>
        /// 点击最终确认刷新弹出框 取消
        /// </summary>
        /// <param name="go"></param>
        private void refreshCancelOnClick(GameObject go)
        {
            System.DateTime now = TimeUtil.GetServerDateTime();
        }

        protected override void HandleAfterOpenView()
        {
            // The detail panel is set up before money and goods, because rendering goods calls
            // clickOpenTips, which writes into that panel. The requests at the end fetch currency
            // values held by other modules; their replies arrive through the dataUpdated handlers,
            // which call updateMoneyInfo again.
            base.HandleAfterOpenView();
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            instanticationAlertView();
            updateMoneyInfo();
            showRightGoods();
            updateOtherInfo();
            setTitle(shopType);
            if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {//请求数据
                Singleton<ClimbTowerMode>.Instance.RequestSpiritSoul();
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                Singleton<GuildMode>.Instance.RequestGuildContribution();
            }
            if (shopType == StoreShopConst.StoreType.SHOPTYPE_CAMP)
            {
                Singleton<CampControl>.Instance.Send115_30();
            }
        }

        private void setTitle(StoreShopConst.StoreType shopType)
        {
            // The shop-type branches pick the name shown after the StoreShopView_800 prefix. Types
            // with no branch here, such as the general and guild shops, leave the name empty, so
            // only the prefix appears; the currency icon is set for every type.
            UIAtlas atlas_common = Singleton<AtlasManager>.Instance.GetAtlas("common");
            moneyIcon.atlas = atlas_common;
            string str = string.Empty;

            if (shopType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
            {
                str = LanguageManager.GetWord("StoreShopView_300");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                str = LanguageManager.GetWord("StoreShopView_400");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                str = LanguageManager.GetWord("StoreShopView_500");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
            {
                str = LanguageManager.GetWord("StoreShopView_600");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                str = LanguageManager.GetWord("StoreShopView_700");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                str = LanguageManager.GetWord("StoreShopView_900");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CAMP)
            {
                str = LanguageManager.GetWord("StoreShopView_1000");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_MOJING)
            {
                str = LanguageManager.GetWord("StoreShopView_1100");
            }
            lab_source.text = ColorConst.Color4Text(LanguageManager.GetWord("StoreShopView_800")) + ColorConst.Color1Text(str);
            moneyIcon.spriteName = StoreShopConst.getMoneyIconByStoreType(shopType);
        }

        /// <summary>
        /// 打开商城界面
        /// </summary>
        /// <param name="shopType">商店类型</param>
        public void OpenView(StoreShopConst.StoreType shopType)
        {
            indexpos = 0;//reset 为了商城选中默认
            // shopType is stored before base.OpenView, because the open handlers and every data
            // handler read it from StoreMode.
            Singleton<StoreMode>.Instance.shopType = shopType;
            Singleton<StoreMode>.Instance.CheckAndGetStoreItems();
            base.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Clearing goodsid and isClickBuy means the next open selects the first slot and
            // repositions the grid. The two cancelled timers are looked up by name.
            goodsid = 0;
            isClickBuy = false;
            vp_Timer.CancelAll("fadeOutSayContent");
            vp_Timer.CancelAll("hideSayContent");
        }


        public override void Clear()
        {

            if (commonGoodsList != null)
            {
                // Only the list of references is emptied; the slot objects stay under the grid.
                commonGoodsList.Clear();
            }
            base.Clear();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Update()
        {
            // Runs every frame to let the detail panel refresh its number display while the view
            // is updating.
            Singleton<StoreShopAlertView>.Instance.UpdateNum();
            base.Update();
        }

        public override void RegisterUpdateHandler()
        {
            // Every subscription here must have a matching removal in CancelUpdateHandler, or
            // handlers would stack up across opens.
            Singleton<StoreMode>.Instance.dataUpdated += updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated += updateRoleMoneyInfoHandler;
            Singleton<ClimbTowerMode>.Instance.dataUpdated += updateSpiritPointHandler;
            Singleton<GuildMode>.Instance.dataUpdated += updateGuildContribution;
            Singleton<Com.Game.Module.PvpDuel.PVPDuelMode>.Instance.dataUpdated += updateDragonCard;
            Singleton<ExperienceMode>.Instance.dataUpdated += updateLivenessCard;
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated += updateCtdCoin;
            Singleton<CampMode>.Instance.dataUpdated += updateCampTicke;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated -= updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated -= updateRoleMoneyInfoHandler;
            Singleton<ClimbTowerMode>.Instance.dataUpdated -= updateSpiritPointHandler;
            Singleton<GuildMode>.Instance.dataUpdated -= updateGuildContribution;
            Singleton<Com.Game.Module.PvpDuel.PVPDuelMode>.Instance.dataUpdated -= updateDragonCard;
            Singleton<ExperienceMode>.Instance.dataUpdated -= updateLivenessCard;
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated -= updateCtdCoin;
            Singleton<CampMode>.Instance.dataUpdated -= updateCampTicke;
        }

        //update when open view and datachange
        private void updateMoneyInfo()
        {
            // The branches pick the balance for the current shop type. A type with no branch keeps
            // the previous myMoney value, so the label and the price colours show the last balance
            // read.
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;

            if (shopType == StoreShopConst.StoreType.SHOPTYPE_GERNAL)
            {
                myMoney = MeVo.instance.gold;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
            {
                myMoney = MeVo.instance.arenaCoin;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
            {
                myMoney = (ulong)MeVo.instance.expedition;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                myMoney = Singleton<ClimbTowerMode>.Instance.CurSpiritSoul;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                myMoney = (ulong)Singleton<GuildMode>.Instance.contribution;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                myMoney = Singleton<PVPDuelMode>.Instance.DragonCard;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                myMoney = MeVo.instance.livenessCoin;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                myMoney = MeVo.instance.ctdCoin;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CAMP)
            {
                myMoney = Singleton<CampMode>.Instance.CampTick;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_MOJING)
            {
                // Above 100000, the label shows myMoney / 10000 with integer division through the
                // StoreShopView_1200 format, so 123456 displays as 12. myMoney still holds the
                // full value for price checks, and the goods are re-rendered before the early
                // return.
                if(MeVo.instance.magicCrystal > 100000)
                {
                    myMoney = MeVo.instance.magicCrystal;
                    moneyValueLabel.text = string.Format(LanguageManager.GetWord("StoreShopView_1200"), myMoney / 10000);
                    showRightGoods();
                    return;
                }
                myMoney = MeVo.instance.magicCrystal;
            }
            moneyValueLabel.text = myMoney.ToString();
            // The grid is re-rendered after every balance change, so each price's green or red
            // colour follows the new balance.
            showRightGoods();

        }

        private void updateRoleMoneyInfoHandler(System.Object sender, int code)
        {
            // Reacts to fortune updates for every shop type; the other currency handlers below
            // also require their own shop type to be open.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                updateMoneyInfo();
            }
        }

        private void updateSpiritPointHandler(System.Object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            if (Singleton<ClimbTowerMode>.Instance.UPDATE_SPIRIT_SOUL == code && shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                updateMoneyInfo();
            }
        }

        private void updateGuildContribution(System.Object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            if (Singleton<GuildMode>.Instance.UPDATE_CONTRIBUTION == code && shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                updateMoneyInfo();
            }
        }

        private void updateCtdCoin(System.Object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Only event code 5 from CrossTeamDuelMode, and only while the cross-team duel shop is
            // open, triggers a balance reload.
            if (code == 5 && shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                updateMoneyInfo();
            }
        }

        //147、115-30有反馈后，商店货币的自动刷新
        private void updateCampTicke(System.Object sender, int code)
        {
            // Unlike the other handlers, this one also checks that the sender is the CampMode
            // singleton before looking at code 30.
            if (sender != Singleton<CampMode>.Instance)
            {
                return;
            }
            if(code == 30)
            {
                if(Singleton<StoreMode>.Instance.shopType == StoreShopConst.StoreType.SHOPTYPE_CAMP)
                {
                    updateMoneyInfo();
                }
            }
        }


        private void updateDragonCard(System.Object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Only event code 5 from PVPDuelMode, with the PvP duel shop open, reloads the
            // balance.
            if (code == 5 && shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                updateMoneyInfo();
            }
        }

        private void updateLivenessCard(System.Object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Only event code 4 from ExperienceMode, with the liveness shop open, reloads the
            // balance.
            if (code == 4 && shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                updateMoneyInfo();
            }
        }

        private void updateOtherInfo()
        {
            // Rebuilt on every StoreMode event, so the next-refresh time shown follows StoreMode's
            // current string.
            refreshLabel.text = ColorConst.Color4Text(LanguageManager.GetWord("StoreShopView.nextAutoRefresh")) + ColorConst.Color1Text(Singleton<StoreMode>.Instance.GetNexRefreshTimeStr());
        }

        private void updateCommonGoodsHandler(System.Object sender, int code)
        {
            // UPDATE_GOODS repaints the whole grid, while UPDATE_BUYGOODS only patches the slot at
            // StoreMode.buyPos; any other code just updates the refresh text.
            updateOtherInfo();
            if (code == Singleton<StoreMode>.Instance.UPDATE_GOODS)
            {
                showRightGoods();
            }
            else if (code == Singleton<StoreMode>.Instance.UPDATE_BUYGOODS)
            {
                updateViewAfterBuy(Singleton<StoreMode>.Instance.buyPos);
            }
        }
        //展示通用商品信息
        private void showRightGoods()
        {
            // If StoreMode has no list for this shop, the method returns and the slots keep their
            // previous contents. Slots beyond the item count are hidden, and filled slots are
            // updated through updateCommonGoods, which may also set indexpos and itemcount.
            ics.Clear();
            StoreMode storeMode = Singleton<StoreMode>.Instance;
            List<PShopItem> storeItems = storeMode.GetStoreItems(storeMode.shopType);
            if (storeItems == null)
            {
                return;
            }
            int gridNum = storeMode.GetGridNum();
            for (int i = 0; i < commonGoodsList.Count; i++)
            {
                Transform item = commonGoodsList[i];
                item.gameObject.SetActive(true);
                if (i < storeItems.Count)
                {

                    updateCommonGoods(item, storeItems[i], i);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            // itemcount, the one-based grid row worked out during the fill loop, is passed to the
            // scroll arrow so the selected row is brought into view.
            if (!isClickBuy)
            {
                commonGoodsGrid.Reposition();
                ScrollArrow.AutoMoveAppointedPosionY2(itemcount);
            }
            isClickBuy = false;
            //如果购买 或者上架 则展示选中
            if (goodsid > 0 && ics.Find((ItemContainer o) => { return o.GoodsId == goodsid; }) != null)
            {
                byte containerIndex = (byte)(indexpos - 1);
                PShopItem shopItemInfo = null;
                for (int i = 0; i < storeItems.Count; i++)
                {
                    if (i == containerIndex && storeItems[i].goodsId == goodsid)
                    {
                        shopItemInfo = storeItems[containerIndex];
                        break;
                    }
                }
                // If the goods moved to a different slot than indexpos, nothing is selected and
                // toggles keep their old state.
                if (shopItemInfo == null)
                {
                    return;
                }
                clickOpenTips(goodsid, (byte)indexpos, shopItemInfo);
                this.shopItemInfo = shopItemInfo;
                for (int i = 0; i < commonGoodsList.Count; i++)
                {
                    if (i == containerIndex)
                    {
                        commonGoodsList[i].gameObject.FindInChild<UIToggle>("bg").value = true;
                    }
                    else
                    {
                        commonGoodsList[i].gameObject.FindInChild<UIToggle>("bg").value = false;
                    }
                }
            }
            //点开 无选中的tip 默认选中第一个
            else
            {
                // With no saved selection, slot 0 is toggled on and sent to the detail panel as
                // position 1; an empty list leaves every toggle off.
                for (int i = 0; i < commonGoodsList.Count; i++)
                {
                    if (i == 0 && storeItems.Count > 0)
                    {
                        commonGoodsList[i].gameObject.FindInChild<UIToggle>("bg").value = true;
                        clickOpenTips(storeItems[i].goodsId, 1, storeItems[i]);
                        this.shopItemInfo = storeItems[i];
                    }
                    else
                    {
                        commonGoodsList[i].gameObject.FindInChild<UIToggle>("bg").value = false;
                    }
                }
            }
        }
        //每个商品的具体设置
        private void updateCommonGoods(Transform item, PShopItem shopInfo, int index)
        {


            // Both branches compute the grid row for a two-column layout, ceil((index+1)/2). Index
            // 0 gives 1, index 3 gives 4/2 = 2, and index 4 gives 5/2+1 = 3. The first branch
            // keeps an existing selection whose pos equals indexpos. The second claims the first
            // slot holding goodsid when none is chosen yet.
            if ((goodsid == shopInfo.goodsId) && (shopInfo.pos == indexpos))
            {
                if ((index + 1) % 2 == 1)
                {
                    itemcount = (index + 1) / 2 + 1;
                }
                else
                {
                    itemcount = (index + 1) / 2;
                }
            }
            else if ((goodsid == shopInfo.goodsId) && indexpos == 0)
            {

                indexpos = index + 1;
                if ((index + 1) % 2 == 1)
                {
                    itemcount = (index + 1) / 2 + 1;
                }
                else
                {
                    itemcount = (index + 1) / 2;
                }
            }
            else if (indexpos == 0)
            {
                itemcount = 0;
            }
            string name = string.Empty;
            // The ItemContainer is added if missing and set up again on every render, then
            // recorded in ics for the goodsid check.
            ItemContainer icContainer = item.Find("item").gameObject.AddMissingComponent<ItemContainer>().initContainer() as ItemContainer;
            icContainer.setGoods(shopInfo.goodsId, 0, true, 0);
            icContainer.updateGoodsSprite(true);
            ics.Add(icContainer);

            UISprite icIcon = icContainer.gameObject.FindInChild<UISprite>(ItemContainer.IC_ICON);


            // A count of 0 marks the goods as sold out, with a grey icon and the sellout sprite.
            // The stock label appears only for type 2 goods with stock left, showing
            // count/countLimit, so 3 of 5 reads "3/5".
            icIcon.SetSpriteGray(shopInfo.count == 0);
            item.gameObject.FindInChild<UISprite>("sellout").SetActive(shopInfo.count == 0);
            UILabel allNumLabel = item.gameObject.FindInChild<UILabel>("allNum");
            allNumLabel.text = LanguageManager.GetWord("StoreShopView_200") + "[09C600]" + shopInfo.count + "/" + shopInfo.countLimit + "";
            allNumLabel.SetActive(shopInfo.type == 2 && shopInfo.count > 0);
            Color nameColor;
            GoodsConst.GetNameColor(shopInfo.goodsId, out name, out nameColor);

            UILabel nameLabel = item.Find("mz").GetComponent<UILabel>();
            nameLabel.text = name + " ×" + shopInfo.num;
            nameLabel.color = nameColor;

            UILabel priceLabel = item.Find("price").GetComponent<UILabel>();
            priceLabel.text = "" + shopInfo.price; //due to int to string
            // Green when myMoney covers the price, red otherwise; a price of 5 against a balance
            // of 4 is red.
            priceLabel.color = (myMoney >= shopInfo.price) ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;

            setGoodsCostIcon(item, shopInfo);
        }

        private void setGoodsCostIcon(Transform item, PShopItem shopInfo)
        {
            UIAtlas atlas_common = Singleton<AtlasManager>.Instance.GetAtlas("common");
            UISprite moneyIcon = item.Find("jb").GetComponent<UISprite>();
            item.Find("jb").GetComponent<UISprite>().atlas = atlas_common;
            // Each slot's cost icon follows that item's own priceType, which can differ from the
            // shop-wide icon set in setTitle.
            moneyIcon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopInfo.priceType);
        }

        /// <summary>
        /// 通用商品界面的某个item被点击
        /// 1。商品标识变量初始化
        /// 2。金钱tips详情
        /// </summary>
        /// <param name="go"></param>
        private void commonItemOnClick(GameObject go)
        {
            // 100 is a sentinel meaning no slot matched. A match stores the one-based slot number,
            // so the first slot gives 1 and storeItems[0] is used.
            byte containerIndex = 100;
            ItemContainer ic = go.transform.Find("item").gameObject.GetComponent<ItemContainer>();


            for (byte i = 0; i < commonGoodsList.Count; i++)
            {
                if (commonGoodsList[i].Find("item").gameObject.GetComponent<ItemContainer>() == ic)
                {
                    containerIndex = (byte)(i + 1);
                    break;
                }
            }
            StoreMode storeMode = Singleton<StoreMode>.Instance;
            List<PShopItem> storeItems = storeMode.GetStoreItems(storeMode.shopType);
            if (containerIndex == 100 || storeItems == null)
            {
                return;
            }
            PShopItem shopInfo = storeItems[containerIndex - 1];
            // Only the clicked toggle is set here; switching the other toggles off is left to the
            // UI toggle group, if one is set up.
            go.FindInChild<UIToggle>("bg").value = true;
            clickOpenTips(ic.GoodsId, containerIndex, shopInfo);
            this.shopItemInfo = shopInfo;
            indexpos = containerIndex;//赋值 为了金钱 或者属性变化 重新刷新tips
        }

        /// <summary>
        /// 点击展示货物的tips
        /// </summary>
        /// <param name="GoodsId"></param>
        /// <param name="pos"></param>
        /// <param name="shopItem"></param>
        private void clickOpenTips(uint GoodsId, byte pos, PShopItem shopItem)
        {
            SysEquipVo equipVo = null;
            SysItemVo itemVo = null;
            // Exactly one of the two config lookups runs, chosen by GoodsConst.IsEquip, and the
            // other value is passed as null.
            if (GoodsConst.IsEquip(GoodsId))
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsId);
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsId);
            }
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItem, itemVo, equipVo, myMoney);
        }

        private void instanticationAlertView()
        {
            if (!isInstantiationAlertView)//第一次打开
            {
                // Looks up the child named alertView under this view's object and hands it to the
                // detail panel.
                Singleton<StoreShopAlertView>.Instance.Init(NGUITools.FindChild(gameObject, "alertView"));
            }
            isInstantiationAlertView = true;
        }

        private void fadeOutSayContent()
        {
            vp_Timer.CancelAll("hideSayContent");
            vp_Timer.In(2, hideSayContent);
            changeContentAlpha(2, 1f, 0f);
        }

        private void changeContentAlpha(float time, float fromAlpha, float toAlpha)
        {
            TweenAlpha TW = npcSayLabel.GetComponent<TweenAlpha>();
            if (null != TW)
            {
                UnityEngine.Object.Destroy(TW);
            }

            TW = npcSayLabel.gameObject.AddComponent<TweenAlpha>();
            TW.from = fromAlpha;
            TW.to = toAlpha;
            TW.style = UITweener.Style.Once;
            TW.method = UITweener.Method.EaseInOut;
            TW.duration = time;
        }

        private void hideSayContent()
        {
            NGUITools.SetActive(npcSayLabel, false);
        }

        /// <summary>
        /// 该商品买完后的相关信息
        /// </summary>
        /// <param name="pos">格子位置</param>
        private void updateViewAfterBuy(byte pos)
        {
            //1.设置对应格子已售完
            UISprite sellout = commonGoodsList[pos - 1].gameObject.FindInChild<UISprite>("sellout");
            sellout.SetActive(true);
            //2通过commonGoodsItem获取itemContainer 再得到相关UISprite
            ItemContainer container = commonGoodsList[pos - 1].transform.Find("item").gameObject.GetComponent<ItemContainer>();
            UISprite icIcon = container.gameObject.FindInChild<UISprite>(ItemContainer.IC_ICON);
            icIcon.SetSpriteGray(true);
            SysEquipVo equipVo = null;
            SysItemVo itemVo = null;
            if (GoodsConst.IsEquip(container.GoodsId))
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(container.GoodsId);
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(container.GoodsId);
            }

            // The panel gets the bought slot's position, but the PShopItem passed is shopItemInfo,
            // the item last selected in this view.
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, this.shopItemInfo, itemVo, equipVo, myMoney);
        }

    }
}
