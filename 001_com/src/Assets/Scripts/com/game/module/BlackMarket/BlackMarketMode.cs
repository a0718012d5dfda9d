/*
 * Holds the black market state: coin count, refresh counters, the slot list and the seconds until
 * the next refresh, all filled from BlackMarketControl's responses. Each change is announced
 * through DataUpdate with one of four codes: 1 for coins, 2 for shop info or a refresh, 3 for a
 * purchase with no pending view callback, and 4 for each countdown tick. A timer named Countdown
 * lowers nextTimeRe once a second.
 */
using UnityEngine;
using System.Collections.Generic;
using com.net.interfaces;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.game.manager;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.BlackMarket
{
	class BlackMarketMode : BaseMode<BlackMarketMode>
	{
		public readonly int UPDATE_CODE_1 = 1;
		public readonly int UPDATE_CODE_2 = 2;
		public readonly int UPDATE_CODE_3 = 3;
		public readonly int UPDATE_CODE_4 = 4;

		private bool _isShowTips = false;

		/** 有几个黑色货币 */
		public uint coin = 0;
		/** 下次刷新时间，以秒计算 */
		public ushort nextTimeRe = 0;
		/** 已刷新次数 */
		public ushort diamRefreshCount = 0;
		/** 最大刷新次数 */
		public ushort diamRefreshCountMax = 0;
		/** 位置信息 */
		public List<PBlackMarket> posInfo = new List<PBlackMarket>();

		public override bool ShowTips
		{
			get
			{
				return _isShowTips;
			}
		}

		public void updateCoin(uint _coin)
		{
			coin = _coin;
			DataUpdate(UPDATE_CODE_1);
		}

		// 商店信息
		public void updateInfo(Proto.BlackMarketInfoMsg_70_2 msg)
		{
			nextTimeRe = msg.nextTimeRe;
			diamRefreshCount = msg.diamRefreshCount;
			diamRefreshCountMax = msg.diamRefreshMaxCount;
			// The list from the message replaces the old one rather than being merged into it.
			posInfo = msg.posInfo;
			timeFunc();
			DataUpdate(UPDATE_CODE_2);
		}

		// 购买成功刷新
		public void buySucceed(Proto.BlackMarketBuyMsg_70_3 msg)
		{
			foreach (PBlackMarket item in posInfo)
			{
				if (item.pos == msg.pos)
				{
					item.canBuy = false;
					break;
				}
			}
			// A pending view callback takes priority: it runs once, is cleared, and the market
			// view closes, with no code 3 update and no reward popup.
			if (Singleton<BlackMarketView>.Instance.updateCallback != null)
			{
				Singleton<BlackMarketView>.Instance.updateCallback();
				Singleton<BlackMarketView>.Instance.updateCallback = null;
				Singleton<BlackMarketView>.Instance.CloseView();
			}
			else
			{
				DataUpdate(UPDATE_CODE_3);
				// Looks the bought slot up again so the new-items popup can show its goods and
				// amount.
				PBlackMarket id = posInfo.Find(i => i.pos == msg.pos);
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(id.goodsId, id.num);

				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
			}
		}

		// 刷新数据
		public void reFreshSucceed(Proto.BlackMarketRefreshMsg_70_4 msg)
		{
			diamRefreshCount = msg.diamRefreshCount;
			diamRefreshCountMax = msg.diamRefreshMaxCount;
			posInfo = msg.posInfo;
			// nextTimeRe is not taken from the refresh message, so the countdown restarts from the
			// value still held.
			timeFunc();
			DataUpdate(UPDATE_CODE_2);
		}

		private void timeFunc()
		{
			// Any running countdown is cancelled first so only one timer ticks; a value of zero
			// starts none.
			if (nextTimeRe > 0)
			{
				vp_Timer.CancelAll("Countdown");
				vp_Timer.In(1, Countdown, (int)nextTimeRe);
			}
		}

		private void Countdown()
		{
			if (nextTimeRe > 0)
			{
				nextTimeRe--;
				// Reaching zero stops the timer, but the final tick still raises code 4; starting
				// from 2, the ticks report 1 and then 0.
				if (nextTimeRe == 0)
				{
					vp_Timer.CancelAll("Countdown");
				}
				DataUpdate(UPDATE_CODE_4);
			}
		}

	}
}
