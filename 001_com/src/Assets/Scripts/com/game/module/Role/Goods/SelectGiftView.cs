/*
 * Lists the goods inside a selectable gift pack and lets the player pick one to receive.
 * RequestGiftContent stores the gift's ids and name, shows a waiting view and asks GoodsControl
 * for the contents; OpenView then stores the returned list and opens the view. Init clones one
 * hidden template row per listed goods and titles the window with the stored name, and
 * HandleAfterOpenView fills each row. Picking a row asks for confirmation, then sends the chosen
 * goods id together with the stored gift id.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Role.Goods
{
	class SelectGiftView : BaseView<SelectGiftView>
	{
		uint giftId;
		uint giftGoodsId;
		string giftName;
		List<PGoodsSimple> goodsIds;
		List<Transform> GoodsList;
		UIScrollView ScrollView;
		UIGrid GoodsGrid;
		GameObject shopItem;
		UILabel title;

		public SelectGiftView()
		{
		}

		public override string url
		{
			get
			{
				return "UI/Bag/SelectGiftView.assetbundle";
			}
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
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Reads goodsIds and giftName, so OpenView and RequestGiftContent must have stored them
		/// before the view loads.
		/// </summary>
		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = Onclicked =>
			{
				CloseView();
			};
			ScrollView = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");
			GoodsGrid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
			shopItem = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
			title = FindInChild<UILabel>("bg/title/label");
			title.text = giftName;
			GoodsList = new List<Transform>();
			// The template row stays hidden; only its clones are shown.
			shopItem.SetActive(false);

			// Resets the scroll position each time the grid lays out its rows.
			GoodsGrid.onReposition += ScrollView.ResetPosition;
			for (int i = 0; i < goodsIds.Count; i++)
			{
				GameObject goods = NGUITools.AddChild(GoodsGrid.gameObject, shopItem.gameObject);
				goods.SetActive(true);
				GoodsList.Add(goods.GetComponent<Transform>());
			}
		}
		protected override void HandleAfterOpenView() {
			updateItemInfo();
		}

		public void OpenView(List<PGoodsSimple> goodsList)
		{
			goodsIds = goodsList;
			base.OpenView();
		}

		public void RequestGiftContent(uint goodsId, uint id, string goodsName)
		{
			giftGoodsId = goodsId;
			giftId = id;
			giftName = goodsName;
			Singleton<WaitingView>.Instance.OpenView();
			Singleton<GoodsControl>.Instance.RequestGiftContent(goodsId);
		}

		public override void RegisterUpdateHandler()
		{
		}

		public override void CancelUpdateHandler()
		{
		}
		public override void DataUpdated(object sender, int code)
		{
		}

		private void updateItemInfo()
		{
			// Row i shows goodsIds[i]; Init created the rows from this same list, one per entry.
			for (int i = 0; i < GoodsList.Count; i++)
			{
				updateGoodsInfo(GoodsList[i], goodsIds[i].id, goodsIds[i].count, goodsIds[i].bind);
			}
		}

		private void updateGoodsInfo(Transform item, uint goodsId, uint num, byte bind)
		{
			var goodsItem = NGUITools.AddMissingComponent<ItemContainer>(item.Find("item").gameObject).initContainer();
			goodsItem.setGoods(goodsId);
			goodsItem.SetBind(bind);
			goodsItem.updateGoodsSprite(true);
			goodsItem.setItemCount(num);
			// Every row's open button shares one handler, which finds its goods through the
			// button's parent.
			NGUITools.FindInChild<Button>(item.gameObject,"btn_open").onClick = OpenOnClick;
			string name = string.Empty;
			Color nameColor;
			GoodsConst.GetNameColor(goodsId, out name, out nameColor);
			var labName = item.Find("mz").GetComponent<UILabel>();
			labName.text = name;
			labName.color = nameColor;
		}
		private void OpenOnClick(GameObject go)
		{
            // The clicked button's sibling named item holds the ItemContainer set up in
            // updateGoodsInfo, which supplies the goods id.
            GameObject gameobject = go.transform.parent.Find("item").gameObject;
            ItemContainer currentClickGoodsItem = gameobject.GetComponent<ItemContainer>();

            // The name comes from the equipment table for equipment and from the item table
            // otherwise, then is formatted into the confirmation text.
            bool isEquip = GoodsConst.IsEquip(currentClickGoodsItem.GoodsId);
			string name = string.Empty;
			if (isEquip)
			{
				SysEquipVo sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>(currentClickGoodsItem.GoodsId);
				name = sysEquip.name;
			}
			else
			{
				SysItemVo sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(currentClickGoodsItem.GoodsId);
				name = sysItem.name;
			}
			ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("SelectGiftView_100"), name), "OK_CANCEL", () =>
			{
				Singleton<WaitingView>.Instance.OpenView();
				// giftId is the id passed to RequestGiftContent, not the gift's goods id used for
				// the content request.
				Singleton<GoodsControl>.Instance.SelectGiftOpen(currentClickGoodsItem.GoodsId, giftId);
			});

		}

		private void closeOnClick(GameObject go)
		{
			CloseView();
		}
	}
}
