/*
 * Connects the shop screen to the game server. GetInfo and Buy build requests through Module_5 and
 * send them on AppNet.gameNet. NetListener registers Fun_5_18 and Fun_5_19 under command ids 1298
 * and 1299; these parse the replies and pass the results to the ShopMode singleton. Replies reach
 * ShopMode only after NetListener has run. Every member first checks its static DelegateBridge,
 * and when one is set it forwards the call through XLua instead of running the C# body.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System;
using System.IO;
using XLua;

namespace Assets.Scripts.com.game.module.Shop {
	internal class ShopControl : BaseControl<ShopControl> {
		/// <summary>
		/// There is one bridge per member. Each stays null unless XLua assigns it, and while it is
		/// null the C# body below runs.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_NetListener;
		private static DelegateBridge __Hotfix0_Fun_5_18;
		private static DelegateBridge __Hotfix0_Fun_5_19;
		private static DelegateBridge __Hotfix0_GetInfo;
		private static DelegateBridge __Hotfix0_Buy;

		public ShopControl() {
			if (_c__Hotfix0_ctor != null) {
				_c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
			}
		}

		protected override void NetListener() {
			DelegateBridge hotfix = __Hotfix0_NetListener;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp16(this);
			} else {
				global::com.game.AppNet.main.addCMD(1298u, new NetMsgCallback(Fun_5_18));
				global::com.game.AppNet.main.addCMD(1299u, new NetMsgCallback(Fun_5_19));
			}
		}

		private void Fun_5_18(INetData receiveData) {
			DelegateBridge hotfix = __Hotfix0_Fun_5_18;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, receiveData);
			} else {
				GoodsNpcShopInfoMsg_5_18 infoMsg = new GoodsNpcShopInfoMsg_5_18();
				// The whole reply is read into the message, and its list then replaces the goods
				// cached in ShopMode.
				infoMsg.read(receiveData.GetMemoryStream());
				Singleton<ShopMode>.Instance.UpdateShopInfo(infoMsg.list);
			}
		}

		private void Fun_5_19(INetData receiveData) {
			DelegateBridge hotfix = __Hotfix0_Fun_5_19;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp29(this, receiveData);
			} else {
				GoodsBuyNpcShopGoodsMsg_5_19 buyMsg = new GoodsBuyNpcShopGoodsMsg_5_19();
				buyMsg.read(receiveData.GetMemoryStream());
				// A code of 0 counts as a completed purchase: a confirmation is shown and ShopMode
				// records the bought entry id. Any other code goes to ErrorCodeManager and leaves
				// ShopMode unchanged.
				if (buyMsg.code == 0) {
					MessageManager.Show(LanguageManager.GetWord("ShopControl_100"), MessageManager.ShowType.NORMAL);
					Singleton<ShopMode>.Instance.UpdateShopBuy(buyMsg.id);
				} else {
					ErrorCodeManager.ShowError(buyMsg.code);
				}
			}
		}

		internal void GetInfo(ShopMode.Type type) {
			DelegateBridge hotfix = __Hotfix0_GetInfo;
			if (hotfix != null) {
				hotfix.InvokeSessionStart();
				hotfix.InParam<ShopControl>(this);
				hotfix.InParam<ShopMode.Type>(type);
				hotfix.Invoke(0);
				hotfix.InvokeSessionEnd();
			} else {
				// The enum is sent as its byte value, so Type.Normal goes out as 1.
				MemoryStream msg = Module_5.write_5_18((byte)type);
				global::com.game.AppNet.gameNet.send(msg);
			}
		}

		internal void Buy(ushort id, uint goodsId, ushort num) {
			DelegateBridge hotfix = __Hotfix0_Buy;
			if (hotfix != null) {
				hotfix.__Gen_Delegate_Imp1123(this, id, goodsId, num);
			} else {
				MemoryStream msg = Module_5.write_5_19(id, goodsId, num);
				global::com.game.AppNet.gameNet.send(msg);
			}
		}
	}
}
