/*
 * Runs the ZhuanXi panel: the player picks an equipment from a side bag filtered by showRule, sees
 * the item and gold costs, then presses the button to send the request. selectEquip stores the
 * pick in curEquip, takes it out of the bag list and recomputes the cost item, count and gold.
 * clear undoes this and leaves curEquip null. Role and goods updates repaint the gold and item
 * labels. The mode's success event swaps in the returned goods and opens its tips.
 */
namespace Com.Game.Module.Equip
{
	using com.game.vo;
	using com.game.module.test;
	using System.Collections.Generic;
	using com.game.Public.Message;
	using com.game.Public.Rules;
	using com.game.module.Alchemy.SimpleBag;
	using com.game.manager;
	using com.game.consts;
	using com.game.data;
	using Assets.Scripts.com.game.module.Role.Goods;
	using Com.Game.Module.Role;
	using Com.Game.Module.Tips;
	using Com.Game.Module.Waiting;
	using Com.Game.Module.Manager;

	internal class EquipZhuanXiView : BaseView<EquipZhuanXiView>
	{
		private UILabel itemCount;
		private UILabel gold;
		private UILabel txtDesc;
		private UISprite costItemIcon;
		private UIToggle autoBuy;
		public Button btn;
		public Button rm;
		private ItemContainer equip;
		private PCustomDataType.PGoods curEquip;
		/// <summary>
		/// Replaced by GetGoodsCostId on every selection; clear does not reset it, so it keeps the
		/// last picked equipment's cost item.
		/// </summary>
		private uint costGoodsId = 100080;//默认为普通

		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}

		public override int panelID {
			get {
				return 187;
			}
		}

		private uint openId;

		/// <summary>
		/// The id is kept for HandleAfterOpenView, which selects the bag entry with this id; with
		/// the default 0 only an entry whose id is 0 would match.
		/// </summary>
		public void OpenView (uint id = 0)
		{
			openId = id;
			base.OpenView ();
		}

		protected override void Init ()
		{
			this.itemCount = this.FindInChild<UILabel> ("left/item/num");
			this.gold = this.FindInChild<UILabel> ("left/gold/num");
			this.txtDesc = this.FindInChild<UILabel> ("left/Label");
			this.autoBuy = this.FindInChild<UIToggle> ("left/autoBuy");

			// The toggle state is read from and written to the mode singleton rather than the
			// view; setUIByViewType hides this toggle anyway.
			autoBuy.value = Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem;
			autoBuy.onStateChange = delegate (bool b) {
				Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem = b;
			};

			this.rm = this.FindInChild<Button> ("left/rm");
			this.rm.onClick = this.onRemove;
			this.rm.SetActive (false);
			this.btn = this.FindInChild<Button> ("left/btn");
			this.btn.onClick = this.onIdentify;
			equip = FindChild ("left/equip").AddMissingComponent<ItemContainer> ().initContainer ();
			costItemIcon = this.FindInChild<UISprite> ("left/item/icon");
			costItemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas ("CommonIcon");
			costItemIcon.spriteName = string.Empty;

			FindInChild<Button> ("btn_rules").onClick = delegate(UnityEngine.GameObject e) {
				RulesView.instance.ShowWindow (panelID);
			};
		}

		public override void RegisterUpdateHandler ()
		{
			Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
			Singleton<EquipZhuanXiMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler ()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<EquipZhuanXiMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
			// Dropping updateCallback here means a callback set before closing will not fire on a
			// later success.
			updateCallback = null;
		}


		private void DataUpdatedWithParam (object sender, int code, object param)
		{
			// Reacts only to the mode's success code, and only when the reply's id equals the
			// equipment still selected, so a reply for an equipment removed meanwhile leaves the
			// panel unchanged; curEquip is then reread from the container so later costs use the
			// new goodsId.
			if (sender == Singleton<EquipZhuanXiMode>.Instance && code == EquipZhuanXiMode.UPDATE_ZHUANXI_SUCC) {
				var data = (Proto.SmeltChangeGroupMsg_14_32)param;
				if (data != null && curEquip != null && data.id == curEquip.id) {
					equip.setGoods (data.goodsId, data.id, true);
					equip.updateGoodsSprite (true);
					curEquip = equip.GoodsInfo;

					Singleton<EquiptTipsView>.Instance.OpenViewByVo (equip.GoodsInfo, EquiptTipsState.NoBtns, PopupRule.B_ManualRule);

					if (updateCallback != null) {
						updateCallback ();
						updateCallback = null;
					}
				}
			}
		}

