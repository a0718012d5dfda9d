/*
 * Runs a mall shop panel with three parts: a left tab list of goods subtypes, a grid of
 * limited-sale goods rows, and a purchase panel held in buyView. Opening the panel asks MallMode
 * for limit info. MallMode then raises dataUpdated with a code, and DataUpdated redraws through
 * updateView, which calls UpdateLeftItem, then UpdateViewByBuy, then updateViewBySubType, which
 * calls initGridItem for each row. Rows are reused from the grid's children, and new ones are
 * cloned from a hidden template when more are needed. guideGoodsId carries the selected goods id
 * across redraws, so the selection and the scroll target survive a refresh.
 */
using System;
using System.Collections.Generic;
using com.game.cmd;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using com.game.vo;
using com.game.module.Guide;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using com.game.module.effect;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.game.Public;

namespace com.game.module.Mall
{
	internal class MallView : BaseView<MallView>
	{
		public UIScrollView scrollView;
		//委托
		private delegate void UpdateTime();

		/// <summary>
		/// A multicast countdown built by initGridItem, with one handler per timed row. updateView
		/// and updateViewBySubType reset it to null so handlers from old rows do not pile up.
		/// Update calls it about once a second.
		/// </summary>
		private UpdateTime updateTime;

		public UIScrollView tab_scrollView;
		public UIGrid grid;
		public GameObject baseGridItem;//BuyGridItem
		public GameObject NoneObj;
		public GameObject TabObj;//tab
		private GameObject leftParentObj;//tab左商品列表父对象
		private GameObject leftItem;//左边列表item
		public GameObject vipGridItem;

		public MallPuyView buyView;
		/// <summary>
		/// Picks the MallMode limit category (cast to byte) that the panel shows.
		/// HandleAfterOpenView turns None into Item.
		/// </summary>
		private MallShopView.OpenType openType = MallShopView.OpenType.Item;
		private int vipCount;
		/// <summary>
		/// Four slots, which SetVipItem binds to the children "item0" to "item3". The goods loop
		/// there fills them by position.
		/// </summary>
		private ItemContainer[] items = new ItemContainer[4];
		private UIArrowScrollMove ScrollArrow;
		private ItemAsynCreater itemCreat;
		/// <summary>
		/// Set true only in HandleAfterOpenView. UpdateData passes it to both ApplyLimitInfo calls
		/// and then clears it, so a later refresh of an already open view passes false.
		/// </summary>
		private bool forceApply;
		private Dictionary<uint, PCustomDataType.PLimitGoods> goods;
		

		/// <summary>
		/// Zero means nothing is selected yet, so initGridItem selects the row at index 0 and opens
		/// the buy panel for it.
		/// </summary>
		public uint guideGoodsId = 0; // 第一件可购买的商品编号
		public uint guideGoodsIdMallPuyView=0;//年兽之家buyview的id值
		/// <summary>
		/// -1 means unset. UpdateViewByBuy fills it only while it still holds -1.
		/// </summary>
		public int guideGoodsIdLeftSubType = -1;//第一件可以购买的商品子类型

		/// <summary>
		/// Counts calls to updateViewBySubType. On the first call (0), goods 60 is not taken as
		/// guideButton and guide flag 41 is not set.
		/// </summary>
		int guideNum = 0;
		
		
		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}
		
