/*
 * Caches the NPC shop goods the server last sent and notifies subscribers through DataUpdate. It
 * raises UPDATE_INFOS when the list is replaced and UPDATE_BUY after a purchase reply.
 * UpdateShopBuy and AutoBuyByID both walk the cached list, so UpdateShopInfo must have stored one
 * first.
 */
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using XLua;

namespace Assets.Scripts.com.game.module.Shop {
	internal class ShopMode : BaseMode<ShopMode> {
		public const int UPDATE_INFOS = 1;
		public const int UPDATE_BUY = 2;
		private List<PNpcShopGoods> infos;
		/// <summary>
		/// Index into Infos of the last bought entry. If the bought id is not found, it keeps its
		/// old value, yet UPDATE_BUY is still raised.
		/// </summary>
		public int ShopBuyIndex;
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_Infos;
		private static DelegateBridge __Hotfix0_UpdateShopInfo;
		private static DelegateBridge __Hotfix0_UpdateShopBuy;
		private static DelegateBridge __Hotfix0_AutoBuyByID;

		public List<PNpcShopGoods> Infos {
			get {
				DelegateBridge hotfix = __Hotfix0_get_Infos;
				if (hotfix != null) {
					return hotfix.__Gen_Delegate_Imp1124(this);
				}
				return this.infos;
			}
		}

		public ShopMode() {
			if (_c__Hotfix0_ctor != null) {
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}

		internal void UpdateShopInfo(List<PNpcShopGoods> list) {
			DelegateBridge hotfix = __Hotfix0_UpdateShopInfo;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, list);
			} else {
				this.infos = list;
				base.DataUpdate(UPDATE_INFOS);
			}
		}

		internal void UpdateShopBuy(ushort id) {
			DelegateBridge hotfix = __Hotfix0_UpdateShopBuy;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp520(this, id);
			} else {
				int num = 0;
				while (num < this.infos.Count) {
					if (this.infos[num].id == id) {
						this.ShopBuyIndex = num;
						break;
					}
					num++;
				}
				base.DataUpdate(UPDATE_BUY);
			}
		}

		public void AutoBuyByID(uint id, ushort num) {
			DelegateBridge hotfix = __Hotfix0_AutoBuyByID;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp615(this, id, num);
			} else {
				// Only the first entry whose goodsId matches is used. When nothing matches, no
				// request is sent.
				foreach (PNpcShopGoods current in this.infos) {
					if (current.goodsId == id) {
						// If the full amount costs more than the player holds in the entry's
						// currency, num drops to what is affordable. For price 30, num 5 and money
						// 100, the cost of 150 exceeds 100, so num becomes 100 / 30, which the
						// ushort cast truncates to 3. Money below the price gives 0, and then no
						// request is sent.
						if (current.price * num > MeVo.instance.GetMoneyByType((StoreShopConst.MoneyType)current.priceType)) {
							num = (ushort)(MeVo.instance.GetMoneyByType((StoreShopConst.MoneyType)current.priceType) / current.price);
						}
						if (num > 0) {
							Singleton<ShopControl>.Instance.Buy(current.id, current.goodsId, num);
						}
						return;
					}
				}
			}
		}

		public enum Type : byte {
			Normal = 1,
		}
	}
}