		public override void DataUpdated (object sender, int code)
		{
			// Gold changes repaint only the gold label and goods changes only the item count;
			// other senders and codes are ignored.
			if (sender == Singleton<RoleMode>.Instance) {
				if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE) {
					updateGold ();
					return;
				}
			} else if (sender == Singleton<GoodsMode>.Instance) {
				if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS) {
					updateItemCount ();
					return;
				}
			}
		}

		private void updateGold ()
		{
			if (curEquip != null) {
				uint i = Singleton<EquipZhuanXiMode>.Instance.GetGoldCost (curEquip);
				// Gold at or above the cost shows white, otherwise red: a cost of 500 with 499
				// gold shows red, with 500 white.
				if (i <= MeVo.instance.gold) {
					gold.color = ColorConst.WHITE_COLOR;
				} else {
					gold.color = ColorConst.RED_COLOR;
				}
				gold.text = i.ToString ();
			} else {
				gold.text = "0";
				gold.color = ColorConst.WHITE_COLOR;
			}
		}

		private void updateItemCount ()
		{
			if (curEquip != null) {
				var goodsCount = Singleton<EquipZhuanXiMode>.Instance.GetItemCost (curEquip);
				var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag (costGoodsId);
				// Shown as owned/needed: 0 owned against the fixed need of 1 gives "0/1" in red.
				itemCount.text = count + "/" + goodsCount;
				if (count >= goodsCount) {
					itemCount.color = ColorConst.WHITE_COLOR;
				} else {
					itemCount.color = ColorConst.RED_COLOR;
				}
			} else {
				itemCount.text = "0/0";
				itemCount.color = ColorConst.WHITE_COLOR;
			}
		}


		private void onIdentify (UnityEngine.GameObject go)
		{
			// The checks run in order: a selection, enough gold, then enough cost items; only when
			// all pass is the request sent.
			if (curEquip == null) {
				return;
			}
			if (!GoodsConst.isGoldEnough (Singleton<EquipZhuanXiMode>.Instance.GetGoldCost (curEquip), null)) {
				return;
			}
			if (!GoodsConst.isGoldEnough (Singleton<EquipZhuanXiMode>.Instance.GetGoldCost (curEquip), null)) {
				return;
			}

			int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag (costGoodsId);
			var needCount = Singleton<EquipZhuanXiMode>.Instance.GetItemCost (curEquip);
			// When short of items, a guide to obtaining them opens if a SysGuideProduct record
			// exists for the cost item; otherwise a text message is shown. Either way nothing is
			// sent.
			if (needCount > count) {
				if (BaseDataMgr.instance.GetDataById<SysGuideProduct> (costGoodsId) != null) {
					GoodsGuideToGetView.Instance.OpenTheView (costGoodsId);
				} else {
					MessageManager.Show (LanguageManager.GetWord ("EquipZhuanXiView_100"));
				}
				return;
			}

			request ();
		}

		private void request ()
		{
			// The waiting view opened here is closed by EquipZhuanXiControl when the reply
			// arrives.
			Singleton<EquipZhuanXiControl>.Instance.Change (GoodsConst.GetGoodsRepos (curEquip), curEquip.id);
			Singleton<WaitingView>.Instance.DelayOpenView (btn);
		}

		private void onRemove (UnityEngine.GameObject go)
		{
			clear ();
			Singleton<SimpleBagView>.Instance.ReLoad ();
		}

		protected override void HandleAfterOpenView ()
		{
			// The bag gets selectEquip as its pick handler and showRule as its filter. clear runs
			// before selectOpenId, so the preselection from openId is not wiped out.
			Singleton<SimpleBagView>.Instance.OpenView (this.gameObject.GetComponent<UIPanel> (), SimpleBagState.BAG_BODY, selectEquip, showRule, false, selectOpenId);
			clear ();
			selectOpenId ();
			setUIByViewType ();
		}

		private void setUIByViewType ()
		{
			btn.label.text = LanguageManager.GetWord ("EquipZhuanXiView_300");
			txtDesc.text = LanguageManager.GetWord ("EquipZhuanXiView_400");
			autoBuy.SetActive (false);
		}

		private void selectOpenId ()
		{
			// Nothing is selected while the bag has no list; otherwise the first goods whose id
			// equals openId is selected.
			List<PCustomDataType.PGoods> curList = Singleton<SimpleBagView>.Instance.CurList;
			if (curList == null) {
				return;
			}
            foreach (var goods in curList) {
                if (goods.id == openId) {
                    selectEquip(goods);
                    break;
                }
            }
        }

		protected override void HandleBeforeCloseView ()
		{
			Singleton<SimpleBagView>.Instance.CloseView ();
		}

		private void selectEquip (PCustomDataType.PGoods pGoods)
		{
			Singleton<SimpleBagView>.Instance.ReLoad ();
			curEquip = pGoods;
			rm.SetActive (true);
			//效果图
			equip.setGoods (pGoods.goodsId, pGoods.id, true);
			equip.updateGoodsSprite (true);
			
			Singleton<SimpleBagView>.Instance.RemoveItem (pGoods, false);
			updateCostGoods ();
		}

		private void updateCostGoods ()
		{
			costGoodsId = Singleton<EquipZhuanXiMode>.Instance.GetGoodsCostId (curEquip);
			costItemIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo> (costGoodsId).icon.ToString ();
			updateItemCount ();
			updateGold ();
		}

		private void clear ()
		{
			equip.Clear ();
			curEquip = null;
			rm.SetActive (false);
			updateItemCount ();
			updateGold ();
			Singleton<SimpleBagView>.Instance.ReLoad ();
		}

		public override void Clear ()
		{
			// Resets only openId, so the next OpenView without an id looks for id 0.
			openId = 0;
		}

		private bool showRule (PCustomDataType.PGoods goods)
		{
			if (!GoodsConst.IsEquip (goods.goodsId)) {
				return false;
			}
			if (!goods.CanZhuanXi ()) {
				return false;
			}
			var vo = BaseDataMgr.instance.GetDataById<SysEquipVo> (goods.goodsId);
			if (vo.type == 1) {
				return true;
			}
			return false;
		}
	}
}