		/// <summary>
		/// Finds the child widgets by path and hides the template row, so only its clones show. The
		/// ItemAsynCreater on the grid keeps the row list that ScrollArrow is initialised with.
		/// </summary>
		protected override void Init()
		{
			scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "scrollView");
			tab_scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "tab/scrollview");
			grid = NGUITools.FindInChild<UIGrid>(gameObject, "scrollView/grid");
			baseGridItem = NGUITools.FindChild(gameObject, "scrollView/1");
			vipGridItem = NGUITools.FindChild(gameObject, "vip_scrollView/grid/0");
			baseGridItem.SetActive(false);
			buyView = new MallPuyView(NGUITools.FindChild(gameObject, "buyMall"));
			leftParentObj = NGUITools.FindChild(gameObject,"tab/scrollview/Grid");
			leftItem = NGUITools.FindChild(gameObject, "tab/scrollview/Grid/ckb0");
			NoneObj = NGUITools.FindChild(gameObject, "none");
			TabObj=NGUITools.FindChild(gameObject, "tab");
			itemCreat = NGUITools.AddMissingComponent<ItemAsynCreater>(grid.gameObject);
			ScrollArrow = NGUITools
				.AddMissingComponent<UIArrowScrollMove>(FindChild("ScrollArrow"))
				.Init(scrollView.gameObject, itemCreat);
			ScrollArrow.autoHideBtn = false;
		}
		
		
		
		//商城打开界面
		public void OpenViewForShop(MallShopView.OpenType openType)
		{
			// The type is stored first so both paths use it. A closed view opens and loads in
			// HandleAfterOpenView, while an open view refreshes at once.
			this.openType = openType;
			if (!IsOpened)
			{
				OpenView();
			}
			else
			{
				UpdateData();
			}
		}

		//规定的道具
		private void SetVipItem(GameObject go, int vipLevel)
		{
			int i;
			for (i = 0; i < items.Length; i++)
			{
				items[i] = NGUITools.FindChild(go, "item" + i).AddMissingComponent<ItemContainer>().initContainer();
			}

			Button btnGet = NGUITools.FindInChild<Button>(go, "btn_get");
			if (MeVo.instance.vip < vipLevel)
			{
				btnGet.isEnabled = false;
			}
			else
			{
				btnGet.isEnabled = true;
			}
			UISprite oldCoins = NGUITools.FindInChild<UISprite>(go, "price/old_price/icon");
			UISprite currentCoins = NGUITools.FindInChild<UISprite>(go, "price/cur_price/icon");
			UISprite priceLine = NGUITools.FindInChild<UISprite>(go, "price/line");
			UISprite itemBig = NGUITools.FindInChild<UISprite>(go, "itemBig");
			UILabel labelBig = NGUITools.FindInChild<UILabel>(go, "itemBig/itemBig_Label");
			UILabel priceoldLabel = NGUITools.FindInChild<UILabel>(go, "price/old_price");
			UILabel title = NGUITools.FindInChild<UILabel>(go, "price/old_price/title");
			UILabel currpriceLabel = NGUITools.FindInChild<UILabel>(go, "price/cur_price");
			UISprite buy = NGUITools.FindInChild<UISprite>(go, "buy");
			UILabel desc = NGUITools.FindInChild<UILabel>(go, "desc");
			UISprite bigIcon = NGUITools.FindInChild<UISprite>(go, "itemBig/Sprite");
			bigIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			bigIcon.spriteName = "600007";
			
			
			bool isBuy = false;
			var isvippp = false;
			// If category 3 is missing or too short, the widgets keep their earlier contents and
			// only the button and buy-sprite steps below run.
			if (MallMode.instance.limit.ContainsKey((byte) 3))
			{
				List<PCustomDataType.PLimitGoods> goodsList = MallMode.instance.getPlimitgoods(3);
				if (goodsList.Count >= vipLevel)
				{
					PCustomDataType.PLimitGoods plGoods = goodsList[vipLevel - 1];
				
					
							NGUITools.SetActive(desc, true);
							desc.text = plGoods.describe;
							labelBig.text = plGoods.name;
							isvippp = MeVo.instance.vip >= plGoods.vipLimit;
							isBuy = (plGoods.count == 0 && plGoods.sum != 0);
							//点击购买
							btnGet.onClick = delegate(GameObject obj)
							{
								if (MeVo.instance.vip < plGoods.vipLimit)
								{
									MessageManager.ShowError(LanguageManager.GetWord("MallVipView_300"));
									return;
								}
					
								if (VIPModel.instance.exp == 0)
								{
									MessageManager.ShowError(LanguageManager.GetWord("MallView_1500"));
									return;
								}
					
								MallMode.instance.ApplyBuyGoods(3, plGoods.id, 1);
							};

							for (int i1 = 0; i1 < plGoods.items.Count; i1++)
							{
								ItemContainer item = items[i1];
								PCustomDataType.PGoodsSimple gods = plGoods.items[i1];
								uint gid = gods.id;
								uint count = gods.count;

								item.setGoods(gid, 0, true);
								item.setItemCount(count);
								item.updateGoodsSprite();
								item.gameObject.SetActive(true);
					
							}
					
							oldCoins.spriteName = currentCoins.spriteName =
								StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType) plGoods.moneyType);
							currentCoins.MakePixelPerfect();
							oldCoins.MakePixelPerfect();
					
							// A value of 0 means there is no separate original price, so only
							// price shows under word MallVipView_100 and the strike line is
							// hidden. Otherwise value shows as the old price and price as the
							// current one.
							if (plGoods.value == 0)
							{
								NGUITools.SetActive(currpriceLabel, false);
								title.text = LanguageManager.GetWord("MallVipView_100");
								priceoldLabel.text = plGoods.price.ToString();
								NGUITools.SetActive(priceLine, false);
							}
							else
							{
								NGUITools.SetActive(currpriceLabel, true);
								title.text = LanguageManager.GetWord("MallVipView_200");
								priceoldLabel.text = plGoods.value.ToString();
								currpriceLabel.text = plGoods.price.ToString();
								NGUITools.SetActive(priceLine, true);
							}
				}
				
			}
			
			btnGet.SetActive(true);
			// When the VIP limit is met, count is 0 and sum is nonzero, the entry is hidden if VIP
			// exp is nonzero. The return also skips hiding the buy sprite.
			if (isvippp && isBuy)
			{
				//可以购买并且没有购买过
				if (VIPModel.instance.exp != 0)
				{
					go.SetActive(false);
				}
				return;
			}

			NGUITools.SetActive(buy, false);
		}

		/// <summary>
		/// Requests limit info for categories 1 and 5, then draws from what MallMode already holds.
		/// The panel redraws again when DataUpdated receives UPDATE_LIMIT_INFO.
		/// </summary>
		private void UpdateData()
		{
			scrollView.SetActive(true);
			tab_scrollView.SetActive(true);
			MallMode.instance.ApplyLimitInfo(1, forceApply);
			MallMode.instance.ApplyLimitInfo(5, forceApply); //VIP限购道具


			forceApply = false;

			updateView(true);
		}

		protected override void HandleAfterOpenView()
		{
			// The panel stays hidden behind WaitingView until DataUpdated gets UPDATE_LIMIT_INFO,
			// which shows the panel and closes the waiting view.
			forceApply = true;
			if (openType == MallShopView.OpenType.None)
			{
				openType = MallShopView.OpenType.Item;
			}
			gameObject.SetActive(false);
			WaitingView.instance.OpenView(true);
			UpdateData();
		}
		
		public override void RegisterUpdateHandler()
		{
			MallMode.instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			MallMode.instance.dataUpdated -= DataUpdated;
		}

		protected override void HandleBeforeCloseView()
		{
		}
		
		public override void DataUpdated(object sender, int code)
		{
			// For the VIP open type, the branches below are empty, so limit and buy updates redraw
			// nothing here.
			if (code == MallMode.instance.UPDATE_LIMIT_INFO)
			{
				gameObject.SetActive(true);
				WaitingView.instance.CloseView();
				if (openType == MallShopView.OpenType.VIP)
				{
				}
				else
				{
					updateView();
				}
			}
			else if (code == MallMode.instance.UPDATE_BUY_INFO)
			{
				if (openType == MallShopView.OpenType.VIP)
				{
					
				}
				else
				{
					UpdateViewByBuy();
				}
			}
			else if (code == MallMode.instance.UPDATE_GOODSINFO)
			{
				// Redraws without moving the scroll, then reopens the buy panel with the goods in
				// the current subType list whose id equals guideGoodsId. Find yields null when no
				// goods matches.
				updateView(false);
				// 购买界面数量刷新
				buyView.OpenView(MallMode.instance.getListPlimitgoods((byte) openType, MallMode.instance.subType).Find(o => o.id == guideGoodsId), (byte) openType);
			}
		}

		/// <summary>
		/// Returns early when MallMode has no list for openType. The tab is shown only when that
		/// list is non-empty. With isreset, the scroll moves to the line stored in itemcount.
		/// </summary>
		public void updateView(bool isreset = true)
		{
			//重置指导信息
			guideButton = null;
			updateTime = null;//倒计时重置
			
			if (!MallMode.instance.limit.ContainsKey((byte) openType)) return;
			UpdateLeftItem();
			TabObj.SetActive(!(MallMode.instance.limit[(byte) openType].Count == 0));
			
			UpdateViewByBuy();
			if (isreset)
			{
				ScrollArrow.AutoMoveAppointedPosionY2(itemcount);
			}
		}

		public void UpdateViewByBuy()
		{
		
			
			// While MallShopView has a callback set, it is invoked, and the goods already in the
			// buy panel become the selection.
			if (MallShopView.instance.openShopViewcallback!=null)
			{
				MallShopView.instance.openShopViewcallback.Invoke();
				if (buyView.plGoods != null)
				{
					guideGoodsId = this.guideGoodsIdMallPuyView = buyView.plGoods.id;
					if (guideGoodsIdLeftSubType == -1)
					{
						guideGoodsIdLeftSubType = (int)buyView.plGoods.id;
					}
				}
			}
			
			List<PCustomDataType.PLimitGoods> goods = MallMode.instance.getListPlimitgoods((byte) openType, MallMode.instance.subType);
			updateViewBySubType(goods);
		}
		
		/// <summary>
		/// The scroll line of the selected row, set in initGridItem and used by updateView when it
		/// resets the scroll.
		/// </summary>
		private int itemcount = 0;
		//更新道具对象，并且对未使用的对象进行隐藏
		public void updateViewBySubType(List<PCustomDataType.PLimitGoods> goods)
		{
			//重置指导信息
			guideButton = null;
			updateTime = null;//倒计时重置

			int length = goods.Count;
			if (length > 0)
			{
				NoneObj.SetActive(false);
			}
			else
			{
				// An empty category shows the placeholder, hides existing rows and refreshes the
				// tab list.
				NoneObj.SetActive(true);
				for (var i = 0; i < grid.transform.childCount; i++)
				{
					grid.transform.GetChild(i).gameObject.SetActive(false);
				}
				UpdateLeftItem();
				return;
			}

			// Runs to the larger of the child count and the goods count. Existing children are
			// reused, missing ones are cloned under the grid and added to itemList, and surplus
			// ones are hidden. For example, 3 children and 5 goods clones rows 3 and 4, while 5
			// children and 2 goods hides rows 2 to 4.
			for (var index = 0; index < grid.transform.childCount || index < length ; index++)
			{
				GameObject go = null;
				if (index < grid.transform.childCount)
				{
					go = grid.transform.GetChild(index).gameObject;
				}
				else
				{
					go = GameObject.Instantiate(baseGridItem) as GameObject;
					go.transform.parent = grid.transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					
					itemCreat.itemList.Add(go);
				}

				if (index < length)
				{
					initGridItem(go, goods[index], index);
					if (goods[index].id == 60 && guideNum!=0)
					{
						guideButton = go.GetComponent<Button>();
					}
				}
				else
				{
					go.SetActive(false);
				}
			}

			grid.Reposition();
			// guideButton is set only when guideNum is nonzero. From the second call on, flag 41
			// is set whether or not script 41 started, so it starts only if goods 60 is present in
			// a later call while the flag is still unset.
			if (guideButton != null && !GuideScriptManager.Instance.GetGuideFlag(41))
			{
				GuideScriptManager.Instance.BeginScript(41);
			}
			if (!GuideScriptManager.Instance.GetGuideFlag(41) && guideNum!=0)
			{
				GuideScriptManager.Instance.SetGuideFlag(41, true);
			}
			guideNum++;
		}


		private float nextTime;

		/// <summary>
		/// Time.time gates the countdown to about once per second. buyView.UpdateNum runs every
		/// frame.
		/// </summary>
		public override void Update()
		{
			if (Time.time > nextTime)
			{
				if (updateTime != null)
					updateTime();
				nextTime = Time.time + 1.0f;
			}

			buyView.UpdateNum();
		}

		private void initGridItem(GameObject item, PCustomDataType.PLimitGoods plGoods, int index)
		{
			item.SetActive(true);
			item.name = "" + plGoods.order + ":" + plGoods.id;
			
			
			bool isvippp = MeVo.instance.vip >= plGoods.vipLimit;
			// The "sq" marker shows when saleType is not 1, count is 0, the player meets vipLimit
			// and sum is nonzero.
			NGUITools.FindChild(item, "sq").SetActive(plGoods.saleType!=1 &&  plGoods.count == 0 && (isvippp && plGoods.sum != 0));
			
			ItemContainer ic = NGUITools.FindChild(item, "item").GetComponent<ItemContainer>();
			// A fresh clone may lack the container, so it is added and initialised on first use.
			if (ic == null)
			{
				ic = NGUITools.FindChild(item, "item").AddComponent<ItemContainer>().initContainer();
			}
			ic.setGoods(plGoods.items[0].id,0,false,0);
			ic.setItemCount(plGoods.items[0].count,true,false);
			ic.SetBind(plGoods.items[0].bind);
			ic.updateGoodsSprite();
			
			BoxCollider boxcli = ic.GetComponent<BoxCollider>();
			if(boxcli != null) boxcli.enabled = false;
			
			GameObject effect = NGUITools.FindChild(ic.gameObject,"effect");
			if(effect != null)
			{
				 // Unity's Destroy takes effect only at the end of the frame, so the rename keeps
				 // FindChild("effect") from finding the dying object in the same frame.
				 effect.name = "_effect";
				 GameObject.Destroy(effect);
				 effect = null;
			}
			
			if(plGoods.effect > 0)
			{
				//特效移植
				var effurl = UrlUtils.GetUIEffectUrl(plGoods.effect + "");
				AssetManager.Instance.LoadAsset<GameObject>(effurl, ((GameObject obj) =>
				{
					// A destroyed container compares equal to null, so a late load is dropped. Any
					// effect added in the meantime is removed first, so repeated redraws leave a
					// single effect at scale 0.8.
					if (ic == null) return;
					effect = NGUITools.FindChild(ic.gameObject, "effect");
					if(effect != null)
					{
						effect.name ="_effect";
						GameObject.Destroy(effect);
						effect = null;
					}
					if (obj != null)
					{
						GameObject effectNew = GameObject.Instantiate(obj) as GameObject;
						CommonEffectControler.DoGameObject(effectNew, effurl);
						effectNew.SetActive(false);
						effectNew.name = "effect";
						var n = effectNew.transform.localScale;
						effectNew.transform.parent = ic.transform;
						effectNew.transform.localPosition = Vector3.zero;
						effectNew.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
						effectNew.transform.localEulerAngles = Vector3.zero;
						effectNew.SetActive(true);
					}
				}));
			}
			else
			{
				effect = NGUITools.FindChild(ic.gameObject,"effect");
				if(effect != null)
				{
					GameObject.Destroy(effect);
					effect = null;
				}
			}
			
			
			UILabel name = NGUITools.FindInChild<UILabel>(item, "name");
			UILabel priceold = NGUITools.FindInChild<UILabel>(item, "price/old_price");
			UILabel pricecur = NGUITools.FindInChild<UILabel>(item, "price/cur_price");
			UISprite priceBg = NGUITools.FindInChild<UISprite>(item, "price/line");
			UILabel desc = NGUITools.FindInChild<UILabel>(item, "desc");
			UILabel txtTime = NGUITools.FindInChild<UILabel>(item, "time");
			UISprite oldCoin = NGUITools.FindInChild<UISprite>(item, "price/old_price/icon");
			UISprite curCoin = NGUITools.FindInChild<UISprite>(item, "price/cur_price/icon");
			UISprite tag = NGUITools.FindInChild<UISprite>(item, "tag");
			
			// A name containing '|' holds one entry per job, picked by job - 1; for example
			// "A|B|C" with job 2 gives "B". A '|' at position 0 does not trigger the split.
			if (plGoods.name.IndexOf('|') > 0)
			{
				string[] nameList = plGoods.name.Split('|');
				name.text = nameList[MeVo.instance.job - 1];
			}
			else
			{
				name.text = plGoods.name;
			}
			tag.spriteName = "mall_" + plGoods.tag;
			
			if (plGoods.items.Count > 0)
			{
				name.color = GoodsConst.GetColor(plGoods.items[0].id);
			}
			
			oldCoin.spriteName = curCoin.spriteName =
				StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType) plGoods.moneyType);
			
			if (plGoods.value == 0)
			{
				NGUITools.SetActive(pricecur, false);
				priceold.text = plGoods.price + "";
				NGUITools.SetActive(priceBg, false);
			}
			else
			{
				NGUITools.SetActive(pricecur, true);
				priceold.text = plGoods.value + "";
				pricecur.text = plGoods.price + "";
				NGUITools.SetActive(priceBg, true);
			}
			desc.text = string.Empty;
			
			
			// Types 2, 4 and 5 show the VIP line, and 4 and 5 also show count/sum when the limit
			// is unmet. Type 6 shows sum, or word MallView_1300 when sum is uint.MaxValue. The
			// checks below add count/sum for met limits: word 600 for types 2 and 3, word 800 for
			// types 4 and 5.
			if (plGoods.saleType == 2)
			{
				if (isvippp)
					desc.text = ColorConst.RedText("VIP" + MeVo.instance.vip);
				else
					desc.text = ColorConst.RedText("VIP" + plGoods.vipLimit) +
					            ColorConst.Color4Text(LanguageManager.GetWord("MallView_400"));
			}
			else if (plGoods.saleType == 4 || plGoods.saleType == 5) // 国王令牌,象兽之家令牌
			{
				if (isvippp)
					desc.text = ColorConst.RedText("VIP" + MeVo.instance.vip);
				else
					desc.text = ColorConst.RedText("VIP" + plGoods.vipLimit) +
					            ColorConst.Color4Text(LanguageManager.GetWord("MallView_500")) +
					            ColorConst.Color1Text(plGoods.count + "/" + plGoods.sum);
			}
			else if (plGoods.saleType == 6) // 商城象兽勇者令限购⒈，不考虑vip等级限制
			{
				desc.text = ColorConst.Color4Text(string.Format(LanguageManager.GetWord("MallView_700"),
					ColorConst.GreenText(plGoods.sum == uint.MaxValue
						? LanguageManager.GetWord("MallView_1300")
						: plGoods.sum.ToString())));
			}
			if (isvippp)
			{
				if (plGoods.saleType == 2 || plGoods.saleType == 3)
				{
					desc.text = desc.text +
					            ColorConst.Color4Text(LanguageManager.GetWord("MallView_600")) +
					            ColorConst.GreenText(plGoods.count + "/" + plGoods.sum);
				}
			}

			if (isvippp)
			{
				if (plGoods.saleType == 4 || plGoods.saleType == 5)
					desc.text = desc.text +
					            ColorConst.Color4Text(LanguageManager.GetWord("MallView_800")) +
					            ColorConst.GreenText(plGoods.count + "/" + plGoods.sum);
			}

			// Timed rows append a handler that shows endTime minus the server timestamp and blanks
			// after endTime. The row is visible only if the redraw falls between startTime and
			// endTime.
			if (plGoods.startTime > 0) //显示倒计时
			{
				NGUITools.SetActive(txtTime, true);
				updateTime += delegate()
				{
					if (ServerTime.Instance.Timestamp < plGoods.endTime)
						txtTime.text = TimeUtil.GetTimeHhmmss((int) (plGoods.endTime - ServerTime.Instance.Timestamp));
					else
						txtTime.text = string.Empty;
				};
				item.SetActive(plGoods.startTime <= ServerTime.Instance.Timestamp &&
				               !(plGoods.endTime < ServerTime.Instance.Timestamp));
			}
			else
			{
				txtTime.text = null;
				NGUITools.SetActive(txtTime, false);
				item.SetActive(true);
			}

			if (guideGoodsId == 0 && index == 0)//新手指引选中第一件商品
			{
				itemcount = 1;
				guideGoodsId = plGoods.id;
				NGUITools.FindInChild<UIToggle>(item, "bg").value = true;
				buyView.OpenView(plGoods, (byte) openType);
			}
			else
			{
				if (guideGoodsId == plGoods.id)//选中当前某个id刷新时
				{
					if ((index + 1) % 2 == 1)
					{
						itemcount = (index + 1) / 2 + 1;
					}
					else
					{
						itemcount = (index + 1) / 2;
					}

					NGUITools.FindInChild<UIToggle>(item, "bg").value = true;
				}
				else
				{
					NGUITools.FindInChild<UIToggle>(item, "bg").value = false;
				}

			}

			// The click marks this row and stores its id, so later redraws keep the selection, and
			// then opens the buy panel.
			item.GetComponent<Button>().onClick = delegate(GameObject obj)
			{
				NGUITools.FindInChild<UIToggle>(obj, "bg").value = true;
				guideGoodsId = plGoods.id;
				buyView.OpenView(plGoods, (byte) openType);
			};
		}
		
		public override void Destroy ()
		{
			if (buyView != null)
			{
				buyView.destroy ();
			}
		}
		
		//更新左侧列表
		public void UpdateLeftItem()
		{
			List<PCustomDataType.PSubTypeInfo> list = MallMode.instance.GetListSubTypeInfo((byte) openType);
			if (list == null)
			{
				return;
			}
			list.Sort(MallMode.instance.CompareListsubTypeFunc);
			MallMode.instance.MakeLeftItems(leftParentObj,(byte) openType, list.Count, leftItem,list);
		}
		
	}
}
