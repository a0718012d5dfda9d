/*
 * Handles the shop network traffic: it registers reply handlers for three server commands and
 * builds the list, buy and refresh requests through Module_5 writers sent on AppNet.gameNet. A
 * list reply is parsed and handed to StoreMode.UpdateStoreItems with its type, money info and
 * refresh count. A buy reply reports a non-zero code as an error, and otherwise tells StoreMode
 * which position was bought. A refresh reply only reports errors. The listener setup also loads
 * StoreMode's say content.
 */
using com.game.consts;
using com.game.module.test;
using Proto;
using System.IO;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using System.Collections.Generic;
using com.game;

namespace com.game.module.Store
{

	public class StoreControl : BaseControl<StoreControl>
	{
		protected override  void NetListener()
		{
			// Each command id is bound to its parser; an unregistered id gets no handling here.
			AppNet.main.addCMD(1289u, Fun_5_9);
			AppNet.main.addCMD(1290u, Fun_5_10);
			AppNet.main.addCMD(1291u, Fun_5_11);
            //获取骂人语配置
            Singleton<StoreMode>.Instance.InitSayContent();
		}
		/// <summary>
		/// 请求商店列表
		/// </summary>
		/// <param name="data"></param>
		private void Fun_5_9(INetData data)
		{
            GoodsShopInfoMsg_5_9 goodsShopInfoMsg = new GoodsShopInfoMsg_5_9();
            goodsShopInfoMsg.read(data.GetMemoryStream());
            List<PShopItem> items = goodsShopInfoMsg.items;
            // The raw type byte is cast to StoreType, so StoreMode keeps the list under whichever
            // shop the server named.
            Singleton<StoreMode>.Instance.UpdateStoreItems((StoreShopConst.StoreType)goodsShopInfoMsg.type, items, goodsShopInfoMsg.moneyType, goodsShopInfoMsg.money, goodsShopInfoMsg.refreshCount);

		}

		/// <summary>
		/// 商店购买
		/// </summary>
		/// <param name="data"></param>
		private void Fun_5_10(INetData data)
		{
			GoodsBuyShopGoodsMsg_5_10 goodsBuyShopGoodsMsg 	= new GoodsBuyShopGoodsMsg_5_10();
			goodsBuyShopGoodsMsg.read (data.GetMemoryStream ());

			// A non-zero code is an error; the message is shown and StoreMode is left unchanged.
			if(goodsBuyShopGoodsMsg.code != 0)
			{
				ErrorCodeManager.ShowError (goodsBuyShopGoodsMsg.code);
				return;
			}
			Singleton<StoreMode>.Instance.UpdateBuy ((StoreShopConst.StoreType)goodsBuyShopGoodsMsg.type,goodsBuyShopGoodsMsg.pos);
		}

		
		/// <summary>
		/// 请求刷新商店
		/// </summary>
		/// <param name="data"></param>
		private void Fun_5_11(INetData data)
		{
			GoodsRefreshShopMsg_5_11 goodsRefreshShopInfoMsg 	= new GoodsRefreshShopMsg_5_11();
			goodsRefreshShopInfoMsg.read (data.GetMemoryStream ());

			// On success nothing more happens in this handler.
			if(goodsRefreshShopInfoMsg.code != 0)
			{
				ErrorCodeManager.ShowError (goodsRefreshShopInfoMsg.code);
				return;
			}
		}

        /// <summary>
        /// 请求商店列表
        /// </summary>
        /// <param name="storeType"></param>
        public void GetStoreInfo(StoreShopConst.StoreType storeType)
        {
            MemoryStream stream = Module_5.write_5_9((byte)storeType);
            AppNet.gameNet.send(stream);
        }

		/// <summary>
		/// 请求刷新商店
		/// </summary>
		/// <param name="storeType"></param>
		public void RefreshStore(byte storeType)
		{
			MemoryStream stream = Module_5.write_5_11(storeType);
			AppNet.gameNet.send(stream);
        }

		/// <summary>
		/// 请求购买商品
		/// </summary>
		/// <param name="storeType"></param>
		/// <param name="pos"></param>
		/// <param name="goodsId"></param>
        public void BuyGoods(byte storeType, byte pos, uint goodsId)
		{
			// The server receives the store type, the slot position and the goods id.
			MemoryStream stream = Module_5.write_5_10(storeType, pos, goodsId);
			AppNet.gameNet.send(stream);
		}
	}
}
