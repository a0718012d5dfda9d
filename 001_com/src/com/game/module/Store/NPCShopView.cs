/*
 * Runs the NPC shop window: it lists the shop's goods in a fixed pool of item slots, shows the
 * player's diamonds and the next auto-refresh time, and sends paid refresh requests. OpenView
 * points StoreMode at the NPC shop before the base class opens the window, and HandleAfterOpenView
 * then fills the money, goods and refresh text from StoreMode. Data events from StoreMode and
 * RoleMode redraw the slots while the handlers are registered. Clicking a slot turns it into a
 * 1-based position and passes the matching PShopItem to the StoreShopAlertView singleton. Refresh
 * goes through a confirm dialog and then StoreControl.RefreshStore.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using com.game.manager;
using Random = UnityEngine.Random;
using com.game.Public.Message;
using com.game.utils;
using System;
using com.game.module.Store;
using com.game.consts;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.vo;
using com.game.Public.Confirm;

namespace com.game.module.Store
{
	public class NPCShopView : BaseView<NPCShopView>
	{
		//UI
		private Button btn_refresh;
        private Button btn_npcHead;
        
		
		//common goods
		private List<Transform> commonGoodsList;
		private UIScrollView commonGoodsListScrollView;
		private UIGrid commonGoodsGrid;
		private GameObject shopItem;
		private UILabel refreshLabel;
		
		//currency
		private UILabel moneyValueLabel;
		
		//alertview
		private bool isInstantiationAlertView = false;

        private List<PShopItem> storeItems;

        /// <summary>
        /// While set, the next showRightGoods keeps the current grid layout and so skips the scroll
        /// reset hooked to onReposition. showRightGoods and closing the view both clear it.
        /// </summary>
        public bool isClickBuy = false;

        /// <summary>
        /// Diamond count, cached by updateMoneyInfo and shown in moneyValueLabel.
        /// </summary>
        ulong myMoney;

		private bool bMove = false;
        public override string url
        {
            get { return "UI/Mall/NPCShopView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 85; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }


		/// <summary>
		/// initView has to run before initClick, because initClick reads commonGoodsList, shopItem
		/// and btn_refresh.
		/// </summary>
		protected override void Init()
		{
            isInstantiationAlertView = false;
            initView();
            initClick();
            initTextLanguage();
		}

		private void initView()
		{
            btn_refresh = FindInChild<Button>("duihuan/StoreView/mainView/temp/btn_refresh");

			FindInChild<Button>("btn_close").onClick = (go) =>
			{
				CloseView();
			};

            refreshLabel = FindInChild<UILabel>("duihuan/StoreView/mainView/temp/txt_refresh");
            moneyValueLabel = FindInChild<UILabel>("duihuan/StoreView/mainView/temp/moneyValue");

            commonGoodsListScrollView = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");
			commonGoodsGrid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
			shopItem = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");

			commonGoodsList = new List<Transform>();
			// The template stays in the grid as a real slot, so it gets filled and hidden like its
			// clones.
			commonGoodsList.Add(shopItem.GetComponent<Transform>());
			shopItem.SetActive(true);

			// Each grid Reposition also scrolls the list back to its start.
			commonGoodsGrid.onReposition += commonGoodsListScrollView.ResetPosition;

		}
		private void initClick()
		{
			// Tops the pool up to 20 slots. showRightGoods only walks these slots, so a 21st store
			// item is never shown.
			while (commonGoodsList.Count < 20)
			{
				GameObject obj = NGUITools.AddChild(commonGoodsGrid.gameObject, shopItem.gameObject);
				Transform tran = obj.GetComponent<Transform>();
				commonGoodsList.Add(tran);
			}
			foreach (Transform t in commonGoodsList)
			{
				Button shopItemBtn = t.gameObject.GetComponent<Button>();
				shopItemBtn.onClick = commonItemOnClick;
			}
            btn_refresh.onClick = refreshOnClick;
		}
		private void initTextLanguage()
		{
			btn_refresh.label.text =          LanguageManager.GetWord("StoreShopView.refresh");
		}
       

        private void closeOnClick(GameObject go)
        {
            CloseView();
        }

        private void refreshOnClick(GameObject go)
        {
            // If there is no refresh info, or its money type is 0, the refresh is treated as used
            // up and only a message is shown.
            RefreshVo refreshInfo = Singleton<StoreMode>.Instance.GetRefreshInfo((StoreShopConst.StoreType)9);
            if (refreshInfo == null || refreshInfo.moneyType == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"), MessageManager.ShowType.NORMAL);
                return;
            }

            // The prompt joins the refresh cost, the currency name and refreshInfo.num from
            // localized pieces.
            string content = LanguageManager.GetWord("StoreShopView.refreshTip1") + refreshInfo.money + VoUtils.GetMoneyType(refreshInfo.moneyType)
                + LanguageManager.GetWord("StoreShopView.refreshTip21") + refreshInfo.num + LanguageManager.GetWord("StoreShopView.refreshTip22");
            ConfirmMgr.Instance.ShowCommonAlert(content, "STROE_REFRESH", refreshSureOnClick, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void refreshSureOnClick()
        {
            StoreShopConst.StoreType storeType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            // Sends a refresh request for the NPC shop without re-checking cost; the player
            // already confirmed the price in the dialog.
            Singleton<StoreControl>.Instance.RefreshStore((byte)storeType);
        }

        private void refreshCancelOnClick(GameObject go)
        {
            DateTime time = TimeUtil.GetServerDateTime();
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // Order matters: the alert view is set up first, then money (which also draws the
            // goods), then the goods again and the refresh time.
            StoreShopConst.StoreType storeType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            instanticationAlertView();
            updateMoneyInfo();
            showRightGoods();
            updateOtherInfo();
        }

		public override void OpenView()
		{
            // shopType must be set before the items are fetched, because showRightGoods and
            // commonItemOnClick read mode.shopType.
            Singleton<StoreMode>.Instance.shopType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
			Singleton<StoreMode>.Instance.CheckAndGetStoreItems();
			base.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            isClickBuy = false;
        }

        public override void Clear()
		{
			// Empties the list of slot references only; the slot GameObjects are not destroyed
			// here.
			if (commonGoodsList!=null)
			{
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
			base.Update();
		}

		/// <summary>
		/// These subscriptions must be matched one for one by CancelUpdateHandler, or the
		/// singletons keep calling a closed view.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<StoreMode>.Instance.dataUpdated += updateCommonGoodsHandler;
			Singleton<RoleMode>.Instance.dataUpdated += updateRoleMoneyInfoHandler;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<StoreMode>.Instance.dataUpdated -= updateCommonGoodsHandler;
			Singleton<RoleMode>.Instance.dataUpdated -= updateRoleMoneyInfoHandler;
		}

		/// <summary>
		/// Shows diamonds only, whatever currency the goods use. It then redraws the goods, because
		/// each price colour depends on current money.
		/// </summary>
		private void updateMoneyInfo()
		{
            myMoney = MeVo.instance.diamond;
			moneyValueLabel.text = myMoney.ToString();
			showRightGoods();
		}

		private void updateRoleMoneyInfoHandler(object sender, int code)
		{
			
			// Ignores every RoleMode update code other than UPDATE_FORTUNE.
			if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
			{
				updateMoneyInfo();
			}
		}

		private void updateOtherInfo()
		{
            refreshLabel.text = LanguageManager.GetWord("StoreShopView.nextAutoRefresh") + Singleton<StoreMode>.Instance.GetNexRefreshTimeStr();
		}

		private void updateCommonGoodsHandler(object sender, int code)
		{
            updateOtherInfo();
			showRightGoods();
		}

		/// <summary>
		/// With 7 store items, slots 0 to 6 are filled and slots 7 to 19 are hidden. If StoreMode
		/// has no list for the shop type, the slots keep their old content.
		/// </summary>
		private void showRightGoods()
		{
			StoreMode mode = Singleton<StoreMode>.Instance;

		    this.storeItems = mode.GetStoreItems(mode.shopType);

			if(this.storeItems == null)
				return;

			int children = mode.GetGridNum();
            for (int i = 0; i < commonGoodsList.Count; i++)
			{
                Transform item = commonGoodsList[i];
                item.gameObject.SetActive(true);
				if (i < this.storeItems.Count)
				{
                    updateCommonGoods(item, this.storeItems[i]);
				}
				else
				{					
					item.gameObject.SetActive(false);
				}
			}

		    if (!isClickBuy)
		    {
                commonGoodsGrid.Reposition();
		    }
            isClickBuy = false;
		}
		
		private void updateCommonGoods(Transform item ,PShopItem shopInfo)
		{
			string goodsName = string.Empty;
			
			// AddMissingComponent reuses the slot's ItemContainer on later redraws instead of
			// adding a second one.
			ItemContainer icon = NGUITools.AddMissingComponent<ItemContainer>(item.Find("item").gameObject).initContainer();
			icon.setGoods(shopInfo.goodsId,0, true,0);
			icon.updateGoodsSprite(true);

            UISprite goodsIconSp = NGUITools.FindInChild<UISprite>(icon.gameObject, ItemContainer.IC_ICON);
		    // A count of 0 means sold out: the icon turns gray and the "sellout" sprite appears.
		    NGUITools.SetSpriteGray(goodsIconSp, shopInfo.count == 0);
		    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item.gameObject, "sellout"), shopInfo.count == 0);
            UILabel allNumLabel = NGUITools.FindInChild<UILabel>(item.gameObject, "allNum");
            allNumLabel.text = LanguageManager.GetWord("NPCShopView_100") + "[09C600]" + shopInfo.count + "/" +
                                      shopInfo.countLimit;

		    // The remaining/limit label, for example "3/5" after its prefix, is shown only for
		    // type 2 goods that still have stock.
		    NGUITools.SetActive(allNumLabel, shopInfo.type == 2 && shopInfo.count > 0);

		    Color color = Color.white;
			GoodsConst.GetNameColor(shopInfo.goodsId, out goodsName, out color);
			UILabel itemName = item.Find("mz").GetComponent<UILabel>();
			itemName.text = goodsName +"×"+ shopInfo.num;
			itemName.color = color;

		    UILabel priceLabel = item.Find("price").GetComponent<UILabel>();
			priceLabel.text = string.Empty + shopInfo.price;
			
			// Green when the player's balance in the price currency covers the price, red
			// otherwise. An unknown currency counts as 0, so it shows red unless the price is 0.
			priceLabel.color = GetMyMoneyByType(shopInfo.priceType) >= shopInfo.price ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;

			setGoodsCostIcon(item, shopInfo);
		}

		/// <summary>
		/// Maps a price type to the player's balance: 2 is gold, 1 is diamonds, and any other value
		/// gives 0.
		/// </summary>
		private ulong GetMyMoneyByType(byte moneyType)
		{
			switch (moneyType)
			{
				//金币
				case 2: return MeVo.instance.gold;
				//钻石
				case 1: return MeVo.instance.diamond;
			}
			return 0;
		}

		private void setGoodsCostIcon(Transform item, PShopItem shopInfo)
		{
			UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");

			UISprite moneySp = item.Find("jb").GetComponent<UISprite>();
			// The atlas is set before spriteName so that the money icon name is looked up in the
			// common atlas.
			item.Find("jb").GetComponent<UISprite>().atlas = atlas;
            moneySp.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopInfo.priceType);
		}

		private void commonItemOnClick(GameObject go)
		{
			// 100 marks "slot not found". Found slots get 1-based positions, which the alert view
			// receives.
			byte pos = 100;// 标记位置下标

            ItemContainer icon = go.transform.Find("item").gameObject.GetComponent<ItemContainer>();
			
			// Finds the clicked slot by comparing ItemContainers. For example, the third slot
			// gives pos 3, which reads goods[2].
			for (byte i = 0; i < commonGoodsList.Count; i++)
			{
                if (commonGoodsList[i].Find("item").gameObject.GetComponent<ItemContainer>() == icon)
				{
					pos = (byte)(i + 1);
					break;
				}
			}
			if(pos == 100)return;
			StoreMode mode = Singleton<StoreMode>.Instance;
            List<PShopItem> goods = mode.GetStoreItems(mode.shopType);

			if(goods == null)return;
            PShopItem shopItem = goods[pos-1];
			// Sold-out goods open no buy dialog.
			if(shopItem.count==0)return;

			clickOpenTips(icon.GoodsId,pos, shopItem);
		}

		private void clickOpenTips(uint GoodsId,byte pos, PShopItem shopItem)
		{
			// Only one of these lookups runs, so the alert view gets either equipment or item
			// data, and the other stays null.
			SysEquipVo equipInfo = null;
			SysItemVo itemInfo = null;

			if (GoodsConst.IsEquip(GoodsId))
			{
				equipInfo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsId);
			}
			else
			{
				itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsId);
			}

		    Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItem, itemInfo, equipInfo, GetMyMoneyByType(shopItem.priceType));
		}

		private void instanticationAlertView() 
		{
			if (!isInstantiationAlertView) 
            {
                Singleton<StoreShopAlertView>.Instance.Init(NGUITools.FindChild(gameObject, "duihuan/StoreView/alertView"));
            }
			isInstantiationAlertView = true;
		}
	}
}
