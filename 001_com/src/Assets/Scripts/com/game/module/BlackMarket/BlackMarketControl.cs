/*
 * Sends the black market's four requests and handles their matching responses, which NetListener
 * registers by command ID. Each response is parsed into its message type and passed to
 * BlackMarketMode; the shop info response also opens BlackMarketView. A buy or refresh response
 * with a nonzero code shows the error and leaves the mode untouched.
 */
using com.game;
using com.game.module.test;
using System.IO;
using com.net.interfaces;

namespace Assets.Scripts.com.game.module.BlackMarket
{
	class BlackMarketControl : BaseControl<BlackMarketControl>
	{
		/// <summary>
		/// Set by the first coin response; until then, or when force is true, request1 always
		/// sends.
		/// </summary>
		private bool hasData;

		protected override void NetListener()
		{
			AppNet.main.addCMD(0x4601,Fun_70_1);
			AppNet.main.addCMD(0x4602,Fun_70_2);
			AppNet.main.addCMD(0x4603,Fun_70_3);
			AppNet.main.addCMD(0x4604,Fun_70_4);
		}

		// 黑色货币
		public void request1(bool force = false)
		{
			if (!hasData || force)
			{
				MemoryStream ms = Proto.Module_70.write_70_1();
				AppNet.gameNet.send(ms);
			}
		}
		private void Fun_70_1(INetData data)
		{
			Proto.BlackMarketBlackCoinMsg_70_1 msg = new Proto.BlackMarketBlackCoinMsg_70_1();
			msg.read(data.GetMemoryStream());
			Singleton<BlackMarketMode>.Instance.updateCoin(msg.coin);
			hasData = true;
		}

		// 商店信息
		public void request2()
		{
			MemoryStream ms = Proto.Module_70.write_70_2();
			AppNet.gameNet.send(ms);
		}
		private void Fun_70_2(INetData data)
		{
			Proto.BlackMarketInfoMsg_70_2 msg = new Proto.BlackMarketInfoMsg_70_2();
			msg.read(data.GetMemoryStream());
			Singleton<BlackMarketMode>.Instance.updateInfo(msg);
			// The view opens only after the mode holds the new slots, so it renders current data.
			Singleton<BlackMarketView>.Instance.OpenView();
		}
		
		// 请求购买
		public void request3(byte pos)
		{
			MemoryStream ms = Proto.Module_70.write_70_3(pos);
			AppNet.gameNet.send(ms);
		}
		private void Fun_70_3(INetData data)
		{
			Proto.BlackMarketBuyMsg_70_3 msg = new Proto.BlackMarketBuyMsg_70_3();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// On success the mode marks the slot as bought and notifies listeners or the view.
			Singleton<BlackMarketMode>.Instance.buySucceed(msg);
		}

		// 请求刷新
		public void request4(byte type = 1)
		{
			MemoryStream ms = Proto.Module_70.write_70_4(type);
			AppNet.gameNet.send(ms);
		}
		private void Fun_70_4(INetData data)
		{
			Proto.BlackMarketRefreshMsg_70_4 msg = new Proto.BlackMarketRefreshMsg_70_4();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<BlackMarketMode>.Instance.reFreshSucceed(msg);
		}
	}
}
