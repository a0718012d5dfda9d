/*
 * Connects the network layer to GiftSevenDayMode. NetListener binds five command ids to handlers.
 * Each handler reads its message from the received stream and hands the result to the mode
 * singleton. GetReward and GetDailyReward only send requests. The replies arrive at Fun_29_64 and
 * Fun_29_66, which change the mode's state only when the reply code is zero.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;

namespace com.game.module.GiftSevenDay
{
	internal class GiftSevenDayControl : BaseControl<GiftSevenDayControl>
	{
		protected override void NetListener()
		{
			// Handlers run only for ids registered here, so a command id not listed is never
			// parsed by this class.
			AppNet.main.addCMD(7487, new NetMsgCallback(this.Fun_29_63));
			AppNet.main.addCMD(7488, new NetMsgCallback(this.Fun_29_64));
			AppNet.main.addCMD(7489, new NetMsgCallback(this.Fun_29_65));
			AppNet.main.addCMD(7490, new NetMsgCallback(this.Fun_29_66));
			AppNet.main.addCMD(7491, new NetMsgCallback(this.Fun_29_67));
		}

		private void Fun_29_67(INetData receiveData)
		{
			GiftSevenDayDailyRewardUpdateMsg_29_67 msg = new GiftSevenDayDailyRewardUpdateMsg_29_67();
			msg.read(receiveData.GetMemoryStream());
			Singleton<GiftSevenDayMode>.Instance.UpdateDailyReward(msg);
		}

		/// <summary>
		/// The outcome comes back later through Fun_29_66, not as a return value.
		/// </summary>
		public void GetDailyReward(byte days)
		{
			AppNet.gameNet.send(Module_29.write_29_66(days));
		}

		private void Fun_29_66(INetData receiveData)
		{
			GiftGetSevenDayDailyRewardMsg_29_66 msg = new GiftGetSevenDayDailyRewardMsg_29_66();
			msg.read(receiveData.GetMemoryStream());
			// A nonzero code is shown to the player and the mode is left unchanged, so the day
			// keeps its earlier state.
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GiftSevenDayMode>.Instance.OnGetDailyReward(msg.days);
		}

		private void Fun_29_65(INetData receiveData)
		{
			GiftSevenDayUpdateMsg_29_65 msg = new GiftSevenDayUpdateMsg_29_65();
			msg.read(receiveData.GetMemoryStream());
			Singleton<GiftSevenDayMode>.Instance.UpdateInfo(msg);
		}

		/// <summary>
		/// The claimed id comes back through Fun_29_64, which moves it between the achievement
		/// lists.
		/// </summary>
		public void GetReward(ushort id)
		{
			AppNet.gameNet.send(Module_29.write_29_64(id));
		}

		private void Fun_29_64(INetData receiveData)
		{
			GiftGetSevenDayRewardMsg_29_64 msg = new GiftGetSevenDayRewardMsg_29_64();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GiftSevenDayMode>.Instance.UpdateReward(msg.id);
		}

		private void Fun_29_63(INetData receiveData)
		{
			GiftSevenDayAchieveMsg_29_63 msg = new GiftSevenDayAchieveMsg_29_63();
			msg.read(receiveData.GetMemoryStream());
			Singleton<GiftSevenDayMode>.Instance.OnInfo(msg);
		}
	}
}
