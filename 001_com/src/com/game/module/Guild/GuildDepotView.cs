/*
 * Runs the guild depot panel: a grid of item slots on the left, and on the right the selected
 * item's name, description, bid count and base price, with a bid button and a batch-delete toggle.
 * ShowDepotItem rebuilds the grid from GuildMode.DepotItems; while that is still null, it requests
 * the data and opens a waiting view instead. Cells come from an ItemAsynCreater, and
 * OnItemCreateComplete registers each filled cell in itemDic by depot id and wires its click to
 * selection. selectId links the clicked cell, the detail labels and the bid request, and
 * GuildMode's dataUpdated events drive refreshes while the view is registered.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 工会仓库
/// </summary>
namespace Com.Game.Module.Guild
{
	using com.game.data;
	using com.game.manager;
	using Com.Game.Module.Manager;
	using Assets.Scripts.com.game.module.Tips;
	using com.game.module.test;
	using com.game.utils;
	using Com.Game.Module.Tips;
	using Com.Game.Module.Waiting;
	using PCustomDataType;
	using UnityEngine;

	public class GuildDepotView : BaseView<GuildDepotView>
	{
		public Button btnClose;                               //按钮（关闭）
		private UILabel labName;                              //名称
		private UILabel labTip;                               //描述
		private UILabel labNum;                               //数量
		private UILabel labBaseValue;                         //基础价格
		private UILabel labHave;                              //拥有贡献
		private Button btnBid;                                //按钮（出价）
		private Button btnBatchDel;                           //按钮（批量删除）
		private UIWidgetContainer btnHelp;                    //按钮（玩法）
		public ItemAsynCreater itemCreater;                    //道具创建器
		/// <summary>
		/// Maps a depot item id to its grid cell; only cells with real item data are added, so
		/// empty slots are never found here.
		/// </summary>
		public Dictionary<uint, GuildDepotItem> itemDic = new Dictionary<uint, GuildDepotItem>();
		public GameObject itemTemplete;                         //道具模版
		private UIScrollView scrollView;
		/// <summary>
		/// Zero means nothing is selected; the value survives grid rebuilds, so a refresh keeps the
		/// same item selected if its id is still present.
		/// </summary>
		private uint selectId = 0;                              //选中道具ID
		private GameObject noneObj;                             //空物体标签
		public bool IsBatchMode = false;                        //是否为批量模式

		public GuildDepotView()
			: base()
		{

		}

		/// <summary>
		/// 视图层级（面板显示层级）
		/// </summary>
		public override ViewLayer layerType                     
		{
			get
			{
				return ViewLayer.MiddleLayer;				            
			}

		}
		/// <summary>
		/// 是否销毁（界面关闭时，界面是否要销毁，false：不销毁，true：销毁）
		/// </summary>
		public override bool isDestroy                          
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// 物体路径 （表示view的物体位置，打开视图后根据此路径寻找该视图物体）
		/// </summary>
		public override string url                              
		{
			get
			{
				return "UI/Guild/GuildDepotView.assetbundle";
			}
		}
		/// <summary>
		///面板通用描述
		/// </summary>
		public override int panelID                              
		{
			get
			{
				return 132;
			}
		}
		/// <summary>
		/// 初始化（绑定组件）
		/// </summary>
		protected override void Init()                          
		{
			itemDic = new Dictionary<uint, GuildDepotItem>();
			labName = FindInChild<UILabel>("right/name");
			labTip = FindInChild<UILabel>("right/tip");
			labNum = FindInChild<UILabel>("right/bidnum");
			labBaseValue = FindInChild<UILabel>("right/baseprice/value");
			labHave = FindInChild<UILabel>("right/havemoney/value");
			FindInChild<UISprite>("right/baseprice/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			// Both price icons use this same sprite from the CommonIcon atlas.
			FindInChild<UISprite>("right/baseprice/icon").spriteName = 900013u.ToString();
			FindInChild<UISprite>("right/havemoney/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			FindInChild<UISprite>("right/havemoney/icon").spriteName = 900013u.ToString();
			btnBid = FindInChild<Button>("right/btn_bid");
			btnBid.onClick = BidOnClick;
			btnBatchDel = FindInChild<Button>("right/btn_batch_del");
			btnBatchDel.onClick = BatchDelOnClick;
			btnHelp = FindInChild<UIWidgetContainer>("right/help");
			btnHelp.onClick = (go) => { Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildDepotView_BidHelp"), PopupRule.B_ManualRule, btnHelp.transform.position.x, btnHelp.transform.position.y); };
			btnClose = FindInChild<Button>("btn_close");
			btnClose.onClick = CloseOnClick;
			itemTemplete = FindChild("left/content/grid/item");
			// The template stays hidden inside the grid; ShowDepotItem skips it when clearing old
			// cells.
			itemTemplete.SetActive(false);
			GameObject itemRoot = FindChild("left/content/grid");
			// The creator is attached to the grid root only if absent, and is given that root as
			// parent and itemTemplete as the template for new cells.
			itemCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(itemRoot);
			itemCreater.parent = itemRoot;
			itemCreater.itemTemplete = itemTemplete;
			scrollView = FindInChild<UIScrollView>("left/content");
			// Every grid reposition also resets the scroll view.
			itemRoot.GetComponent<UIGrid>().onReposition = scrollView.ResetPosition;
			noneObj = FindChild("none");
			noneObj.SetActive(false);
		}
		/// <summary>
		/// 点击关闭按钮（关闭视图）
		/// </summary>
		/// <param name="go"></param>
		private void CloseOnClick(GameObject go)
		{
			CloseView();
		}
		/// <summary>
		/// 点击出价按钮（发送竞价协议）
		/// </summary>
		/// <param name="go"></param>
		private void BidOnClick(GameObject go)
		{
			// Nothing is sent unless the selected id has a registered cell carrying item data.
			if (itemDic.ContainsKey(selectId))
			{
				PGuildItem info = itemDic[selectId].pItem;
				if (info != null)
				{
					// The waiting view is opened with the bid button before the auction request
					// for the selected id is sent; the second argument is always 0 here.
					Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnBid });
					Singleton<GuildMode>.Instance.DepotAuctionItem(info.id, 0);
				}
			}
		}
		/// <summary>
		/// 点击批量删除（切换出价与删除表现）
		/// </summary>
		/// <param name="go"></param>
		private void BatchDelOnClick(GameObject go)
		{
			// The mode is chosen by comparing the button label with the localized
			// GuildDepotView_100 text: a match enters batch mode, and any other text leaves it.
			if (btnBatchDel.label.text == LanguageManager.GetWord("GuildDepotView_100"))
			{
				IsBatchMode = true;
				btnBatchDel.label.text = LanguageManager.GetWord("GuildDepotView_200");
			}
			else
			{
				IsBatchMode = false;
				btnBatchDel.label.text = LanguageManager.GetWord("GuildDepotView_300");
			}
			// Every registered cell refreshes its delete tag after IsBatchMode changes.
			foreach (GuildDepotItem item in itemDic.Values)
			{
				item.ShowDelTag();
			}

		}
		/// <summary>
		/// 注册更新处理程序
		/// </summary>
		public override void RegisterUpdateHandler()            
		{
			Singleton<GuildMode>.Instance.dataUpdated += UpdateDepotInfoHander;
		}
		/// <summary>
		/// 取消更新处理程序
		/// </summary>
		public override void CancelUpdateHandler()              
		{
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateDepotInfoHander;
		}
		/// <summary>
		/// 更新道具信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="code"></param>
		private void UpdateDepotInfoHander(object sender, int code)
		{
			// UPDATE_DEPOT_ITEM rebuilds the whole grid; UPDATE_DEPOT_AUCTION is accepted but
			// changes nothing here.
			if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_ITEM)
			{
				ShowDepotItem();
			}
			else if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_AUCTION)
			{
			}
			else if (code == Singleton<GuildMode>.Instance.UPDATE_DEVOTION)
			{
				labHave.text = "" + Singleton<GuildMode>.Instance.Devotion;
			}
			else if (code == Singleton<GuildMode>.Instance.UPDATE_DELETE_DEPOT_ITEM)
			{
				// The cell for the deleted id gets null info, the same as an empty slot gets in
				// OnItemCreateComplete, and it stays in itemDic under that id.
				GuildDepotItem item = itemDic[Singleton<GuildMode>.Instance.DelDepotItemId];
				if (item != null)
				{
					item.SetInfo(null);
				}
			}
		}
		/// <summary>
		/// 打开后操作
		/// </summary>
		protected override void HandleAfterOpenView()           
		{
			base.HandleAfterOpenView();
			// Batch mode is reset on every open, and the batch-delete button is shown only when
			// CheckPresident returns true.
			IsBatchMode = false;
			btnBatchDel.SetActive(Singleton<GuildMode>.Instance.CheckPresident());
			ShowDepotItem();
		}
		/// <summary>
		/// 显示道具
		/// </summary>
		private void ShowDepotItem()
		{
			// Detail labels are blanked before any data is read, so if no item ends up selected
			// they stay empty and show a base price of 0.
			labName.text = string.Empty;
			labTip.text = string.Empty;
			labNum.text = string.Empty;
			labBaseValue.text = "0";
			labHave.text = "" + Singleton<GuildMode>.Instance.Devotion;
			List<PGuildItem> depotItems = Singleton<GuildMode>.Instance.DepotItems;
			if (depotItems == null)
			{
				// With no depot data yet, the request is sent and the grid is left unbuilt; when
				// UPDATE_DEPOT_ITEM is raised, the handler calls this method again.
				Singleton<GuildMode>.Instance.GetDepotInfo();
				Singleton<WaitingView>.Instance.OpenView();
				return;
			}
			// Cells from an earlier fill are removed first, so an update rebuilds the grid.
			itemDic.Clear();
			Transform gridRoot = FindChild("left/content/grid").transform;
			for (int c = gridRoot.childCount - 1; c >= 0; c--)
			{
				GameObject child = gridRoot.GetChild(c).gameObject;
				if (child != itemTemplete)
				{
					NGUITools.Destroy(child);
				}
			}
			// One cell is made per slot up to MaxDepotItemNum, filled or not: with 20 slots and 3
			// items, slots 0-2 carry items and slots 3-19 get null info.
			for (int i = 0; i < Singleton<GuildMode>.Instance.MaxDepotItemNum(); i++)
			{
				PGuildItem info = null;
				if (i < depotItems.Count)
				{
					info = depotItems[i];

				}
				// The first 15 slots go through Add and the rest through AddAsyn; with 20 slots,
				// slots 15-19 use AddAsyn.
				if (i < 15)
				{
					itemCreater.Add<GuildDepotItem>(OnItemCreateComplete, info);
				}
				else
				{
					itemCreater.AddAsyn<GuildDepotItem>(OnItemCreateComplete, info);
				}
			}
			// When nothing is selected yet, the first depot item becomes the selection.
			if (selectId == 0 && depotItems.Count > 0)
			{
				selectId = depotItems[0].id;
			}
			// Details appear only if that item's cell is already in itemDic when this runs.
			SetSelectItem();

		}
		/// <summary>
		/// 加载物品格子完成
		/// </summary>
		/// <param name="item"></param>
		/// <param name="data"></param>
		private void OnItemCreateComplete(GuildDepotItem item, object data)
		{
			// data is the PGuildItem given to Add or AddAsyn, or null for an empty slot.
			PGuildItem itemInfo = data as PGuildItem;
			item.SetInfo(itemInfo);
			if (itemInfo != null)
			{
				// Only filled cells are keyed and made clickable; a duplicate id in DepotItems
				// would make Dictionary.Add throw.
				itemDic.Add(itemInfo.id, item);
				item.OnClickHandler = ShowSelectItem;
			}
			// The grid is repositioned after every cell arrives, which also resets the scroll
			// view.
			itemCreater.Reposition();
		}
		/// <summary>
		/// 点击显示选中物品信息
		/// </summary>
		private void ShowSelectItem(GuildDepotItem cell)
		{
			selectId = cell.pItem.id;
			SetSelectItem();
		}
		/// <summary>
		/// 设置选中物品信息
		/// </summary>
		private void SetSelectItem()
		{
			if (selectId == 0 || !itemDic.ContainsKey(selectId))
			{
				return;
			}
			PGuildItem info = itemDic[selectId].pItem;
			// The goods id is looked up first in the item table and, if absent there, in the
			// equipment table; both branches fill the same labels.
			SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(info.goodsId);
			if (sysItemVo == null)
			{
				SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(info.goodsId);
				Debug.LogWarning("haha:" + sysEquipVo.color);
				// Colour values start at 1, so colour 1 uses ColorStrings[0]; the name is wrapped
				// in that colour code and closed with NGUI's [-] tag.
				string nameColor = ColorUtils.ColorStrings[sysEquipVo.color - 1] + "{0}[-]";
				labName.text = string.Format(nameColor, sysEquipVo.name);
				labTip.text = sysEquipVo.desc;
				labNum.text = string.Format(LanguageManager.GetWord("GuildDepotView_400"), info.auctionNum);
				labBaseValue.text = sysEquipVo.min_price + "";
			}
			else
			{
				Debug.LogWarning("haha:" + sysItemVo.color);
				string nameColor = ColorUtils.ColorStrings[sysItemVo.color - 1] + "{0}[-]";
				labName.text = string.Format(nameColor, sysItemVo.name);
				labTip.text = sysItemVo.desc;
				labNum.text = string.Format(LanguageManager.GetWord("GuildDepotView_400"), info.auctionNum);
				labBaseValue.text = sysItemVo.min_price + "";
			}
			// An item that already has an auction price shows the GuildDepotView_500 text with the
			// button disabled; otherwise it shows GuildDepotView_600 with the button enabled.
			if (info.auctionPrice > 0)
			{
				btnBid.label.text = LanguageManager.GetWord("GuildDepotView_500");
				btnBid.isEnabled = false;
			}
			else
			{
				btnBid.label.text = LanguageManager.GetWord("GuildDepotView_600");
				btnBid.isEnabled = true;
			}
		}
	}
}
